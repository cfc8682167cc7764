/*
 * Lists the video encoding profiles; Baseline has the value zero, so it is the default.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;

namespace ValvaVik.Media;

public enum MVideoEncodingProfile
{
    Baseline,
    High
}
