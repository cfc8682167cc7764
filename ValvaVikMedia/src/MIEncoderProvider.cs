/*
 * Declares an abstract provider that hands out target configurators by MTargetKind, along with
 * audio and video configurators. It also reports timing as a split frame rate, a start frame, a
 * drop-frame flag and a duration.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MIEncoderProvider
{
	/// <summary>
	/// Returns the base type, so a caller must cast the result to reach kind-specific methods such
	/// as destination_info. The mandatory flag is marshaled as one byte.
	/// </summary>
	public abstract MTargetConfigurator load_target(MTargetKind kind, string target_id, [MarshalAs(UnmanagedType.U1)] bool mandatory);

	public abstract MTargetConfigurator load_target(MTargetKind kind, [MarshalAs(UnmanagedType.U1)] bool mandatory);

	public abstract MIAudioConfigurator audio_configurator();

	public abstract MIVideoConfigurator video_configurator();

	/// <summary>
	/// The frame rate is the numerator divided by the denominator; for example, 30000 and 1001 give
	/// about 29.97 frames per second.
	/// </summary>
	public abstract int frame_rate_numerator();

	public abstract int frame_rate_denominator();

	public abstract ulong start_frame();

	[return: MarshalAs(UnmanagedType.U1)]
	public abstract bool drop_frame();

	public abstract ulong duration();

	public MIEncoderProvider()
	{
	}
}
