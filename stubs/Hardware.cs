// Replacement of the maker's N5103 hardware definitions (Agilent.BasebandStudio.N5103.Hardware), with the
// SFP modules of the N5103A unit stand-in: SFP1 supports every SFP signal, SFP2 has no RATE_SELECT.
using System;

namespace Agilent.BasebandStudio.N5103.Hardware
{
    public enum SfpModuleOption { ModuleOption1, ModuleOption2 }

    public enum LinkSetupState { ResetState, L1Synchronization, ProtocolSetUp, L2SetUp, PassiveMode, ActiveMode }

    public enum InternalExternalType { Internal, External }

    public enum ReferenceFrequencyOption
    {
        Option1MHz, Option1_2288MHz, Option2MHz, Option3_84MHz, Option5MHz, Option10MHz,
        Option13MHz, Option19_2Hz, Option19_6608MHz, Option30_72MHz, Option38_4MHz, Option40MHz
    }

    public enum RateOption { Full, Reduced }

    public enum MarkerModeType { BCH, CAM }

    public enum MarkerEventType
    {
        TXSync, DLBasicFrame, DLHyperFrame, DLNodeBFrame, RXSync, ULBasicFrame, ULHyperFrame, ULNodeBFrame,
        RefClock, RFPulseDetect
    }

    public enum PolarityType
    {
        PolarityPositive = 0,
        PolarityNegative,
        Positive = PolarityPositive,
        Negative = PolarityNegative
    }

    public enum DataAlignment { TrailingZeros, LeadingZeros }

    public enum OverSamplingRatio { OverSamplingRatio2, OverSamplingRatio4 }

    public enum TriggerSource
    {
        TriggerSourceCWIT1 = 0, TriggerSourceCWIT2, TriggerSourceRFPulseDetector, TriggerSourceTXSYNC,
        TriggerSourceDLBF, TriggerSourceDLHF, TriggerSourceDLNBF, TriggerSourceRXSYNC, TriggerSourceULBF,
        TriggerSourceULHF, TriggerSourceULNBF
    }

    /// <summary>An SFP module of the N5103A unit with its SerDes.</summary>
    public class SfpController
    {
        private readonly Link.LinkController _link;
        private readonly SfpModuleOption _option;
        private readonly Link.SerdesController _serdes;

        internal SfpController(Link.LinkController link, SfpModuleOption option, Link.SerdesController serdes)
        {
            _link = link;
            _option = option;
            _serdes = serdes;
            TransmitEnabled = true;
        }

        /// <summary>The module is fitted.</summary>
        public bool Connected { get { return true; } }

        public bool SupportRXLos { get { return true; } }

        public bool SupportTXFault { get { return true; } }

        public bool SupportTransmitDisabled { get { return true; } }

        public bool SupportRateSelect { get { return _option == SfpModuleOption.ModuleOption1; } }

        /// <summary>Loss of signal: set unless the link is up through this module.</summary>
        public bool RXLos
        {
            get { return !(_link.IsUp && _link.SfpModule == _option); }
        }

        public bool TXFault { get { return false; } }

        public bool TransmitEnabled { get; set; }

        public RateOption Rate { get; set; }

        public Link.SerdesController GetSerdes()
        {
            return _serdes;
        }
    }
}
