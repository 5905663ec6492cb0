using System;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio;
using Hardware=Agilent.BasebandStudio.N5103.Hardware;
using UplinkApi=Agilent.BasebandStudio.N5103.Uplink;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Agilent.BasebandStudio.N5120
{
    /// <summary>
    /// Over Sampling Ratio
    /// </summary>
    public enum OverSamplingRatio
    {
        /// <summary>
        /// Represents Over sampling ratio of value 2.
        /// </summary>
        Two = 0,
        /// <summary>
        /// Represents Over sampling ratio of value 4.
        /// </summary>
        Four = 1
    };
    /// <summary>
    /// Destination Type
    /// </summary>
    public enum DestinationType
    {
        /// <summary>
        /// File is the zero value and is also what the DestinationType getter reports for any
        /// controller value it does not recognise.
        /// </summary>
        File = 0,
        Vsa,
        Ber
    };

    /// <summary>
    /// Handler for uplink capture complete event
    /// </summary>
    public delegate void ULCompletedEventHandler(object sender, System.EventArgs e);
    
    
    /// <summary>
    /// Marker type with no members; GetCurrentDestination returns VSA, BerControl or HardDisk
    /// through it.
    /// </summary>
    public interface Destination
    {
    }

    /// <summary>
    /// Defines operations that are performed on uplink.
    /// </summary>
    [Guid("C5DE1439-078C-4135-B95A-DE5F41248E4D"),
    ClassInterface(ClassInterfaceType.None),
    ComSourceInterfaces(typeof(CCW.IUplinkEvents))]
    public class Uplink : CCW.IUplink
    {
        #region private members
        private UplinkApi.UplinkController _c;
        
        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Constructor used by internal code to initialize the class.
        /// </summary>
        /// <param name="c">
        /// The object that initializes this class.
        /// </param>
        internal Uplink(UplinkApi.UplinkController c)
        {
            this._c = c;
            // Completion events from the controller are relayed through OnULComplete to
            // ULCompleted.
            this._c.OnULCaptureCompleteEvent += new N5103.Uplink.UplinkCaptureCompleteHandler(OnULComplete);
        }
        #endregion
        #region Public members/properties

        /// <summary>
        /// Gets and  sets the carrier number for the uplink data.
        /// </summary>
        /// <remarks>
        /// Setting:
        /// A value for the carrier number to be set
        /// 
        /// Range: 1 - 31
        /// 
        /// Getting: 
        /// Returns the carrier number where UL comes from
        /// 
        /// Range: 1 - 31
        /// </remarks>
        public int CarrierID
        {
            get
            {
                return this._c.AntennaCarrierID;
            }
            set
            {
                // Passed to the controller without any check here, so any 1 to 31 limit is left to
                // the controller.
                _c.AntennaCarrierID = value;
            }
        }

        /// <summary>
        /// Gets and sets the sampling  width  in  building uplink  data  when  Interdyne-xi  is connected.
        /// </summary>
        /// <remarks>
        /// Setting:
        /// A value to set for the sample width for uplink data when Interdyne xi is connected.
        /// 
        ///   Range: SampleWidth4 (Valid with Splitter), 
        ///          SampleWidth7 (Valid with Splitter Only)
        /// 
        /// Getting: This method returns the  current sample width value.
        /// 
        ///  Range:  SampleWidth4 - SampleWidth7(Splitter)
        /// </remarks>
        public int SampleWidth
        {
            get
            {
                // Convert.ToInt32 on the enum returns its underlying numeric value, which is the
                // same scale the setter compares against.
                return Convert.ToInt32(_c.SampleWidth);
            }
            set
            {
                // Only values between the underlying values of SampleWidth4 and SampleWidth10,
                // inclusive, are applied. Others are ignored silently, with no exception, and the
                // previous width stays in place.
                if (value <=Convert.ToInt32(UplinkApi.SampleWidth.SampleWidth10) &&
                    value >=Convert.ToInt32(UplinkApi.SampleWidth.SampleWidth4))
                    this._c.SampleWidth = (UplinkApi.SampleWidth)value;
                return;
            }
        }

        /// <summary>
        /// Gets and sets the oversampling ratios.
        /// </summary>
        /// <remarks>
        /// 
        /// Setting:The possible values are
        ///         OverSamplingRatio.Two 
        ///         OverSamplingRatio.Four
        /// 
        /// Getting:Return OverSamplingRatio.Two
        ///         OverSamplingRatio.Four
        ///
        /// Exceptions:
        ///         InvalidEnumArgumentException() 
        ///            see: OverSamplingRatio
        /// 
        /// </remarks>
        public OverSamplingRatio OverSamplingRatio
        {
            get
            {
                // Anything other than OverSamplingRatio2 is reported as Four.
                if (_c.OverSamplingRatio == Hardware.OverSamplingRatio.OverSamplingRatio2)
                    return N5120.OverSamplingRatio.Two;
                else
                    return N5120.OverSamplingRatio.Four;
            }
            set
            {
                // Values outside Two and Four throw instead of being ignored, unlike SampleWidth.
                if (value == N5120.OverSamplingRatio.Two)
                    _c.OverSamplingRatio = Hardware.OverSamplingRatio.OverSamplingRatio2;
                else if (value == N5120.OverSamplingRatio.Four)
                    _c.OverSamplingRatio = Hardware.OverSamplingRatio.OverSamplingRatio4;
                else
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Gets and sets the type of frame packing.
        /// </summary>
        /// <remarks>
        /// Setting:The possible values are Packed or Flexible
        ///
        /// Getting:Returns FramePacked if it is FramePacking.Packed
        ///         Returns FrameFlexible if it is FramePacking.Flexible
        ///
        /// Exceptions:
        ///         InvalidEnumArgumentException() 
        ///            see: FramePacking
        ///
        /// </remarks>
        public FramePacking FramePackingType
        {
            get
            {
                // Anything other than Flexible is reported as Packed.
                if(_c.FramePacking == UplinkApi.FramePackingOption.Flexible)
                    return N5120.FramePacking.Flexible;
                else
                    return N5120.FramePacking.Packed;
            }
            set
            {
                if (value == N5120.FramePacking.Flexible)
                    _c.FramePacking = UplinkApi.FramePackingOption.Flexible;
                else if (value == N5120.FramePacking.Packed)
                    _c.FramePacking = UplinkApi.FramePackingOption.Packed;
                else
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Gets and  sets  the address  of  the word  location  within  a frame.
        /// </summary>
        public int WordAddress
        {
            get
            {
                return _c.WordAddress;
            }
            set
            {
                _c.WordAddress = value;
            }
        }

        /// <summary>
        /// Gets and sets the address of the bit location within a word.
        /// </summary>
        public int BitAddress
        {
            get
            {
                return _c.BitAddress;
            }
            set
            {
                _c.BitAddress = value;
            }
        }

        /// <summary>
        /// Gets and sets the types of destination that the uplink data can be captured to 
        /// </summary>
        /// <value>
        /// Possible values are File, VSA or BER
        /// See <see cref="DestinationType"/> enumeration
        /// </value>
        /// <exception cref="InvalidEnumArgumentException">
        /// If Destination type is set to other than File, VSA or BER
        /// </exception>
        /// <remarks>
        /// Default type is File
        /// </remarks>
        public DestinationType DestinationType
        {
            get
            {
                // A controller value that is neither VSA nor BER reads as File.
                if (UplinkApi.DestinationTypeEnum.VSADestination == _c.DestinationType)
                    return N5120.DestinationType.Vsa;
                else if (UplinkApi.DestinationTypeEnum.BERDestination == _c.DestinationType)
                    return N5120.DestinationType.Ber;
                else
                    return N5120.DestinationType.File;
            }
            set
            {
                // Values outside the three members throw; the controller is changed only on a
                // match.
                if (value == N5120.DestinationType.Vsa)
                    _c.DestinationType = UplinkApi.DestinationTypeEnum.VSADestination;
                else if (value == N5120.DestinationType.Ber)
                    _c.DestinationType = UplinkApi.DestinationTypeEnum.BERDestination;
                else if (value == N5120.DestinationType.File)
                    _c.DestinationType = UplinkApi.DestinationTypeEnum.FileDestination;
                else
                    throw new InvalidEnumArgumentException();
            }

        }

        /// <summary>
        /// Gets the destination object for the current destination type.
        /// </summary>
        /// <returns>
        /// A VSA, BerControl or HardDisk destination
        /// </returns>
        public Destination GetCurrentDestination()
        {
            // Each call builds a new wrapper, so two calls never return the same object. The type
            // follows the destination current at the time of the call.
            if(this.DestinationType == N5120.DestinationType.Vsa)
                return new VSA(_c);
            else if (this.DestinationType == N5120.DestinationType.Ber)
                return new BerControl(_c.GetBerController());
            return new HardDisk(_c);
        }

        /// <summary>
        /// Indicates weather  UL data is fed to VSA by this instance  or  not.
        /// </summary>
        /// <returns>
        /// boolean indicating if it is connected to VSA
        /// </returns> 
        public bool IsConnectedToVsa
        {
            get
            {
                // Reads the controller directly, giving the same answer as DestinationType == Vsa.
                return this._c.DestinationType == UplinkApi.DestinationTypeEnum.VSADestination;
            }
        }
        #endregion
        #region Delegate 
        /// <summary>
        /// This event is raised when uplink capture is completed.
        /// </summary>
        public event ULCompletedEventHandler ULCompleted;
        
        #endregion
        /// <summary>
        /// Called when the ULCaptureComplete event is fired.
        /// </summary>
        /// <param name="sender">
        /// The object the event is fired from.
        /// </param>
        /// <param name="e">
        /// Event arguments containing DestinationType and , optionally, the BerError count.
        /// </param>
        private void OnULComplete(Object sender, System.EventArgs e)
        {
            // Without subscribers the completion is dropped.
            if (ULCompleted != null)
            {
                // The event args are forwarded unchanged; only the sender is replaced with this
                // wrapper.
                ULCompleted(this, e);
            }
        }
    }
    /// <summary>
    /// This interface defines a destination type VSA
    /// This class is used to hold information while data is fed to VSA
    /// </summary>
    [Guid("93F8006F-8BEA-483a-B3A0-C6B720DB9A3F"),
    ClassInterface(ClassInterfaceType.None)]
    public class VSA : CCW.IVSA, Destination
    {
        #region private
        /// <summary>
        /// Shares the uplink controller with the Uplink instance that created it.
        /// </summary>
        private UplinkApi.UplinkController _c;
        #endregion

        #region constructor
        /// <summary>
        /// Constructor used by internal code to initialize the class.
        /// </summary>
        /// <param name="c">
        /// The object that initializes this class.
        /// </param>
        internal VSA(UplinkApi.UplinkController c)
        {
            this._c = c;
        }

        #endregion
    }
}
