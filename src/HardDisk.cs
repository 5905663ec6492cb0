/*
 * Configures uplink output to a disk file by forwarding the file name and sample count to the
 * uplink controller, rejecting negative sample counts before they reach it.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120
{

	[Guid("B1176346-71EC-40db-8FAD-A2FDD9F277F6"), 
	ClassInterface(ClassInterfaceType.None)]
	public class HardDisk : CCW.IHardDisk, Destination
	{
		private N5103.Uplink.UplinkController _c;

		internal HardDisk(N5103.Uplink.UplinkController c)
		{
			_c = c;
		}
		#region IHardDisk Members

		public string  DiskFile
		{
			get
			{
				return _c.FileName;
			}
			set
			{
				_c.FileName = value;
			}
		}

		public int NumberOfSamples
		{
			get
			{
				// The controller's value is cast to int for the interface.
				return (int)_c.NumberOfSamples;
			}
			set
			{
				// Zero passes this check, and only negative counts are refused.
				if (value < 0)
				{
					throw new System.ArgumentOutOfRangeException("Number of samples must be >= 0");
				}
				_c.NumberOfSamples = value;
			}
		}
		#endregion
	}
}
