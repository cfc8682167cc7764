/*
 * Chooses when recording speed is shown: always, never, or only below real time.
 */
namespace ElreRia.Model
{
    public enum ShowRecordingSpeedMode
    {
        OnlyBelowRealTime,
        Always,
        Never
    }
}
