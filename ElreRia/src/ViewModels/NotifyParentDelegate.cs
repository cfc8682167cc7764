/*
 * Shared view-model types: a parameterless void callback delegate, plus enums for camera
 * auto-record state, chunking mode and which details list is shown.
 */
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels
{
    public delegate void NotifyParentDelegate();

    public enum CameraAutoRecMode
    {
        Off,
        On,
        Recording
    }

    public enum ChunkingMode
    {
        Off,
        Preconfigured,
        ChunkingRecording
    }


    public enum DetailsList
    {
        ClipList,
        TimecodeHistoryPage,
        LogHistory,
        Monitor,
        SdiOutput,
        CameraClipList
    }
}
