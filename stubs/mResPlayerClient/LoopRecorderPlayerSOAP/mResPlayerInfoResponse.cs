// Stand-in for the playback server's client library (mResPlayerClient), which can't be had.
// The player's state: playback, audio, current frame and the NDI stream it sends.

namespace mResPlayerClient.LoopRecorderPlayerSOAP
{
    public class mResPlayerInfoResponse : mResPlayerSimpleResponse
    {
        public bool Succeeded { get; set; }

        public bool IsLive { get; set; }

        public int PlayingSpeed { get; set; }

        public bool IsAllAudioMuted { get; set; }

        public uint AudioChannelCount { get; set; }

        public MutedAudioChannel[] MutedAudioChannelsArray { get; set; }

        public FrameInfo CurrentFrame { get; set; }

        public string HostAddress { get; set; }

        public string StreamName { get; set; }

        public uint PlayerHeight { get; set; }

        public uint PlayerWidth { get; set; }
    }
}
