/*
 * Declares an abstract target configurator with four destination_info overloads. Each overload
 * takes a folder and a basename. Some overloads add an aaf_folder, and some add a growing flag
 * with a maximum duration in hours. tape_name is set by a separate call.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MIAMTTargetConfigurator : MTargetConfigurator
{
    /// <summary>
    /// The bool is marshaled as a single byte (U1), matching a one-byte native boolean; the same
    /// applies to the other growing overload.
    /// </summary>
    public abstract void destination_info(string folder_location, string basename, string aaf_folder, [MarshalAs(UnmanagedType.U1)] bool growing, float max_duration_in_hours);

    public abstract void destination_info(string folder_location, string basename, string aaf_folder);

    public abstract void destination_info(string folder_location, string basename, [MarshalAs(UnmanagedType.U1)] bool growing, float max_duration_in_hours);

    public abstract void destination_info(string folder_location, string basename);

    public abstract void tape_name(string tape_name);
}
