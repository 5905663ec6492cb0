using System;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio;
using Ber=Agilent.BasebandStudio.N5103.Ber;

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
        #region private

        private Ber.BerController _c;

        #endregion

        #region constructor
        /// <summary>
        /// Constructor used by internal code to initialize the class.
        /// </summary>
        /// <param name="C">
        /// The object that initializes this class.
        /// </param>
        internal BerControl(Ber.BerController c)
        {
            _c = c;

        }
        #endregion
    }
}
