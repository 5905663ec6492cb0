/*
 * Reads measurement outcomes for COM clients from the controller shared with BerControl, with each
 * getter returning the controller's current value when it is called.
 */
using System;
using System.Runtime.InteropServices;
namespace Agilent.BasebandStudio.N5120
{
	[Guid("BEDA5BEE-D6EB-456b-9941-1747EE94911F"),
	ClassInterface(ClassInterfaceType.None)]
	public class BerResult : CCW.IBerResult
	{

		private N5103.BER.BerController _c = null;

		internal BerResult(N5103.BER.BerController c)
		{
			_c = c;
		}
		#region IBerResult Members

		public int GetTotalBitsOrBlocks()
		{
			return _c.TotalBitsBlocks;
		}
		public int GetErrorBitsOrBlocks()
		{
			return _c.ErrorBitsBlocks;
		}
		public double GetBerOrBlerResult()
		{
			return _c.BEROrBLERResult;
		}
		public bool HasPassed()
		{
			// Only an exact PASS gives true, and any other PassFail value gives false.
			if (_c.PassFailResult == N5103.BER.PassFail.PASS)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		public double GetPilotBerResult()
		{
			return _c.PilotBERResult;
		}
		#endregion
	}
}
