using System;
using System.Runtime.InteropServices;
using Agilent.BasebandStudio;
using Ber=Agilent.BasebandStudio.N5103.BER;

namespace Agilent.BasebandStudio.N5120
{
    /// <summary>
    /// This interface contains the data set for Ber operation
    /// This class is used internally to hold Ber data
    /// </summary>
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
	Guid(CLSIDs.BERDataCLSID),
    ComDefaultInterface(typeof(CCW.IBerData1))]
    public class BERData
    {
        #region private

        /// <summary>
        /// Wrapped BER data object. It is only stored here, so the COM-visible wrapper keeps a
        /// reference to it for its lifetime.
        /// </summary>
        private Ber.BerData _c;
        #endregion

        #region constructor

        /// <summary>
        /// Constructor used by internal code to initialize the class.
        /// </summary>
        /// <param name="c">
        /// Its internal ,can'nt be used by the user
        /// </param>
        public BERData(Ber.BerData c)
        {
            // Stored as given, with no null check.
            this._c = c;
        }
        #endregion

    }
}
