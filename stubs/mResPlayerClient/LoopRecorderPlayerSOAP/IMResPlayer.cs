// Stand-in for the playback server's client library (mResPlayerClient), which can't be had.
// The commands a channel's player takes.

namespace mResPlayerClient.LoopRecorderPlayerSOAP
{
    public interface IMResPlayer
    {
        mResPlayerSimpleResponse Play();

        mResPlayerSimpleResponse Pause();

        mResPlayerSimpleResponse PlayLive();

        mResPlayerSimpleResponse Rewind(uint speed);

        mResPlayerSimpleResponse Forward(uint speed);

        mResPlayerSimpleResponse FrameBack();

        mResPlayerSimpleResponse FrameForward();

        mResPlayerSimpleResponse Seek(ulong framePosition);

        mResPlayerSimpleResponse SeekForward(uint frames);

        mResPlayerSimpleResponse SeekBackward(uint frames);

        mResPlayerSimpleResponse SeekByTimecode(Timecode timecode, ulong inFramePosition, ulong outFramePosition);

        mResPlayerSimpleResponse MuteChannel(uint audioChannel);

        mResPlayerSimpleResponse UnmuteChannel(uint audioChannel);

        mResPlayerSimpleResponse MuteAllChannels();

        mResPlayerSimpleResponse UnmuteAllChannels();

        mResPlayerInfoResponse GetPlayerInfo();
    }
}
