// Plain stand-in for the maker's WCDMA BER engine (Agilent.BasebandStudio.N5103.BER): data bits are the signs of
// the uplink's I samples, pilot bits the signs of Q (negative = 1), each compared with PN9 (x^9 + x^5 + 1, seed all ones).
using System;

namespace Agilent.BasebandStudio.N5103.BER
{
    public enum DPDCHDataType { PN9, RMC_12_2 }

    public enum MeasurementType { BER, BLER }

    public enum TargetChannel { DPDCH, DCH1, DCH2 }

    public enum FrameSynchronizationMode { AUTO, FIXED, CALIBRATION }

    public enum PassFail { FAIL, PASS }

    public class BerData
    {
    }

    /// <summary>The BER measurement: it measures once it is started and the uplink has delivered while playing.</summary>
    public class BerController
    {
        private const int BlockBits = 244;
        private static readonly bool[] Pn9 = MakePn9();
        private bool _started;
        private bool[][] _bits;

        public int ScramblingCode { get; set; }

        public int DPCCHSlotFormat
        {
            get { return 0; }
        }

        public int DPDCHSlotFormat
        {
            get { return 2; }
        }

        public DPDCHDataType DPDCHDataType { get; set; }

        public MeasurementType MeasurementType { get; set; }

        public int NumberOfBitsOrBlocks { get; set; }

        public TargetChannel TargetChannel { get; set; }

        public double PassFailLimit { get; set; }

        public FrameSynchronizationMode FrameSynchronizationMode { get; set; }

        public int FrameTriggerDelay { get; set; }

        public int TotalBitsBlocks { get; private set; }

        public int ErrorBitsBlocks { get; private set; }

        public double BEROrBLERResult { get; private set; }

        public PassFail PassFailResult { get; private set; }

        public double PilotBERResult { get; private set; }

        public void StartBerMeasurement()
        {
            _started = true;
            if (_bits != null)
                Measure();
        }

        public void StopBerMeasurement()
        {
            _started = false;
        }

        internal int BitsNeeded
        {
            get { return MeasurementType == MeasurementType.BLER ? NumberOfBitsOrBlocks * BlockBits : NumberOfBitsOrBlocks; }
        }

        /// <summary>The uplink's samples, osr samples a bit.</summary>
        internal void Deliver(int[][] iq, int osr)
        {
            _bits = new bool[2][];
            for (int c = 0; c < 2; c++)
            {
                _bits[c] = new bool[iq[c].Length / osr];
                for (int k = 0; k < _bits[c].Length; k++)
                    _bits[c][k] = iq[c][k * osr] < 0;
            }
            if (_started)
                Measure();
        }

        /// <summary>Playing has stopped: what the uplink delivered is gone.</summary>
        internal void EndPlay()
        {
            _bits = null;
        }

        private void Measure()
        {
            _started = false;
            bool[] dataErrors = Errors(_bits[0]);
            bool[] pilotErrors = Errors(_bits[1]);
            int blockSize = MeasurementType == MeasurementType.BLER ? BlockBits : 1;
            int total = dataErrors.Length / blockSize;
            int errors = 0;
            for (int b = 0; b < total; b++)
                if (Array.IndexOf(dataErrors, true, b * blockSize, blockSize) >= 0)
                    errors++;
            TotalBitsBlocks = total;
            ErrorBitsBlocks = errors;
            BEROrBLERResult = (double)errors / total;
            PassFailResult = BEROrBLERResult <= PassFailLimit ? PassFail.PASS : PassFail.FAIL;
            PilotBERResult = (double)Array.FindAll(pilotErrors, e => e).Length / pilotErrors.Length;
        }

        /// <summary>Per bit, whether it differs from PN9 at the phase frame synchronization finds.</summary>
        private bool[] Errors(bool[] bits)
        {
            int phase = 0;
            if (FrameSynchronizationMode != FrameSynchronizationMode.FIXED)
            {
                int fewest = int.MaxValue;
                for (int p = 0; p < Pn9.Length; p++)
                {
                    int errors = 0;
                    for (int k = 0; k < Math.Min(Pn9.Length, bits.Length); k++)
                        if (bits[k] != Pn9[(k + p) % Pn9.Length])
                            errors++;
                    if (errors < fewest)
                    {
                        fewest = errors;
                        phase = p;
                    }
                }
            }
            bool[] result = new bool[bits.Length];
            for (int k = 0; k < bits.Length; k++)
                result[k] = bits[k] != Pn9[(k + phase) % Pn9.Length];
            return result;
        }

        private static bool[] MakePn9()
        {
            bool[] s = new bool[511];
            for (int n = 0; n < s.Length; n++)
                s[n] = n < 9 || s[n - 9] ^ s[n - 5];
            return s;
        }
    }
}
