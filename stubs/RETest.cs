// Replacement of the maker's N5103 RE test core (Agilent.BasebandStudio.N5103.RETest): the controllers, the
// hardware system with its licence check, the hardware status thread, playing, and the settings.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Agilent.BasebandStudio.Licensing;
using Agilent.BasebandStudio.N5103.CommonUtilities;
using Agilent.BasebandStudio.N5103.Hardware;
using Agilent.BasebandStudio.N5103.HardwareSystem;

namespace Agilent.BasebandStudio.N5103
{
    /// <summary>The RE test core.</summary>
    public class RETest
    {
        private static readonly string[] LicensedFeatures = { "N5103A" };
        private readonly MessageMonitorModel _messages = new MessageMonitorModel();
        private readonly Link.LinkController _link;
        private readonly Marker.MarkerController _marker;
        private readonly Downlink.DownlinkController _downlink;
        private readonly Uplink.UplinkController _uplink;
        private readonly CandM.CmController _candm;
        private readonly TimingMeasurement.TMController _tm;
        private readonly bool _hwStatus;
        private readonly string _defaults;
        private Timer _hwStatusThread;
        private N5101A_N5103A_HwSystem _hw;
        private bool _playing;

        /// <param name="hwStatus">true starts the hardware status thread</param>
        public RETest(bool hwStatus)
        {
            _link = new Link.LinkController(this);
            _marker = new Marker.MarkerController(_link);
            _downlink = new Downlink.DownlinkController(this);
            _uplink = new Uplink.UplinkController(this);
            _candm = new CandM.CmController(_link);
            _tm = new TimingMeasurement.TMController(this);
            _hwStatus = hwStatus;
            StartHwStatusThread();

            StringWriter defaults = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(defaults))
            {
                w.WriteStartElement("N5103Component");
                Export(w);
                w.WriteEndElement();
            }
            _defaults = defaults.ToString();
        }

        public bool UplinkOpState { get; set; }

        public bool DownlinkOpState { get; set; }

        public bool TimingMeasurementOpState { get; set; }

        public MessageMonitorModel GetMessageMonitorModel()
        {
            return _messages;
        }

        public Link.LinkController GetLinkController()
        {
            return _link;
        }

        public Marker.MarkerController GetMarkerController()
        {
            return _marker;
        }

        public Downlink.DownlinkController GetDownlinkController()
        {
            return _downlink;
        }

        public Uplink.UplinkController GetUplinkController()
        {
            return _uplink;
        }

        public CandM.CmController GetCAndMController()
        {
            return _candm;
        }

        public TimingMeasurement.TMController GetTMController()
        {
            return _tm;
        }

        public N5101A_N5103A_HwSystem GetHardwareSystem()
        {
            return _hw;
        }

        /// <summary>Installs a hardware system; a card needs a licence, the simulated system none.</summary>
        public void SetHardwareSystem(N5101A_N5103A_HwSystem hw)
        {
            if (hw.CardName != null)
            {
                bool licensed = false;
                if (Directory.Exists(FlexLM.LicenseDirectoryBase))
                    foreach (string dir in Directory.GetDirectories(FlexLM.LicenseDirectoryBase))
                        licensed |= FlexLM.Instance.GetFeatureInfo(dir, LicensedFeatures) != null;
                if (!licensed)
                    throw new InvalidLicenseException("No licence for " + string.Join(", ", LicensedFeatures) + " was found.");
            }
            _hw = hw;
            StartHwStatusThread();
        }

        public bool IsSimulated()
        {
            return _hw == null || _hw.CardName == null;
        }

        public bool IsLinkConnected()
        {
            return _link.IsUp;
        }

        public bool IsPlaying()
        {
            return _playing;
        }

        public void ConnectLink()
        {
            _link.Connect();
        }

        public void DisconnectLink()
        {
            Stop();
            _link.Disconnect();
        }

        /// <summary>Plays the downlink, then the uplink, then the timing measurement, as their op states say.</summary>
        public void Start()
        {
            if (!IsLinkConnected())
                throw new ApplicationException("The link is not connected: please connect the link first.");
            Dictionary<int, int[][]> sent = DownlinkOpState ? _downlink.Download() : new Dictionary<int, int[][]>();
            _playing = true;
            Post(MessageType.Info, "Playing started.");
            if (DownlinkOpState)
                _downlink.Complete();
            if (UplinkOpState)
                _uplink.Capture(sent, _downlink.OutputSampleWidth);
            if (TimingMeasurementOpState)
                _tm.Measure();
        }

        public void Stop()
        {
            if (!_playing)
                return;
            _playing = false;
            _uplink.GetBerController().EndPlay();
            Post(MessageType.Info, "Playing stopped.");
        }

        public void Exit()
        {
            DisconnectLink();
            DisposeHwStatusThread();
            if (_hw != null)
                _hw.OnN5101A_N5103A_HwSystemEvent(true);
        }

        public void DisposeHwStatusThread()
        {
            if (_hwStatusThread != null)
                _hwStatusThread.Dispose();
            _hwStatusThread = null;
        }

        /// <summary>Writes every controller's settings and the op states.</summary>
        public void Export(XmlWriter w)
        {
            foreach (KeyValuePair<string, object> part in Parts())
            {
                w.WriteStartElement(part.Key);
                foreach (PropertyInfo p in Settings(part.Value))
                {
                    object value = p.GetValue(part.Value, null);
                    if (value != null)
                        w.WriteAttributeString(p.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
                Link.ConstantBlocksController carrier = part.Value as Link.ConstantBlocksController;
                if (carrier != null && carrier.HasWaveform)
                {
                    w.WriteAttributeString("WaveformFile", carrier.GetInputWaveformFile());
                    w.WriteAttributeString("WaveformType", carrier.GetInputWaveformType().ToString());
                }
                w.WriteEndElement();
            }
        }

        /// <summary>Reads the settings Export wrote back into the same controllers.</summary>
        public void Import(XmlReader r)
        {
            Dictionary<string, object> parts = Parts();
            while (!r.EOF)
            {
                object part;
                if (r.NodeType == XmlNodeType.Element && parts.TryGetValue(r.LocalName, out part))
                {
                    foreach (PropertyInfo p in Settings(part))
                    {
                        string value = r.GetAttribute(p.Name);
                        if (value != null || p.PropertyType == typeof(string))
                            p.SetValue(part, value == null ? null : TypeDescriptor.GetConverter(p.PropertyType)
                                .ConvertFromInvariantString(value), null);
                    }
                    Link.ConstantBlocksController carrier = part as Link.ConstantBlocksController;
                    if (carrier != null && r.GetAttribute("WaveformFile") == null)
                        carrier.ClearWaveform();
                    else if (carrier != null)
                        carrier.SetInputWaveformFile(r.GetAttribute("WaveformFile"),
                            (Link.WaveformType)Enum.Parse(typeof(Link.WaveformType), r.GetAttribute("WaveformType")));
                }
                r.Read();
            }
        }

        /// <summary>Brings back the settings of a new core.</summary>
        public void Reset()
        {
            using (XmlReader r = XmlReader.Create(new StringReader(_defaults)))
                Import(r);
        }

        internal void Post(MessageType type, string text)
        {
            _messages.Post(type, text);
        }

        private void StartHwStatusThread()
        {
            if (_hwStatus && _hwStatusThread == null)
                _hwStatusThread = new Timer(state => _link.AdvanceBfn(), null, 10, 10);
        }

        private Dictionary<string, object> Parts()
        {
            Dictionary<string, object> parts = new Dictionary<string, object>();
            parts["RETest"] = this;
            parts["Link"] = _link;
            foreach (SfpModuleOption sfp in Enum.GetValues(typeof(SfpModuleOption)))
            {
                parts["Sfp" + sfp] = _link.GetSfp(sfp);
                parts["Serdes" + sfp] = _link.GetSfp(sfp).GetSerdes();
            }
            parts["Marker"] = _marker;
            parts["Downlink"] = _downlink;
            for (int i = 0; i < FrameBuilder.FrameBuilder.MAX_NUM_CARRIERS; i++)
                parts["Carrier" + i] = _downlink.GetCarrier(i);
            parts["Uplink"] = _uplink;
            parts["Ber"] = _uplink.GetBerController();
            parts["CandM"] = _candm;
            parts["TimingMeasurement"] = _tm;
            return parts;
        }

        /// <summary>The read/write settings of a controller.</summary>
        private static IEnumerable<PropertyInfo> Settings(object part)
        {
            foreach (PropertyInfo p in part.GetType().GetProperties())
                if (p.CanRead && p.GetSetMethod() != null)
                    yield return p;
        }
    }
}
