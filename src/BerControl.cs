/*
 * Exposes a BER/BLER measurement controller to COM clients by forwarding each property and call to
 * the wrapped N5103.BER.BerController. Enum properties translate between this namespace's enums
 * and the controller's enums with switch statements in both directions, while int and double
 * settings pass straight through. The result object is built once in the constructor over the same
 * controller. Callers configure the settings, call StartMeasurement, and read results from
 * GetBerResult, which reflects what the controller holds at each read.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120
{
	public partial class BerControl : CCW.IBerControl, Destination
	{
		/// <summary>
		/// Every setting and action is delegated to this controller, and no measurement state is
		/// kept locally.
		/// </summary>
		private N5103.BER.BerController _c;
		private BerResult _berResult;

		internal BerControl(N5103.BER.BerController c)
		{
			_c = c;
			// Shares the controller so the result object reads live values rather than a copy
			// taken here.
			_berResult = new BerResult(c);
		}

		#region IBerControl Members

		public int ScramblingCode
		{
			get
			{
				return _c.ScramblingCode;
			}
			set
			{
				_c.ScramblingCode = value;
			}
		}
		public int DpcchSlotFormat
		{
			get
			{
				return _c.DPCCHSlotFormat;
			}

		}

		public int DpdchSlotFormat
		{
			get
			{
				return _c.DPDCHSlotFormat;
			}
		}
		public DpdchDataType DpdchDataType
		{

			get
			{
				// Any controller value other than the two mapped below is reported as RMC_12_2.
				DpdchDataType enumVal = DpdchDataType.RMC_12_2;

				switch (_c.DPDCHDataType)
				{
					case N5103.BER.DPDCHDataType.RMC_12_2:
						enumVal = DpdchDataType.RMC_12_2;
						break;
					case N5103.BER.DPDCHDataType.PN9:
						enumVal = DpdchDataType.PN9;
						break;
					default:
						break;
				}
				return enumVal;

			}
			set
			{
				// Unlike the other enum setters, an unmapped value reaches the default branch and
				// leaves the controller unchanged without throwing.
				switch (value)
				{
					case DpdchDataType.RMC_12_2:
						_c.DPDCHDataType = N5103.BER.DPDCHDataType.RMC_12_2;
						break;
					case DpdchDataType.PN9:
						_c.DPDCHDataType = N5103.BER.DPDCHDataType.PN9;
						break;
					default:
						break;
				}

			}

		}

		public BerMeasurement MeasurementType
		{

			get
			{
				// Ber is returned for any controller measurement type not matched below.
				BerMeasurement enumVal = BerMeasurement.Ber;

				switch (_c.MeasurementType)
				{
					case N5103.BER.MeasurementType.BER:
						enumVal = BerMeasurement.Ber;
						break;
					case N5103.BER.MeasurementType.BLER:
						enumVal = BerMeasurement.Bler;
						break;
					default:
						break;
				}

				return enumVal;
			}
			set
			{
				// Values outside the two defined measurement types throw, so the controller never
				// receives an unmapped setting.
				switch (value)
				{
					case BerMeasurement.Ber:
						_c.MeasurementType = N5103.BER.MeasurementType.BER;
						break;
					case BerMeasurement.Bler:
						_c.MeasurementType = N5103.BER.MeasurementType.BLER;
						break;
					default:
						throw new System.ComponentModel.InvalidEnumArgumentException();
				}
			}
		}

		public int NumberOfBitsOrBlocks
		{
			get
			{
				return _c.NumberOfBitsOrBlocks;
			}
			set
			{
				_c.NumberOfBitsOrBlocks = value;
			}
		}

		public Channel TargetChannel
		{

			get
			{
				// Dch1 is reported if the controller holds a channel not listed below.
				Channel enumVal = Channel.Dch1;

				switch (_c.TargetChannel)
				{
					case N5103.BER.TargetChannel.DPDCH:
						enumVal = Channel.Dpdch;
						break;
					case N5103.BER.TargetChannel.DCH1:
						enumVal = Channel.Dch1;
						break;
					case N5103.BER.TargetChannel.DCH2:
						enumVal = Channel.Dch2;
						break;
					default:
						break;
				}

				return enumVal;
			}
			set
			{
				switch (value)
				{
					case Channel.Dpdch:
						_c.TargetChannel = N5103.BER.TargetChannel.DPDCH;
						break;
					case Channel.Dch1:
						_c.TargetChannel = N5103.BER.TargetChannel.DCH1;
						break;
					case Channel.Dch2:
						_c.TargetChannel = N5103.BER.TargetChannel.DCH2;
						break;
					default:
						throw new System.ComponentModel.InvalidEnumArgumentException();
				}
			}
		}
		public double PassFailLimit
		{
			get
			{
				return _c.PassFailLimit;
			}
			set
			{
				_c.PassFailLimit = value;
			}
		}


		public void StartMeasurement()
		{
			_c.StartBerMeasurement();
		}

		public void StopMeasurement()
		{
			_c.StopBerMeasurement();
		}

		/// <summary>
		/// Returns the same instance on every call, and its getters query the controller each time,
		/// so results are not frozen at the moment of this call.
		/// </summary>
		public BerResult GetBerResult()
		{
			return _berResult;
		}

		public FrameSynchronizationMode FrameSynchronizationMode
		{
			get
			{
				// Auto is reported if the controller holds a mode not listed below.
				FrameSynchronizationMode enumVal = FrameSynchronizationMode.Auto;

				switch (_c.FrameSynchronizationMode)
				{
					case N5103.BER.FrameSynchronizationMode.AUTO:
						enumVal = FrameSynchronizationMode.Auto;
						break;
					case N5103.BER.FrameSynchronizationMode.CALIBRATION:
						enumVal = FrameSynchronizationMode.Calibration;
						break;
					case N5103.BER.FrameSynchronizationMode.FIXED:
						// The controller's FIXED mode is exposed to callers under the name Manual,
						// and the setter maps it back the same way.
						enumVal = FrameSynchronizationMode.Manual;
						break;
					default:
						break;
				}

				return enumVal;
			}
			set
			{
				switch (value)
				{
					case FrameSynchronizationMode.Auto:
						_c.FrameSynchronizationMode = N5103.BER.FrameSynchronizationMode.AUTO;
						break;
					case FrameSynchronizationMode.Calibration:
						_c.FrameSynchronizationMode = N5103.BER.FrameSynchronizationMode.CALIBRATION;
						break;
					case FrameSynchronizationMode.Manual:
						_c.FrameSynchronizationMode = N5103.BER.FrameSynchronizationMode.FIXED;
						break;
					default:
						throw new System.ComponentModel.InvalidEnumArgumentException();
				}
			}
		}

		public int FrameTriggerDelay
		{
			get
			{
				return _c.FrameTriggerDelay;
			}
			set
			{
				_c.FrameTriggerDelay = value;
			}
		}
		#endregion
	}
}
