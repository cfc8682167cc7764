// Stand-in for the playback server's client library (mResPlayerClient), which can't be had.
// The player can't be reached through this stand-in: every command answers with an error
// saying so, and the player info reports no success.

namespace mResPlayerClient.LoopRecorderPlayerSOAP
{
    public class MResPlayer : IMResPlayer
    {
        private readonly string _errorMessage;

        public MResPlayer(string serverAddress, int channelNumber)
        {
            _errorMessage = string.Format("Not connected: the player client is not available, so the player of channel {0} on '{1}' can't be reached.",
                channelNumber, serverAddress);
        }

        public mResPlayerSimpleResponse Play()
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse Pause()
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse PlayLive()
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse Rewind(uint speed)
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse Forward(uint speed)
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse FrameBack()
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse FrameForward()
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse Seek(ulong framePosition)
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse SeekForward(uint frames)
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse SeekBackward(uint frames)
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse SeekByTimecode(Timecode timecode, ulong inFramePosition, ulong outFramePosition)
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse MuteChannel(uint audioChannel)
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse UnmuteChannel(uint audioChannel)
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse MuteAllChannels()
        {
            return NotConnected();
        }

        public mResPlayerSimpleResponse UnmuteAllChannels()
        {
            return NotConnected();
        }

        public mResPlayerInfoResponse GetPlayerInfo()
        {
            return new mResPlayerInfoResponse
            {
                ErrorMessage = _errorMessage,
                Succeeded = false,
                MutedAudioChannelsArray = new MutedAudioChannel[0]
            };
        }

        private mResPlayerSimpleResponse NotConnected()
        {
            return new mResPlayerSimpleResponse { ErrorMessage = _errorMessage };
        }
    }
}
