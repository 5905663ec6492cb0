/*
 * Extends the generic SerDes wrapper with PMC-specific controls, handing the same controller to
 * the base class so that loopback and enable state act on it too. Bit rate and the two flags pass
 * straight through. A single AmplitudeControl number on the controller is exposed through two
 * properties whose meaning depends on PreEmphasisEnabled. Callers must set PreEmphasisEnabled
 * first and then use the matching amplitude property; the other one throws ApplicationException.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120
{
	/// <summary>
	/// Summary description for PmcSerdes.
	/// </summary>
	[GuidAttribute("701997DC-205E-4e3a-B045-F00F426006E2")]
	[ClassInterface(ClassInterfaceType.None)]
	public class PmcSerdes : Serdes, CCW.IPmcSerdes
	{
		private N5103.Link.PmcSerdesController _c = null;
		/// <summary>
		/// The base constructor receives the same object, which compiles only because a
		/// PmcSerdesController is usable as a SerdesController.
		/// </summary>
		internal PmcSerdes(N5103.Link.PmcSerdesController c) : base(c) { _c = c; }


		/// <summary>SerDes bit rate (1.2288 or 2.4576 Gbps)</summary>
		/// <remarks>Only values of PmcRate.
		/// <para>XAUI rates nominally 3.125 Gbps can be achieved by using the Xilinx XAUI controllers downstream of this Serdes</para></remarks>
		public PmcRate BitRate
		{
			get
			{
				// Only CPRI1228_8 reads as R1228_8; any other controller rate reads as R2457_6.
				if (_c.BitRate == N5103.Link.PmcBitRate.CPRI1228_8)
					return(PmcRate.R1228_8);
				else
					return(PmcRate.R2457_6);
			}
			set
			{
				if (value == PmcRate.R1228_8)
					_c.BitRate = N5103.Link.PmcBitRate.CPRI1228_8;
				else if (value == PmcRate.R2457_6)
					_c.BitRate = N5103.Link.PmcBitRate.CPRI2457_6;
                else
                    throw new InvalidEnumArgumentException();
			}
		}

		
		/// <summary>Is pre-emphasis enabled</summary>
		public Boolean PreEmphasisEnabled
		{
			get { return(_c.PreEmphasisEnabled); }
			set { _c.PreEmphasisEnabled = value; }
		}

		/// <summary>Amplitude control setting for pre-emphasis on XAUI interface</summary>
		/// <remarks>Setting has no effect when preEmphasis is off</remarks>
		public PreEmphasisLevel AmplitudeControlWithPreEmphasisOn
		{
			get
			{
				// The flag is read from the controller on every access, so toggling
				// PreEmphasisEnabled immediately changes which amplitude property is usable.
				if (this.PreEmphasisEnabled)
				{
					// Values 0, 1 and 2 map to the first three levels; any value above 2 reads as
					// XAUI76.
					if (_c.AmplitudeControl == 0)
						return(PreEmphasisLevel.XAUI46);
					else if (_c.AmplitudeControl == 1)
						return(PreEmphasisLevel.XAUI56);
					else if (_c.AmplitudeControl == 2)
						return(PreEmphasisLevel.XAUI66);
					else 	
						return(PreEmphasisLevel.XAUI76);
				}
				else 	
					throw new ApplicationException("Invalid request: Pre-emphasis is currently off");
			}
			set
			{
				if (this.PreEmphasisEnabled)
				{
					if (value == PreEmphasisLevel.XAUI46)
						_c.AmplitudeControl = 0;
					else if (value == PreEmphasisLevel.XAUI56)
						_c.AmplitudeControl = 1;
					else if (value == PreEmphasisLevel.XAUI66)
						_c.AmplitudeControl = 2;
					else if (value == PreEmphasisLevel.XAUI76)
						_c.AmplitudeControl = 3;
                    else
                        throw new InvalidEnumArgumentException();
				}
				else
					throw new ApplicationException("Invalid request: Pre-emphasis is currently off");		
			}
		}


		/// <summary>Amplitude control setting for XAUI interface when pre-emphasis is off </summary>
		public HighCurrent AmplitudeControlWithPreEmphasisOff
		{
			get
			{
				if (this.PreEmphasisEnabled == false)
				{
					// The same stored number is reinterpreted: XAUI66 stored as 2 with
					// pre-emphasis on reads back as Intermediate after pre-emphasis is turned off,
					// since only 0 and 3 have their own members.
					if (_c.AmplitudeControl == 0)
						return(HighCurrent.Minimum);
					else if (_c.AmplitudeControl == 3)
						return(HighCurrent.Maximum);
					else 
						return(HighCurrent.Intermediate);
				}
				else 	
					throw new ApplicationException("Invalid request: Pre-emphasis is currently on");
			}
			set
			{
				if (this.PreEmphasisEnabled == false)
				{
					// Intermediate is always written as 1, so a stored 2 can only come from the
					// pre-emphasis setter.
					if (value == HighCurrent.Minimum)
						_c.AmplitudeControl = 0;
					else if (value == HighCurrent.Intermediate)
						_c.AmplitudeControl = 1;
					else if (value == HighCurrent.Maximum)
						_c.AmplitudeControl = 3;
                    else 
						throw new InvalidEnumArgumentException();
				}
				else
					throw new ApplicationException("Invalid request: Pre-emphasis is currently on");		
			}
		}


		/// <summary>Is 1b/0a equalization enabled</summary>
		public Boolean EqualizationEnabled
		{
			get { return(_c.EqualizationEnabled); }
			set { _c.EqualizationEnabled = value; }
		}
	}
}
