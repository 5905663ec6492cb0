using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Agilent.BasebandStudio.N5120.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Moves one setting in each part of RETest away from its default, so a round trip that
        /// drops any of them fails AssertChanged.
        /// </summary>
        private static RETest Changed(string waveform)
        {
            RETest test = new RETest();
            LinkControl link = test.GetLinkControl();
            link.SfpModule = SfpID.Sfp2;
            link.LinkType = LinkType.Passive;
            link.ExternalReferenceFrequency = ReferenceFrequency.MHz30_7200;
            link.GetSfpModule(SfpID.Sfp1).Rate = SfpRate.Reduced;
            ((PmcSerdes)link.GetSfpModule(SfpID.Sfp2).GetSerdes()).BitRate = PmcRate.R2457_6;
            test.GetMarker(MarkerID.Marker2).TimingOffset = 12;
            test.GetDownlink().SampleWidth = 12;
            test.GetDownlink().GetACData(5).SetInputWaveformFile(waveform, WaveformType.Bin);
            test.GetDownlink().GetACData(5).PowerScaling = 0.75;
            test.GetUplink().DestinationType = DestinationType.Ber;
            ((BerControl)test.GetUplink().GetCurrentDestination()).PassFailLimit = 0.125;
            test.GetUplink().DestinationType = DestinationType.File;
            ((HardDisk)test.GetUplink().GetCurrentDestination()).DiskFile = "ul.bin";
            test.GetCAndMControl().CAndMCaptureTriggerPattern = "0xAB";
            test.GetTimingMeasurement().StopTriggerSource = TriggerSource.ULNodeBFrame;
            test.TimingMeasurementOpState = true;
            return test;
        }

        private static void AssertChanged(RETest test, string waveform)
        {
            LinkControl link = test.GetLinkControl();
            Assert.Equal((SfpID.Sfp2, LinkType.Passive, ReferenceFrequency.MHz30_7200, SfpRate.Reduced),
                (link.SfpModule, link.LinkType, link.ExternalReferenceFrequency, link.GetSfpModule(SfpID.Sfp1).Rate));
            Assert.Equal(PmcRate.R2457_6, ((PmcSerdes)link.GetSfpModule(SfpID.Sfp2).GetSerdes()).BitRate);
            Assert.Equal(12, test.GetMarker(MarkerID.Marker2).TimingOffset);
            ACData ac = test.GetDownlink().GetACData(5);
            Assert.Equal((12, waveform, WaveformType.Bin, 0.75), (test.GetDownlink().SampleWidth, ac.GetInputWaveformFile(), ac.GetInputWaveformType(), ac.PowerScaling));
            // This is read while File is still the destination. The next line switches to Ber, and
            // callers must undo that switch.
            Assert.Equal("ul.bin", ((HardDisk)test.GetUplink().GetCurrentDestination()).DiskFile);
            test.GetUplink().DestinationType = DestinationType.Ber;
            Assert.Equal(0.125, ((BerControl)test.GetUplink().GetCurrentDestination()).PassFailLimit);
            Assert.Equal("0xAB", test.GetCAndMControl().CAndMCaptureTriggerPattern);
            Assert.Equal(TriggerSource.ULNodeBFrame, test.GetTimingMeasurement().StopTriggerSource);
            Assert.True(test.TimingMeasurementOpState);
        }

        [Fact]
        public void SaveAndOpenASettingsFile()
        {
            string waveform = Helpers.BinWaveform(1, 2);
            string file = Helpers.TempFile(".xml");
            // Only the waveform's path is compared after opening, not its contents.
            Changed(waveform).SaveSettingsFile(file);
            RETest test = new RETest();
            test.OpenSettingsFile(file);
            AssertChanged(test, waveform);
        }

        [Fact]
        public void SaveAndOpenAQuickSetupReinstallsTheHardwareSystem()
        {
            string waveform = Helpers.BinWaveform(1, 2);
            string file = Helpers.TempFile(".QuickSetup");
            Changed(waveform).SaveQuickSetup(file);
            RETest test = new RETest();
            test.OpenQuickSetup(file);
            AssertChanged(test, waveform);
            Assert.Equal(100, test.RunDiagnosticTest());

            // a file whose CurrentComponent holds no settings reinstalls the hardware and keeps the settings
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(file);
            doc.SelectSingleNode("//CurrentComponent").RemoveAll();
            doc.Save(file);
            test.OpenQuickSetup(file);
            test.OpenSettingsFile(file);
            // AssertChanged left Ber as the destination, so File is selected again before
            // checking.
            test.GetUplink().DestinationType = DestinationType.File;
            AssertChanged(test, waveform);

            test.ConnectLink();
            int bfn = test.GetLinkControl().BfnCount;
            // The reinstalled hardware still brings the link up and keeps BfnCount advancing.
            Assert.True(SpinWait.SpinUntil(() => test.GetLinkControl().BfnCount != bfn, 5000));
        }

        [Fact]
        public void OpeningIsRefusedWhileTheLinkIsUpOrForAFileThatIsNotXml()
        {
            string file = Helpers.TempFile(".xml");
            RETest test = new RETest();
            test.SaveSettingsFile(file);
            test.ConnectLink();
            // Both kinds of open are refused while the link is up.
            Assert.Throws<ApplicationException>(() => test.OpenSettingsFile(file));
            Assert.Throws<ApplicationException>(() => test.OpenQuickSetup(file));
            test.DisconnectLink();

            File.WriteAllText(file, "not a settings file");
            // A file that is not XML throws a plain Exception with this message, not an
            // ApplicationException.
            Assert.Equal(file + " is an invalid Settings File", Assert.Throws<Exception>(() => test.OpenSettingsFile(file)).Message);
        }

        [Fact]
        public void ResetBringsBackTheDefaults()
        {
            RETest test = Changed(Helpers.BinWaveform(1, 2));
            test.Reset();
            string reset = Helpers.TempFile(".xml");
            string fresh = Helpers.TempFile(".xml");
            test.SaveSettingsFile(reset);
            new RETest().SaveSettingsFile(fresh);
            // After Reset, the saved file is identical text to one saved from a fresh RETest.
            Assert.Equal(File.ReadAllText(fresh), File.ReadAllText(reset));
            Assert.Null(test.GetDownlink().GetACData(5).GetInputWaveformFile());
            Assert.Equal((SfpID.Sfp1, 1.0, 16), (test.GetLinkControl().SfpModule, test.GetDownlink().GetACData(5).PowerScaling, test.GetDownlink().SampleWidth));
        }
    }
}
