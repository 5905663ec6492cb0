// Replacement of the maker's N5103 C&M library (Agilent.BasebandStudio.N5103.CandM): HDLC frames sent on the
// link come back from the RE (stand-in) into the receive buffer.
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.BasebandStudio.N5103.CommonUtilities;

namespace Agilent.BasebandStudio.N5103.CandM
{
    public enum CAndMBitRateAdjustment { Auto, Manual }

    public enum CmUpLinkTriggerModeOption { Immediate, PatternSearch }

    public delegate void CMSendCompletedHandler(object sender, EventArgs e);

    public delegate void CMReceiveCompletedHandler(object sender, EventArgs e);

    public delegate void CMReceiveIncompleteTimedOutHandler(object sender, EventArgs e);

    /// <summary>C&amp;M over HDLC; bit rates are in kbit/s.</summary>
    public class CmController
    {
        private static readonly double[] BitRates = { 240, 480, 960, 1920 };
        private readonly Link.LinkController _link;
        private readonly List<string> _received = new List<string>();
        private Action _receiveAfterSend;

        public event CMSendCompletedHandler OnCMSendCompleted;

        public event CMReceiveCompletedHandler OnCMReceiveCompleted;

        public event CMReceiveIncompleteTimedOutHandler OnCMReceiveIncompleteTimedOut;

        internal CmController(Link.LinkController link)
        {
            _link = link;
        }

        public CAndMBitRateAdjustment CAndMBitRateAdjustment { get; set; }

        public double CAndMBitRate { get; set; }

        public double CAndMBitRateAchieved { get; private set; }

        public string CAndMCaptureTriggerPattern { get; set; }

        public int CAndMCaptureTimeout { get; set; }

        public string CAndMProtocolVersion
        {
            get { return _link.IsUp ? "0x01" : ""; }
        }

        public void CAndMSendHDLC(string command, string vendorData, short startingHFN)
        {
            Send(new string[] { Frame(command, vendorData) });
        }

        /// <summary>Sends a C&amp;M file: one frame a line, command hex, optionally a space and vendor hex.</summary>
        public void CAndMSendFile(string filename, short startingHFN)
        {
            string[] lines = File.ReadAllLines(filename);
            string[] frames = new string[lines.Length];
            for (int n = 0; n < lines.Length; n++)
            {
                string[] parts = lines[n].Trim().Split(' ');
                try
                {
                    if (parts.Length > 2)
                        throw new ApplicationException("more than a command and vendor data");
                    frames[n] = Frame(parts[0], parts.Length > 1 ? parts[1] : "");
                }
                catch (ApplicationException e)
                {
                    throw new ApplicationException(filename + ", line " + (n + 1) + ": " + e.Message);
                }
            }
            Send(frames);
        }

        public void CAndMReceiveImmediate(string outputFilename, short numberUmtsFrames, CmUpLinkTriggerModeOption trigger)
        {
            int first = 0;
            if (trigger == CmUpLinkTriggerModeOption.PatternSearch)
            {
                string pattern = (CAndMCaptureTriggerPattern ?? "").Replace("0x", "").ToUpperInvariant();
                first = _received.FindIndex(f => f.Contains(pattern));
                if (first < 0)
                {
                    OnCMReceiveIncompleteTimedOut?.Invoke(this, EventArgs.Empty);
                    return;
                }
            }
            int count = Math.Min(numberUmtsFrames, _received.Count - first);
            File.WriteAllLines(outputFilename, _received.GetRange(first, count));
            _received.RemoveRange(first, count);
            OnCMReceiveCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Arms a receive that runs right after the next send.</summary>
        public void CAndMReceiveAfterSend(string outputFilename, short numberUmtsFrames, CmUpLinkTriggerModeOption trigger)
        {
            _receiveAfterSend = () => CAndMReceiveImmediate(outputFilename, numberUmtsFrames, trigger);
        }

        private void Send(string[] frames)
        {
            if (!_link.IsUp)
                throw new ApplicationException("C&M needs the link up: please connect the link first.");
            double highest = 480 * _link.RateFactor;
            double rate = highest;
            if (CAndMBitRateAdjustment == CAndMBitRateAdjustment.Manual)
            {
                if (Array.IndexOf(BitRates, CAndMBitRate) < 0 || CAndMBitRate > highest)
                    throw new ApplicationException("The line rate does not carry a C&M bit rate of " + CAndMBitRate + " kbit/s.");
                rate = CAndMBitRate;
            }
            CAndMBitRateAchieved = rate;
            _received.AddRange(frames);
            OnCMSendCompleted?.Invoke(this, EventArgs.Empty);
            Action receive = _receiveAfterSend;
            _receiveAfterSend = null;
            receive?.Invoke();
        }

        /// <summary>The frame's hex: command and vendor data, each taking a leading 0 when odd.</summary>
        private static string Frame(string command, string vendorData)
        {
            if (string.IsNullOrEmpty(command))
                throw new ApplicationException("The C&M command is empty.");
            return Hex(command) + Hex(vendorData ?? "");
        }

        private static string Hex(string hex)
        {
            foreach (char c in hex)
                if (!Uri.IsHexDigit(c))
                    throw new ApplicationException("'" + hex + "' is not a hex string.");
            return (hex.Length % 2 == 1 ? "0" + hex : hex).ToUpperInvariant();
        }
    }
}
