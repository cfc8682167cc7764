using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Utils;

namespace ElreRia.ViewModels
{
    /// <summary>
    /// ViewModel of the ClipDurationInputView, shown when inserting a new channel for clip creation
    /// </summary>
    public sealed class ClipDurationInputViewModel : Screen
    {
        /// <summary>
        /// Null only in gang chunking mode. The non-chunking title, message and error text all read
        /// its Name, so a channel must be supplied whenever chunking is off.
        /// </summary>
        private readonly ChannelViewModel _channelViewModel;
        private readonly bool _isChunking;
        MresTimecode _duration;

        /// <summary>
        /// Computed on each read from the mode and channel, so the view sees the right text without
        /// any extra change notification.
        /// </summary>
        public string Message
        {
            get { return GetMessage(); }
        }

        // display window title
        private string GetDisplayName()
        {
            if (_isChunking)
                return _channelViewModel == null ? "Chunking Duration for Gang" : "Chunking Duration for Channel " + _channelViewModel.Name;
            return "Clip Duration for Channel " + _channelViewModel.Name;
        }

        // message displayed embeded in the window
        private string GetMessage()
        {
            if (_isChunking)
            {
                return _channelViewModel == null
                    ? "To enable Gang Chunking mode, a chunking duration is required.\n\nPlease enter your chunking duration:"
                    : string.Format(
                        "To enable Chunking mode in Channel {0}, a chunking duration is required.\n\nPlease enter your chunking duration: ",
                        _channelViewModel.Name);
            }
            // The out-of-bounds constructor assigns OriginalOutOfBoundsTimecode after chaining,
            // and the message is read lazily, so the value is set in that case. The three-argument
            // constructor leaves it null when chunking is off.
            if (OriginalOutOfBoundsTimecode == null)
                return string.Format("Please insert a clip duration for channel {0}:", _channelViewModel.Name);
            return string.Format(
                "Timecode {0} is out of bounds in channel {1}.\n\nPlease insert a duration:",
                OriginalOutOfBoundsTimecode.Text,
                _channelViewModel.Name);
        }

        public string ErrorMessage
        {
            get { return GetDurationError(); }
        }

        public bool CanAccept
        {
            get
            {
                // The 30-second minimum applies only when chunking. In every mode the duration
                // must be non-default and, while the channel is recording a clip, longer than that
                // clip.
                return !Duration.IsDefault &&
                       DurationIsBiggerThanClipRecordingDuration() &&
                       (DurationIsBiggerThanMinimumChunkingDuration() && _isChunking || !_isChunking);
            }
        }

        public MresTimecode Duration
        {
            get { return _duration; }
            set
            {
                // Skips notifications when the same timecode is assigned again.
                if (Equals(value, _duration)) return;
                _duration = value;
                NotifyOfPropertyChange(() => Duration);
                // CanAccept and ErrorMessage are derived from Duration, so the view is told to
                // re-query them after every change.
                NotifyOfPropertyChange(() => CanAccept);
                NotifyOfPropertyChange(() => ErrorMessage);
            }
        }

        /// <summary>
        /// Used when activating gang chunking mode: no channel is associated and isChunking is set to true
        /// </summary>
        /// <param name="currentFrameInfo">the current frame in the video file</param>
        public ClipDurationInputViewModel(LoopRecorderSOAP.FrameInfo currentFrameInfo)
            : this(currentFrameInfo, null, true)
        {

        }

        /// <summary>
        /// This constructor is used when the user is tryning to activate
        /// chunking mode or when he tries to record and doesn't provide a proper
        /// value for clip duration
        /// </summary>
        /// <param name="currentFrameInfo">the current frame in the video file</param>
        /// <param name="channelViewModel">the associated channel view model</param>
        /// <param name="isChunking">flag to indicate if we are turning chunking mode</param>
        public ClipDurationInputViewModel(LoopRecorderSOAP.FrameInfo currentFrameInfo, ChannelViewModel channelViewModel, bool isChunking)
        {
            _channelViewModel = channelViewModel;
            _isChunking = isChunking;
            // This goes through the property setter, so change notifications also fire during
            // construction. Until the user edits it, the default timecode makes CanAccept false.
            Duration = TimecodeHelper.CreateDefaultTimecode(currentFrameInfo);
            // Set after the mode and channel fields, because the title depends on both.
            DisplayName = GetDisplayName();
        }

        public MresTimecode OriginalOutOfBoundsTimecode { get; private set; }

        /// <summary>
        /// Constructor used when the provided timecode for recording is out of bounds
        /// </summary>
        /// <param name="originalOutOfBoundsTimecode">the original timecode</param>
        /// <param name="currentFrameInfo">the current frame in the video file</param>
        /// <param name="channelViewModel">the associated channel view model</param>
        public ClipDurationInputViewModel(MresTimecode originalOutOfBoundsTimecode,
            LoopRecorderSOAP.FrameInfo currentFrameInfo,
            ChannelViewModel channelViewModel)
            : this(currentFrameInfo, channelViewModel, false)
        {
            // Assigned after the chained constructor has already set Duration and DisplayName;
            // neither of those reads this property.
            OriginalOutOfBoundsTimecode = originalOutOfBoundsTimecode;
        }

        /// <summary>
        /// Under this conditions, the Clip Parameters should be considered valid:
        /// 
        /// 1) Duration bigger than Clip duration if a clip is being recorded
        /// 2) Duration bigger than Minimum Chunking Duration if chunking was activated
        /// 
        /// </summary>
        /// <returns>the validation error message, or an empty string if the parameters are valid</returns>
        private string GetDurationError()
        {
            if (Duration.IsDefault)
                return "Duration must be valid";
            // The checks run in the same order as in CanAccept, so the first rule that fails
            // decides the text shown.
            if (!DurationIsBiggerThanMinimumChunkingDuration() && _isChunking)
                return "Duration must be valid and at least " + 30 + " seconds";
            if (!DurationIsBiggerThanClipRecordingDuration())
                return _channelViewModel.CurrentRecordingClipDuration == null
                    ? "Channel's clip duration is not available"
                    : "Duration must be bigger than Channel's clip duration: " + _channelViewModel.CurrentRecordingClipDuration.Text;
            return "";
        }

        public void Accept()
        {
            TryCloseAsync(true);
        }

        public void Cancel()
        {
            TryCloseAsync(false);
        }
        // checking if can used the selected chunk size
        private bool DurationIsBiggerThanMinimumChunkingDuration()
        {
            // Inclusive comparison, so exactly 30 seconds is accepted.
            return Duration.FrameCount >= GetMinimumChunkingDurationInFrames();
        }

        private bool DurationIsBiggerThanClipRecordingDuration()
        {
            // Only a clip that is actually running constrains the duration. While the channel
            // waits for a clip to start, or isn't recording, any duration passes this check.
            if (_channelViewModel != null && _channelViewModel.IsRecording && !_channelViewModel.IsWaitingForClipToStart)
            {
                // A null current clip duration fails the check instead of passing it.
                return _channelViewModel.CurrentRecordingClipDuration != null &&
                   Duration.FrameCount > _channelViewModel.CurrentRecordingClipDuration.FrameCount;
            }

            return true;

        }

        // To calculate the minimum chunk size time multiplying the framecoont by the frame rat used.
        private long GetMinimumChunkingDurationInFrames()
        {
            // The minimum is worked out at the duration's own frame rate, e.g. 30 s at 25 fps is
            // 750 frames.
            return 30 * Duration.FrameRate;
        }
    }
}
