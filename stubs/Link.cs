// Replacement of the maker's N5103 link library (Agilent.BasebandStudio.N5103.Link) over the stand-in of the
// N5103A unit and of the RE on the far end of the CPRI link, which answers every start-up step.
using System;
using Agilent.BasebandStudio.N5103.CommonUtilities;
using Agilent.BasebandStudio.N5103.Hardware;

namespace Agilent.BasebandStudio.N5103.Link
{
    public enum LinkType { Active, Passive }

    public enum SetClearBit { Clear, Set }

    public enum Loopback { Off, On }

    public enum TlkBitRate { BitRate614_4 = 0, BitRate1228_8 }

    public enum PmcBitRate { CPRI1228_8, CPRI2457_6 }

    public enum WaveformType { Wcdma = 0, Bin = 1 }

    public delegate void LinkStateChangedHandler(object sender, LinkStateEventArgs e);

    public class LinkStateEventArgs : EventArgs
    {
        private readonly LinkSetupState _prev;
        private readonly LinkSetupState _cur;

        internal LinkStateEventArgs(LinkSetupState prev, LinkSetupState cur)
        {
            _prev = prev;
            _cur = cur;
        }

        public LinkSetupState GetPrevState()
        {
            return _prev;
        }

        public LinkSetupState GetCurState()
        {
            return _cur;
        }
    }

    /// <summary>A SerDes: its line rate is 614.4 Mbit/s times RateFactor.</summary>
    public abstract class SerdesController
    {
        protected SerdesController()
        {
            Enabled = true;
        }

        public Loopback InternalLoopback { get; set; }

        public bool Enabled { get; set; }

        internal abstract int RateFactor { get; }
    }

    /// <summary>The TLK SerDes of SFP1 (614.4 or 1228.8 Mbit/s).</summary>
    public class TlkSerdesController : SerdesController
    {
        private readonly LinkController _link;

        internal TlkSerdesController(LinkController link)
        {
            _link = link;
        }

        public TlkBitRate BitRate { get; set; }

        /// <summary>Loss of signal: set unless the link is up through SFP1.</summary>
        public bool RXLos
        {
            get { return !(_link.IsUp && _link.SfpModule == SfpModuleOption.ModuleOption1); }
        }

        internal override int RateFactor
        {
            get { return BitRate == TlkBitRate.BitRate614_4 ? 1 : 2; }
        }
    }

    /// <summary>The PMC SerDes of SFP2 (1228.8 or 2457.6 Mbit/s).</summary>
    public class PmcSerdesController : SerdesController
    {
        public PmcBitRate BitRate { get; set; }

        public bool PreEmphasisEnabled { get; set; }

        public int AmplitudeControl { get; set; }

        public bool EqualizationEnabled { get; set; }

        internal override int RateFactor
        {
            get { return BitRate == PmcBitRate.CPRI1228_8 ? 2 : 4; }
        }
    }

    /// <summary>The CPRI link to the RE.</summary>
    public class LinkController
    {
        private readonly RETest _core;
        private readonly SfpController[] _sfps;
        private LinkSetupState _state = LinkSetupState.ResetState;
        private uint _bfn;

        public event LinkStateChangedHandler OnLinkStateChanged;

        internal LinkController(RETest core)
        {
            _core = core;
            _sfps = new SfpController[] {
                new SfpController(this, SfpModuleOption.ModuleOption1, new TlkSerdesController(this)),
                new SfpController(this, SfpModuleOption.ModuleOption2, new PmcSerdesController()) };
        }

        public SfpController GetSfp(SfpModuleOption option)
        {
            return _sfps[(int)option];
        }

        public SfpModuleOption SfpModule { get; set; }

        public LinkType LinkType { get; set; }

        public SetClearBit RequestREReset { get; set; }

        public SetClearBit SdiAlarm { get; set; }

        public InternalExternalType ReferenceClockSource { get; set; }

        public InternalExternalType ReferenceFrequencySource { get; set; }

        public ReferenceFrequencyOption ExternalReferenceFrequency { get; set; }

        public LinkSetupState CurrentState
        {
            get { return _state; }
        }

        public uint BfnCount
        {
            get { return _bfn; }
        }

        /// <summary>The RE acknowledges a reset request while the link is up.</summary>
        public SetClearBit AcknowledgeREReset
        {
            get { return IsUp ? RequestREReset : SetClearBit.Clear; }
        }

        /// <summary>The SDI alarm the RE echoes while the link is up.</summary>
        public SetClearBit ViewSdiAlarm
        {
            get { return IsUp ? SdiAlarm : SetClearBit.Clear; }
        }

        public SetClearBit LosAlarm
        {
            get { return DownAlarm; }
        }

        public SetClearBit LofAlarm
        {
            get { return DownAlarm; }
        }

        public SetClearBit RaiAlarm
        {
            get { return DownAlarm; }
        }

        /// <summary>No external reference reaches the stand-in: locked only on the internal ones.</summary>
        public bool ReferenceClockLock
        {
            get
            {
                return ReferenceClockSource == InternalExternalType.Internal
                    && ReferenceFrequencySource == InternalExternalType.Internal;
            }
        }

        private SetClearBit DownAlarm
        {
            get { return IsUp ? SetClearBit.Clear : SetClearBit.Set; }
        }

        internal bool IsUp
        {
            get { return _state == LinkSetupState.ActiveMode || _state == LinkSetupState.PassiveMode; }
        }

        /// <summary>The line rate of the selected SFP's SerDes in units of 614.4 Mbit/s (1, 2 or 4).</summary>
        internal int RateFactor
        {
            get { return GetSfp(SfpModule).GetSerdes().RateFactor; }
        }

        /// <summary>One unit interval (bit) of the line, in seconds.</summary>
        internal double UnitInterval
        {
            get { return 1 / (614.4e6 * RateFactor); }
        }

        internal void Connect()
        {
            SfpController sfp = GetSfp(SfpModule);
            Step(LinkSetupState.L1Synchronization);
            if (!sfp.TransmitEnabled || !sfp.GetSerdes().Enabled)
            {
                _core.Post(MessageType.Warning, "No light on the selected SFP: the link stays in L1 synchronization.");
                return;
            }
            Step(LinkSetupState.ProtocolSetUp);
            Step(LinkSetupState.L2SetUp);
            Step(LinkType == LinkType.Passive ? LinkSetupState.PassiveMode : LinkSetupState.ActiveMode);
            _core.Post(MessageType.Info, "The link is up.");
        }

        internal void Disconnect()
        {
            Step(LinkSetupState.ResetState);
            _core.Post(MessageType.Info, "The link is down.");
        }

        /// <summary>One tick of the hardware status thread: the BFN counter advances while the link is up.</summary>
        internal void AdvanceBfn()
        {
            if (IsUp)
                _bfn = (_bfn + 1) % 4096;
        }

        private void Step(LinkSetupState next)
        {
            LinkSetupState prev = _state;
            if (prev == next)
                return;
            _state = next;
            OnLinkStateChanged?.Invoke(this, new LinkStateEventArgs(prev, next));
        }
    }
}
