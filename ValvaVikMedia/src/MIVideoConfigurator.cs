/*
 * Declares an abstract video settings surface with getter and setter overloads for bit rate,
 * component depth, GOP size, encoding profile and burn-in timecode position. Every numeric setting
 * is unsigned.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MIVideoConfigurator
{
	public abstract void bit_rate(uint bit_rate);

	public abstract uint bit_rate();

	public abstract void component_depth(uint component_depth);

	public abstract uint component_depth();

	public abstract void gop_size(uint gop_size);

	public abstract uint gop_size();

	public abstract uint width();

	public abstract uint height();

	/// <summary>
	/// Width and height each have their own getter, but they can only be set together through this
	/// call.
	/// </summary>
	public abstract void resolution(uint width, uint height);

	public abstract MVideoEncodingProfile profile();

	public abstract void profile(MVideoEncodingProfile profile);

	public abstract MBurnInTimecode burn_in_timecode();

	public abstract void burn_in_timecode(MBurnInTimecode value);

	public MIVideoConfigurator()
	{
	}
}
