// Plain stand-in for the N5101A card and N5103A unit: its connection, DRAM and self tests pass while its card
// is present on the PCI bus (see N5101A.cs); the system without a card is the simulated one.
using System;
using Agilent.BasebandStudio.N5101A;

namespace Agilent.BasebandStudio.N5103.HardwareSystem
{
    /// <summary>An N5101A card with its N5103A unit (XML-serializable).</summary>
    public class N5101A_N5103A_HwSystem : HwSystem.HardwareSystem
    {
        private bool _idle;

        /// <summary>The simulated system.</summary>
        public N5101A_N5103A_HwSystem()
        {
        }

        public N5101A_N5103A_HwSystem(string name, N5101AResource resource)
        {
            Name = name;
            CardName = resource.Name;
        }

        public string Name { get; set; }

        /// <summary>The card's name; null for the simulated system.</summary>
        public string CardName { get; set; }

        private bool Present
        {
            get { return CardName == null || N5101AExplorer.Find(CardName) != null; }
        }

        public bool TestN5101AConnection()
        {
            return Present;
        }

        public bool TestN5103AConnectionNoDramTest()
        {
            return Present;
        }

        public DramSize TestForDram()
        {
            return Present ? DramSize.SIZE_512MB : DramSize.NONE;
        }

        public bool RunSelfTests()
        {
            return Present;
        }

        public override void TestIOConnections()
        {
            if (!Present)
                throw new ApplicationException("N5101A IO connection test failed");
        }

        /// <summary>Sets the card idle (true) or in use.</summary>
        public void OnN5101A_N5103A_HwSystemEvent(bool idle)
        {
            _idle = idle;
        }
    }
}
