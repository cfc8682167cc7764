// Stand-in for the playback server's client library (mResPlayerClient), which can't be had.
// A timecode as the player reports it.

namespace mResPlayerClient.LoopRecorderPlayerSOAP
{
    public class Timecode
    {
        public bool dropFrame;

        public long frameCount;

        public uint frameRate;

        public bool valid;

        public string text;
    }
}
