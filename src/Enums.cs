using System;

namespace Agilent.BasebandStudio.N5120
{
    /// <summary>
    /// Type of error rate measurement.
    /// </summary>
    public enum BerMeasurement
    {
        /// <summary>
        /// This chooses whether NumberOfBitsOrBlocks and the result counts are in bits (Ber) or
        /// blocks (Bler).
        /// </summary>
        Ber = 0,
        Bler = 1
    }

    /// <summary>
    /// Target channel for the error rate measurement.
    /// </summary>
    public enum Channel
    {
        Dpdch = 0,
        Dch1 = 1,
        Dch2 = 2
    }

    /// <summary>
    /// Source of the clock.
    /// </summary>
    public enum ClockSource
    {
        Internal = 0,
        External = 1
    }

    /// <summary>
    /// Handler for downlink complete event
    /// </summary>
    public delegate void DLCompletedEventHandler(object sender, System.EventArgs e);

    /// <summary>
    /// DPDCH data type.
    /// </summary>
    public enum DpdchDataType
    {
        /// <summary>
        /// With RMC_12_2, DpdchSlotFormat is not meaningful; it is documented for PN9 only.
        /// </summary>
        PN9 = 0,
        RMC_12_2 = 1
    }

    /// <summary>
    /// Type of frame packing.
    /// </summary>
    public enum FramePacking
    {
        Packed = 0,
        Flexible = 1
    }

    /// <summary>
    /// Frame synchronization mode.
    /// </summary>
    public enum FrameSynchronizationMode
    {
        /// <summary>
        /// Auto is the default. FrameTriggerDelay applies to the manual sync.
        /// </summary>
        Auto = 0,
        Manual = 1,
        Calibration = 2
    }

    /// <summary>
    /// High current level.
    /// </summary>
    public enum HighCurrent
    {
        Minimum = 0,
        Intermediate = 1,
        Maximum = 2
    }

    /// <summary>
    /// States of the link setup.
    /// </summary>
    public enum LinkSetupState
    {
        ResetState = 0,
        L1Synchronization = 1,
        ProtocolSetUp = 2,
        L2SetUp = 3,
        PassiveMode = 4,
        ActiveMode = 5
    }

    /// <summary>
    /// Handler for link state changed event
    /// </summary>
    public delegate void LinkStateChangedEventHandler(object sender, LinkStateChangedEventArgs e);

    /// <summary>
    /// Type of link.
    /// </summary>
    public enum LinkType
    {
        Active = 0,
        Passive = 1
    }

    /// <summary>
    /// Loopback state.
    /// </summary>
    public enum Loopback
    {
        Off = 0,
        On = 1
    }

    /// <summary>
    /// Events a marker can be tied to.
    /// </summary>
    public enum MarkerEvent
    {
        /// <summary>
        /// These members share names with TriggerSource but not numbers: DLBasicFrame is 1 here and
        /// 4 there. Convert between the two by name, never by cast.
        /// </summary>
        TXSync = 0,
        DLBasicFrame = 1,
        DLHyperFrame = 2,
        DLNodeBFrame = 3,
        RXSync = 4,
        ULBasicFrame = 5,
        ULHyperFrame = 6,
        ULNodeBFrame = 7,
        RefClock = 8,
        RFPulseDetect = 9
    }

    /// <summary>
    /// Marker identifier.
    /// </summary>
    public enum MarkerID
    {
        Marker1 = 0,
        Marker2 = 1
    }

    /// <summary>
    /// Handler for message reported event
    /// </summary>
    public delegate void MessageReportedEventHandler(object sender, MessageReportedEventArgs e);

    /// <summary>
    /// Type of a reported message.
    /// </summary>
    public enum MessageType
    {
        Error = 0,
        Warning = 1,
        Info = 2
    }

    /// <summary>
    /// PMC bit rate values.
    /// </summary>
    public enum PmcRate
    {
        /// <summary>
        /// Numbering starts at 1, so default(PmcRate), which is 0, is not a named value.
        /// </summary>
        R1228_8 = 1,
        R2457_6 = 2
    }

    /// <summary>
    /// Pre-emphasis level.
    /// </summary>
    public enum PreEmphasisLevel
    {
        XAUI46 = 0,
        XAUI56 = 1,
        XAUI66 = 2,
        XAUI76 = 3
    }

    /// <summary>
    /// Reference frequency values.
    /// </summary>
    public enum ReferenceFrequency
    {
        /// <summary>
        /// The numbers are positions from 0 to 11, not frequencies; only the name carries the
        /// frequency.
        /// </summary>
        MHz1_0000 = 0,
        MHz1_2288 = 1,
        MHz2_0000 = 2,
        MHz3_8400 = 3,
        MHz5_0000 = 4,
        MHz10_0000 = 5,
        MHz13_0000 = 6,
        MHz19_2000 = 7,
        MHz19_6608 = 8,
        MHz30_7200 = 9,
        MHz38_4000 = 10,
        MHz40_0000 = 11
    }

    /// <summary>
    /// State of a status bit.
    /// </summary>
    public enum SetClearBit
    {
        Clear = 0,
        Set = 1
    }

    /// <summary>
    /// SFP identifier.
    /// </summary>
    public enum SfpID
    {
        Sfp1 = 0,
        Sfp2 = 1
    }

    /// <summary>
    /// SFP rate.
    /// </summary>
    public enum SfpRate
    {
        Full = 0,
        Reduced = 1
    }

    /// <summary>
    /// Trigger sources.
    /// </summary>
    public enum TriggerSource
    {
        ExtTrigger1 = 0,
        ExtTrigger2 = 1,
        RFPulseDetector = 2,
        TXSync = 3,
        DLBasicFrame = 4,
        DLHyperFrame = 5,
        DLNodeBFrame = 6,
        RXSync = 7,
        ULBasicFrame = 8,
        ULHyperFrame = 9,
        ULNodeBFrame = 10
    }

    /// <summary>
    /// Type of waveform file.
    /// </summary>
    public enum WaveformType
    {
        /// <summary>
        /// ACData casts this to Link.WaveformType by number, so Wcdma = 0 and Bin = 1 must match
        /// that enum.
        /// </summary>
        Wcdma = 0,
        Bin = 1
    }
}
