/*
 * Wraps the N5103 RE test engine as a COM class. The constructor builds the engine, wraps each of
 * its controllers, and forwards engine messages to MessageReported. Hardware is picked by N5101A
 * card id, checked for IO links and DRAM, then handed to the engine. Settings go to an
 * Application/Framework XML file holding the serialized CurrentSystem plus the engine's exported
 * component data, and are read back along the same path. The self-tests save the current settings
 * to a temporary quick setup, probe the hardware, then restore from that file. Setup-changing
 * calls refuse to run while the link is connected or playing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using Agilent.BasebandStudio.Framework;
using Agilent.BasebandStudio.HwSystem;
using Agilent.BasebandStudio.Licensing;
using Agilent.BasebandStudio.N5101A;
using Agilent.BasebandStudio.N5101A.Pci;
using Agilent.BasebandStudio.N5103;
using Agilent.BasebandStudio.N5103.HardwareSystem;
using Agilent.BasebandStudio.N5103.CommonUtilities;

namespace Agilent.BasebandStudio.N5120
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("CD831920-7E48-475b-A3DE-852F0D10BA44"),
  ComSourceInterfaces(typeof(CCW.IRETestEvents))]
  public class RETest: CCW.IRETest
  {
    /// <summary>
    /// The wrapped engine; every control wrapper below is built around one of its controllers, so
    /// they all share its state.
    /// </summary>
    private Agilent.BasebandStudio.N5103.RETest _reTest;
    private Uplink _ulControl;
    private Downlink _dlControl;
    private CAndMControl _cmControl;
    private TimingMeasurement _tmControl;
    /// <summary>
    /// Index 0 holds Marker1 and index 1 holds Marker2; GetMarker relies on this order.
    /// </summary>
    private MarkerData[] _markerControl;
    private LinkControl _linkControl;
    private XmlSerializer _systemSerializer = null;
    private XmlAttributeOverrides _overrides = null;
    /// <summary>
    /// Feature names and versions used only to ask FlexLM which of these licenses are installed.
    /// </summary>
    LicensedFeatureAttribute[] _featureAttributes = null;
    /// <summary>
    /// Completion flags set by the downlink and uplink completion handlers; Main polls them to know
    /// when to stop.
    /// </summary>
    internal bool _dlDone = false;
    internal bool _ulDone = false;

    public RETest()
    {
      // Registered before anything else in the constructor; Init ignores repeat calls, so building
      // several instances adds the handler once.
      AssemblyResolver.Init();

      _reTest = new Agilent.BasebandStudio.N5103.RETest(true);
      
      // Every model change is passed to OnMessageModelChanged, which turns posted messages into
      // MessageReported events.
      _reTest.GetMessageMonitorModel().
        OnModelChanged += new ModelChangedHandler(OnMessageModelChanged);

      _linkControl = new LinkControl(_reTest.GetLinkController());

      _ulControl = new Uplink(_reTest.GetUplinkController());

      _dlControl = new Downlink(_reTest.GetDownlinkController());

      _cmControl = new CAndMControl(_reTest.GetCAndMController());

      _tmControl = new TimingMeasurement(_reTest.GetTMController());

      // Both markers wrap the same marker controller and differ only by the MarkerID they address.
      _markerControl = new MarkerData[2];
      _markerControl[0] = new MarkerData(_reTest.GetMarkerController(), MarkerID.Marker1);
      _markerControl[1] = new MarkerData(_reTest.GetMarkerController(), MarkerID.Marker2);

      // The override declares that CurrentSystem.HardwareSystem holds an N5101A_N5103A_HwSystem,
      // so the serializer can write and read that concrete type when saving or opening settings.
      _overrides = new XmlAttributeOverrides();
      XmlAttributes attrs = new XmlAttributes();
      attrs.XmlElements.Add(new System.Xml.Serialization.XmlElementAttribute(typeof(Agilent.BasebandStudio.N5103.HardwareSystem.N5101A_N5103A_HwSystem)));
      _overrides.Add(typeof(CurrentSystem), "HardwareSystem", attrs);

      _systemSerializer = new XmlSerializer(typeof(CurrentSystem), _overrides);

      _featureAttributes = new LicensedFeatureAttribute[3];
      _featureAttributes[0] = new LicensedFeatureAttribute("N5120A-109", "1.0");
      _featureAttributes[1] = new LicensedFeatureAttribute("N5120A-145", "1.0");
      _featureAttributes[2] = new LicensedFeatureAttribute("N5120A-121", "1.0");

      // Starts the engine with a default-built hardware system until SetHardwareSystem supplies a
      // real card.
      _reTest.SetHardwareSystem(new N5101A_N5103A_HwSystem());
    }

    public void ConnectLink()
    {
      _reTest.ConnectLink();
    }

    public void DisconnectLink()
    {
      _reTest.DisconnectLink();
    }

    public MarkerData GetMarker(MarkerID id)
    {
      // Any id other than Marker1 falls through to the second marker.
      if (id == MarkerID.Marker1)
        return _markerControl[0];
      else
        return _markerControl[1];
    }

    public void Start()
    {
      _reTest.Start();
    }

    public void Stop()
    {
      _reTest.Stop();
    }

    public void Exit()
    {
      _reTest.Exit();
    }

    public string[] AutoDetectN5101A()
    {
      N5101AResourceList list = N5101AExplorer.Discover();
      int size = list.Count;
      // Returns null, not an empty array, when no card is found; Main treats null as "not
      // detected".
      if (size == 0)
        return null;

      string[] ret = new string[size];
      int count = 0;
      foreach (N5101AResource res in list)
      {
        ret[count++] = res.Name;
      }

      return ret;
    }

    public void SetHardwareSystem(string id)
    {
      // test RETest state
      if (_reTest.IsLinkConnected() || _reTest.IsPlaying())
        throw new ApplicationException("To set a new hardware system, please disconnect the link first.");
      
      // Checked after the link state, so a connected link is reported before a missing id.
      if (id == null)
        throw new ArgumentException("The N5101A PCI card id is not specified");

      // reset PCI card map file (setting to idle)
      N5101A_N5103A_HwSystem n5101A_HwSystem = _reTest.GetHardwareSystem();
      // Calls the existing system's event handler with true before the new card is looked up or
      // tested. If a later check throws, the old system has still gone through this call and stays
      // set.
      if (n5101A_HwSystem!=null)
      {
          n5101A_HwSystem.OnN5101A_N5103A_HwSystemEvent(true);
      }

      N5101AResource res = N5101AExplorer.Find(id);
      if (res == null)
        throw new ArgumentException("Unable to find the specified N5101A PCI card on the current system.");

      N5101A_N5103A_HwSystem hw = new N5101A_N5103A_HwSystem("N5101A/N5103 system", res);

	  // test the IO connection from Windows machine to N5101A DSP and DEC
      if (!hw.TestN5101AConnection())
        throw new ApplicationException("N5101A IO connection test failed");

      // test the IO connection from N5101A DEC to N5103A processor
      if (!hw.TestN5103AConnectionNoDramTest())
        throw new ApplicationException("N5103A IO connection test failed");
      
      // test DRAM
      DramSize dram = hw.TestForDram();
      if (dram == DramSize.NONE)
        throw new ApplicationException("DRAM not found on the N5101A PCI card");

      // Only a license rejection is translated, into LicensingFailedException; other errors from
      // the engine propagate unchanged.
      try
      {
        _reTest.SetHardwareSystem(hw);
      }
      catch(InvalidLicenseException le)
      {
        throw new LicensingFailedException(le.Message);
      }
    }

    /// <summary>
    /// Demo run. It uses the first detected card, resets settings, sends uplink capture to a file,
    /// plays one waveform on downlink channel 0, then connects and starts.
    /// </summary>
    static void Main()
    {
      RETest test = new RETest();
      test.MessageReported += new MessageReportedEventHandler(OnMessageReported);
      string[] cards = test.AutoDetectN5101A();
      if (cards == null)
        throw new ApplicationException("N5101A not detected.");
      
      test.SetHardwareSystem(cards[0]);
      test.Reset();

      Uplink ul = test.GetUplink();
      ul.DestinationType = DestinationType.File;
      ul.ULCompleted += new ULCompletedEventHandler(test.uplink_ULCompletedEvent);
      // now, set the destination file 
      HardDisk disk = ul.GetCurrentDestination() as HardDisk;
      disk.DiskFile = "N5120_capture.bin";

      Downlink dl = test.GetDownlink();
      dl.DLCompleted += new DLCompletedEventHandler(test.downlink_DLCompletedEvent);    
      dl.SampleWidth = 16;
      dl.FramePackingType = FramePacking.Packed;

      dl.GetACData(0).SetInputWaveformFile("V:/enigma/N5103AppSolution/bin/Debug/util/RAMP.wfm", WaveformType.Wcdma);
      dl.GetACData(0).IsEnabled = true;

      test.UplinkOpState = true;
      test.DownlinkOpState = true;

      test.ConnectLink();
      Console.WriteLine(test.GetLinkControl().CurrentLinkState);

      test.Start();

      // Polls once a second until both completion handlers have fired; downlink is waited on
      // first, then uplink.
      while(!test._dlDone)
      {
        System.Threading.Thread.Sleep(1000);
      }

      while(!test._ulDone)
      {
        System.Threading.Thread.Sleep(1000);
      }
      
      test.Stop();
    }

    internal static void OnMessageReported(object sender, MessageReportedEventArgs e)
    {
      Console.WriteLine("***************************************");
      Console.WriteLine(e.MessageType);
      Console.WriteLine(e.TimeStamp);
      Console.WriteLine(e.Message);
      Console.WriteLine("***************************************");
    }

    internal void downlink_DLCompletedEvent(object sender, EventArgs e)
    {
      _dlDone = true;
      System.Console.WriteLine("Downlink completed!!!");
    }

    internal void uplink_ULCompletedEvent(object sender, EventArgs e)
    {
      _ulDone = true;
      System.Console.WriteLine("Uplink completed!!!");
    }

    private void OpenFileHelper(string filename, bool IsQuickSetup)
    {
      XmlTextReader tr = null;
      try
      {
        tr = new XmlTextReader(filename);
        // With the resolver cleared, loading the settings file does not fetch external DTDs or
        // entities.
        tr.XmlResolver = null;
        XmlDocument d = new XmlDocument();
        d.Load(tr);
        // Reads the layout SaveQuickSetup writes: Application, Framework, then CurrentSystem
        // deserialized with the same serializer and overrides.
        XmlNode appNode = d.SelectSingleNode("//Application");
        XmlNode framework = appNode.SelectSingleNode("Framework");
        XmlNode currentSystem = framework.SelectSingleNode("CurrentSystem");
        XmlNodeReader csReader = new XmlNodeReader(currentSystem);

        CurrentSystem sys = _systemSerializer.Deserialize(csReader) as CurrentSystem;
        XmlNode currentComp = framework.SelectSingleNode("CurrentComponent");
        XmlReader reTest_dataReader;
        // Only the first child of CurrentComponent, the N5103Component element, is passed to the
        // engine; an empty CurrentComponent means there is no component data to import.
        if (currentComp.ChildNodes.Count > 0)
          reTest_dataReader = new XmlNodeReader(currentComp.ChildNodes[0]);
        else
          reTest_dataReader = null;

        // For a quick setup, the hardware status thread is disposed and the saved system's IO
        // links are tested before it replaces the current system. This happens before component
        // data is imported, so the settings land on the restored hardware.
        if (IsQuickSetup)
        {
          _reTest.DisposeHwStatusThread();
          sys.HardwareSystem.TestIOConnections();
          _reTest.SetHardwareSystem(sys.HardwareSystem as N5101A_N5103A_HwSystem);
        }

        if (reTest_dataReader == null)
          return;

        // After visiting the attributes, the reader is moved back onto the element, so the
        // following Read steps into the component's content before Import consumes it.
        reTest_dataReader.MoveToContent();
        if (reTest_dataReader.HasAttributes)
        {
          reTest_dataReader.MoveToFirstAttribute();
          reTest_dataReader.MoveToNextAttribute();
          reTest_dataReader.MoveToElement();
        }

        reTest_dataReader.Read();
        _reTest.Import(reTest_dataReader);
      }
      catch(Exception e)
      {
        // Only an XmlException carrying the "data at the root level is invalid" message becomes an
        // invalid-settings error naming the file; all other exceptions are rethrown.
        if (e is XmlException && e.Message.IndexOf("data at the root level is invalid", StringComparison.OrdinalIgnoreCase) >= 0)
          throw new Exception(filename + " is an invalid Settings File");
        else
          throw e;
      }
      finally
      {
        // The text reader is closed on every path, including the early return when there is no
        // component data.
        if (tr != null)
          tr.Close();
      }
    }

    public void OpenQuickSetup(string filename)
    {
      // test RETest state
      if (_reTest.IsLinkConnected() || _reTest.IsPlaying())
        throw new ApplicationException("To load a quick setup file, please disconnect the link first.");

      this.OpenFileHelper(filename, true);
    }

    public void SaveQuickSetup(string filename)
    {
      // Creates a missing parent folder; a bare file name has an empty directory and is written to
      // the working directory.
      string directory = System.IO.Path.GetDirectoryName(filename);
      if (!string.IsNullOrEmpty(directory) && !System.IO.Directory.Exists(directory))
        System.IO.Directory.CreateDirectory(directory);
      
      XmlTextWriter w = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
      try
      {
        w.Formatting = Formatting.Indented;
        w.Indentation = 4;
        // True writes standalone="yes" in the XML declaration.
        w.WriteStartDocument(true);

        // <Application Name="CPRI RE Test Demo" Version="x.x.x.x">
        w.WriteStartElement("Application");
        w.WriteAttributeString("Name", "Agilent Baseband Studio for CPRI RE Test");
        string asm_ver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        w.WriteAttributeString("Version", asm_ver);

        //  <Framework SerializationVersion="1.0">
        w.WriteStartElement("Framework");
        w.WriteAttributeString("SerializationVersion", "1.0");

        //    <CurrentSystem ver='1'>
        // serialize the CurrentSystem on which the component operates
        CurrentSystem sys = new CurrentSystem();
        sys.Function = "CPRI RE Test Demo";
        sys.HardwareSystem = _reTest.GetHardwareSystem();

        //    </CurrentSystem>
        _systemSerializer.Serialize(w, sys, new XmlSerializerNamespaces(new System.Xml.XmlQualifiedName[] { new XmlQualifiedName("") }));

        //    <CurrentComponent>
        w.WriteStartElement("CurrentComponent");
        
        //      <N5103Component Name='N5103 Component' SerializationVersion='1.0' Version='1.0.0.0'>
        w.WriteStartElement("N5103Component");
        w.WriteAttributeString("Name", "N5103 Component");
        w.WriteAttributeString("Version", "1.0.0.0");
        // The engine writes its own settings inside N5103Component; OpenFileHelper later hands
        // this element's content back to Import.
        _reTest.Export(w);

        //      </N5103Component>
        w.WriteEndElement();
        
        //     </CurrentComponent>
        w.WriteEndElement();

        //  </Framework>
        w.WriteEndElement();

        // </Application>
        w.WriteEndElement();
        
        w.Close();
      }
      catch
      {
        // On any failure the writer is closed and the partly written file is deleted, so no
        // truncated settings file is left; the original exception is then rethrown.
        if (w != null)
        {
          w.Close();
          if (System.IO.File.Exists(filename))
            System.IO.File.Delete(filename);
        }
        
        throw;
      }
    }

    public void OpenSettingsFile(string filename)
    {
      // test RETest state
      if (_reTest.IsLinkConnected() || _reTest.IsPlaying())
        throw new ApplicationException("To load a settings file, please disconnect the link first.");

      this.OpenFileHelper(filename, false);
    }

    public void SaveSettingsFile(string filename)
    {
      // Settings files and quick setups use the same format; they differ only when opened, where a
      // settings file does not reinstall hardware.
      SaveQuickSetup(filename);
    }

    public void Reset()
    {
      // test RETest state
      if (_reTest.IsLinkConnected() || _reTest.IsPlaying())
        throw new ApplicationException("To reset the settings, please disconnect the link first.");

      _reTest.Reset();
    }

    public CAndMControl GetCAndMControl()
    {
      return _cmControl;
    }

    public Downlink GetDownlink()
    {
      return _dlControl;
    }

    public Uplink GetUplink()
    {
      return _ulControl;
    }

    public TimingMeasurement GetTimingMeasurement()
    {
      return _tmControl;
    }

    public LinkControl GetLinkControl()
    {
      return _linkControl;
    }

    public string[] GetApplicationLicensesFound()
    {
      // Collects the feature names, for example "N5120A-109", to pass to FlexLM.
      string[] fields = new string[_featureAttributes.Length];
      for (int i=0; i<_featureAttributes.Length; i++)
      {
        fields[i] = _featureAttributes[i].featureValue;
      }

      string[] fileList = new string[0];
      try
      {
        // If the license base directory cannot be listed, the empty list is kept and no licenses
        // are reported.
        fileList = Directory.GetDirectories(FlexLM.LicenseDirectoryBase);
      }
      catch {} // No .LicenseDirectoryBase exist, none is loaded

      ArrayList licenses = new ArrayList();
      FlexLM flm = FlexLM.Instance;
      foreach (string dir in fileList)
        if (dir.IndexOf("Demo") < 0)
        {
          FeatureInfo[] infos = flm.GetFeatureInfo(dir, fields);
          if (infos != null)
            foreach (FeatureInfo info in infos)
            {
              // Each found feature becomes a string such as "Feature:F, Baseband ID:I,
              // Description:V".
              string detail = "Feature:" + info.Feature
                + ", Baseband ID:" + info.ID
                + ", Description:" + info.VendorInfo;
              licenses.Add(detail);
            }
        }

      // Returns an empty array, not null, when nothing is found.
      return licenses.ToArray(typeof(String)) as string[];

    }

    #region properties
    public bool UplinkOpState
    {
      get
      {
        return _reTest.UplinkOpState;
      }
      set
      {
        _reTest.UplinkOpState = value;
      }
    }

    public bool DownlinkOpState
    {
      get
      {
        return _reTest.DownlinkOpState;
      }
      set
      {
        _reTest.DownlinkOpState = value;
      }
    }

    public bool TimingMeasurementOpState
    {
      get
      {
        return _reTest.TimingMeasurementOpState;
      }
      set
      {
        _reTest.TimingMeasurementOpState = value;
      }
    }
    #endregion

    #region Quick Setups Helper

    private string ApplicationDirectory
    {
      get
      {
        string ret = "";
        // Throws when the calling assembly lives in the Global Assembly Cache, because there is
        // then no application folder beside it to derive paths from.
        Assembly asm = Assembly.GetCallingAssembly();
        if (asm.GlobalAssemblyCache)
        {
          string asmName = AssemblyName.GetAssemblyName(asm.Location).Name;
          throw new ApplicationException(asmName + ".dll is located in " +
            "the Global Assembly Cache and a default application directory" +
            " has not been defined.");
        }
        ret = Path.GetDirectoryName(asm.Location);
        return ret;
      }
    }

    private string QuickSetupPath
    {
      get
      {
        return Path.Combine(ApplicationDirectory, "Quick Setups");
      }
    }

    private string QuickSetupExtension
    {
      get
      {
        return "QuickSetup";
      }
    }

    /// <summary>
    /// For example, "TempForSelfTests" becomes "&lt;application directory&gt;/Quick
    /// Setups/TempForSelfTests.QuickSetup".
    /// </summary>
    private string GetQuickSetupFullName(string name)
    {
      string ret = GetQuickSetupShortName(name);
      ret = Path.Combine(QuickSetupPath, ret);
      ret = Path.ChangeExtension(ret, QuickSetupExtension);
      return ret;
    }

    private static string GetQuickSetupShortName(string name)
    {
      // Strips both the extension and any folder part, so "a/b/c.xml" gives "c" and only a bare
      // name is combined with QuickSetupPath.
      string ret = Path.GetFileNameWithoutExtension(name);
      ret = Path.GetFileName(ret);
      return ret;
    }
    #endregion

    #region selftests
    /// <summary>
    /// Initialize the system and then verify that it's properly connected
    /// </summary>
    public bool RunBasicTest()
    {
      // Unlike RunDiagnosticTest, which returns codes, this method reports a simulated system or a
      // connected link by throwing.
      if (_reTest.IsSimulated())
        throw new ApplicationException("The system is simulated");

      if (_reTest.IsLinkConnected() || _reTest.IsPlaying())
        throw new ApplicationException("Please disconnect the link before running a basic test (call RETest.DisconnectLink())");

      bool ret = true;

      string simFilename = "";
      try
      {
        //  Save the current settings to quick setup file, we'll reload this file later after basic test is done
        simFilename = GetQuickSetupFullName("TempForSelfTests");
        // Saving first lets OpenQuickSetup restore both the hardware system and the settings once
        // the probes are done.
        SaveQuickSetup(simFilename);

        N5101A_N5103A_HwSystem hw = _reTest.GetHardwareSystem();
        hw.OnN5101A_N5103A_HwSystemEvent(true);

        // test the N5101A to N5103A connections
        ret = hw.TestN5101AConnection() && hw.TestN5103AConnectionNoDramTest();

        
        // now restore the original settings
        OpenQuickSetup(simFilename);
        
      }
      catch(Exception e)
      {
        throw new Exception("Error in running basic test", e);
      }
      finally
      {
        // The temporary file is removed whether or not the test threw; if saving never set a name,
        // the empty path is not found and nothing is deleted.
        if (System.IO.File.Exists(simFilename))
          System.IO.File.Delete(simFilename);
      }
      return ret;
    }

    /// <summary>
    /// Run the self tests to verify that the hardware are working properly.
    /// </summary>
    /// <returns>
    ///    0: no error. Self tests passed without any error.
    ///    100: The system is simulated. Not available to run self tests.
    ///    101: The connection from Windows machine to N5101A is not good.
    ///    102: DRAM Card is not installed properly.
    ///    103: The connection from N5101A to N5103A is not good.
    ///    104: Running selftests found a hardware problem.
    ///    105: Please disconnect the link.
    /// </returns>
    public int RunDiagnosticTest()
    {
      // Simulation (100) is checked before link state (105), so a simulated, connected system
      // reports 100.
      if (_reTest.IsSimulated())
        return 100;

      if (_reTest.IsLinkConnected() || _reTest.IsPlaying())
        return 105;

      string simFilename = "";
      int ret = 0;
      try
      {
        //  Save the current settings to quick setup file, we'll reload this file later after basic test is done
        simFilename = GetQuickSetupFullName("TempForSelfTests");
        SaveQuickSetup(simFilename);

        N5101A_N5103A_HwSystem hw = _reTest.GetHardwareSystem();
        hw.OnN5101A_N5103A_HwSystemEvent(true);

        // test the N5101A to N5103A connections
        bool isN5101AConnected = hw.TestN5101AConnection();
        // Stages run in order and stop at the first failure: 101 skips DRAM and the rest, 102
        // skips the N5103A link test, and 104 only happens once every connection test has passed.
        if (!isN5101AConnected)
        {
          ret = 101;
        }
        else
        {
          // test DRAM
          DramSize dram = hw.TestForDram();
          if (dram == DramSize.NONE)
          {
            ret = 102;
          }
          else
          {
            bool isN5103AConnected = hw.TestN5103AConnectionNoDramTest();
            if (!isN5103AConnected)
            {
              ret = 103;
            }
            else
            {
              bool result = hw.RunSelfTests();
              if (result == false)
                ret = 104;
            }
          }
        }
        
        // now restore the original settings
        OpenQuickSetup(simFilename);
        
      }
      catch(Exception e)
      {
        // Any exception, including one raised while saving or restoring settings, is wrapped, so
        // callers see a single error type whose inner exception holds the cause.
        throw new Exception("Error in running diagnostic test", e);
      }
      finally
      {
        if (System.IO.File.Exists(simFilename))
          System.IO.File.Delete(simFilename);
      }
      return ret;
    }
    #endregion
    #region private helpers

    private PciMercuryAddress N5101AAddress
    {
      get
      {
        return null;
      }
    }

    private void OnMessageModelChanged(object sender, EventArgs e)
    {
      // Only posted messages are forwarded; other model change events are ignored, as is any
      // message that arrives while nobody is subscribed.
      if (e is MessagePostedEventArgs)
      {
        Message m = (e as MessagePostedEventArgs).GetMessage();
        if (_messageReported != null)
          _messageReported(this, new MessageReportedEventArgs(m));
      }
    }

    #endregion

    #region event
    private MessageReportedEventHandler _messageReported;
    public event MessageReportedEventHandler MessageReported
    {
      // Synchronized accessors lock on the instance, so subscribing and unsubscribing from several
      // threads do not lose handlers.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { _messageReported += value; }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { _messageReported -= value; }
    }

    #endregion

  }

  
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("74E51C0E-8D98-45ad-BC0F-6481B7689431")]
  public class MessageReportedEventArgs : EventArgs, CCW.IMessageReportedEventArgs
  {
    private string _msgText;
    private DateTime _timestamp;
    private MessageType _msgType;

    /// <summary>
    /// Copies the text and received time at construction. Error and Warning map to their public
    /// equivalents, and any other engine message type becomes Info.
    /// </summary>
    internal MessageReportedEventArgs(Message m)
    {
      _msgText = m.MessageText;
      _timestamp = m.Received;
      if (m.MessageType == N5103.CommonUtilities.MessageType.Error)
        this._msgType = MessageType.Error;
      else if (m.MessageType == N5103.CommonUtilities.MessageType.Warning)
        this._msgType = MessageType.Warning;
      else
        this._msgType = MessageType.Info;
    }

    public string Message
    {
      get
      {
        return _msgText;
      }
    }

    public DateTime TimeStamp
    {
      get
      {
        return _timestamp;
      }
    }

    public MessageType MessageType
    {
      get
      {
        return _msgType;
      }
    }
  }
}
