/*
 * Declares a target configurator that sets a folder-and-basename destination and a publishing
 * point. It also sets a multiple_channel_manifest flag that is marshaled as a one-byte boolean.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MIISMVTargetConfigurator : MTargetConfigurator
{
    public abstract void destination_info(string folder_location, string basename);

    public abstract void publishing_point(string publishing_point);

    public abstract void multiple_channel_manifest([MarshalAs(UnmanagedType.U1)] bool value);
}
