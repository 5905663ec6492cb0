using System;
using Xunit;

namespace Agilent.BasebandStudio.N5120.Tests
{
    public class BerTests
    {
        /// <summary>PN9, x^9 + x^5 + 1 with all ones as seed: 1 is a negative sample.</summary>
        private static short[] Pn9Waveform(int phase, params int[] flippedI)
        {
            bool[] s = new bool[511];
            // The first nine bits are the all-ones seed; after that s[n] = s[n-9] xor s[n-5], so
            // s[9] = s[0] xor s[4] = false.
            for (int n = 0; n < 511; n++)
                s[n] = n < 9 || s[n - 9] ^ s[n - 5];
            short[] iq = new short[1022];
            for (int k = 0; k < 511; k++)
            {
                // Phase rotates the sequence: with phase 100, sample 0 carries bit 100. A true bit
                // becomes -1000 and a false one 1000.
                short sample = (short)(s[(k + phase) % 511] ? -1000 : 1000);
                iq[2 * k] = (short)(Array.IndexOf(flippedI, k) >= 0 ? -sample : sample);
                iq[2 * k + 1] = sample;
            }
            return iq;
        }

        private static RETest Player(short[] waveform, out BerControl ber)
        {
            RETest test = new RETest();
            // The destination must be BER before GetCurrentDestination is read, or the cast to
            // BerControl would fail.
            test.GetUplink().DestinationType = DestinationType.Ber;
            ber = (BerControl)test.GetUplink().GetCurrentDestination();
            ACData ac = test.GetDownlink().GetACData(0);
            ac.SetInputWaveformFile(Helpers.BinWaveform(waveform), WaveformType.Bin);
            ac.IsEnabled = true;
            test.UplinkOpState = true;
            test.DownlinkOpState = true;
            // The link is connected but nothing plays yet; each test calls Start itself.
            test.ConnectLink();
            return test;
        }

        [Fact]
        public void MeasureTheBitErrorRateOfAPn9Carrier()
        {
            RETest test = Player(Pn9Waveform(0), out BerControl ber);
            ber.ScramblingCode = 17;
            ber.DpdchDataType = DpdchDataType.RMC_12_2;
            ber.TargetChannel = Channel.Dpdch;
            ber.FrameTriggerDelay = 3;
            ber.NumberOfBitsOrBlocks = 1000;
            ber.PassFailLimit = 0.01;
            // Besides the six values just set, this pins the defaults the test never sets: BER
            // type, automatic frame sync, DPCCH slot format 0 and DPDCH slot format 2.
            Assert.Equal((17, DpdchDataType.RMC_12_2, Channel.Dpdch, 3, 1000, 0.01, BerMeasurement.Ber, FrameSynchronizationMode.Auto, 0, 2),
                (ber.ScramblingCode, ber.DpdchDataType, ber.TargetChannel, ber.FrameTriggerDelay, ber.NumberOfBitsOrBlocks, ber.PassFailLimit,
                 ber.MeasurementType, ber.FrameSynchronizationMode, ber.DpcchSlotFormat, ber.DpdchSlotFormat));

            ber.StartMeasurement();
            test.Start();
            BerResult result = ber.GetBerResult();
            Assert.Equal((1000, 0, 0.0, 0.0, true),
                (result.GetTotalBitsOrBlocks(), result.GetErrorBitsOrBlocks(), result.GetBerOrBlerResult(), result.GetPilotBerResult(), result.HasPassed()));
        }

        [Fact]
        public void FlippedSamplesAreCountedAndTheLimitDecides()
        {
            // each flipped I sample comes twice in 1000 bits of the 511-sample waveform
            RETest test = Player(Pn9Waveform(0, 10, 20, 30), out BerControl ber);
            ber.NumberOfBitsOrBlocks = 1000;
            ber.PassFailLimit = 0.006;
            test.Start();
            ber.StartMeasurement();
            BerResult result = ber.GetBerResult();
            // 1000 bits wrap the 511 samples, so the flips at 10, 20 and 30 recur at 521, 531 and
            // 541: 6 / 1000 = 0.006, which passes a limit of exactly 0.006.
            Assert.Equal((6, 0.006, 0.0, true), (result.GetErrorBitsOrBlocks(), result.GetBerOrBlerResult(), result.GetPilotBerResult(), result.HasPassed()));

            ber.PassFailLimit = 0.005;
            ber.StartMeasurement();
            // The BerResult read earlier is checked again, so the test expects that same object to
            // follow the new measurement against the 0.005 limit.
            Assert.False(result.HasPassed());
        }

        [Fact]
        public void PilotBerFollowsTheQSamples()
        {
            short[] waveform = Pn9Waveform(0);
            // Negates Q of sample 7 only; over 511 bits that gives a pilot BER of 1/511 and no
            // data errors.
            waveform[2 * 7 + 1] = (short)-waveform[2 * 7 + 1];
            RETest test = Player(waveform, out BerControl ber);
            ber.NumberOfBitsOrBlocks = 511;
            ber.StartMeasurement();
            test.Start();
            Assert.Equal(0, ber.GetBerResult().GetErrorBitsOrBlocks());
            Assert.Equal(1.0 / 511, ber.GetBerResult().GetPilotBerResult());
        }

        [Fact]
        public void StopMeasurementCancelsAStartedMeasurement()
        {
            RETest test = Player(Pn9Waveform(0), out BerControl ber);
            ber.NumberOfBitsOrBlocks = 100;
            ber.StartMeasurement();
            ber.StopMeasurement();
            test.Start();
            // Stopped before playing, the measurement counts no bits at all.
            Assert.Equal(0, ber.GetBerResult().GetTotalBitsOrBlocks());
        }

        [Fact]
        public void StartingAfterPlayingHasStoppedMeasuresNothing()
        {
            RETest test = Player(Pn9Waveform(0), out BerControl ber);
            ber.NumberOfBitsOrBlocks = 100;
            test.Start();
            test.Stop();
            // A measurement started after Stop finds nothing to count.
            ber.StartMeasurement();
            Assert.Equal(0, ber.GetBerResult().GetTotalBitsOrBlocks());
        }

        [Fact]
        public void AutoFrameSyncFindsAShiftedPhaseAndFixedDoesNot()
        {
            RETest test = Player(Pn9Waveform(100), out BerControl ber);
            ber.NumberOfBitsOrBlocks = 511;
            test.Start();
            ber.StartMeasurement();
            Assert.Equal(0, ber.GetBerResult().GetErrorBitsOrBlocks());

            ber.FrameSynchronizationMode = FrameSynchronizationMode.Manual;
            ber.StartMeasurement();
            Assert.True(ber.GetBerResult().GetErrorBitsOrBlocks() > 100);
            Assert.True(ber.GetBerResult().GetPilotBerResult() > 0.2);
        }

        [Fact]
        public void BlerCountsABlockOnceHoweverManyOfItsBitsAreWrong()
        {
            // With two blocks, the expected counts put flipped samples 1 to 3 in the first block
            // and sample 300 in the second.
            RETest test = Player(Pn9Waveform(0, 1, 2, 3, 300), out BerControl ber);
            ber.MeasurementType = BerMeasurement.Bler;
            ber.NumberOfBitsOrBlocks = 2;
            ber.PassFailLimit = 0.5;
            test.Start();
            ber.StartMeasurement();
            BerResult result = ber.GetBerResult();
            Assert.Equal((2, 2, 1.0), (result.GetTotalBitsOrBlocks(), result.GetErrorBitsOrBlocks(), result.GetBerOrBlerResult()));

            // Playing is stopped before the waveform is swapped and started again; with only 1, 2
            // and 3 flipped, one block of two is wrong, 0.5, which passes a 0.5 limit.
            test.Stop();
            test.GetDownlink().GetACData(0).SetInputWaveformFile(Helpers.BinWaveform(Pn9Waveform(0, 1, 2, 3)), WaveformType.Bin);
            test.Start();
            ber.StartMeasurement();
            Assert.Equal((1, 0.5, true), (result.GetErrorBitsOrBlocks(), result.GetBerOrBlerResult(), result.HasPassed()));
        }
    }
}
