using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Agilent.BasebandStudio.N5120.Tests
{
    public class PlayTests
    {
        [Fact]
        public void DownlinkCarriersAndSettings()
        {
            Downlink dl = new RETest().GetDownlink();
            // Carriers are indexed 0 to 23, and CarrierID is the index plus one.
            Assert.Throws<ArgumentOutOfRangeException>(() => dl.GetACData(24));
            ACData ac = dl.GetACData(23);
            Assert.Equal(24, ac.CarrierID);
            Assert.Null(ac.GetInputWaveformFile());
            // Without a waveform the type query throws this exact message, while the file query
            // returns null.
            Assert.Equal("There is no downlink waveform set on this carrier.", Assert.Throws<ApplicationException>(() => ac.GetInputWaveformType()).Message);

            string bin = Helpers.BinWaveform(1, 2, 3, 4);
            ac.SetInputWaveformFile(bin, WaveformType.Bin);
            Assert.Equal(bin, ac.GetInputWaveformFile());
            Assert.Equal(WaveformType.Bin, ac.GetInputWaveformType());
            string wcdma = Helpers.TempFile(".xml");
            File.WriteAllText(wcdma, "<Waveform><Sample I='1' Q='-1'/><Sample I='2' Q='-2'/></Waveform>");
            ac.SetInputWaveformFile(wcdma, WaveformType.Wcdma);
            Assert.Equal(WaveformType.Wcdma, ac.GetInputWaveformType());
            // TempFile only builds a path, so this file does not exist. The failed set keeps the
            // previous waveform.
            Assert.Throws<ApplicationException>(() => ac.SetInputWaveformFile(Helpers.TempFile(".bin"), WaveformType.Bin));
            Assert.Equal(wcdma, ac.GetInputWaveformFile());

            ac.WordAddress = 3;
            ac.BitAddress = 5;
            ac.IsEnabled = true;
            ac.PowerScaling = 0.5;
            ac.Alignment = Alignment.LeadingZeros;
            Assert.Equal((3, 5, true, 0.5, Alignment.LeadingZeros), (ac.WordAddress, ac.BitAddress, ac.IsEnabled, ac.PowerScaling, ac.Alignment));
            // PowerScaling is set per carrier and defaults to 1.0.
            Assert.Equal(1.0, dl.GetACData(0).PowerScaling);

            dl.FramePackingType = FramePacking.Flexible;
            dl.ApplyNormalization = true;
            // At the default 16-bit width 3 carriers fit; at 8 bits, 7 fit.
            Assert.Equal((FramePacking.Flexible, true, 16), (dl.FramePackingType, dl.ApplyNormalization, dl.SampleWidth));
            Assert.Equal(3, dl.NumCarriersAllowed);
            dl.SampleWidth = 8;
            Assert.Equal(7, dl.NumCarriersAllowed);
            // Only carrier index 23 is enabled here.
            Assert.Equal(1, dl.NumCarriersEnabled);
        }

        [Fact]
        public void MalformedWaveformFilesAreRefused()
        {
            ACData ac = new RETest().GetDownlink().GetACData(0);
            string bin = Helpers.TempFile(".bin");
            File.WriteAllBytes(bin, new byte[] { 1, 2, 3 });
            // Three bytes is not a whole number of int16 samples.
            Assert.Throws<ApplicationException>(() => ac.SetInputWaveformFile(bin, WaveformType.Bin));
            string wcdma = Helpers.TempFile(".xml");
            File.WriteAllText(wcdma, "<Waveform><Sample I='x' Q='1'/></Waveform>");
            Assert.Throws<ApplicationException>(() => ac.SetInputWaveformFile(wcdma, WaveformType.Wcdma));
            // Neither failed set leaves a waveform behind.
            Assert.Null(ac.GetInputWaveformFile());
        }

        [Fact]
        public void UplinkSettingsAndDestinations()
        {
            Uplink ul = new RETest().GetUplink();
            Assert.Equal((1, 10), (ul.CarrierID, ul.SampleWidth));
            ul.SampleWidth = 11;
            // Widths 11 and 3 are ignored without an exception, while the 4 set below is kept.
            ul.SampleWidth = 3;
            Assert.Equal(10, ul.SampleWidth);
            ul.SampleWidth = 4;
            ul.CarrierID = 2;
            ul.OverSamplingRatio = OverSamplingRatio.Four;
            ul.FramePackingType = FramePacking.Flexible;
            ul.WordAddress = 9;
            ul.BitAddress = 1;
            Assert.Equal((2, 4, OverSamplingRatio.Four, FramePacking.Flexible, 9, 1),
                (ul.CarrierID, ul.SampleWidth, ul.OverSamplingRatio, ul.FramePackingType, ul.WordAddress, ul.BitAddress));

            HardDisk disk = Assert.IsType<HardDisk>(ul.GetCurrentDestination());
            disk.DiskFile = "capture.bin";
            disk.NumberOfSamples = 12;
            Assert.Throws<ArgumentOutOfRangeException>(() => disk.NumberOfSamples = -1);
            // Fetching the destination again returns the settings made on it.
            disk = (HardDisk)ul.GetCurrentDestination();
            Assert.Equal(("capture.bin", 12), (disk.DiskFile, disk.NumberOfSamples));
            Assert.False(ul.IsConnectedToVsa);

            ul.DestinationType = DestinationType.Vsa;
            Assert.IsType<VSA>(ul.GetCurrentDestination());
            Assert.True(ul.IsConnectedToVsa);
            ul.DestinationType = DestinationType.Ber;
            Assert.IsType<BerControl>(ul.GetCurrentDestination());
            Assert.Equal(DestinationType.Ber, ul.DestinationType);
        }

        /// <summary>The flow of RETest.Main on the simulated system, with carrier 0 playing to a capture file.</summary>
        private static RETest Player(string waveform, string capture, List<MessageReportedEventArgs> messages = null)
        {
            RETest test = new RETest();
            if (messages != null)
                test.MessageReported += (sender, e) => messages.Add(e);
            Uplink ul = test.GetUplink();
            ul.DestinationType = DestinationType.File;
            HardDisk disk = (HardDisk)ul.GetCurrentDestination();
            disk.DiskFile = capture;
            // NumberOfSamples counts I,Q pairs, so 6 pairs give 12 shorts in the capture, with the
            // waveform wrapping as needed.
            disk.NumberOfSamples = 6;
            ACData ac = test.GetDownlink().GetACData(0);
            ac.SetInputWaveformFile(waveform, WaveformType.Bin);
            ac.IsEnabled = true;
            test.UplinkOpState = true;
            test.DownlinkOpState = true;
            // The link is left down, and each test connects it itself.
            return test;
        }

        [Fact]
        public void PlayADownlinkCarrierIntoAnUplinkCaptureFile()
        {
            string capture = Helpers.TempFile(".bin");
            List<MessageReportedEventArgs> messages = new List<MessageReportedEventArgs>();
            RETest test = Player(Helpers.BinWaveform(1000, -2000, 3000, -4000), capture, messages);
            test.GetDownlink().ApplyNormalization = true;
            test.GetDownlink().GetACData(0).PowerScaling = 0.25;
            ACData other = test.GetDownlink().GetACData(1);
            // Index 1 is CarrierID 2, which the uplink does not capture. Its ±30000 peak also
            // leaves carrier 0's normalisation unchanged.
            other.SetInputWaveformFile(Helpers.BinWaveform(-30000, 30000), WaveformType.Bin);
            other.IsEnabled = true;
            List<string> done = new List<string>();
            test.GetDownlink().DLCompleted += (sender, e) => done.Add("DL");
            test.GetUplink().ULCompleted += (sender, e) => done.Add("UL");

            // Starting before the link is connected is refused.
            Assert.Throws<ApplicationException>(() => test.Start());
            test.ConnectLink();
            test.Start();
            test.Stop();

            // The downlink completes before the uplink.
            Assert.Equal(new[] { "DL", "UL" }, done);
            // normalised to 32767 peak, power 0.25, 16 bits, then 10 uplink bits, each sample twice
            Assert.Equal(new short[] { 32, -64, 32, -64, 96, -128, 96, -128, 32, -64, 32, -64 }, Helpers.ReadBin(capture));
            Assert.Contains(messages, m => m.MessageType == MessageType.Info && m.Message.Contains("Playing started"));
            Assert.Contains(messages, m => m.MessageType == MessageType.Info && m.Message.Contains("Downlink completed"));
            Assert.Contains(messages, m => m.MessageType == MessageType.Info && m.Message.Contains("Uplink capture completed"));
            Assert.Contains(messages, m => m.MessageType == MessageType.Info && m.Message.Contains("Playing stopped"));
        }

        [Fact]
        public void UplinkWiderThanTheDownlinkShiftsLeftAndOversamplesFourTimes()
        {
            string capture = Helpers.TempFile(".bin");
            RETest test = Player(Helpers.BinWaveform(1000, -2000), capture);
            test.GetDownlink().SampleWidth = 8;
            test.GetUplink().OverSamplingRatio = OverSamplingRatio.Four;
            test.ConnectLink();
            test.Start();
            // The 16-bit file samples are cut to 8 bits (1000 → 3, −2000 → −8), then shifted left
            // 2 for the 10-bit uplink: 12 and −32. Each pair appears four times, wrapping to fill
            // 6 pairs.
            Assert.Equal(new short[] { 12, -32, 12, -32, 12, -32, 12, -32, 12, -32, 12, -32 }, Helpers.ReadBin(capture));
        }

        [Fact]
        public void AnUplinkCarrierIdNoDownlinkCarrierHasCarriesZerosWithAWarning()
        {
            string capture = Helpers.TempFile(".bin");
            List<MessageReportedEventArgs> messages = new List<MessageReportedEventArgs>();
            RETest test = Player(Helpers.BinWaveform(1000, -2000), capture, messages);
            test.GetUplink().CarrierID = 5;
            test.ConnectLink();
            test.Start();
            // No enabled carrier has CarrierID 5, so 6 zero pairs are captured.
            Assert.Equal(new short[12], Helpers.ReadBin(capture));
            Assert.Contains(messages, m => m.MessageType == MessageType.Warning);
        }

        [Fact]
        public void MoreEnabledCarriersThanAllowedAreRefused()
        {
            RETest test = Player(Helpers.BinWaveform(1, 1), Helpers.TempFile(".bin"));
            for (int i = 0; i < 4; i++)
                test.GetDownlink().GetACData(i).IsEnabled = true;
            test.ConnectLink();
            // Four enabled carriers exceed the three allowed at 16 bits, but three are accepted.
            Assert.Throws<ApplicationException>(() => test.Start());
            test.GetDownlink().GetACData(3).IsEnabled = false;
            test.Start();
        }

        [Fact]
        public void TheVsaDestinationCompletesToo()
        {
            List<MessageReportedEventArgs> messages = new List<MessageReportedEventArgs>();
            // The VSA destination needs no capture file; it receives the 6 pairs.
            RETest test = Player(Helpers.BinWaveform(1, 1), null, messages);
            test.GetUplink().DestinationType = DestinationType.Vsa;
            bool completed = false;
            test.GetUplink().ULCompleted += (sender, e) => completed = true;
            test.ConnectLink();
            test.Start();
            Assert.True(completed);
            Assert.Contains(messages, m => m.Message.Contains("VSA received 6"));
        }

        [Fact]
        public void AfterExitTheLinkIsDownAndNothingPlays()
        {
            RETest test = Player(Helpers.BinWaveform(1, 1), Helpers.TempFile(".bin"));
            test.ConnectLink();
            test.Start();
            test.Exit();
            Assert.Equal(LinkSetupState.ResetState, test.GetLinkControl().CurrentLinkState);
            // Exit brings the link down, so Start is refused and Reset is allowed.
            Assert.Throws<ApplicationException>(() => test.Start());
            test.Reset();
        }
    }
}
