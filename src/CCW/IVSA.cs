using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Agilent.BasebandStudio.N5120.CCW
{
    /// <summary>
    /// The VSA destination of the uplink
    /// </summary>
    [Guid("0F6A3D52-1B7E-4C9A-8E25-47D3B9A1C6F0"),
    EditorBrowsable(EditorBrowsableState.Never),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IVSA
    {
    }

    /// <summary>
    /// The data set for Ber operation
    /// </summary>
    [Guid("8B2E9C41-5D6F-4A37-B0C8-E19F72A4D356"),
    EditorBrowsable(EditorBrowsableState.Never),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBerData1
    {
    }
}
