/*
 * Exposes the settings of one of two hardware markers through a marker controller that holds
 * properties for both. Every member branches on the stored MarkerID: Marker1 selects the
 * controller's Marker1 properties and any other id selects the Marker2 ones. Enum values are
 * converted in both directions, with unrecognised values raising InvalidEnumArgumentException. The
 * timing offset is range-checked before it reaches the controller's unsigned properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Agilent.BasebandStudio.N5103.Marker;
using Agilent.BasebandStudio.N5103.Hardware;

namespace Agilent.BasebandStudio.N5120
{
	/// <summary>
	/// Summary description for MarkerData.
	/// </summary>
	[GuidAttribute("A8819A2C-99FD-44a9-B413-3F99D7094698")]
	[ClassInterface(ClassInterfaceType.None)]
	public class MarkerData : CCW.IMarkerData
	{
		/// <summary>
		/// Holds settings for both markers; this object touches only the half chosen by _id.
		/// </summary>
		private N5103.Marker.MarkerController _c = null;
		/// <summary>
		/// Fixed at construction; any value other than Marker1, not only Marker2, routes to the
		/// Marker2 properties.
		/// </summary>
		private MarkerID _id;

		internal MarkerData(N5103.Marker.MarkerController c, MarkerID id) 
		{ 
			_c = c;
			_id = id;
		}

		/// <summary>Specify marker source: BCH or CAM</summary>
		public Boolean OutputMode
		{
			get
			{
				// false stands for BCH and true for CAM; on read, any mode other than BCH reports
				// true.
				if (_id == MarkerID.Marker1)
				{
					if (_c.Marker1Mode == MarkerModeType.BCH)
						return(false);
					else 
						return(true);
				}
				else
				{
					if (_c.Marker2Mode == MarkerModeType.BCH)
						return(false);
					else 
						return(true);
				}
			}
			set
			{
				if (_id == MarkerID.Marker1)
				{
					// true writes CAM and false writes BCH, so a value set here reads back the
					// same through the getter.
					if (value == true)
						_c.Marker1Mode = MarkerModeType.CAM;
					else
						_c.Marker1Mode = MarkerModeType.BCH;
				}
				else
				{
					if (value == true)
						_c.Marker2Mode = MarkerModeType.CAM;
					else
						_c.Marker2Mode = MarkerModeType.BCH;
				}
			}
		}


		/// <summary>Specify marker event type (TX Frame, Reference Clock, etc)</summary>
		public MarkerEvent MarkerEvent 
		{
			get
			{
				// The controller value is fetched once for the chosen marker and then converted,
				// so the ten comparisons below share one read.
				MarkerEventType ev;
				if (_id == MarkerID.Marker1)
					ev = _c.Marker1Event;
				else
					ev = _c.Marker2Event;


				// Unlike most getters in these wrappers, an unrecognised controller value throws
				// instead of defaulting to a member.
				if (ev == MarkerEventType.TXSync)
					return(MarkerEvent.TXSync);
				else if (ev == MarkerEventType.DLBasicFrame)
					return(MarkerEvent.DLBasicFrame);
				else if (ev == MarkerEventType.DLHyperFrame)
					return(MarkerEvent.DLHyperFrame);
				else if (ev == MarkerEventType.DLNodeBFrame)
					return(MarkerEvent.DLNodeBFrame);
				else if (ev == MarkerEventType.RXSync)
					return(MarkerEvent.RXSync);
				else if (ev == MarkerEventType.ULBasicFrame)
					return(MarkerEvent.ULBasicFrame);
				else if (ev == MarkerEventType.ULHyperFrame)
					return(MarkerEvent.ULHyperFrame);
				else if (ev == MarkerEventType.ULNodeBFrame)
					return(MarkerEvent.ULNodeBFrame);
				else if (ev == MarkerEventType.RefClock)
					return(MarkerEvent.RefClock);
				else if (ev == MarkerEventType.RFPulseDetect)
					return(MarkerEvent.RFPulseDetect);
                else 
                    throw new InvalidEnumArgumentException();
			}
			set
			{
				if (_id == MarkerID.Marker1)
				{
					// The two branches differ only in the target property; both throw for values
					// outside the ten listed events and leave the controller unchanged.
					if (value == MarkerEvent.TXSync)
						_c.Marker1Event = MarkerEventType.TXSync;
					else if (value == MarkerEvent.DLBasicFrame)
						_c.Marker1Event = MarkerEventType.DLBasicFrame;
					else if (value == MarkerEvent.DLHyperFrame)
						_c.Marker1Event = MarkerEventType.DLHyperFrame;
					else if (value == MarkerEvent.DLNodeBFrame)
						_c.Marker1Event = MarkerEventType.DLNodeBFrame;
					else if (value == MarkerEvent.RXSync)
						_c.Marker1Event = MarkerEventType.RXSync;
					else if (value == MarkerEvent.ULBasicFrame)
						_c.Marker1Event = MarkerEventType.ULBasicFrame;
					else if (value == MarkerEvent.ULHyperFrame)
						_c.Marker1Event = MarkerEventType.ULHyperFrame;
					else if (value == MarkerEvent.ULNodeBFrame)
						_c.Marker1Event = MarkerEventType.ULNodeBFrame;
					else if (value == MarkerEvent.RefClock)
						_c.Marker1Event = MarkerEventType.RefClock;
					else if (value == MarkerEvent.RFPulseDetect)
						_c.Marker1Event = MarkerEventType.RFPulseDetect;
                    else
                        throw new InvalidEnumArgumentException(); 
				}
				else // _id == MarkerID.Marker2
				{
					if (value == MarkerEvent.TXSync)
						_c.Marker2Event = MarkerEventType.TXSync;
					else if (value == MarkerEvent.DLBasicFrame)
						_c.Marker2Event = MarkerEventType.DLBasicFrame;
					else if (value == MarkerEvent.DLHyperFrame)
						_c.Marker2Event = MarkerEventType.DLHyperFrame;
					else if (value == MarkerEvent.DLNodeBFrame)
						_c.Marker2Event = MarkerEventType.DLNodeBFrame;
					else if (value == MarkerEvent.RXSync)
						_c.Marker2Event = MarkerEventType.RXSync;
					else if (value == MarkerEvent.ULBasicFrame)
						_c.Marker2Event = MarkerEventType.ULBasicFrame;
					else if (value == MarkerEvent.ULHyperFrame)
						_c.Marker2Event = MarkerEventType.ULHyperFrame;
					else if (value == MarkerEvent.ULNodeBFrame)
						_c.Marker2Event = MarkerEventType.ULNodeBFrame;
					else if (value == MarkerEvent.RefClock)
						_c.Marker2Event = MarkerEventType.RefClock;
					else if (value == MarkerEvent.RFPulseDetect)
						_c.Marker2Event = MarkerEventType.RFPulseDetect;
                    else
                        throw new InvalidEnumArgumentException(); 
				}

			}
		}

		/// <summary>Marker offset in UI</summary>
		public int TimingOffset 
		{
			get
			{
				if (_id == MarkerID.Marker1)
					return((int)_c.Marker1Offset);
				else
					return((int)_c.Marker2Offset);
			}
			set
			{
				// Checked before the cast to uint, which would otherwise turn a negative value
				// into a large unsigned one; zero is accepted. The upper limit is not checked
				// here; GetMaximumOffset reads it from the controller.
				if (value < 0)
					throw new ArgumentOutOfRangeException("Marker offset must be >= 0");

				if (_id == MarkerID.Marker1)
					_c.Marker1Offset = (uint)value;
				else
					_c.Marker2Offset = (uint)value;
			}
		}

		/// <summary>Return timing offset uncertainty in UI</summary>
		public int GetUncertainty()	{ return((int)_c.GetOffsetUncertainty((int)_id));	}
		/// <summary>
		/// Like GetUncertainty, passes the marker id's numeric enum value to the controller and
		/// casts the result to int.
		/// </summary>
		public int GetMaximumOffset() { return((int)_c.GetMaxLimitOffset((int)_id)); }


		/// <summary>Marker Polarity</summary>
		public Polarity Polarity
		{
			get
			{
				PolarityType p;
				if (_id == MarkerID.Marker1)
					p = _c.Marker1Polarity;
				else 
					p = _c.Marker2Polarity;

				// As with MarkerEvent, a controller polarity other than Positive or Negative
				// throws rather than defaulting.
				if (p == PolarityType.Positive)
					return(Polarity.Positive);
				else if (p == PolarityType.Negative)
					return(Polarity.Negative);
                else 
                    throw new InvalidEnumArgumentException(); 
			}
			set
			{
				if (_id == MarkerID.Marker1)
				{
					if (value == Polarity.Positive)
						_c.Marker1Polarity = PolarityType.Positive;
					else if (value == Polarity.Negative)
						_c.Marker1Polarity = PolarityType.Negative;
                    else
                        throw new InvalidEnumArgumentException(); 
				}
				else // _id == MarkerID.Marker2
				{
					if (value == Polarity.Positive)
						_c.Marker2Polarity = PolarityType.Positive;
					else if (value == Polarity.Negative)
						_c.Marker2Polarity = PolarityType.Negative;
                    else
                        throw new InvalidEnumArgumentException(); 
				}
			}
		}
	}
}
