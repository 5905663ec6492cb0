using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120.CCW
{
    /// <summary>
    /// This interface defines a destination type BER
    /// This interface is used internally to hold information while data is fed to AEBER
    /// </summary>
    [Guid("A4D3A88D-03CF-48f8-B389-A24837C201AD"),
    EditorBrowsable(EditorBrowsableState.Never),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBerControl
    {
        /// <summary>
        /// Gets and sets the scrambling code
        /// </summary>
        /// <remarks>
        /// Setting:A value for the scrambling code to be set.
        /// </remarks>
        [DispId(1361051648)]
        int ScramblingCode
        {
            get;set;
        }

        /// <summary>
        /// Gets the current dpcch slot format
        /// </summary>
        [DispId(1361051649)]
        int DpcchSlotFormat
        {
            get;
        }

        /// <summary>
        /// Gets the current dpdch slot format.
        /// Valid in PN9 mode only.
        /// </summary>
        [DispId(1361051650)]
        int DpdchSlotFormat
        {
            // This value is meaningful only while DpdchDataType is PN9. With RMC_12_2 this
            // interface gives it no defined meaning.
            get;
        }

        /// <summary>
        /// Gets and sets the dpdch data type
        /// </summary>
        /// <remark>
        /// 
        /// Setting:
        /// The DPDCH Data Type to be set
        /// The possible values are
        ///             PN9
        ///             RMC_12_2
        /// 
        /// Getting:Return the current dpdch data type being set
        /// 
        /// </remark>
        [DispId(1361051651)]
        DpdchDataType DpdchDataType
        {
            // Only PN9 and RMC_12_2 exist, and DpdchSlotFormat depends on this being PN9.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the type of measurement either BER or BLER
        /// </summary>
        /// <remark>
        /// 
        /// Setting:
        /// The measurement type to be set, BER or BLER,
        /// The possible values are
        ///     BerMeasurement.Ber
        ///     BerMeasurement.Bler
        /// 
        /// Getting:Returns either
        ///     BerMeasurement.Ber
        ///     BerMeasurement.Bler
        /// </remark>
        [DispId(1361051652)]
        BerMeasurement MeasurementType
        {
            // This choice sets the unit of NumberOfBitsOrBlocks and of every count in the result.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets number of bit or block errors. Either bits or bocks are chosen based on mesaurement type
        /// </summary>
        [DispId(1361051653)]
        int NumberOfBitsOrBlocks
        {
            // The count means bits when MeasurementType is Ber and blocks when it is Bler, so
            // changing MeasurementType changes what a stored count means.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the traget channel
        /// </summary>
        [DispId(1361051654)]
        Channel TargetChannel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the pass criteria above which the test is considered to be failed
        /// </summary>
        [DispId(1361051655)]
        double PassFailLimit
        {
            // A result above this limit counts as a failure, and that is the outcome HasPassed on
            // the result reports.
            get;
            set;
        }

        /// <summary>
        /// Start the BER measurement.
        /// </summary>
        [DispId(1361051656)]
        void StartMeasurement();

        /// <summary>
        /// Abort the BER measurement.
        /// </summary>
        [DispId(1361051657)]
        void StopMeasurement();

        /// <summary>
        /// Returns the measurement result from the last compeleted BER measurement. 
        /// <remarks>
        /// The data contained in the higher layer frame of the uplink signal is considered for computing the BER.
        /// </remarks>
        /// </summary>
        [DispId(1361051658)]
        BerResult GetBerResult();

        /// <summary>
        /// Gets and sets the property to specify manual or automatic frame sync.
        /// </summary>
        /// <remarks> Frame sync is used to be sure the transmission of the N514xDW-UDP5 data is aligned to the proper UMTS basic frame bouindaries. In automatic operarion, the N5120 automatically finds the basic frame boundaries by an internal processing of the decoded data. The N5120 also determines the start of the first complete 256-bit slot.
        /// </remarks>
        /// <value> One of FrameSynchronizationMode.Auto,
        /// FrameSynchronizationMode.Manual or FrameSynchronizationMode.Calibration. The default is FrameSynchronizationMode.Auto.
        /// </value>
        [DispId(1361051659)]
        FrameSynchronizationMode FrameSynchronizationMode
        {
            // Auto is the default. If auto sync cannot find the frame boundaries, the error count
            // reports incomplete bits or blocks; Manual with FrameTriggerDelay is the alternative.
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the amount of time to delay the manual frame sync operation.
        /// </summary>
        /// <value> A number from 0 through 149. The value specifies a number of HyperFrames during which to wait before the manual frame sync occurs. the default value is 0. 
        /// </value>
        [DispId(1361051660)]
        int FrameTriggerDelay
        {
            // The delay is counted in HyperFrames, 0 to 149, with 0 as the default. It applies
            // only to the manual frame sync.
            get;
            set;
        }
   }
}
