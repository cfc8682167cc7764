/*
 * Declares an abstract audio settings surface that pairs a getter and a setter overload for
 * volume, bit rate, channel layout and audio mapping.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public abstract class MIAudioConfigurator
{
	public abstract void volume(int volume);

	public abstract int volume();

	/// <summary>
	/// The mapping is a jagged array, so each inner row can have its own length.
	/// </summary>
	public abstract int[][] audio_mapping();

	public abstract void audio_mapping(int[][] config);

	public abstract int bit_rate();

	public abstract void bit_rate(int rate);

	public abstract void channel_layout(MAudioChannelLayout channel_layout);

	public abstract MAudioChannelLayout channel_layout();

	public MIAudioConfigurator()
	{
	}
}
