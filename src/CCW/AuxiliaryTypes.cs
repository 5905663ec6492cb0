/*
 * Declares the COM-facing contracts of the test-set library. IUnknown-based interfaces describe
 * the objects a COM client drives, and IDispatch-based interfaces describe the events it can sink.
 * IRETest is the root. It hands out the link-control, uplink, downlink, timing-measurement and
 * control-and-management objects through its Get methods, and it carries session-wide actions such
 * as connecting, starting, stopping, resetting and loading or saving settings. ILinkControl
 * reaches a per-ID ISfpModule, which in turn reaches a serdes object, so a client walks a tree
 * downward from the root. Each interface fixes its identity with a Guid and numbers its members
 * with DispIds starting at 0x51200000.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio.Framework;

namespace Agilent.BasebandStudio.N5120.CCW
{
    /// <summary>
    /// The Guid is the interface's COM identity, so changing it breaks clients already built
    /// against it. As an IUnknown interface it is bound through its vtable, so member order is slot
    /// order: never reorder members or insert new ones ahead of existing ones. EditorBrowsable
    /// Never only hides the interface from editor member lists and has no effect on COM.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "027AD7C8-8E9C-4c22-919A-FB64EB1C80F7" )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public interface IHardDisk 
    {
        /// <summary>
        /// DispIds restart at 0x51200000 in every interface, so the same value in two different
        /// interfaces does not clash.
        /// </summary>
        [DispId( 0x51200000 )]
        string DiskFile
        {
            get; set;
        }
        [DispId( 0x51200001 )]
        int NumberOfSamples
        {
            get; set;
        }
    }
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "6246341B-C4F8-426b-A8E2-7A78E301F9F9" )]
    [ EditorBrowsable( EditorBrowsableState.Never )]
    public interface ITlkSerdes 
    {
        /// <summary>
        /// Only a getter is declared, so COM clients can observe this bit but cannot set it through
        /// this interface.
        /// </summary>
        [DispId( 0x51200000 )]
        SetClearBit SerdesRXLosBit
        {
            get;
        }
        [DispId( 0x51200001 )]
        TlkRate BitRate
        {
            get; set;
        }
    }
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "662C781A-FA71-47d5-925A-0A17D899F22E" )]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public interface ISerdes 
    {
        [DispId( 0x51200000 )]
        Loopback InternalLoopback
        {
            get; set;
        }
        [DispId( 0x51200001 )]
        bool Enabled
        {
            get; set;
        }
    }
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), EditorBrowsable( EditorBrowsableState.Never )]
    [Guid( "39479F40-8D39-44cf-AECB-A7E6FD0360DF" )]
    public interface IPmcSerdes 
    {
        [DispId( 0x51200000 )]
        PmcRate BitRate
        {
            get; set;
        }
        [DispId( 0x51200001 )]
        bool PreEmphasisEnabled
        {
            get; set;
        }
        [DispId( 0x51200002 )]
        PreEmphasisLevel AmplitudeControlWithPreEmphasisOn
        {
            get; set;
        }
        [DispId( 0x51200003 )]
        HighCurrent AmplitudeControlWithPreEmphasisOff
        {
            get; set;
        }
        [DispId( 0x51200004 )]
        bool EqualizationEnabled
        {
            get; set;
        }
    }
    /// <summary>
    /// The order of attributes inside the brackets has no effect, so this declaration carries the
    /// same meaning as the others despite its different arrangement.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "D9878B62-6407-454d-A90D-DC6075FAC028" )]
    public interface ILinkControl 
    {
        [DispId( 0x51200000 )]
        SfpID SfpModule
        {
            get; set;
        }
        /// <summary>
        /// This is a method rather than a property, so the caller passes the SfpID explicitly to
        /// get the module object for that ID, independent of the SfpModule property above.
        /// </summary>
        [DispId( 0x51200001 )]
        SfpModule GetSfpModule(SfpID id);
        [DispId( 0x51200002 )]
        LinkType LinkType
        {
            get; set;
        }
        [DispId( 0x51200003 )]
        SetClearBit RequestREReset
        {
            get; set;
        }
        [DispId( 0x51200004 )]
        SetClearBit TXSdiAlarmBit
        {
            get; set;
        }
        /// <summary>
        /// CurrentLinkState, BfnCount and the alarm bits through RXSdiAlarmBit are get-only status
        /// values. They share the interface with writable controls such as RequestREReset and
        /// TXSdiAlarmBit.
        /// </summary>
        [DispId( 0x51200005 )]
        LinkSetupState CurrentLinkState
        {
            get;
        }
        [DispId( 0x51200006 )]
        int BfnCount
        {
            get;
        }
        [DispId( 0x51200007 )]
        SetClearBit LosAlarmBit
        {
            get;
        }
        [DispId( 0x51200008 )]
        SetClearBit LofAlarmBit
        {
            get;
        }
        [DispId( 0x51200009 )]
        SetClearBit RaiAlarmBit
        {
            get;
        }
        [DispId( 0x5120000a )]
        SetClearBit RXSdiAlarmBit
        {
            get;
        }
        [DispId( 0x5120000b )]
        ClockSource ReferenceClockSource
        {
            get; set;
        }
        [DispId( 0x5120000c )]
        ClockSource ReferenceFrequencySource
        {
            get; set;
        }
        [DispId( 0x5120000d )]
        ReferenceFrequency ExternalReferenceFrequency
        {
            get; set;
        }
        [DispId( 0x5120000e )]
        bool IsRefClockLocked();
        /// <summary>
        /// This getter-only acknowledgement sits apart from the writable RequestREReset, so a
        /// client can request a reset but can only read back whether it was acknowledged.
        /// </summary>
        [DispId( 0x5120000f )]
        SetClearBit AcknowledgeREReset
        {
            get;
        }
    }

    /// <summary>
    /// Combines output and timing settings for a single marker; IRETest.GetMarker returns a
    /// MarkerData for a given MarkerID.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "709781A5-D0CF-404b-852B-20BC6F7F0530" )]
    [ EditorBrowsable( EditorBrowsableState.Never )]
    public interface IMarkerData
    {
        [DispId( 0x51200000 )]
        bool OutputMode
        {
            get; set;
        }
        [DispId( 0x51200001 )]
        MarkerEvent MarkerEvent
        {
            get; set;
        }
        [DispId( 0x51200002 )]
        int TimingOffset
        {
            get; set;
        }
        [DispId( 0x51200003 )]
        Polarity Polarity
        {
            get; set;
        }
        [DispId( 0x51200004 )]
        int GetUncertainty();

        [DispId( 0x51200005 )]
        int GetMaximumOffset();
    }

    /// <summary>
    /// The root interface of the tree. Its Get methods return concrete class types rather than
    /// these interfaces. Its three OpState properties are independent booleans, each read and
    /// written separately.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "5009DF03-CFA0-4202-BD97-5DE5C6059F3E" ), EditorBrowsable( EditorBrowsableState.Never )]
    public interface IRETest
    {
        [DispId( 0x51200000 )]
        void ConnectLink();
        [DispId( 0x51200001 )]
        void DisconnectLink();
        [DispId( 0x51200002 )]
        MarkerData GetMarker(MarkerID id);
        [DispId( 0x51200003 )]
        void Start();
        [DispId( 0x51200004 )]
        void Stop();
        /// <summary>
        /// This returns a string array, which COM interop marshals as a SAFEARRAY of BSTRs by
        /// default.
        /// </summary>
        [DispId( 0x51200005 )]
        string[] AutoDetectN5101A();
        [DispId( 0x51200006)]
        void SetHardwareSystem(string id);
        [DispId( 0x51200007 )]
        void OpenQuickSetup(string filename);
        [DispId( 0x51200008 )]
        void SaveQuickSetup(string filename);
        [DispId( 0x51200009 )]
        void OpenSettingsFile(string filename);
        [DispId( 0x5120000a )]
        void SaveSettingsFile(string filename);
        [DispId( 0x5120000b )]
        void Reset();
        [DispId( 0x5120000c )]
        CAndMControl GetCAndMControl();
        [DispId( 0x5120000d )]
        Downlink GetDownlink();
        [DispId( 0x5120000e )]
        Uplink GetUplink();
        [DispId( 0x5120000f )]
        TimingMeasurement GetTimingMeasurement();
        [DispId( 0x51200010 )]
        LinkControl GetLinkControl();
        /// <summary>
        /// This also comes back to COM clients as a SAFEARRAY of strings.
        /// </summary>
        [DispId( 0x51200011 )]
        string[] GetApplicationLicensesFound();
        [DispId( 0x51200012 )]
        bool UplinkOpState
        {
            get; set;
        }
        [DispId( 0x51200013 )]
        bool DownlinkOpState
        {
            get; set;
        }
        [DispId( 0x51200014 )]
        bool TimingMeasurementOpState
        {
            get; set;
        }
        /// <summary>
        /// RunBasicTest reports a boolean outcome, while RunDiagnosticTest returns an int whose
        /// meaning this interface does not define.
        /// </summary>
        [DispId( 0x51200015 )]
        bool RunBasicTest();
        [DispId( 0x51200016 )]
        int RunDiagnosticTest();
        [DispId( 0x51200017 )]
        void Exit();
    }
    /// <summary>
    /// Exposes a single double result through a method. Argument interfaces such as this one use
    /// IUnknown binding like the object interfaces.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "A13BC446-3DA4-427f-B87C-9BFAF0451695" ), EditorBrowsable( EditorBrowsableState.Never )]
    public interface ITMCompletedEventArgs 
    {
        [DispId( 0x51200000 )]
        double GetResult();
    }
    /// <summary>
    /// This is an event source interface. Because it is IDispatch-based, sinks receive the call
    /// through IDispatch::Invoke and match it by DispId, so the DispId and the parameter list must
    /// stay unchanged. Handlers receive a plain EventArgs, so any data must be reached through the
    /// object passed as e.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch ), Guid( "A9B55AA4-89C3-4c1c-BEC3-EB7195D1E864" )]
    public interface  ITimingMeasurementsEvents 
    {
        [DispId( 0x51200000 )]
        void TMCompleted(object sender, EventArgs e);
    }
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch ), Guid( "897337AC-D8C3-496d-A0C9-3BE66DA196A8" )]
    public interface IDownlinkEvents 
    {
        [DispId( 0x51200000 )]
        void DLCompleted(object sender, EventArgs e);
    }
    /// <summary>
    /// The previous and current LinkSetupState are returned by two separate methods, so a client
    /// reads them as two calls on the same argument object.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "E333E9E4-1E0A-4d1b-BDFF-71FBF5E530B2" ), EditorBrowsable( EditorBrowsableState.Never )]
    public interface ILinkStateChangedEventArgs
    {
        [DispId( 0x51200000 )]
        LinkSetupState GetPrevState();
        [DispId( 0x51200001 )]
        LinkSetupState GetCurState();
    }
    /// <summary>
    /// The uplink position in the frame is set through WordAddress and BitAddress, both plain ints.
    /// IsConnectedToVsa is get-only.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "E96E90D8-1EA4-46d5-95EC-F9835127ECCF" ), EditorBrowsable( EditorBrowsableState.Never )]
    public interface IUplink 
    {
        [DispId( 0x51200000 )]
        int CarrierID
        {
            get; set;
        }
        [DispId( 0x51200001 )]
        int SampleWidth
        {
            get; set;
        }
        [DispId( 0x51200002 )]
        OverSamplingRatio OverSamplingRatio
        {
            get; set;
        }
        [DispId( 0x51200003 )]
        FramePacking FramePackingType
        {
            get; set;
        }
        [DispId( 0x51200004 )]
        int WordAddress
        {
            get; set;
        }
        [DispId( 0x51200005 )]
        int BitAddress
        {
            get; set;
        }
        [DispId( 0x51200006 )]
        DestinationType DestinationType
        {
            get; set;
        }
        /// <summary>
        /// DestinationType is a settable property, but the resulting Destination object is only
        /// available through this method.
        /// </summary>
        [DispId( 0x51200007 )]
        Destination GetCurrentDestination();
        [DispId( 0x51200008 )]
        bool IsConnectedToVsa
        {
            get;
        }
    }
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch ), Guid( "1E32B7A4-3E83-4c99-B874-12B492571B72" )]
    public interface IUplinkEvents 
    {
        [DispId( 0x51200000 )]
        void ULCompleted(object sender, EventArgs e);
    }
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch ), Guid( "E60D24B7-39D3-49cc-862A-322F09704AAC" )]
    public interface ILinkEvents 
    {
        [DispId( 0x51200000 )]
        void LinkStateChanged(object sender, EventArgs e);
    }
    /// <summary>
    /// IsConnected is a method, while RXLosBit and TXFaultBit are get-only properties.
    /// TransmitEnabled and Rate are the only members clients can set.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), EditorBrowsable( EditorBrowsableState.Never ), Guid( "40A14435-745C-45db-A9EA-9CDA296EF030" )]
    public interface ISfpModule 
    {
        [DispId( 0x51200000 )]
        bool IsConnected();
        [DispId( 0x51200001 )]
        SetClearBit RXLosBit
        {
            get;
        }
        [DispId( 0x51200002 )]
        SetClearBit TXFaultBit
        {
            get;
        }
        /// <summary>
        /// This returns the concrete Serdes type, whose contract is ISerdes above.
        /// </summary>
        [DispId( 0x51200003)]
        Serdes GetSerdes();
        [DispId( 0x51200004 )]
        bool TransmitEnabled
        {
            get; set;
        }
        [DispId( 0x51200005 )]
        SfpRate Rate
        {
            get; set;
        }
    }
    /// <summary>
    /// The DispIds here jump from 0x51200000 to 0x51200003. DispIds only need to be unique within
    /// an interface, not contiguous, so new members should take unused values rather than renumber
    /// existing ones.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never ), InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "EB8B03B6-91DA-4513-9F02-AD2F63428D50" )]
    public interface ITimingMeasurement 
    {
        [DispId( 0x51200000 )]        
        double GetMeasurementUncertainty();
        [DispId( 0x51200003 )]
        TriggerSource StartTriggerSource
        {
            get; set;
        }
        /// <summary>
        /// The start and stop triggers each have a source, an int delay and a polarity. The delay's
        /// unit is not defined by this interface.
        /// </summary>
        [DispId( 0x51200004 )]
        int StartTriggerDelay
        {
            get; set;
        }
        [DispId( 0x51200005 )]
        Polarity StartTriggerPolarity
        {
            get; set;
        }
        [DispId( 0x51200006 )]
        TriggerSource StopTriggerSource
        {
            get; set;
        }
        [DispId( 0x51200007 )]
        int StopTriggerDelay
        {
            get; set;
        }
        [DispId( 0x51200008 )]
        Polarity StopTriggerPolarity
        {
            get; set;
        }
    }
    /// <summary>
    /// GetACData takes an int acId and returns the per-carrier object. NumCarriersAllowed and
    /// NumCarriersEnabled are get-only counts.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "AAA507AD-0A64-405e-AB0C-84D16183E513" ), EditorBrowsable( EditorBrowsableState.Never )]
    public interface IDownlink
    {
        [DispId( 0x51200000 )]
        ACData GetACData(int acId);

        [DispId( 0x51200001 )]
        FramePacking FramePackingType
        {
            get; set;
        }
        [DispId( 0x51200002 )]
        int SampleWidth
        {
            get; set;
        }
        [DispId( 0x51200003 )]
        bool ApplyNormalization
        {
            get; set;
        }
        [DispId( 0x51200004 )]
        int NumCarriersAllowed
        {
            get;
        }
        [DispId( 0x51200005 )]
        int NumCarriersEnabled
        {
            get;
        }
    }
    /// <summary>
    /// All three members are get-only. The DateTime TimeStamp marshals to COM as an OLE DATE by
    /// default.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown ), Guid( "59F42E93-2CA8-4a2b-A772-5B9955DBECF5" ), EditorBrowsable( EditorBrowsableState.Never )]
    public interface IMessageReportedEventArgs
    {
        [DispId( 0x51200000 )]
        string Message
        {
            get;
        }
        [DispId( 0x51200001)]
        DateTime TimeStamp
        {
            get;
        }
        [DispId( 0x51200002 )]
        MessageType MessageType
        {
            get;
        }

    }
    /// <summary>
    /// Top-level event sink for status messages. As with the other IDispatch event interfaces, the
    /// DispId and the parameter list must stay fixed for existing sinks to keep binding.
    /// </summary>
    [InterfaceType( ComInterfaceType.InterfaceIsIDispatch ), Guid( "CAE9BEDD-66AD-4dbf-A201-21077876CC80" )]
    public interface IRETestEvents 
    {
        [DispId( 0x51200000 )]
        void MessageReported(object sender, EventArgs e);
    }
}
