using System;
using System.Collections.Generic;
using Xunit;

namespace Agilent.BasebandStudio.N5120.Tests
{
    public class TimingTests
    {
        /// <summary>
        /// Stays null unless TMCompleted fires before Start returns. The handler is attached before
        /// anything runs, so a completion raised inside Start is caught.
        /// </summary>
        private static double? Measure(RETest test)
        {
            double? result = null;
            test.GetTimingMeasurement().TMCompleted += (sender, e) => result = e.GetResult();
            test.TimingMeasurementOpState = true;
            test.ConnectLink();
            test.Start();
            return result;
        }

        [Fact]
        public void TriggerSettings()
        {
            TimingMeasurement tm = new RETest().GetTimingMeasurement();
            foreach (TriggerSource source in Enum.GetValues(typeof(TriggerSource)))
            {
                tm.StartTriggerSource = source;
                tm.StopTriggerSource = source;
                // Every TriggerSource value must be accepted as both the start and the stop
                // source.
                Assert.Equal((source, source), (tm.StartTriggerSource, tm.StopTriggerSource));
            }
            tm.StartTriggerDelay = 4;
            tm.StopTriggerDelay = 5;
            tm.StartTriggerPolarity = Polarity.Negative;
            // Only the start polarity is set, so the stop polarity must still be Positive. The two
            // are independent.
            Assert.Equal((4, 5, Polarity.Negative, Polarity.Positive), (tm.StartTriggerDelay, tm.StopTriggerDelay, tm.StartTriggerPolarity, tm.StopTriggerPolarity));
            // Negative delays are rejected.
            Assert.Throws<ArgumentOutOfRangeException>(() => tm.StopTriggerDelay = -1);
            // The uncertainty is one period of a 614.4 MHz clock, about 1.628 ns.
            Assert.Equal(1 / 614.4e6, tm.GetMeasurementUncertainty());
        }

        [Fact]
        public void MeasureTheRoundTripFromDownlinkToUplinkHyperframe()
        {
            RETest test = new RETest();
            TimingMeasurement tm = test.GetTimingMeasurement();
            tm.StartTriggerSource = TriggerSource.DLHyperFrame;
            tm.StopTriggerSource = TriggerSource.ULHyperFrame;
            // Precision 12 compares the results rounded to 1e-12 s.
            Assert.Equal(5e-6, Measure(test).Value, 12);
        }

        [Fact]
        public void TriggerDelaysShiftTheResult()
        {
            RETest test = new RETest();
            TimingMeasurement tm = test.GetTimingMeasurement();
            tm.StartTriggerSource = TriggerSource.TXSync;
            tm.StopTriggerSource = TriggerSource.RXSync;
            tm.StartTriggerDelay = 614;
            tm.StopTriggerDelay = 1229;
            // start 614 UI late, stop still at the RE's 5 us, then 1229 UI later: 5 us + 615 UI = 6.001 us
            Assert.Equal(6.001e-6, Measure(test).Value, 12);
        }

        [Fact]
        public void AStartPastTheFirstStopEventWaitsForTheNextOne()
        {
            RETest test = new RETest();
            TimingMeasurement tm = test.GetTimingMeasurement();
            tm.StartTriggerSource = TriggerSource.ULBasicFrame;
            tm.StopTriggerSource = TriggerSource.DLBasicFrame;
            // UL BF at 3072 UI, next DL BF at 20 * 160 = 3200 UI: 128 UI
            Assert.Equal(208e-9, Measure(test).Value, 12);
        }

        [Fact]
        public void AnExternalTriggerGivesAWarningAndNoResult()
        {
            RETest test = new RETest();
            // Messages are collected before measuring so the warning raised during Start is kept.
            List<MessageReportedEventArgs> messages = Helpers.Messages(test);
            test.GetTimingMeasurement().StopTriggerSource = TriggerSource.ExtTrigger2;
            // With an external stop trigger, TMCompleted never fires, so there is no result.
            Assert.Null(Measure(test));
            Assert.Contains(messages, m => m.MessageType == MessageType.Warning);
        }
    }
}
