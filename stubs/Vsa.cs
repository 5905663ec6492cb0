// Plain stand-in for the 89600 VSA program that analyses the uplink: it takes the captured I,Q pairs and
// reports how many it received.
using System;
using Agilent.BasebandStudio.N5103.CommonUtilities;

namespace Agilent.BasebandStudio.N5103.Uplink
{
    internal static class Vsa
    {
        internal static void Take(RETest core, int[][] iq)
        {
            core.Post(MessageType.Info, "The VSA received " + iq[0].Length + " I,Q pairs.");
        }
    }
}
