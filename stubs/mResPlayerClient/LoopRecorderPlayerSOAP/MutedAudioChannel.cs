// Stand-in for the playback server's client library (mResPlayerClient), which can't be had.
// One muted audio channel in the player's state.

namespace mResPlayerClient.LoopRecorderPlayerSOAP
{
    public class MutedAudioChannel
    {
        public int audioChannelIndex;
    }
}
