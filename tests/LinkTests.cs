using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace Agilent.BasebandStudio.N5120.Tests
{
    public class LinkTests
    {
        [Fact]
        public void ConnectAndDisconnectTheLink()
        {
            RETest test = new RETest();
            LinkControl link = test.GetLinkControl();
            List<LinkStateChangedEventArgs> steps = new List<LinkStateChangedEventArgs>();
            link.LinkStateChanged += (sender, e) => steps.Add(e);
            // Both bits are set before connecting. The link's answers show up in RXSdiAlarmBit and
            // AcknowledgeREReset once it is up.
            link.TXSdiAlarmBit = SetClearBit.Set;
            link.RequestREReset = SetClearBit.Set;
            Assert.Equal(SetClearBit.Set, link.LosAlarmBit);
            Assert.Equal(SetClearBit.Clear, link.AcknowledgeREReset);

            test.ConnectLink();
            // Each step reports its previous and current state, giving four transitions from
            // ResetState to ActiveMode.
            Assert.Equal(new[] { LinkSetupState.ResetState, LinkSetupState.L1Synchronization, LinkSetupState.ProtocolSetUp, LinkSetupState.L2SetUp },
                steps.ConvertAll(e => e.GetPrevState()));
            Assert.Equal(new[] { LinkSetupState.L1Synchronization, LinkSetupState.ProtocolSetUp, LinkSetupState.L2SetUp, LinkSetupState.ActiveMode },
                steps.ConvertAll(e => e.GetCurState()));
            Assert.Equal(LinkSetupState.ActiveMode, link.CurrentLinkState);
            Assert.Equal(new[] { SetClearBit.Clear, SetClearBit.Clear, SetClearBit.Clear }, new[] { link.LosAlarmBit, link.LofAlarmBit, link.RaiAlarmBit });
            Assert.Equal(SetClearBit.Set, link.RXSdiAlarmBit);
            Assert.Equal(SetClearBit.Set, link.AcknowledgeREReset);
            int bfn = link.BfnCount;
            // BfnCount keeps counting while the link is active. The poll waits up to 5000 ms for
            // it to change.
            Assert.True(SpinWait.SpinUntil(() => link.BfnCount != bfn, 5000));

            test.DisconnectLink();
            Assert.Equal(LinkSetupState.ResetState, link.CurrentLinkState);
            // Going down sets RaiAlarmBit and clears RXSdiAlarmBit again.
            Assert.Equal(SetClearBit.Set, link.RaiAlarmBit);
            Assert.Equal(SetClearBit.Clear, link.RXSdiAlarmBit);
        }

        [Fact]
        public void PassiveLinkEndsInPassiveMode()
        {
            RETest test = new RETest();
            test.GetLinkControl().LinkType = LinkType.Passive;
            test.ConnectLink();
            Assert.Equal(LinkSetupState.PassiveMode, test.GetLinkControl().CurrentLinkState);
        }

        [Fact]
        public void WithoutLightTheLinkStopsAtL1SynchronizationWithAWarning()
        {
            RETest test = new RETest();
            List<MessageReportedEventArgs> messages = Helpers.Messages(test);
            test.GetLinkControl().SfpModule = SfpID.Sfp2;
            // With the selected SFP not transmitting, setup stops at L1Synchronization and posts
            // exactly one warning.
            test.GetLinkControl().GetSfpModule(SfpID.Sfp2).TransmitEnabled = false;
            test.ConnectLink();
            Assert.Equal(LinkSetupState.L1Synchronization, test.GetLinkControl().CurrentLinkState);
            Assert.Equal(MessageType.Warning, Assert.Single(messages).MessageType);

            test.GetLinkControl().GetSfpModule(SfpID.Sfp2).TransmitEnabled = true;
            // A disabled serdes stops setup at the same state.
            test.GetLinkControl().GetSfpModule(SfpID.Sfp2).GetSerdes().Enabled = false;
            test.ConnectLink();
            Assert.Equal(LinkSetupState.L1Synchronization, test.GetLinkControl().CurrentLinkState);
        }

        [Fact]
        public void ReferenceClockLocksOnlyOnInternalReferences()
        {
            LinkControl link = new RETest().GetLinkControl();
            // The internal reference locks by default. An external reference does not lock here.
            Assert.True(link.IsRefClockLocked());
            link.ReferenceFrequencySource = ClockSource.External;
            link.ExternalReferenceFrequency = ReferenceFrequency.MHz10_0000;
            Assert.Equal(ReferenceFrequency.MHz10_0000, link.ExternalReferenceFrequency);
            Assert.False(link.IsRefClockLocked());
        }

        [Fact]
        public void HardwareSystemAndResetAreRefusedWhileTheLinkIsUp()
        {
            RETest test = new RETest();
            test.ConnectLink();
            // Both calls are refused while the link is up. Once it is down, Reset is accepted, as
            // AfterExitTheLinkIsDownAndNothingPlays shows.
            Assert.Throws<ApplicationException>(() => test.SetHardwareSystem("PCI0"));
            Assert.Throws<ApplicationException>(() => test.Reset());
        }

        [Fact]
        public void SfpModulesAndTheirSerdes()
        {
            RETest test = new RETest();
            SfpModule sfp1 = test.GetLinkControl().GetSfpModule(SfpID.Sfp1);
            SfpModule sfp2 = test.GetLinkControl().GetSfpModule(SfpID.Sfp2);
            Assert.True(sfp1.IsConnected());
            Assert.Equal(SetClearBit.Clear, sfp1.TXFaultBit);
            Assert.True(sfp1.TransmitEnabled);
            sfp1.Rate = SfpRate.Reduced;
            Assert.Equal(SfpRate.Reduced, sfp1.Rate);
            // Rate can be read on Sfp1 but throws on Sfp2.
            Assert.Throws<ApplicationException>(() => sfp2.Rate);

            // Sfp1 carries a TlkSerdes and Sfp2 a PmcSerdes. The casts in other tests rely on
            // this.
            TlkSerdes tlk = Assert.IsType<TlkSerdes>(sfp1.GetSerdes());
            PmcSerdes pmc = Assert.IsType<PmcSerdes>(sfp2.GetSerdes());
            test.ConnectLink();
            Assert.Equal(SetClearBit.Clear, sfp1.RXLosBit);
            Assert.Equal(SetClearBit.Clear, tlk.SerdesRXLosBit);
            // Only the SFP in use, Sfp1 by default, has its loss-of-signal bit cleared when the
            // link connects.
            Assert.Equal(SetClearBit.Set, sfp2.RXLosBit);
            test.DisconnectLink();
            Assert.Equal(SetClearBit.Set, tlk.SerdesRXLosBit);

            tlk.BitRate = TlkRate.R1228_8;
            tlk.InternalLoopback = Loopback.On;
            Assert.Equal(TlkRate.R1228_8, tlk.BitRate);
            Assert.Equal(Loopback.On, tlk.InternalLoopback);
            Assert.Equal(Loopback.Off, pmc.InternalLoopback);
            pmc.BitRate = PmcRate.R2457_6;
            Assert.Equal(PmcRate.R2457_6, pmc.BitRate);

            pmc.AmplitudeControlWithPreEmphasisOff = HighCurrent.Maximum;
            Assert.Equal(HighCurrent.Maximum, pmc.AmplitudeControlWithPreEmphasisOff);
            // The pre-emphasis-on amplitude is refused until PreEmphasisEnabled is true. After
            // that, the pre-emphasis-off amplitude can no longer be read.
            Assert.Throws<ApplicationException>(() => pmc.AmplitudeControlWithPreEmphasisOn = PreEmphasisLevel.XAUI56);
            pmc.PreEmphasisEnabled = true;
            pmc.AmplitudeControlWithPreEmphasisOn = PreEmphasisLevel.XAUI56;
            Assert.Equal(PreEmphasisLevel.XAUI56, pmc.AmplitudeControlWithPreEmphasisOn);
            Assert.Throws<ApplicationException>(() => pmc.AmplitudeControlWithPreEmphasisOff);
        }

        [Fact]
        public void MarkersKeepTheirOwnSettings()
        {
            RETest test = new RETest();
            MarkerData m1 = test.GetMarker(MarkerID.Marker1);
            MarkerData m2 = test.GetMarker(MarkerID.Marker2);
            m1.OutputMode = true;
            m1.MarkerEvent = MarkerEvent.ULNodeBFrame;
            m1.TimingOffset = 7;
            m1.Polarity = Polarity.Negative;
            Assert.Equal((true, MarkerEvent.ULNodeBFrame, 7, Polarity.Negative), (m1.OutputMode, m1.MarkerEvent, m1.TimingOffset, m1.Polarity));
            Assert.Equal((false, MarkerEvent.TXSync, 0, Polarity.Positive), (m2.OutputMode, m2.MarkerEvent, m2.TimingOffset, m2.Polarity));
            // Offsets below zero throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => m2.TimingOffset = -1);
        }

        [Theory]
        [InlineData(MarkerEvent.DLBasicFrame, 159)]
        [InlineData(MarkerEvent.RXSync, 256 * 160 - 1)]
        [InlineData(MarkerEvent.ULNodeBFrame, 150 * 256 * 160 - 1)]
        [InlineData(MarkerEvent.RefClock, 19)]
        public void MarkerMaximumOffsetIsThePeriodOfItsEvent(MarkerEvent markerEvent, int maximum)
        {
            MarkerData marker = new RETest().GetMarker(MarkerID.Marker2);
            marker.MarkerEvent = markerEvent;
            Assert.Equal(maximum, marker.GetMaximumOffset());
            Assert.Equal(10, marker.GetUncertainty());
        }

        [Fact]
        public void MarkerLimitsFollowTheLineRateOfTheSelectedSfp()
        {
            RETest test = new RETest();
            // Selecting Sfp2 at R2457_6 scales the limits by four: 4 × 160 − 1 = 639 and 4 × 10 =
            // 40.
            test.GetLinkControl().SfpModule = SfpID.Sfp2;
            ((PmcSerdes)test.GetLinkControl().GetSfpModule(SfpID.Sfp2).GetSerdes()).BitRate = PmcRate.R2457_6;
            MarkerData marker = test.GetMarker(MarkerID.Marker1);
            marker.MarkerEvent = MarkerEvent.DLBasicFrame;
            Assert.Equal(639, marker.GetMaximumOffset());
            Assert.Equal(40, marker.GetUncertainty());
        }
    }
}
