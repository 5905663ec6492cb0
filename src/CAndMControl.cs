using System;
using AeCmeas = Agilent.BasebandStudio.N5103.CandM;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Agilent.BasebandStudio.N5120
{
    #region ENUMS
    /// <summary>
    /// ICAndMControl exposes this to COM. The property maps it to the N5103 enum by name, so these
    /// numbers need not match that enum.
    /// </summary>
    public enum CAndMBitRateAdjustment
    {
        Auto = 0,
        Manual = 1
    }

    /// <summary>
    /// The receive methods translate this with a conditional. Only Immediate maps to Immediate;
    /// every other value, including an out-of-range number from COM, becomes PatternSearch.
    /// </summary>
    public enum CmUplinkTriggerModeOption
    {
        Immediate,
        PatternSearch
    }

    #endregion

    #region DELEGATES
    /// <summary>
    /// These event names must match the CCW.ICandMEvents method names, because COM clients receive
    /// each event through the sink method of the same name.
    /// </summary>
    public delegate void CMSendCompletedEventHandler(object sender, System.EventArgs e);
    public delegate void CMReceiveCompletedEventHandler(object sender, System.EventArgs e);
    public delegate void CMReceiveIncompleteTimedOutEventHandler(object sender, System.EventArgs e);
    #endregion

    ///<summary>
    ///The main class for Command and Monitoring control
    ///</summary>
    [ComVisible(true),
    Guid(CLSIDs.CAndMControlCLSID),
    ClassInterface(ClassInterfaceType.None),
    ComSourceInterfaces(typeof(CCW.ICandMEvents))]
    public class CAndMControl : CCW.ICAndMControl
    {
        #region Private members
        /// <summary>
        /// Every member forwards to this controller, which also raises the events relayed below.
        /// </summary>
        private AeCmeas.CmController _c;
        #endregion

        internal CAndMControl(AeCmeas.CmController c)
        {
            this._c = c;

            // The handlers are subscribed once, in the constructor. Through them the controller
            // keeps this wrapper reachable for as long as the controller itself lives.
            this._c.OnCMSendCompleted += new AeCmeas.CMSendCompletedHandler(this.OnCMSendCompleted);
            this._c.OnCMReceiveCompleted += new AeCmeas.CMReceiveCompletedHandler(this.OnCMReceiveCompleted);
            this._c.OnCMReceiveIncompleteTimedOut += new AeCmeas.CMReceiveIncompleteTimedOutHandler(this.OnCMReceiveIncompleteTimedOut);

        }

        #region Public members

        /// <summary>
        /// Sends a C/M file to the N5120 instrument
        /// </summary>
        /// <param name="filename">
        /// The file name in the format drive : path \ filename.extension
        /// </param>
        /// <param name="startingHFN">
        /// Starting HFN value.
        /// Range From 0 to 4095
        /// For immediate mode, this parameter is ignored
        /// </param>
        public void CAndMSendFile(string filename, int startingHFN)
        {
            // The documented range 0 to 4095 fits in a short, so the narrowing cast leaves such
            // values unchanged.
            this._c.CAndMSendFile(filename, (short)startingHFN);
        }

        /// <summary>
        /// send a C/M HDLC command to the N5120 instrument
        /// </summary>
        /// <param name="commandHDLC">
        /// command data in hex string e"6", "0001FE2A","01073E"
        /// </param>
        /// <param name="vendorData">
        /// The vendor defined data in hex string e"", "085E"
        /// </param>
        /// <param name="startingHFN">
        /// Starting HFN value.
        /// Range From 0 to 4095
        /// For immediate mode, this parameter is ignored
        /// </param>
        public void CAndMSendHdlcCommand(string commandHDLC, string vendorData, int startingHFN)
        {
            // The narrowing is the same as in CAndMSendFile. Both hex strings go to the controller
            // as given, with no parsing here.
            this._c.CAndMSendHDLC(commandHDLC, vendorData, (short)startingHFN);
        }

        /// <summary>
        ///  Get the C/M protocol version in a hex string format
        /// </summary>
        public string CAndMProtocolVersion
        {
            get 
            {
                return this._c.CAndMProtocolVersion;
            }
        }

        /// <summary>
        /// Gets and sets the C/M bit adjustment mode
        /// </summary>
        /// <value>
        /// CAndMBitRateAdjustment.Auto: THe instrument will auto adjust the bit rate based on the C/M command.
        ///   This is the default setting for now. 
        /// CAndMBitRateAdjustment.Manual: The instrument use the same bit rate for both sending and receive message.
        /// </value>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// Invalid value being set
        /// </exception>  
        public CAndMBitRateAdjustment CAndMBitRateAdjustment
        {
            get
            {
                // Any controller value other than Manual reads back as Auto.
                if (_c.CAndMBitRateAdjustment == Agilent.BasebandStudio.N5103.CandM.CAndMBitRateAdjustment.Manual)
                    return CAndMBitRateAdjustment.Manual;
                else return CAndMBitRateAdjustment.Auto;
            }
            set
            {
                // COM can pass any integer as an enum, so anything other than Auto or Manual is
                // rejected with InvalidEnumArgumentException rather than forwarded.
                if (value == CAndMBitRateAdjustment.Auto)
                    _c.CAndMBitRateAdjustment = N5103.CandM.CAndMBitRateAdjustment.Auto;
                else if (value == CAndMBitRateAdjustment.Manual)
                    _c.CAndMBitRateAdjustment = N5103.CandM.CAndMBitRateAdjustment.Manual;
                else
                    throw new InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// Gets and sets C/M bit rate,  only valid when C/M bit rate adjustment is set to be manual.
        /// </summary>
        public double CAndMBitRate
        {
            get
            {
                return _c.CAndMBitRate;
            }
            set
            {
                // A rate set here only takes effect while CAndMBitRateAdjustment is Manual.
                _c.CAndMBitRate = value;
            }
        }

        /// <summary>
        /// Gets the most recently achieved C/M bit rate
        /// </summary>
        public double CAndMBitRateAchieved
        {
            get
            {
                // This is the rate of the most recent exchange, and under Auto it can differ from
                // CAndMBitRate.
                return _c.CAndMBitRateAchieved;
            }
        }

        /// <summary>
        /// receive a C/M response message immediately. No C/M command is sent before the receiving
        /// Sometimes, one may receive back a extra message that set the total number of messages need to be received from the N5120 instrument. In this case, "numberUmtsFrames" may need to accomidate to this extra message
        /// </summary>
        /// <param name="outputFilename">
        /// The file name where the received data is saved to
        /// </param>
        /// <param name="numberUmtsFrames">
        /// The maximun number of UMTS frames that the N5120 should wait for return messages from the target device.
        /// range: 0 to 32,768
        /// </param>
        /// <param name="receiveTrigger">
        /// Receive trigger mode 
        /// CmUplinkTriggerModeOption.Immediate: the receive trigger happens immedidately after a C /M command is transmited
        /// CmUplinkTriggerModeOption.PatternSearch: after the C / M command is transmitted the N5120 instrument will search the CDMA capture buffer for the data pattern as defined by the CAndMCaptureTriggerPattern property.The capture time will be set to the value defined in the CAndMCaptureTimeout property.
        /// </param>
        public void CAndMReceiveImmediate(string outputFilename, short numberUmtsFrames, CmUplinkTriggerModeOption receiveTrigger)
        {
            // numberUmtsFrames passes through unchanged. The trigger enum is translated by the
            // conditional, not cast.
            this._c.CAndMReceiveImmediate(outputFilename,
                                    numberUmtsFrames,
                                    receiveTrigger == CmUplinkTriggerModeOption.Immediate ? AeCmeas.CmUpLinkTriggerModeOption.Immediate : AeCmeas.CmUpLinkTriggerModeOption.PatternSearch);
        }

        /// <summary>
        /// receive a C/M response message after a command message is sent
        /// Sometimes, one may receive back a extra message that set the total number of messages need to be received from the N5120 instrument. In this case, "numberUmtsFrames" may need to accomidate to this extra message
        /// </summary>
        /// <param name="outputFilename">
        /// The file name where the received data is saved to
        /// </param>
        /// <param name="numberUmtsFrames">
        /// The maximun number of UMTS frames that the N5120 should wait for return messages from the target device.
        /// range: 0 to 32,768
        /// </param>
        /// <param name="receiveTrigger">
        /// Receive trigger mode 
        /// CmUplinkTriggerModeOption.Immediate: the receive trigger happens immedidately after a C /M command is transmited
        /// CmUplinkTriggerModeOption.PatternSearch: after the C / M command is transmitted the N5120 instrument will search the CDMA capture buffer for the data pattern as defined by the CAndMCaptureTriggerPattern property.The capture time will be set to the value defined in the CAndMCaptureTimeout property.
        /// </param>
        public void CAndMReceiveAfterSend(string outputFilename, short numberUmtsFrames, CmUplinkTriggerModeOption receiveTrigger)
        {
            // The translation is the same as in CAndMReceiveImmediate, but here a command is sent
            // before receiving.
            this._c.CAndMReceiveAfterSend(outputFilename,
                                    numberUmtsFrames,
                                    receiveTrigger == CmUplinkTriggerModeOption.Immediate ? AeCmeas.CmUpLinkTriggerModeOption.Immediate : AeCmeas.CmUpLinkTriggerModeOption.PatternSearch);
        }

        /// <summary>
        /// Gets nad sets the C/M receive trigger pattern.
        /// </summary>
        public string CAndMCaptureTriggerPattern
        {
            get
            {
                // The pattern is consulted only by receives that pass PatternSearch.
                return this._c.CAndMCaptureTriggerPattern;
            }
            set
            {
                this._c.CAndMCaptureTriggerPattern = value;
            }
        }

        /// <summary>
        /// This sets and gets the length of time in milliseconds for which the N5120 will look for the trigger pattern in the captured data.
        /// </summary>
        public int CAndMCaptureTimeout
        {
            get
            {
                // The timeout is in milliseconds and bounds the PatternSearch for
                // CAndMCaptureTriggerPattern.
                return this._c.CAndMCaptureTimeout;
            }
            set
            {
                this._c.CAndMCaptureTimeout = value;
            }
        }

        #endregion

        #region Events handling

        /// <summary>
        /// public event the gets fired if the message center has things to say.
        /// </summary>
        public event MessageReportedEventHandler MessageReported;

        /// <summary>
        /// This event is raised when C/M send is completed.
        /// </summary>
        public event CMSendCompletedEventHandler CMSendCompleted;

        /// <summary>
        /// This event is raised when C/M receive is completed.
        /// </summary>
        public event CMReceiveCompletedEventHandler CMReceiveCompleted;

        /// <summary>
        /// This event is raised when C/M receive is incomplete due to timedout.
        /// </summary>
        public event CMReceiveIncompleteTimedOutEventHandler CMReceiveIncompleteTimedOut;

        #endregion

        #region Event handlers

        // pass the event up
        void OnCMSendCompleted(object sender, EventArgs args)
        {
            // raise it
            if (CMSendCompleted != null)
            {
                // The event is raised with this wrapper as sender, not the controller, so clients
                // see the object they subscribed to. The args pass through unchanged.
                CMSendCompleted(this, args);
            }

        }

        // pass the event up
        void OnCMReceiveCompleted(object sender, EventArgs args)
        {
            // raise it
            if (CMReceiveCompleted != null)
            {
                // The sender is replaced in the same way as for CMSendCompleted.
                CMReceiveCompleted(this, args);
            }

        }

        // pass the event up
        void OnCMReceiveIncompleteTimedOut(object sender, EventArgs args)
        {
            // raise it
            if (CMReceiveIncompleteTimedOut != null)
            {
                // The sender is replaced in the same way as for CMSendCompleted.
                CMReceiveIncompleteTimedOut(this, args);
            }
        }

        #endregion
    }
}
