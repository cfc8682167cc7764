/*
 * Declares a target configurator whose destination_info takes a folder and a basename. One
 * overload adds a growing flag that is marshaled as a one-byte boolean.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MIMOVTargetConfigurator : MTargetConfigurator
{
    public abstract void destination_info(string folder_location, string basename, [MarshalAs(UnmanagedType.U1)] bool growing);

    public abstract void destination_info(string folder_location, string basename);
}
