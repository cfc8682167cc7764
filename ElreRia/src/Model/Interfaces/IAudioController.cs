/*
 * Declares audio routing calls addressed by channel, output and track indices: muting and unmuting
 * a track, adding or removing a track on an output, applying a whole mapping, and refreshing
 * available outputs.
 */
using System.Collections.Generic;


namespace ElreRia.Model.Interfaces
{
    public interface IAudioController
    {
        void MuteAudioTrackAsync(int channelIndex, int trackIndex);
        void UnmuteAudioTrackAsync(int channelIndex, int trackIndex);

        void SetAudioTrackForOutput(int channelIndex, int outputIndex, int trackIndex);
        void RemoveAudioTrackForOutput(int channelIndex, int outputIndex, int trackIndex);

        void SetAudioMapping(int audioChannelIndex, List<List<int>> audioMapping, bool clearChannelsFirst);

        void UpdateAvailableOutputs();

    }
}
