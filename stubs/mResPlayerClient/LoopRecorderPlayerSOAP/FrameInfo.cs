// Stand-in for the playback server's client library (mResPlayerClient), which can't be had.
// A frame of the loop buffer as the player reports it.

namespace mResPlayerClient.LoopRecorderPlayerSOAP
{
    public class FrameInfo
    {
        public ulong position;

        public Timecode timecode;

        public ulong timestamp;
    }
}
