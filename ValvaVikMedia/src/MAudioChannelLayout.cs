/*
 * Lists the audio channel layouts; Default has the implicit value zero, so an unset field of this
 * type holds Default.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public enum MAudioChannelLayout
{
    Default,
    Mono,
    Stereo
}
