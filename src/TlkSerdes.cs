using System;
using Link=Agilent.BasebandStudio.N5103.Link;
using System.Runtime.InteropServices;
using ComponentModel=System.ComponentModel;
using Agilent.BasebandStudio;

namespace Agilent.BasebandStudio.N5120
{
    /// <summary>
    /// Specifies the bit rate values that can be set.
    /// </summary>
    public enum TlkRate
    {
        /// <summary>
        /// Specifies value representing different to possible bit rates.
        /// </summary>
        R614_4,
        /// <summary>
        /// The values are implicit, R614_4 = 0 and R1228_8 = 1, so reordering the members changes
        /// what integer-based callers select.
        /// </summary>
        R1228_8
    };


    /// <summary>
    ///  Control class controlling TLK Data interface(1.8V and 3.3V) serdes chip
    /// </summary>
    [Guid("508A11D7-F282-4428-85AB-994B8A1B301F"),
    ClassInterface(ClassInterfaceType.None)]
   public class TlkSerdes : Serdes ,CCW.ITlkSerdes
   {
        #region private

        /// <summary>
        /// The same object is passed to the base Serdes; this typed reference gives access to the
        /// TLK-specific members.
        /// </summary>
        private Link.TlkSerdesController _c;

        #endregion

        #region constructor
        internal TlkSerdes(Link.TlkSerdesController c)
            :base(c)
        {
            _c = c;
        }
        #endregion

        #region public

        /// <summary>
        /// Gets state of bit that indicates if the received signal strength has fallen below
        /// a specified threshold.
        /// </summary>
        /// <returns>
        /// Value Set if bit was set, Clear if it was cleared.
        /// </returns>
        public Agilent.BasebandStudio.N5120.SetClearBit SerdesRXLosBit
        {
            get
            {
                // A true RXLos is reported as Set and false as Clear.
                if (_c.RXLos == true)
                    return SetClearBit.Set;
                return SetClearBit.Clear;
            }
        }

        /// <summary>
        /// This property gets and sets the present desired downlink transmit data rate
        /// </summary>
        /// <value>
        /// Set value on the rate based on <see cref="TlkRate"/> enum
        /// </value>
        public TlkRate BitRate
        {
            get
            {
                // Only 614.4 is tested, so any other controller rate reads as R1228_8.
                if (_c.BitRate == Link.TlkBitRate.BitRate614_4)
                    return TlkRate.R614_4;
                return TlkRate.R1228_8;
            }
            set
            {
                // Rates outside the enum throw rather than leaving the current rate in place.
                if (value == TlkRate.R614_4)
                    _c.BitRate = Link.TlkBitRate.BitRate614_4;
                else if (value == TlkRate.R1228_8)
                    _c.BitRate = Link.TlkBitRate.BitRate1228_8;
                else
                    throw new ComponentModel.InvalidEnumArgumentException();
            }
        }
        #endregion
    }
}
