/*
 * Wraps a SerDes controller for COM clients, exposing its internal loopback as an On/Off enum and
 * its enable flag as a boolean, both read and written directly on the controller.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using N5103Loopback = Agilent.BasebandStudio.N5103.Link.Loopback;

namespace Agilent.BasebandStudio.N5120
{
    /// <summary>
    /// Summary description for Serdes.
    /// </summary>
	[GuidAttribute("67F336CA-D5AC-465c-81FE-B86514CE1D7D")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Serdes : CCW.ISerdes
	{
		private N5103.Link.SerdesController _c = null;
		internal Serdes(N5103.Link.SerdesController c) { _c = c; }

	    /// <summary>Inbuilt hardware loopback </summary>
		public Loopback InternalLoopback
		{
			get
			{ 
				// Only Off reads as Off; any other controller value reads as On, while the setter
				// throws for anything but Off or On.
				if (_c.InternalLoopback == N5103Loopback.Off)
					return(Loopback.Off);
				else
					return(Loopback.On);
			}
			set
			{
				if (value == Loopback.Off)
					_c.InternalLoopback = N5103Loopback.Off;
				else if (value == Loopback.On)
					_c.InternalLoopback = N5103Loopback.On;
                else
                    throw new InvalidEnumArgumentException();
			}
		}

		/// <summary>SerDes transmitter and receiver state</summary>
		public Boolean Enabled
		{
			get { return(_c.Enabled); }
			set { _c.Enabled = value; }
		}
	}
}
