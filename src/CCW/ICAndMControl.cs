using System;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace Agilent.BasebandStudio.N5120.CCW
{
    /// <summary>
    /// The main class for Command and Monitoring control
    /// </summary>
    [Guid("54195FC7-D0CC-4e31-B094-6AB357DE8F60"),
    EditorBrowsable(EditorBrowsableState.Never),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]

    public interface ICAndMControl
    {
        /// <summary>
        /// send a C/M file to the N5120 instrument
        /// </summary>
        /// <param name="filename">
        /// The file name in the format drive : path \ filename.extension
        /// </param>
        /// <param name="startingHFN">
        /// Starting HFN value.
        /// Range From 0 to 4095
        /// For immediate mode, this parameter is ignored
        /// </param>
        [DispId(1361051648)]
        void CAndMSendFile(string filename, int startingHFN);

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
        [DispId(1361051649)]
        void CAndMSendHdlcCommand(string commandHDLC, string vendorData, int startingHFN);
        
        /// <summary>
        ///  Get the C/M protocol version in a hex string format
        /// </summary>
        [DispId(1361051650)]
        string CAndMProtocolVersion { get; }

        /// <summary>
        /// Gets and sets the C/M bit adjustment mode
        /// </summary>
        /// <value>
        /// CAndMBitRateAdjustment.Auto: THe instrument will auto adjust the bit rate based on the C/M command.
        ///   This is the default setting for now. 
        /// CAndMBitRateAdjustment.Manual: THe instrument use the same bit rate for both sending and receive message.
        /// </value>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">
        /// Invalid value being set
        /// </exception>  
        [DispId(1361051652)]
        CAndMBitRateAdjustment CAndMBitRateAdjustment
        {
            // Late-bound clients reach this property through DispId 1361051652. IDs here start at
            // the same base as in the other interfaces and must not be renumbered once clients
            // depend on them.
            get;
            // The implementing class rejects anything other than Auto or Manual with
            // InvalidEnumArgumentException.
            set;
        }
       
        /// <summary>
        /// Gets and sets C/M bit rate,  only valid when C/M bit rate adjustment is set to be manual.
        /// </summary>
        [DispId(1361051653)]
        double CAndMBitRate
        {
            // The rate set here only matters while CAndMBitRateAdjustment is Manual; under Auto
            // the instrument chooses the rate.
            get;
            set;
        }
       
        /// <summary>
        /// Gets the most recently achieved C/M bit rate
        /// </summary>
        [DispId(1361051654)]
        double CAndMBitRateAchieved
        {
            // This property is read-only. It reports the rate of the most recent exchange, which
            // under Auto can differ from CAndMBitRate.
            get;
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
        [DispId(1361051655)]
        void CAndMReceiveImmediate(string outputFilename, short numberUmtsFrames, CmUplinkTriggerModeOption receiveTrigger);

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
        [DispId(1361051656)]
        void CAndMReceiveAfterSend(string outputFilename, short numberUmtsFrames, CmUplinkTriggerModeOption receiveTrigger);

        /// <summary>
        /// Gets and sets the the C/M receive trigger pattern.
        /// </summary>
        [DispId(1361051657)]
        string CAndMCaptureTriggerPattern
        {
            // The pattern is used only when a receive call passes PatternSearch, so set it before
            // calling CAndMReceiveImmediate or CAndMReceiveAfterSend.
            get;
            set;
        }

        /// <summary>
        /// This sets and gets the length of time in milliseconds for which the N5120 will look for the trigger pattern in the captured data.
        /// </summary>
        [DispId(1361051658)]
        int CAndMCaptureTimeout 
        {
            // The value is in milliseconds. Like the pattern, it applies only to PatternSearch
            // receives.
            get;
            set;
        }

    
    }
}
