using System;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio.Runtime;

namespace Agilent.BasebandStudio.N5120
{
	[ComSourceInterfacesAttribute(typeof(CCW.ICandMEvents)), 
	Guid("D113A915-6658-4388-AC78-61A1A9AC749D"), 
	ClassInterface(ClassInterfaceType.None)]
	public class CAndMControl : CCW.ICAndMControl
	{
		
		private N5103.CAndM.CAndMController _c;
		
		/// <summary>
		/// Summary Declaration for event handler in DOTNET
		/// </summary>
		/// 
		public event CMSendCompletedEventHandler CMSendCompleted;
		public event CMReceiveCompletedEventHandler CMReceiveCompleted;
		public event CMReceiveIncompleteTimedOutEventHandler  CMReceiveIncompleteTimedOut;

		internal CAndMControl(N5103.CAndM.CAndMController c)
		{
			_c = c;
			_c.OnCAndMSendCompleted += new N5103.CAndM.CAndMSendCompletedHandler(OnCMSendComplete);
			_c.OnCAndMReceiveCompleted += new N5103.CAndM.CAndMReceiveCompletedHandler(OnCMReceiveComplete);
			_c.CAndMReceiveIncompleteTimedOut += new N5103.CAndM.CAndMReceiveIncompleteTimedOutEventHandler(OnCMReceiveIncompleteTimedOut);
		}

		private void OnCMSendComplete(System.Object sender, System.EventArgs e) 
		{
			if(CMSendCompleted != null)
			{
				CMSendCompleted(this, e);
			}

		}
		private void OnCMReceiveComplete(System.Object sender, System.EventArgs e) 
		{
			if(CMReceiveCompleted != null)
			{
				CMReceiveCompleted(this, e);
			}
		}
		private void OnCMReceiveIncompleteTimedOut(System.Object sender, System.EventArgs e) 
		{
			if(CMReceiveIncompleteTimedOut != null)
			{
				CMReceiveIncompleteTimedOut(this, e);
			}
		}

		#region ICAndMControl Members

		public void CAndMSendFile(string filename, int startingHFN)
		{
			_c.StartingHfn = startingHFN;
			_c.CAndMFile = filename;
			try
			{
				_c.SendCAndMFile();	
			}
			catch(N5103.CommonUtilities.CAndMSendException ex)
			{
				throw new System.ApplicationException(ex.Message);
			}
			catch (N5103.CommonUtilities.BadCAndMFileFormatException ex)
			{
				throw new System.ApplicationException(ex.Message);
			}

		}

		public void CAndMSendHdlcCommand(string commandHDLC, string vendorData, int startingHFN)
		{
			_c.HdlcCommand = commandHDLC;
			_c.VendorSpecificData = vendorData;
			_c.StartingHfn = startingHFN;
			try
			{
				_c.SendHdlcCommand();	
			}
			catch( N5103.CommonUtilities.CAndMSendException ex)
			{
				throw new System.ApplicationException(ex.Message);
			}
			catch (N5103.CommonUtilities.BadHdlcCommandException ex)
			{
				throw new System.ApplicationException(ex.Message);
			}
		}
		
		public string CAndMProtocolVersion
		{
			get
			{
				return _c.ProtocolVersion;
			}
		}
		
		public CAndMBitRateAdjustment CAndMBitRateAdjustment
		{
			get
			{
				if(_c.BitRateAdjustment == N5103.CAndM.BitRateAdjustment.Auto)
				{
					return CAndMBitRateAdjustment.Auto;
				}
				else
				{
					return CAndMBitRateAdjustment.Manual;
				}
			}
			set
			{
				if ( value == CAndMBitRateAdjustment.Auto)
				{
					_c.BitRateAdjustment = N5103.CAndM.BitRateAdjustment.Auto;
					return;
				}
				if(CAndMBitRateAdjustment.Manual == value)
				{
					_c.BitRateAdjustment = N5103.CAndM.BitRateAdjustment.Manual;
					return;
				}
				throw new System.ComponentModel.InvalidEnumArgumentException();
			}
		}
		
		public double CAndMBitRate
		{
			get
			{
				return _c.BitRate;
			}
			set
			{
				_c.BitRate = value;
			}
		}

		public double CAndMBitRateAchieved
		{
			get
			{
				return _c.HdlcBitRateAchieved;
			}
		}
		
		public void CAndMReceiveImmediate(string outputFilename, short numberUmtsFrames, CmUplinkTriggerModeOption receiveTrigger)
		{
			_c.CaptureFilename = outputFilename;
			if( numberUmtsFrames < 2 )
			{
				throw new System.ArgumentOutOfRangeException("The number of UMTS frames must be in the range of [2,8]");
			}
			_c.CaptureNumberUmtsFrames = (ushort)numberUmtsFrames;
			if (receiveTrigger == CmUplinkTriggerModeOption.StartOfRefFrame)
			{
				_c.CaptureTriggerMode = N5103.CAndM.CmUplinkTriggerModeOption.StartOfRefFrame;
			}
			else
			{
				_c.CaptureTriggerMode = N5103.CAndM.CmUplinkTriggerModeOption.AxcPattern;
			}
			_c.CaptureTxResponse = false;
			if(_c.IsProcessing)
			{
				_c.AllocateBufferIn();
			}
			else
			{

				_c.ReceiveCAndM();
			}
			
		}
		
		public void CAndMReceiveAfterSend(string outputFilename, short numberUmtsFrames, CmUplinkTriggerModeOption receiveTrigger)
		{
			_c.CaptureFilename = outputFilename;
			if( numberUmtsFrames < 2 )
			{
				throw new System.ArgumentOutOfRangeException("The number of UMTS frames must be in the range of [2,8]");
			}
			_c.CaptureNumberUmtsFrames = (ushort)numberUmtsFrames;
			if (receiveTrigger == CmUplinkTriggerModeOption.StartOfRefFrame)
			{
				_c.CaptureTriggerMode = N5103.CAndM.CmUplinkTriggerModeOption.StartOfRefFrame;
			}
			else
			{
				_c.CaptureTriggerMode = N5103.CAndM.CmUplinkTriggerModeOption.AxcPattern;
			}
			_c.CaptureTxResponse = true;
		}
		
		public string CAndMCaptureTriggerPattern
		{
			get
			{
				return _c.CaptureTriggerPattern;
			}
			set
			{
				int subStrLength = value.IndexOf("0x");
				string tempValue = value;
				if(subStrLength > -1)
				{
					tempValue = tempValue.Remove(value.IndexOf("0x"), 2);
				}

				try
				{
					Convert.ToUInt16(tempValue, 16);
				}
				catch(System.Exception)
				{
					string str = string.Format("Invalid trigger pattern, the value will remain {0:S}.", _c.CaptureTriggerPattern);
					throw new System.ApplicationException(str);
				}
				_c.CaptureTriggerPattern = value;
			}
		}
		
		public int CAndMCaptureTimeout
		{
			get
			{
				return (int)_c.CaptureTimeout;
			}
			set
			{
				if(value < 0)
				{
					throw new System.ArgumentOutOfRangeException("C&M timeout must be >= 0");
				}
				_c.CaptureTimeout = (uint)value;
			}
		}

		#endregion
	}
}
