/*
 * Declares the base class for target configurators; its only member is aspera_endpoint, which
 * takes host, port, path and clip name as strings.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MTargetConfigurator
{
	public abstract void aspera_endpoint(string host, string port, string append_path, string clipname);

	public MTargetConfigurator()
	{
	}
}
