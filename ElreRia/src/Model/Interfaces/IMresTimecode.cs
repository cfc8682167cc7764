/*
 * Timecode as an optional date and a frame position, with a string form of the date.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface IMresTimecode
    {
        DateTime? TimecodeDate { get; set; }
        string TimecodeDateString { get; }
        ulong FramePosition { get; set; }       
    }
}
