// Plain stand-in for the PCI bus with its N5101A cards: the cards present are the ones named, comma-separated,
// in the environment variable N5101A_CARDS (none when it is unset).
using System;
using System.Collections.Generic;

namespace Agilent.BasebandStudio.N5101A
{
    public enum DramSize
    {
        NONE,
        SIZE_512MB
    }

    /// <summary>An N5101A card on the PCI bus.</summary>
    public class N5101AResource
    {
        internal N5101AResource(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class N5101AResourceList : List<N5101AResource>
    {
    }

    public static class N5101AExplorer
    {
        /// <summary>Lists the N5101A cards present.</summary>
        public static N5101AResourceList Discover()
        {
            N5101AResourceList list = new N5101AResourceList();
            string cards = Environment.GetEnvironmentVariable("N5101A_CARDS");
            if (cards != null)
                foreach (string name in cards.Split(','))
                    if (name.Trim().Length > 0)
                        list.Add(new N5101AResource(name.Trim()));
            return list;
        }

        /// <summary>The card of that name, or null when it is not present.</summary>
        public static N5101AResource Find(string name)
        {
            return Discover().Find(r => r.Name == name);
        }
    }
}

namespace Agilent.BasebandStudio.N5101A.Pci
{
    public class PciMercuryAddress
    {
    }
}
