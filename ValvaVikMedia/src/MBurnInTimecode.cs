/*
 * Lists where a timecode is burned into the picture; None has the implicit value zero, so it is
 * the default.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public enum MBurnInTimecode
{
    None,
    Lower,
    Center,
    Upper
}
