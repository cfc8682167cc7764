/*
 * Per-channel view model that drives recording from the UI. It holds in, out and duration
 * timecodes with read-only and validity flags, and start and stop commands in normal, seamless and
 * wild forms. It also carries chunking control, a record profile choice, and SOAP and recorder
 * error state, and must be disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IChannelViewModel : IDisposable
    {
        /// <summary>
        /// Declared here instead of inheriting INotifyPropertyChanged, so a caller holding only
        /// this interface can still subscribe to changes.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        string Name { get; }

        string CurrentTimecodeString { get; }

        string SoapAddress { get; }

        bool IsSelected { get; set; }

        bool IsDemo { get; set; }

        /// <summary>
        /// The timecodes are settable, and their validity is reported separately through
        /// IsInTimecodeValid and IsOutTimecodeValid.
        /// </summary>
        MresTimecode InTimecode { get; set; }

        MresTimecode OutTimecode { get; set; }

        MresTimecode ClipDuration { get; set; }

        bool IsInTimecodeReadOnly { get;}
        bool IsOutTimecodeReadOnly { get; }
        bool IsClipDurationTimecodeReadOnly { get; }

        bool IsInTimecodeValid { get; }

        bool IsOutTimecodeValid { get; }

        bool ShowDetails { get; set; }

        bool IsStartRecordingVisible { get; }

        bool IsStopRecordingVisible { get; }

        /// <summary>
        /// The Can properties guard the same-named actions by Caliburn.Micro convention; the
        /// Visible flags are separate properties for the view.
        /// </summary>
        bool CanStartRecording { get; }

        bool CanStopRecording { get; }

        bool CanStartSeamlessRecording { get; }

        bool CanStartWildRecording { get; }

        FrameInfo CurrentFrameInfo { get; }

        IEventAggregator EventAggregator { get; set; }

        BindableCollection<RecordProfile> RecordProfiles { get; set; }
        RecordProfile RecordProfile { get; set; }

        bool IsSoapCommunicationWithError { get; }
        string SoapCommunicationErrorMessage { get; }
        bool HasRecorderError { get; }

        Channel Channel { get; set; }

        Brush GradientBackgroundColor { get; }

        bool IsMinimizedViewActive { get; set; }

        void StartRecording();

        void ExecuteStartRecording();

        void StopRecording();

        void ForceStopRecording();

        void DisableChunking(bool stopRecording);

        void StartSeamlessRecording();

        void StartSeamlessRecordingAtTimecode(MresTimecode stopAndStartTimecode);

        /// <summary>
        /// Returns the new clip id through clipIdSeamless; isStopRecordingPressed is true when the
        /// caller omits it.
        /// </summary>
        void ExecuteSeamlessRecording(Criteria stoppingCriteria, MresTimecode stopAndStartTimecode, out string clipIdSeamless, bool isStopRecordingPressed = true);

        void ExecuteSeamlessRecordingWithOverlap(Criteria stoppingCriteria, MresTimecode stopAndStartTimecode);

        void ApplyMresTimecodeToOutTimecode(MresTimecode newTimecode);

        ChunkingMode ChunkingMode { get; }

        void StopChunking();

        void StartWildRecording();

        void ExecuteStartWildcardRecording();

        void OpenClipDetails(IClip clip);

        void ToggleChunkingMode();

        void StopPlayerMonitor();

        void GangStop(MresTimecode latestTimecode);

        bool IsChannelInRealTime();
    }
}
