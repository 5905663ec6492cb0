using System;
using System.Runtime.InteropServices;
using Link = Agilent.BasebandStudio.N5103.Link;
using Hardware = Agilent.BasebandStudio.N5103.Hardware;

namespace Agilent.BasebandStudio.N5120
{
    #region ENUMS

    /// <summary>
    /// Enum to indicate what alignment to use when the constant block is smaller than th N5120's 160bit data width
    /// </summary>
    public enum Alignment
    {
        /// <summary>
        /// Data is placed beginning with the LSB
        /// All unused MSBs will be written as zero
        /// Default value
        /// </summary>
        TrailingZeros = 0,

        /// <summary>
        /// Data is placed beginning with the MSB
        /// All unused LSBs will be written as zeros
        /// </summary>
        LeadingZeros
    }

    #endregion

    /// <summary>
    /// This class has members that can set the downlink constant block data.
    /// </summary>
    [ComVisible(true),
     ClassInterface(ClassInterfaceType.None),
     Guid(CLSIDs.ACDataCLSID),
     ComDefaultInterface(typeof(CCW.IACData))]
    public class ACData
    {
        #region Private members

        /// <summary>
        /// Every member forwards to this controller. ACData keeps no state of its own, so a value
        /// read back is whatever the controller now holds.
        /// </summary>
        private Link.ConstantBlocksController _c;

        #endregion

        #region Constructor and destructor

        /// <summary>
        /// With no public constructor, clients cannot create ACData themselves; this library
        /// supplies it already bound to its controller.
        /// </summary>
        internal ACData(Link.ConstantBlocksController c)
        {
            this._c = c;
        }
        #endregion

        #region Public members

        /// <summary>
        /// Sets the input waveform file and its type.
        /// </summary>
        /// <param name="filename">
        /// The file containing waveform data
        /// </param>
        /// <param name="inputWaveformType">
        /// The type of data contained in the file
        /// WaveformType.wcdma - waveform calculating engine file (*.xml).
        /// WaveformType.bin - standard binary file (*.bin) containing uncompressed
        /// waveform data that has already been arranged
        /// into the proper order for downloading.
        /// </param>        
        public void SetInputWaveformFile(string filename,
                                         WaveformType inputWaveformType)
        {
            // The enum cast goes by numeric value, so Wcdma = 0 and Bin = 1 must stay in step with
            // Link.WaveformType.
            _c.SetInputWaveformFile(filename, (Link.WaveformType)inputWaveformType);
        }

        /// <summary>
        /// Gets the input waveform file.
        /// </summary>
        /// <returns></returns>
        public string GetInputWaveformFile()
        {
            return _c.GetInputWaveformFile();
        }

        /// <summary>
        /// Gets the input waveform type.
        /// </summary>
        /// <returns></returns>
        public WaveformType GetInputWaveformType()
        {
            // This is the same numeric cast in reverse, so a controller value with no matching
            // member comes back unnamed.
            return (WaveformType)_c.GetInputWaveformType();
        }

        /// <summary>
        /// Gets the Carrier ID.
        /// </summary>
        public int CarrierID
        {
            get
            {
                return _c.CarrierID;
            }
        }

        /// <summary>
        /// Gets and sets the word address.
        /// </summary>
        public int WordAddress
        {
            get
            {
                // WordAddress is stored as the controller's PnAddress. IACData documents 0 to
                // 3839, and this wrapper passes the value on as is.
                return _c.PnAddress;
            }
            set
            {
                _c.PnAddress = value;
            }
        }

        /// <summary>
        /// Gets and sets the bit address.
        /// </summary>
        public int BitAddress
        {
            get
            {
                // BitAddress is stored as BitLocation. IACData documents 0 to 15.
                return _c.BitLocation;
            }
            set
            {
                _c.BitLocation = value;
            }
        }

        /// <summary>
        /// Gets and sets enable or disable auto insert. True to enable.
        /// </summary>
        /// <value>
        /// By default the auto insert is enable
        /// </value>
        public bool IsEnabled
        {
            get
            {
                return _c.AutoInsert;
            }
            set
            {
                _c.AutoInsert = value;
            }
        }

        /// <summary>
        /// Gets and sets the power.
        /// </summary>
        public double PowerScaling
        {
            get
            {
                // PowerScaling is stored as Power. IACData documents 0 to 1.
                return this._c.Power;
            }
            set
            {
                this._c.Power = value;
            }
        }

        /// <summary>
        /// Gets and sets the wave form aligment.
        /// </summary>
        /// <value>
        /// enum of Aligment only 
        /// </value>
        public Alignment Alignment
        {
            get
            {
                // Any controller value other than TrailingZeros reads back as LeadingZeros.
                if (_c.WaveformAlignment == Hardware.DataAlignment.TrailingZeros)
                    return Alignment.TrailingZeros;
                else return Alignment.LeadingZeros;
            }
            set
            {
                // The two enums are mapped by name, not cast, so their numbers need not match. A
                // value that is neither member leaves the setting unchanged.
                if(value == Alignment.TrailingZeros)
                    _c.WaveformAlignment = Hardware.DataAlignment.TrailingZeros;
                else if(value == Alignment.LeadingZeros)
                    _c.WaveformAlignment = Hardware.DataAlignment.LeadingZeros;
            }
        }

        #endregion
    }
}
