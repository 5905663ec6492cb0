// Replacement of the maker's Baseband Studio framework library (Agilent.BasebandStudio.Framework
// and Agilent.BasebandStudio.HwSystem): only the members the N5120 RE Test API calls.
using System;

namespace Agilent.BasebandStudio.HwSystem
{
    /// <summary>A hardware system the framework can operate on.</summary>
    public abstract class HardwareSystem
    {
        /// <summary>Tests the IO connections to the hardware; throws when they fail.</summary>
        public abstract void TestIOConnections();
    }
}

namespace Agilent.BasebandStudio.Framework
{
    /// <summary>Handler of a model's change notifications.</summary>
    public delegate void ModelChangedHandler(object sender, EventArgs e);

    /// <summary>The function and hardware system a settings file was saved for (XML-serializable).</summary>
    public class CurrentSystem
    {
        public string Function { get; set; }

        public HwSystem.HardwareSystem HardwareSystem { get; set; }
    }
}
