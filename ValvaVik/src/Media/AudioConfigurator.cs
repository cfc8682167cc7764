/*
 * Reserves a 16-byte layout for a native C++ class; the single long field covers only the first 8
 * bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValvaVik.Media
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    public struct AudioConfigurator
    {
        private long __CLR_VERSION__inner;
    }
} // namespace ValvaVik.Media
