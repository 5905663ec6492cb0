using System;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120
{
	[Guid("74D230E5-6619-4673-8C08-57B06BADB6A2"),
	ClassInterface(ClassInterfaceType.None)]
	public class ACData : CCW.IACData
	{
		private N5103.FrameBuilder.ACData _ac;

		internal ACData(N5103.FrameBuilder.ACData ac)
		{
			_ac = ac;
		}

		#region IACData Members

		public void SetInputWaveformFile(System.String filename, WaveformType t)
		{

			N5103.FrameBuilder.WaveformData wf = null;
			switch (t)
			{
				case WaveformType.Bin:
					wf = new N5103.FrameBuilder.BinWaveform(filename);
					break;
				case WaveformType.Wcdma:
					wf = new N5103.FrameBuilder.WcdmaWaveform(filename);
					break;
				default:
					throw new System.ApplicationException("Invalid waveform type:" + t);
			}
			_ac.WaveformData = wf;
		}

		public System.String GetInputWaveformFile()
		{
			if (_ac.WaveformData == null)
			{
				return null;
			}
			else
			{
				return _ac.WaveformData.FileName;
			}
		}

		public WaveformType GetInputWaveformType()
		{
			if (_ac.WaveformData == null)
			{
				throw new System.ApplicationException("There is no downlink waveform set on this carrier.");
			}
			if (_ac.WaveformData is N5103.FrameBuilder.WcdmaWaveform)
			{
				return WaveformType.Wcdma;
			}
			else
			{
				return WaveformType.Bin; ;
			}	
		}

		public int CarrierID
		{
			get
			{
				return (int)_ac.CarrierID;
			}
		}

		public int WordAddress
		{
			get
			{
				return _ac.WAddress;
			}
			set
			{
				_ac.WAddress = value;
			}
		}

		public int BitAddress
		{
			get
			{
				return _ac.BAddress;
			}
			set
			{
				_ac.BAddress = value;
			}
		}

		public bool IsEnabled
		{
			get
			{
				return _ac.IsEnabled;
			}
			set
			{
				_ac.IsEnabled = value;
			}
		}

		public double PowerScaling
		{
			get
			{
				return _ac.PowerScaling;
			}
			set
			{
				_ac.PowerScaling = value;
			}
		}

		public Alignment Alignment
		{
			get
			{
				if (_ac.AlignOption == N5103.FrameBuilder.AlignOption.ALIGN_LEADING_ZEROES)
				{
					return Alignment.LeadingZeros;
				}
				else
				{
					return Alignment.TrailingZeros;
				}
			}
			set
			{
				switch (value)
				{
					case Alignment.TrailingZeros:
						_ac.AlignOption = N5103.FrameBuilder.AlignOption.ALIGN_TRAILING_ZEROES;
						break;
					case Alignment.LeadingZeros:
						_ac.AlignOption = N5103.FrameBuilder.AlignOption.ALIGN_LEADING_ZEROES;
						break;
					default:
						throw new System.ComponentModel.InvalidEnumArgumentException();
				}
			}
		}
		#endregion
	}
}
