/*
 * Immutable carrier for one link-state transition, filled once by LinkControl's handler with
 * already converted previous and current states and exposed through two getters to .NET and COM
 * subscribers.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120
{
    
	/// <summary>
	/// Event arguments for LinkState Changed Event
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[GuidAttribute("B8D434D0-C34A-4a9e-BF84-7236B4EB691F")]
	public class LinkStateChangedEventArgs : EventArgs, CCW.ILinkStateChangedEventArgs
	{
		private LinkSetupState _prev;
		private LinkSetupState _cur;

		/// <summary>
		/// Internal, so only code in this assembly can create instances.
		/// </summary>
		internal LinkStateChangedEventArgs(LinkSetupState prevState, LinkSetupState curState)
		{
			_prev = prevState;
			_cur = curState;
		}

		public LinkSetupState GetPrevState()
		{
			return _prev;
		}
		public LinkSetupState GetCurState()
		{
			return _cur;
		}
	}
}
