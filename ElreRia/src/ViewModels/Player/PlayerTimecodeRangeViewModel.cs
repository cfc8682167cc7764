/*
 * Shows one recorded timecode range in the player list. It displays the In and Out timecodes, each
 * followed by its date, plus an optional duration and a text brush that depends on whether the
 * range is playing. Clicking it asks the owning VideoPlayerViewModel to seek to the range's start.
 */
namespace ElreRia.ViewModels.Player
{
    #region Using Directives

    using Caliburn.Micro;
    using System.Windows.Media;
    using ElreRia.Model;
    using ElreRia.Utils;

    #endregion

    public class PlayerTimecodeRangeViewModel : Screen
    {
        #region Fields
        private readonly VideoPlayerViewModel _videoPlayerViewModel;

        #endregion

        #region Public Properties
        private bool _isPlaying;
        private bool _showDuration;
        public bool ShowDuration
        {
            get
            {
                return _showDuration;
            }
            set
            {
                if (value == _showDuration)
                {
                    return;
                }

                _showDuration = value;
                NotifyOfPropertyChange(() => ShowDuration);
                // DurationText depends on this flag, so its binding is refreshed too.
                NotifyOfPropertyChange(() => DurationText);
            }
        }

        public bool IsPlaying
        {
            get
            {
                return _isPlaying;
            }
            set
            {
                if (value == _isPlaying)
                {
                    return;
                }

                _isPlaying = value;
                NotifyOfPropertyChange(() => IsPlaying);
            }
        }

        /// <summary>
        /// Reads as the In timecode string followed by its date in parentheses, formatted by
        /// DateTimeHelper. EndTimecodeText does the same for the Out side.
        /// </summary>
        public string StartTimecodeText => TimecodeRange.InTimecodeString + " (" + DateTimeHelper.GetTimecodeRangeDateInString(TimecodeRange.InDate) + ")";
        public string EndTimecodeText => TimecodeRange.OutTimecodeString + " (" + DateTimeHelper.GetTimecodeRangeDateInString(TimecodeRange.OutDate) + ")";

        /// <summary>
        /// A fixed placeholder is shown while ShowDuration is false.
        /// </summary>
        public string DurationText => !ShowDuration ? "--:--:--:--" : TimecodeRange.DurationString;

        public TimecodeRange TimecodeRange { get; }

        /// <summary>
        /// White while playing, gray otherwise. The brush is rebuilt from IsPlaying on each read.
        /// </summary>
        public SolidColorBrush TextColor => GetBackgroundColor();
        #endregion

        #region Constructors and Destructors

        public PlayerTimecodeRangeViewModel(TimecodeRange timecodeRange, VideoPlayerViewModel videoPlayerViewModel, bool isPlaying, bool showDuration)
        {
            _videoPlayerViewModel = videoPlayerViewModel;
            TimecodeRange = timecodeRange;
            IsPlaying = isPlaying;
            ShowDuration = showDuration;
        }
        #endregion
        #region Public Methods and Operators
        /// <summary>
        /// Passes the whole range so the player can seek to its start.
        /// </summary>
        public void SeektoStartOfTimecodeRange()
        {
            _videoPlayerViewModel.SeekToStartOfTimecodeRangeAsync(TimecodeRange);
        }
        #endregion

        #region Private methods

        private SolidColorBrush GetBackgroundColor()
        {
            return IsPlaying ? new SolidColorBrush(Colors.White) : new SolidColorBrush(Colors.Gray);
        }
        #endregion
    }
}
