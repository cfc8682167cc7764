/*
 * Declares a target configurator that adds one destination_info taking a folder location and a
 * basename.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MIFileWriterTargetConfigurator : MTargetConfigurator
{
	public abstract void destination_info(string folder_location, string basename);
}
