using System;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio;

namespace Agilent.BasebandStudio.N5120
{
    /// <summary>
    /// This interface defines a destination type BER
    /// This class is used internally to hold information while data is fed to AEBER
    /// </summary>
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
	Guid(CLSIDs.BerControlCLSID),
    ComDefaultInterface(typeof(CCW.IBerControl))]
    public partial class BerControl: CCW.IBerControl, Destination
    {
    }
}
