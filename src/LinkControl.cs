/*
 * Wraps the lower-level link controller for COM clients, translating every value between its own
 * enums and the controller's enums in both directions. The constructor builds two SFP wrappers
 * from the controller and subscribes to its link-state event, which OnLinkStateChanged converts
 * and re-raises as LinkStateChanged. Getters map any controller value not explicitly tested to the
 * remaining enum member. Setters throw InvalidEnumArgumentException for values they do not
 * recognise. Link settings live in the controller; this class holds only the controller reference
 * and the two SFP wrappers.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Agilent.BasebandStudio.N5103.Link;
using Agilent.BasebandStudio.N5103.Hardware;

using SfpModuleOption = Agilent.BasebandStudio.N5103.Hardware.SfpModuleOption;

namespace Agilent.BasebandStudio.N5120
{
	/// <summary>
	/// Class for accessing managing link
	/// </summary>
	[GuidAttribute("78BE98D2-6E1D-43ac-9684-31951E58DC08")]
	[ComSourceInterfaces("Agilent.BasebandStudio.N5120.CCW.ILinkEvents")]
	[ClassInterface(ClassInterfaceType.None)]
	public class LinkControl : CCW.ILinkControl
	{
		/// <summary>
		/// Supplied by the constructor and never replaced; every property reads and writes through
		/// it, so values reflect the controller at the moment of each call.
		/// </summary>
		private N5103.Link.LinkController _c = null;
		/// <summary>
		/// Index 0 holds the wrapper for ModuleOption1 and index 1 the wrapper for ModuleOption2;
		/// GetSfpModule relies on this order.
		/// </summary>
		private SfpModule[] _sfps = null;		
		
		/// <summary>Event that is triggered when the link state has been changed</summary>
		public event LinkStateChangedEventHandler LinkStateChanged = null;
		
		/// <summary>Constructor</summary>
		internal LinkControl (N5103.Link.LinkController c) 
		{ 
			_c = c; 
			// The wrappers are created once here, so repeated GetSfpModule calls hand out the same
			// two objects rather than new ones.
			_sfps = new SfpModule[2];
			_sfps[0] = new SfpModule(_c.GetSfp(SfpModuleOption.ModuleOption1));
			_sfps[1] = new SfpModule(_c.GetSfp(SfpModuleOption.ModuleOption2));
			
			// Register event handler for link state change
			_c.OnLinkStateChanged+=new Agilent.BasebandStudio.N5103.Link.LinkStateChangedHandler(OnLinkStateChanged);
		}

        /// <summary>
        /// Event handler: Monitors link state changes within core library and re-raises appropriate events
        /// </summary>
        private void OnLinkStateChanged(object sender, N5103.Link.LinkStateEventArgs e)
        {
            // With no subscribers the conversion is skipped entirely; invoking a null delegate
            // would throw NullReferenceException.
            if (LinkStateChanged != null)
            {
                // Both states go through the same mapping as CurrentLinkState, so subscribers see
                // the N5120 enum and never the hardware one.
                LinkSetupState prev = ConvertLinkState(e.GetPrevState());
                LinkSetupState cur = ConvertLinkState(e.GetCurState());

                // The sender passed on is this wrapper, not the controller that raised the
                // original event.
                this.LinkStateChanged(this, new LinkStateChangedEventArgs(prev, cur));
            }
        }


		/// <summary>Convert link state from Hardware.LinkSetupState to N5120.LinkSetupState</summary>
		private LinkSetupState ConvertLinkState(N5103.Hardware.LinkSetupState s)
		{
			// Five states are matched by name; any other hardware value falls through to
			// ActiveMode.
			if (s == N5103.Hardware.LinkSetupState.ResetState)
				return(LinkSetupState.ResetState);
			else if (s == N5103.Hardware.LinkSetupState.L1Synchronization)
				return(LinkSetupState.L1Synchronization);
			else if (s == N5103.Hardware.LinkSetupState.ProtocolSetUp)
				return(LinkSetupState.ProtocolSetUp);
			else if (s == N5103.Hardware.LinkSetupState.L2SetUp)
				return(LinkSetupState.L2SetUp);
			else if (s == N5103.Hardware.LinkSetupState.PassiveMode)
				return(LinkSetupState.PassiveMode);
			else
				return(LinkSetupState.ActiveMode);
		}


		/// <summary>Select SFP module to use (1 or 2)</summary>
		public SfpID SfpModule
		{
			// Only ModuleOption1 reads as Sfp1; any other controller value reads as Sfp2.
			get 
			{ 
				if (_c.SfpModule == SfpModuleOption.ModuleOption1)
					return(SfpID.Sfp1);
				else
					return(SfpID.Sfp2);
			}
            set 
			{ 
				// Anything other than Sfp1 or Sfp2, such as an out-of-range integer cast to SfpID
				// by a COM caller, throws before the controller is touched.
				if (value == SfpID.Sfp1)
					_c.SfpModule = SfpModuleOption.ModuleOption1;
				else if (value == SfpID.Sfp2)
					_c.SfpModule = SfpModuleOption.ModuleOption2;
                else
                    throw new InvalidEnumArgumentException();
			}
		}

		/// <summary> Get data/settings associated with a specific SFP module </summary>
		public SfpModule GetSfpModule(SfpID id)
		{			
            // Any id other than Sfp1 returns the second wrapper, so this method does not throw for
            // an unknown id, unlike the SfpModule setter.
            if (id == SfpID.Sfp1)
                return (_sfps[0]);
            else
                return (_sfps[1]);
        }
		
		/// <summary>Set operating mode (active or passive)</summary>
		public LinkType LinkType 
		{
			// Active is the only controller value that reads as Active; everything else reads as
			// Passive.
			get 
			{
				if (_c.LinkType == N5103.Link.LinkType.Active)
					return(N5120.LinkType.Active);
				else
					return(N5120.LinkType.Passive);
			}
			set 
			{ 
				if (value == N5120.LinkType.Active)
					_c.LinkType = N5103.Link.LinkType.Active;
				else if (value == N5120.LinkType.Passive)
					_c.LinkType = N5103.Link.LinkType.Passive;
                else
                    throw new InvalidEnumArgumentException();
			}
		}

		/// <summary>Access the Request RE reset bit </summary>
		public SetClearBit RequestREReset
		{ 
			get 
			{
				// Clear maps to Clear and any other controller value reads as Set, the same rule
				// used by every SetClearBit getter in this class.
				if (_c.RequestREReset == N5103.Link.SetClearBit.Clear)
					return(SetClearBit.Clear);
				else
					return(SetClearBit.Set);
			}
			set 
			{ 
				if (value == SetClearBit.Clear)
					_c.RequestREReset = N5103.Link.SetClearBit.Clear;
				else if (value == SetClearBit.Set)
					_c.RequestREReset = N5103.Link.SetClearBit.Set;
                else
                    throw new InvalidEnumArgumentException();
			}
		}

		/// <summary> Access the TX SDI Alarm bit</summary> 
		/// <remarks>Get current SDI setting of the TX CPRI interface. This bit can be set or reset. In other words the bit in the 
		/// TX stream can only be effectively Cleared or Set</remarks>
		public SetClearBit TXSdiAlarmBit
		{
			// Reads and writes the controller's SdiAlarm, the transmitted bit; RXSdiAlarmBit reads
			// the separate ViewSdiAlarm property instead.
			get
			{
				if (_c.SdiAlarm == N5103.Link.SetClearBit.Clear)
					return(SetClearBit.Clear);
				else
					return(SetClearBit.Set);
			}
			set
			{	
            
				if (value == SetClearBit.Clear)
					_c.SdiAlarm = N5103.Link.SetClearBit.Clear;
				else if (value == SetClearBit.Set)
					_c.SdiAlarm = N5103.Link.SetClearBit.Set;
                else
                    throw new InvalidEnumArgumentException();
			}
		}

	
	
		/// <summary>Get CPRI link setup/synchronization status</summary>
		public LinkSetupState CurrentLinkState
		{
			// Uses the same conversion as the event handler, so a polled state and an event's
			// current state use identical values.
			get	{ return(ConvertLinkState(_c.CurrentState)); }
		}

		/// <summary>Current value of BFN</summary>
		public int BfnCount
		{
			get { return((int)_c.BfnCount); }
		}
		
		/// <summary>Status of Acknowledge RE reset bit</summary>
		public SetClearBit AcknowledgeREReset
		{
			get 
			{
				// Read-only here: RequestREReset is the writable side, and this property only
				// reports the acknowledge bit from the controller.
				if (_c.AcknowledgeREReset == N5103.Link.SetClearBit.Clear)
					return(SetClearBit.Clear);
				else
					return(SetClearBit.Set);
			}
		}

		/// <summary>LOS Alarm bit</summary>
		public SetClearBit LosAlarmBit
		{
			get 
			{
				if (_c.LosAlarm == N5103.Link.SetClearBit.Clear)
					return(SetClearBit.Clear);
				else
					return(SetClearBit.Set);
			}
		}

		/// <summary>
		/// Read-only view of the controller's LofAlarm; like the other alarm getters, anything but
		/// Clear reads as Set.
		/// </summary>
		public SetClearBit LofAlarmBit
		{
			get 
			{
				if (_c.LofAlarm == N5103.Link.SetClearBit.Clear)
					return(SetClearBit.Clear);
				else
					return(SetClearBit.Set);
			}
		}

		/// <summary>
		/// Read-only view of the controller's RaiAlarm, converted with the same Clear-or-Set rule.
		/// </summary>
		public SetClearBit RaiAlarmBit
		{
			get 
			{
				if (_c.RaiAlarm == N5103.Link.SetClearBit.Clear)
					return(SetClearBit.Clear);
				else
					return(SetClearBit.Set);
			}
		}


		/// <summary>
		/// Reports the received SDI bit through the controller's ViewSdiAlarm, not the SdiAlarm
		/// property behind TXSdiAlarmBit.
		/// </summary>
		public SetClearBit RXSdiAlarmBit
		{
			get 
			{
				if (_c.ViewSdiAlarm == N5103.Link.SetClearBit.Clear)
					return(SetClearBit.Clear);
				else
					return(SetClearBit.Set);
			}
		}

		/// <summary>Get/select reference clock (on board clock distribution, internal or external)</summary>
		public ClockSource ReferenceClockSource
		{ 
			// Internal is the only controller value read as Internal; every other value is
			// reported as External.
			get 
			{ 
				if (_c.ReferenceClockSource == InternalExternalType.Internal)
					return(ClockSource.Internal);
				else
					return(ClockSource.External);
			}
			set 
			{ 
				if (value == ClockSource.Internal)
					_c.ReferenceClockSource = InternalExternalType.Internal;
				else if (value == ClockSource.External)
					_c.ReferenceClockSource = InternalExternalType.External;
                else
                    throw new InvalidEnumArgumentException();
			}
		}

		/// <summary>Get/select frequency reference source (internal or external)</summary>
		public ClockSource ReferenceFrequencySource 
		{ 
			// Shares the ClockSource enum with ReferenceClockSource but reads and writes the
			// controller's separate ReferenceFrequencySource property.
			get 
			{ 
				if (_c.ReferenceFrequencySource == InternalExternalType.Internal)
					return(ClockSource.Internal);
				else
					return(ClockSource.External);
			}
			set 
			{ 
				if (value == ClockSource.Internal)
					_c.ReferenceFrequencySource = InternalExternalType.Internal;
				else if (value == ClockSource.External)
					_c.ReferenceFrequencySource = InternalExternalType.External;
                else
                    throw new InvalidEnumArgumentException();
            }
		}

		/// <summary>Get/select external reference frequency (available when ReferenceFrequencySource=External</summary>
		public ReferenceFrequency ExternalReferenceFrequency 
		{
			// Eleven options are matched explicitly; any other controller value, Option40MHz
			// included, reads as MHz40_0000.
			get
			{
				if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option1MHz)
					return(ReferenceFrequency.MHz1_0000);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option1_2288MHz)
					return(ReferenceFrequency.MHz1_2288);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option2MHz)
					return(ReferenceFrequency.MHz2_0000);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option3_84MHz)
					return(ReferenceFrequency.MHz3_8400);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option5MHz)
					return(ReferenceFrequency.MHz5_0000);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option10MHz)
					return(ReferenceFrequency.MHz10_0000);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option13MHz)
					return(ReferenceFrequency.MHz13_0000);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option19_2Hz)
					return(ReferenceFrequency.MHz19_2000);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option19_6608MHz)
					return(ReferenceFrequency.MHz19_6608);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option30_72MHz)
					return(ReferenceFrequency.MHz30_7200);
				else if (_c.ExternalReferenceFrequency == N5103.Hardware.ReferenceFrequencyOption.Option38_4MHz)
					return(ReferenceFrequency.MHz38_4000);
				else 
					return(ReferenceFrequency.MHz40_0000);
			}
            // Each of the twelve enum values maps to one controller option. A value written here
            // reads back unchanged through the getter if the controller returns the option it was
            // given. Anything else throws.
            set
			{
				if (value == ReferenceFrequency.MHz1_0000)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option1MHz;
				else if (value == ReferenceFrequency.MHz1_2288)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option1_2288MHz;
				else if (value == ReferenceFrequency.MHz2_0000)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option2MHz;
				else if (value == ReferenceFrequency.MHz3_8400)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option3_84MHz;
				else if (value == ReferenceFrequency.MHz5_0000)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option5MHz;
				else if (value == ReferenceFrequency.MHz10_0000)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option10MHz;
				else if (value == ReferenceFrequency.MHz13_0000)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option13MHz;
				else if (value == ReferenceFrequency.MHz19_2000)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option19_2Hz;
				else if (value == ReferenceFrequency.MHz19_6608)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option19_6608MHz;
				else if (value == ReferenceFrequency.MHz30_7200)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option30_72MHz;
				else if (value == ReferenceFrequency.MHz38_4000)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option38_4MHz;
				else if (value == ReferenceFrequency.MHz40_0000)
					_c.ExternalReferenceFrequency = N5103.Hardware.ReferenceFrequencyOption.Option40MHz;
				else
                    throw new InvalidEnumArgumentException();
			}
		}

		/// <summary>Indicates if the reference clock (board + PLL2) is currently phase locked </summary>
		public bool IsRefClockLocked() {	return(_c.ReferenceClockLock);	}
	}
 }
