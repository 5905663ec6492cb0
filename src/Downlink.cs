/*
 * Wraps a downlink controller for COM clients, exposing per-carrier data, frame packing, sample
 * width, normalization and carrier counts. The constructor creates one ACData wrapper per carrier
 * slot up to FrameBuilder.MAX_NUM_CARRIERS and subscribes to the controller's completion event,
 * which is re-raised as DLCompleted with this object as sender. Carrier wrappers are created once
 * and handed out by index, so every caller shares the same instances.
 */
using System;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio.N5103.FrameBuilder;

namespace Agilent.BasebandStudio.N5120 {

	[ComSourceInterfacesAttribute(typeof(CCW.IDownlinkEvents)), 
	Guid("78ECDA78-E6A2-4ee5-9813-61FF2ADA749B"), 
	ClassInterface(ClassInterfaceType.None)]
	public class Downlink : CCW.IDownlink
	{
		private N5103.Downlink.DownlinkController _c;
		private ACData[] _carriers;

		/// <summary>
		/// Summary Declaration for event handler in DOTNET
		/// </summary>
		/// 
		public event DLCompletedEventHandler DLCompleted;

		internal Downlink(N5103.Downlink.DownlinkController c)
		{
			_c = c;
			// Wrappers are built up front so GetACData can return them without further controller
			// calls.
			_carriers = new ACData[N5103.FrameBuilder.FrameBuilder.MAX_NUM_CARRIERS];
			for (int i = 0; i < N5103.FrameBuilder.FrameBuilder.MAX_NUM_CARRIERS; i++)
			{
				_carriers[i] = new ACData(_c.GetCarrier(i));
			}

			// Without this subscription DLCompleted would never be raised.
			_c.OnDLCompleted += new N5103.Downlink.DLCompletedHandler(OnDLCompleted);

		}

		private void OnDLCompleted(System.Object sender, System.EventArgs e)
		{
			// Skips raising when no handler is attached, since invoking a null delegate throws
			// NullReferenceException.
			if (DLCompleted != null)
			{
				DLCompleted(this, e);
			}
		}

		#region IDownlink Members

		public ACData GetACData(int acId)
		{
			// Accepts 0 through 23 inclusive; for example -1 or 24 throws before the array is
			// indexed.
			if (acId < 0 || acId > 23)
			{
				throw new System.ArgumentOutOfRangeException("Invalid AxC ID.  Must be between 0 and 23");
			}
			return _carriers[acId];
		}

		public FramePacking FramePackingType
		{
			get
			{
				if (_c.FramePacking == N5103.Downlink.FramePackingOption.FLEXIBLE)
				{
					return FramePacking.Flexible;
				}
				else
				{
					// Any controller option other than FLEXIBLE is reported as Packed.
					return FramePacking.Packed;
				}
			}
			set
			{
				if (value == FramePacking.Flexible)
				{
					_c.FramePacking = N5103.Downlink.FramePackingOption.FLEXIBLE;
					return;
				}
				if (value == FramePacking.Packed)
				{
					_c.FramePacking = N5103.Downlink.FramePackingOption.PACKED;
					return;
				}
				throw new System.ComponentModel.InvalidEnumArgumentException();

			}
		}


		public int SampleWidth
		{
			get
			{
				return _c.OutputSampleWidth;
			}
			set
			{
				_c.OutputSampleWidth = value;
			}
		}


		public bool ApplyNormalization
		{
			get
			{
				return _c.Normalize;
			}
			set
			{
				_c.Normalize = value;
			}
		}

		public int NumCarriersAllowed
		{
			get
			{
				return _c.NumberOfCarriersAllowed;
			}
		}

		public int NumCarriersEnabled
		{
			get
			{
				return _c.NumberOfCarriersEnabled;
			}
		}

		#endregion
	}
}
