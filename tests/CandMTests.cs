/*
 * Tests the control-and-management channel over a connected link. Each test wires the send,
 * receive and time-out events to a list, so the order in which they fire can be asserted. It then
 * sends HDLC commands or a file of them and receives frames into a temporary text file, one frame
 * per line in upper-case hex. Refusals are expected as ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Agilent.BasebandStudio.N5120.Tests
{
    public class CandMTests
    {
        private static CAndMControl Connected(List<string> events)
        {
            RETest test = new RETest();
            CAndMControl cm = test.GetCAndMControl();
            cm.CMSendCompleted += (sender, e) => events.Add("sent");
            cm.CMReceiveCompleted += (sender, e) => events.Add("received");
            cm.CMReceiveIncompleteTimedOut += (sender, e) => events.Add("timed out");
            // The version must read empty while the link is still down; after traffic the tests
            // expect "0x01".
            Assert.Equal("", cm.CAndMProtocolVersion);
            test.ConnectLink();
            return cm;
        }

        [Fact]
        public void SendAnHdlcCommandAndReceiveItsEcho()
        {
            List<string> events = new List<string>();
            CAndMControl cm = Connected(events);
            string output = Helpers.TempFile(".txt");
            // Receiving is armed before the send, so the single send yields "sent" then
            // "received", and the echoed frame is the address and payload joined: 0001FE2A + 085E.
            cm.CAndMReceiveAfterSend(output, 10, CmUplinkTriggerModeOption.Immediate);
            cm.CAndMSendHdlcCommand("0001FE2A", "085E", 0);
            Assert.Equal(new[] { "sent", "received" }, events);
            Assert.Equal(new[] { "0001FE2A085E" }, File.ReadAllLines(output));
            Assert.Equal("0x01", cm.CAndMProtocolVersion);
            // No rate was set, so 480 is the rate the test expects to be achieved by default.
            Assert.Equal(480, cm.CAndMBitRateAchieved);
        }

        [Fact]
        public void SendAFileAndReceiveAtMostNumberUmtsFramesOfIt()
        {
            List<string> events = new List<string>();
            CAndMControl cm = Connected(events);
            string file = Helpers.TempFile(".txt");
            File.WriteAllLines(file, new[] { "6", "01073E 85E", "abcd" });
            cm.CAndMSendFile(file, 0);
            // Sending a file raises only "sent"; nothing is received until a receive call.
            Assert.Equal(new[] { "sent" }, events);

            string output = Helpers.TempFile(".txt");
            cm.CAndMReceiveImmediate(output, 2, CmUplinkTriggerModeOption.Immediate);
            // Each file line is one frame, padded to whole bytes: "6" becomes "06" and the payload
            // "85E" after the space becomes "085E". At most 2 frames come per call.
            Assert.Equal(new[] { "06", "01073E085E" }, File.ReadAllLines(output));
            cm.CAndMReceiveImmediate(output, 2, CmUplinkTriggerModeOption.Immediate);
            // The second call picks up the frame left over, in upper case from "abcd".
            Assert.Equal(new[] { "ABCD" }, File.ReadAllLines(output));
        }

        [Fact]
        public void PatternSearchStartsAtTheMatchingFrameOrTimesOut()
        {
            List<string> events = new List<string>();
            CAndMControl cm = Connected(events);
            cm.CAndMCaptureTimeout = 250;
            Assert.Equal(250, cm.CAndMCaptureTimeout);
            cm.CAndMSendHdlcCommand("11", "", 0);
            cm.CAndMSendHdlcCommand("2233", "", 0);
            cm.CAndMSendHdlcCommand("44", "", 0);

            string output = Helpers.TempFile(".txt");
            cm.CAndMCaptureTriggerPattern = "0x99";
            // No frame holds 0x99, so the search times out after the 250 set above and no output
            // file is written.
            cm.CAndMReceiveImmediate(output, 5, CmUplinkTriggerModeOption.PatternSearch);
            Assert.Equal("timed out", events[events.Count - 1]);
            Assert.False(File.Exists(output));

            cm.CAndMCaptureTriggerPattern = "0x23";
            cm.CAndMReceiveImmediate(output, 5, CmUplinkTriggerModeOption.PatternSearch);
            Assert.Equal("received", events[events.Count - 1]);
            // 0x23 straddles the bytes of 2233, so the match need not be byte-aligned. Capture
            // starts at that frame, leaves out "11" and, with only two frames left, writes fewer
            // than the 5 asked.
            Assert.Equal(new[] { "2233", "44" }, File.ReadAllLines(output));
        }

        [Fact]
        public void BitRateAdjustment()
        {
            CAndMControl cm = Connected(new List<string>());
            cm.CAndMBitRateAdjustment = CAndMBitRateAdjustment.Manual;
            cm.CAndMBitRate = 240;
            cm.CAndMSendHdlcCommand("01", "", 0);
            Assert.Equal((CAndMBitRateAdjustment.Manual, 240.0, 240.0), (cm.CAndMBitRateAdjustment, cm.CAndMBitRate, cm.CAndMBitRateAchieved));

            cm.CAndMBitRate = 960;
            // The setter takes 960 and 300 without complaint; the test expects the refusal only
            // when sending.
            Assert.Throws<ApplicationException>(() => cm.CAndMSendHdlcCommand("01", "", 0));
            cm.CAndMBitRate = 300;
            Assert.Throws<ApplicationException>(() => cm.CAndMSendHdlcCommand("01", "", 0));
        }

        [Fact]
        public void RefusedSends()
        {
            CAndMControl down = new RETest().GetCAndMControl();
            // A core whose link was never connected refuses to send.
            Assert.Throws<ApplicationException>(() => down.CAndMSendHdlcCommand("01", "", 0));

            CAndMControl cm = Connected(new List<string>());
            Assert.Throws<ApplicationException>(() => cm.CAndMSendHdlcCommand("", "", 0));
            Assert.Throws<ApplicationException>(() => cm.CAndMSendHdlcCommand("01G2", "", 0));
            // An empty address, a non-hex digit and a 0x prefix on the payload are each refused.
            Assert.Throws<ApplicationException>(() => cm.CAndMSendHdlcCommand("01", "0x5E", 0));

            string file = Helpers.TempFile(".txt");
            File.WriteAllLines(file, new[] { "01", "02 03", "zz" });
            Assert.Contains("line 3", Assert.Throws<ApplicationException>(() => cm.CAndMSendFile(file, 0)).Message);
        }
    }
}
