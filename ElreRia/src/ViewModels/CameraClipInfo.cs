/*
 * Holds one camera clip's name, start frame and timecode, timestamp, duration and state, and turns
 * the duration and state into display strings when it is built.
 */
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Utils;


namespace ElreRia.ViewModels
{
    public class CameraClipInfo
    {
        public string ClipName { get; set; }

        public string StartFrame { get; set; }

        public MresTimecode StartTimecode { get; set; }

        public string Timestamp { get; set; }

        public MresTimecode Duration { get; set; }

        public string DurationText { get; set; }

        public string ClipState { get; set; }

        public CameraClipInfo(string clipName, string startFrame, string timestamp, MresTimecode duration, MresTimecode timecode, ClipState clipState)
        {
            ClipName = clipName;
            StartFrame = startFrame;
            Timestamp = timestamp;
            Duration = duration;
            // The text is read once here, so assigning Duration afterwards does not change
            // DurationText.
            DurationText = duration.Text;
            StartTimecode = timecode;
            // The state is kept only as the string from ToFriendlyString, not as the ClipState
            // value.
            ClipState = clipState.ToFriendlyString();
        }

    }
}
