// Replacement of the maker's N5103 downlink libraries (Agilent.BasebandStudio.N5103.Downlink, .FrameBuilder and
// the constant blocks of .Link): carriers, their waveform files, and the samples sent to the device's framer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Agilent.BasebandStudio.N5103.CommonUtilities;
using Agilent.BasebandStudio.N5103.Hardware;

namespace Agilent.BasebandStudio.N5103.FrameBuilder
{
    public class FrameBuilder
    {
        public const uint MAX_NUM_CARRIERS = 24;
    }
}

namespace Agilent.BasebandStudio.N5103.Link
{
    /// <summary>A downlink carrier (AxC): its waveform and where the framer puts it.</summary>
    public class ConstantBlocksController
    {
        private string _file;
        private WaveformType _type;
        private short[] _i;
        private short[] _q;

        internal ConstantBlocksController(int carrierID)
        {
            CarrierID = carrierID;
            Power = 1.0;
        }

        public int CarrierID { get; }

        public int PnAddress { get; set; }

        public int BitLocation { get; set; }

        public bool AutoInsert { get; set; }

        public double Power { get; set; }

        public DataAlignment WaveformAlignment { get; set; }

        /// <summary>Reads a waveform: Bin is little-endian int16 I,Q pairs, Wcdma XML elements with I and Q attributes.</summary>
        public void SetInputWaveformFile(string filename, WaveformType type)
        {
            if (!File.Exists(filename))
                throw new ApplicationException("The waveform file " + filename + " does not exist.");
            List<short> i = new List<short>();
            List<short> q = new List<short>();
            try
            {
                if (type == WaveformType.Bin)
                {
                    byte[] bytes = File.ReadAllBytes(filename);
                    if (bytes.Length % 4 != 0)
                        throw new FormatException();
                    for (int k = 0; k < bytes.Length; k += 4)
                    {
                        i.Add(BitConverter.ToInt16(bytes, k));
                        q.Add(BitConverter.ToInt16(bytes, k + 2));
                    }
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(filename);
                    foreach (XmlElement e in doc.SelectNodes("//*[@I and @Q]"))
                    {
                        i.Add(short.Parse(e.GetAttribute("I"), CultureInfo.InvariantCulture));
                        q.Add(short.Parse(e.GetAttribute("Q"), CultureInfo.InvariantCulture));
                    }
                }
            }
            catch (Exception e) when (e is XmlException || e is FormatException || e is OverflowException)
            {
                throw new ApplicationException(filename + " is not a valid " + type + " waveform file.", e);
            }
            if (i.Count == 0)
                throw new ApplicationException(filename + " holds no waveform samples.");
            _file = filename;
            _type = type;
            _i = i.ToArray();
            _q = q.ToArray();
        }

        public string GetInputWaveformFile()
        {
            return _file;
        }

        public WaveformType GetInputWaveformType()
        {
            if (_file == null)
                throw new ApplicationException("There is no downlink waveform set on this carrier.");
            return _type;
        }

        internal void ClearWaveform()
        {
            _file = null;
            _i = _q = null;
        }

        /// <summary>The I and Q samples as sent: normalised, scaled by Power and kept to width bits.</summary>
        internal int[][] Scale(bool normalize, int width)
        {
            int peak = 0;
            for (int k = 0; k < _i.Length; k++)
                peak = Math.Max(peak, Math.Max(Math.Abs((int)_i[k]), Math.Abs((int)_q[k])));
            double factor = (normalize && peak > 0 ? 32767.0 / peak : 1.0) * Power;
            int[][] iq = { new int[_i.Length], new int[_q.Length] };
            for (int k = 0; k < _i.Length; k++)
            {
                iq[0][k] = (int)Math.Round(_i[k] * factor) >> (16 - width);
                iq[1][k] = (int)Math.Round(_q[k] * factor) >> (16 - width);
            }
            return iq;
        }

        internal bool HasWaveform
        {
            get { return _file != null; }
        }
    }
}

namespace Agilent.BasebandStudio.N5103.Downlink
{
    public enum FramePackingOption { PACKED, FLEXIBLE }

    public delegate void DLCompletedHandler(object sender, EventArgs e);

    /// <summary>The downlink: its carriers and the sample format sent on the CPRI link.</summary>
    public class DownlinkController
    {
        private readonly RETest _core;
        private readonly Link.ConstantBlocksController[] _carriers;

        public event DLCompletedHandler OnDLCompleted;

        internal DownlinkController(RETest core)
        {
            _core = core;
            _carriers = new Link.ConstantBlocksController[FrameBuilder.FrameBuilder.MAX_NUM_CARRIERS];
            for (int i = 0; i < _carriers.Length; i++)
                _carriers[i] = new Link.ConstantBlocksController(i + 1);
            OutputSampleWidth = 16;
        }

        public Link.ConstantBlocksController GetCarrier(int index)
        {
            return _carriers[index];
        }

        public FramePackingOption FramePacking { get; set; }

        public int OutputSampleWidth { get; set; }

        public bool Normalize { get; set; }

        /// <summary>The I,Q pairs of OutputSampleWidth bits one basic frame of 15 W-bit words carries, 24 at most.</summary>
        public int NumberOfCarriersAllowed
        {
            get { return Math.Min(24, 15 * 8 * _core.GetLinkController().RateFactor / (2 * OutputSampleWidth)); }
        }

        public int NumberOfCarriersEnabled
        {
            get { return Array.FindAll(_carriers, c => c.AutoInsert).Length; }
        }

        /// <summary>The samples of each enabled carrier as sent, by carrier ID.</summary>
        internal Dictionary<int, int[][]> Download()
        {
            if (NumberOfCarriersEnabled > NumberOfCarriersAllowed)
                throw new ApplicationException(NumberOfCarriersEnabled + " carriers are enabled; the line rate and sample width allow "
                    + NumberOfCarriersAllowed + ".");
            Dictionary<int, int[][]> sent = new Dictionary<int, int[][]>();
            foreach (Link.ConstantBlocksController c in _carriers)
                if (c.AutoInsert && c.HasWaveform)
                    sent[c.CarrierID] = c.Scale(Normalize, OutputSampleWidth);
            return sent;
        }

        internal void Complete()
        {
            OnDLCompleted?.Invoke(this, EventArgs.Empty);
            _core.Post(MessageType.Info, "Downlink completed.");
        }
    }
}
