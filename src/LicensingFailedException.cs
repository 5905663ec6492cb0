/*
 * Exception raised when the hardware system is rejected for licensing reasons.
 */
using System;

namespace Agilent.BasebandStudio.N5120
{
	public class LicensingFailedException : ApplicationException
  {
    internal LicensingFailedException(string msg) : base(msg)
    {}
	}
}
