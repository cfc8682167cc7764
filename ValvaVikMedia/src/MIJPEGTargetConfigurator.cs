/*
 * Declares a target configurator whose destination is given either as a folder plus a basename or
 * as a single filename.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MIJPEGTargetConfigurator : MTargetConfigurator
{
    public abstract void destination_info(string folder_location, string basename);

    public abstract void destination_info(string filename);
}
