using System;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120.CCW
{
    /// <summary>
    /// this is an COM / VB event sink interface for the N5120 C / M event sink
    /// </summary>
    [Guid("548E70DB-698F-4e9a-AD00-B378A84E29BE"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICandMEvents
    {
        /// <summary>
        /// This event is raised when C/M send is completed.
        /// </summary>
        [DispId(1361051648)]
        void CMSendCompleted(object sender, EventArgs e);

        /// <summary>
        /// This event is raised when C/M receive is completed.
        /// </summary>
        [DispId(1361051649)]
        void CMReceiveCompleted(object sender, EventArgs e);

        /// <summary>
        /// This event is raised when C/M receive is incomplete due to timedout.
        /// </summary>
        [DispId(1361051650)]
        void CMReceiveIncompleteTimedOut(object sender, EventArgs e);


   }
}
