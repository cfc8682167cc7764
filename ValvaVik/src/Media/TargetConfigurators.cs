/*
 * Declares ten native C++ class types, one per output target, each with a fixed 8-byte sequential
 * layout filled by a single long field. They carry no managed members, so code reaches them only
 * through pointers. The wrapper classes in this namespace store those pointers and pass them to
 * Memory.NativeObject.State. Changing a Size value changes how much space each pointer step or
 * array element of that type takes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValvaVik.Media
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct DashTargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct ISMVTargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct M3U8TargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct FileWriterTargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct JPEGTargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct MOVTargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct MXFOP1aTargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct F4VTargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct MP4TargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    public struct MPEGTSTargetConfigurator
    {
        private long __CLR_VERSION__inner;
    }
} // namespace ValvaVik.Media
