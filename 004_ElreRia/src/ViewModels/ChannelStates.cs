using ElreRia.LoopRecorderSOAP;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// Recorder states that the server page's channel commands leave alone.
    /// </summary>
    public static class ChannelStates
    {
        /// <summary>
        /// The recorder is stopped: neither paused nor running, so it is neither paused nor
        /// started again by "pause all" and "start all".
        /// </summary>
        public const nsCoreState OFF = nsCoreState.CoreStateStopped;
    }
}
