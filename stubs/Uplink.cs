// Replacement of the maker's N5103 uplink library (Agilent.BasebandStudio.N5103.Uplink): the RE on the far end
// (stand-in) returns the AxC the downlink sent, and the uplink hands it to a file, the VSA or the BER measurement.
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.BasebandStudio.N5103.CommonUtilities;
using Agilent.BasebandStudio.N5103.Hardware;

namespace Agilent.BasebandStudio.N5103.Uplink
{
    public enum SampleWidth
    {
        SampleWidth4 = 4, SampleWidth5, SampleWidth6, SampleWidth7, SampleWidth8, SampleWidth9, SampleWidth10
    }

    public enum FramePackingOption { Packed, Flexible }

    public enum DestinationTypeEnum { FileDestination, VSADestination, BERDestination }

    public delegate void UplinkCaptureCompleteHandler(object sender, EventArgs e);

    /// <summary>The uplink capture.</summary>
    public class UplinkController
    {
        private readonly RETest _core;
        private readonly BER.BerController _ber = new BER.BerController();

        public event UplinkCaptureCompleteHandler OnULCaptureCompleteEvent;

        internal UplinkController(RETest core)
        {
            _core = core;
            AntennaCarrierID = 1;
            SampleWidth = SampleWidth.SampleWidth10;
        }

        public int AntennaCarrierID { get; set; }

        public SampleWidth SampleWidth { get; set; }

        public OverSamplingRatio OverSamplingRatio { get; set; }

        public FramePackingOption FramePacking { get; set; }

        public int WordAddress { get; set; }

        public int BitAddress { get; set; }

        public DestinationTypeEnum DestinationType { get; set; }

        public string FileName { get; set; }

        public long NumberOfSamples { get; set; }

        public BER.BerController GetBerController()
        {
            return _ber;
        }

        /// <summary>Captures the AxC of AntennaCarrierID from what the downlink sent with samples of downlinkWidth bits.</summary>
        internal void Capture(Dictionary<int, int[][]> sent, int downlinkWidth)
        {
            int osr = OverSamplingRatio == OverSamplingRatio.OverSamplingRatio2 ? 2 : 4;
            int[][] axc;
            if (!sent.TryGetValue(AntennaCarrierID, out axc))
            {
                _core.Post(MessageType.Warning, "No downlink carrier has the ID " + AntennaCarrierID + ": the uplink carries zeros.");
                axc = new int[][] { new int[1], new int[1] };
            }
            long n = DestinationType == DestinationTypeEnum.BERDestination ? (long)_ber.BitsNeeded * osr : NumberOfSamples;
            int shift = downlinkWidth - (int)SampleWidth;
            int[][] iq = { new int[n], new int[n] };
            for (int c = 0; c < 2; c++)
                for (long k = 0; k < n; k++)
                {
                    int s = axc[c][k / osr % axc[c].Length];
                    iq[c][k] = shift >= 0 ? s >> shift : s << -shift;
                }

            if (DestinationType == DestinationTypeEnum.FileDestination)
                using (BinaryWriter w = new BinaryWriter(File.Create(FileName)))
                    for (long k = 0; k < n; k++)
                    {
                        w.Write((short)iq[0][k]);
                        w.Write((short)iq[1][k]);
                    }
            else if (DestinationType == DestinationTypeEnum.VSADestination)
                Vsa.Take(_core, iq);
            else
                _ber.Deliver(iq, osr);

            OnULCaptureCompleteEvent?.Invoke(this, EventArgs.Empty);
            _core.Post(MessageType.Info, "Uplink capture completed: " + n + " I,Q pairs.");
        }
    }
}
