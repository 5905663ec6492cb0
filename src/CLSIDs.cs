/*
 * Holds the GUID strings that serve as the COM class identifiers of the N5120 classes. Because
 * they are const, they can be used directly as attribute arguments.
 */
using System;

namespace Agilent.BasebandStudio.N5120
{
    /// <summary>
    /// COM class identifiers of the N5120 classes.
    /// </summary>
    internal class CLSIDs
    {
        public const string ACDataCLSID = "74D230E5-6619-4673-8C08-57B06BADB6A2";
        public const string CAndMControlCLSID = "D113A915-6658-4388-AC78-61A1A9AC749D";
        public const string BerControlCLSID = "88A3AA12-0A9D-4ec6-BE92-AF67F8804390";
        public const string BERDataCLSID = "3C5F1E6B-7A2D-4B8E-9F14-6D0A2B7C9E31";
    }
}
