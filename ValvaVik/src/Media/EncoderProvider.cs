/*
 * Reserves an 8-byte sequential layout for a native C++ class, reached only through pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValvaVik.Media
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct EncoderProvider
    {
        private long __CLR_VERSION__inner;
    }
} // namespace ValvaVik.Media
