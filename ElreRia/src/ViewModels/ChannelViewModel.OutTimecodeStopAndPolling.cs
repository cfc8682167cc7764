/*
 * Resolves an Out timecode typed for a channel to a concrete recorder frame position and date,
 * builds and validates clip configuration for new recordings, decides how a running recording
 * stops, and runs the background loop that polls the loop recorder service. Timecode resolution
 * compares the entered value with CurrentFrameInfo, the last frame the recorder reported, and with
 * the frames the recorder lists for that timecode. When no recorded frame matches, it falls back
 * to arithmetic from the current position. The polling thread replaces CurrentFrameInfo whenever
 * the recorder answers with an OK code, so every calculation here that reads it works from the
 * latest successful poll. Stop logic reads ClipDuration to choose between stopping at the present
 * frame and stopping at the Out timecode, and asks the user only when the clip is more than ten
 * seconds from its end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Properties;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;
using mResUILibrary.Helpers;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.MessageBox;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace ElreRia.ViewModels
{
    public partial class ChannelViewModel : Screen, IChannelViewModel, IDisposable, IDataErrorInfo, IHandle<EntityAddedEvent<RecordProfile>>, IHandle<EntityUpdatedEvent<RecordProfile>>, IHandle<EntityDeletedEvent<RecordProfile>>, IHandle<EntityUpdatedEvent<Channel>>, IHandle<EntityAddedEvent<WildRecordNaming>>, IHandle<EntityUpdatedEvent<WildRecordNaming>>, IHandle<EntityDeletedEvent<WildRecordNaming>>, IHandle<EntityDeletedEvent<Clipnaming>>, IHandle<ClipNamingIsValidUpdatedEvent>, IHandle<EntityAddedEvent<Server>>, IHandle<EntityUpdatedEvent<Server>>, IHandle<EntityDeletedEvent<Server>>, IHandle<MresPLayerMonitorOpenedEvent>
    {
        /// <summary>
        /// Steps one frame past the given timecode, or two frames when the rate is above 31 (for
        /// example 50 or 60), and asks the recorder which frames carry that timecode. On a hit,
        /// resultTimecode gets the earliest one by date and true is returned; otherwise
        /// resultTimecode is left untouched.
        /// </summary>
        private bool NextFrameExistsInMres(MresTimecode timecode, ref MresTimecode resultTimecode)
        {
            int framestep = 1;
            if (timecode.FrameRate > 31) framestep *= 2;
            
            MresTimecode nextTimecode = TimecodeHelper.GetNextTimecodeBy(timecode, framestep);
            List<MresTimecode> availableTimecodeList = GetTimecodeAvailableListOrderedByDate(nextTimecode);
            if (!availableTimecodeList.Any()) return false;
            resultTimecode = availableTimecodeList.First();
            return true;
        }

        private void ShowErrorInAndOutTimecodeCannotBeEqual()
        {
            MessageBoxHelper.ShowError("In Timecode cannot be the same as Out Timecode.\n\nPlease enter another Timecode for channel " + Name);
        }

        private void ShowErrorTimecodeIsNotAvailable()
        {
            MessageBoxHelper.ShowError("Timecode is not valid.\n\nPlease enter another Timecode for channel " + Name);
        }

        private void SelectFramePositionForOutTimecode()
        {
            // Returns early when this exact text was already resolved, so repeated calls with
            // unchanged text do not query the recorder or show errors again.
            if (_lastAskedOutTimecode != null && _lastAskedOutTimecode.Text == OutTimecode.Text) return;
            // Stored before resolving, so a text that ends in an error is still not asked about
            // twice.
            _lastAskedOutTimecode = OutTimecode;
            CanShowCalendarForOutTimecode = false;
            // Starts from every recorded occurrence of the typed timecode, earliest date first,
            // with the calendar hidden.
            OutTimecodesAvailable = GetTimecodeAvailableListOrderedByDate(OutTimecode);

           
            // With a valid In timecode, only occurrences whose frame position lies after In's
            // position can serve as Out.
            if (IsInTimecodeValid)
            {
                CanShowCalendarForOutTimecode = false;
                OutTimecodesAvailable =
                    new List<MresTimecode>(
                        OutTimecodesAvailable.Where(x => x.FramePosition > InTimecode.FramePosition));

                if (OutTimecodesAvailable.Any())
                {
                    // Keeps the typed timecode value but adopts the earliest qualifying
                    // occurrence's date and frame position.
                    ApplyMresTimecodeToOutTimecode(new MresTimecode(OutTimecode,
                        OutTimecodesAvailable.First().TimecodeDate,
                        OutTimecodesAvailable.First().FramePosition));
                    // The calendar is offered only when the user has more than one occurrence to
                    // pick from.
                    if (OutTimecodesAvailable.Count > 1)
                        CanShowCalendarForOutTimecode = true;
                }
                else
                {
                    // No recorded occurrence lies after In. Equal frame counts are rejected, and
                    // Out is reset to a default built from the current frame.
                    if (IsInAndOutTimecodeEqual())
                    {
                        ShowErrorInAndOutTimecodeCannotBeEqual();
                        ApplyMresTimecodeToOutTimecode(TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo));
                        return;
                    }

                    if (IsFramePositionInMostRecentTimecodeRange(InTimecode.FramePosition))
                    {
                        // Out takes In's date, or the next day when Out's frame count is lower
                        // than In's. Example: In 23:59:00:00 and Out 00:01:00:00 give an Out dated
                        // one day after In.
                        DateTime inTimecodeDateTime = InTimecode.AbsoluteFrameCount <= OutTimecode.AbsoluteFrameCount ?
                            InTimecode.TimecodeDate.Value : InTimecode.TimecodeDate.Value.AddDays(1);
                        ulong framePosition = CalculateFramePositionFromCurrentTimecode(OutTimecode);
                        ApplyMresTimecodeToOutTimecode(new MresTimecode(OutTimecode,
                            inTimecodeDateTime,
                            framePosition));
                    }
                    else
                    {
                        // Otherwise the date comes from the current frame's timestamp. It is moved
                        // one day ahead when Out is earlier than the current timecode, matching
                        // the position calculation, which also wraps forward by a day.
                        DateTime date = DateTimeHelper.ConvertToLocalDateTime(CurrentFrameInfo.timestamp);
                        ulong position = CalculateFramePositionFromCurrentTimecode(OutTimecode);
                        if (OutTimecode.AbsoluteFrameCount < (ulong)CurrentFrameInfo.timecode.frameCount) date = date.AddDays(1);
                        ApplyMresTimecodeToOutTimecode(new MresTimecode(OutTimecode,
                       date,
                        position));
                    }
                }
            }
            else if (IsTimecodeTodayInTheFuture(OutTimecode))
            {
                // Without a valid In, an Out later today than the current timecode lies in the
                // future. It is dated now and its position is projected forward from the current
                // frame.
                ulong framePosition = CalculateFramePositionFromCurrentTimecode(OutTimecode);
                MresTimecode timecode = new MresTimecode(OutTimecode, DateTime.Now, framePosition);
                ApplyMresTimecodeToOutTimecode(timecode);

                // When the recorder also holds past occurrences and nothing is recording, the
                // projected future one joins the list so the calendar offers both.
                if (OutTimecodesAvailable.Any() && !IsRecording)
                {
                    OutTimecodesAvailable.Add(timecode);
                    CanShowCalendarForOutTimecode = true;
                }
            }
            else if (OutTimecodesAvailable.Any())
            {
                // The Out is not later today but was recorded. The list is ascending by date, so
                // Last picks the most recent occurrence.
                ulong framePosition = OutTimecodesAvailable.Last().FramePosition;
                DateTime? timecodeDate = OutTimecodesAvailable.Last().TimecodeDate;
                MresTimecode timecode = new MresTimecode(OutTimecode, timecodeDate, framePosition);
                ApplyMresTimecodeToOutTimecode(timecode);

                if (OutTimecodesAvailable.Count > 1 && !IsRecording)
                {
                    CanShowCalendarForOutTimecode = true;
                }
            }
            else
            {
                CanShowCalendarForOutTimecode = false;

                // Nothing recorded matches. When IsPreviousOrNextFrameOfOutTimecodeAvailable
                // returns true, nothing more is applied here.
                if (IsPreviousOrNextFrameOfOutTimecodeAvailable()) return;

                ulong framePosition = CalculateFramePositionFromCurrentTimecode(OutTimecode);
                // The Out is neither recorded nor later today, so it is taken as tomorrow, and its
                // position is projected across the day boundary.
                MresTimecode timecode = new MresTimecode(OutTimecode, DateTime.Now.AddDays(1), framePosition);
                ApplyMresTimecodeToOutTimecode(timecode);
            }
        
        }

        private bool IsInAndOutTimecodeEqual()
        {
            // Compares raw frame counts only, ignoring dates and frame positions.
            return OutTimecode.AbsoluteFrameCount == InTimecode.AbsoluteFrameCount;
        }

        private ulong GetTotalFramesFromADay()
        {
            // Fixed counts are returned for three rate strings taken from the recorder's frameRate
            // field in the polling loop.
            if (_actualFrameRate == "29.97") return 2589407;
            if (_actualFrameRate == "59.94") return 5178816;
            if (_actualFrameRate == "23.98") return 2071872;

            // Any other rate uses 86400 seconds times the current frame's integer rate. For
            // example, 25 fps gives 2160000.
            return (ulong)(24 * 60 * 60 * CurrentFrameInfo.timecode.frameRate);
        }

        /// <summary>
        /// Projects a timecode onto recorder frame positions by treating it as ahead of the current
        /// frame by less than a day, or by exactly one day when equal. Example: current count 1000
        /// at position 50000, target 1250, result 50250.
        /// </summary>
        private ulong CalculateFramePositionFromCurrentTimecode(MresTimecode timecode)
        {
            ulong diffAbsoluteFrame;
            // Cast to long so it compares signed against the recorder's frameCount.
            if ((long)timecode.AbsoluteFrameCount > CurrentFrameInfo.timecode.frameCount)
            {
                diffAbsoluteFrame = timecode.AbsoluteFrameCount - (ulong)CurrentFrameInfo.timecode.frameCount;
            }
            else
            {
                // Target earlier than or equal to the current count: wrap into the next day. At 25
                // fps, target 900 against current 1000 gives 2160000 - 100 = 2159900 frames ahead;
                // an equal target gives a full day.
                var diffInverse = (ulong)CurrentFrameInfo.timecode.frameCount - timecode.AbsoluteFrameCount;
                diffAbsoluteFrame = GetTotalFramesFromADay() - diffInverse;
            }

            var frame = CurrentFrameInfo.position + diffAbsoluteFrame;
            return frame;
        }

        private List<MresTimecode> GetTimecodeAvailableListOrderedByDate(MresTimecode timecode)
        {
            GetFrameInfoArrayResponse response = GetFrameInfoArrayForTimecode(timecode);
            // Each reported frame becomes an MresTimecode with a local date and its recorder
            // position. Ascending date order makes First the earliest and Last the most recent; an
            // empty frames array yields an empty list.
            return new List<MresTimecode>(response.frames.Select(frameInfo => new MresTimecode((ushort)frameInfo.timecode.frameRate,
                frameInfo.timecode.frameCount,
                frameInfo.timecode.dropFrame,
                DateTimeHelper.ConvertToLocalDateTime(frameInfo.timestamp),
                frameInfo.position)).ToList().OrderBy(x => x.TimecodeDate));
        }

        private GetFrameInfoArrayForTimecode CreateRequestGetFrameInfoArrayForTimecode(MresTimecode timecode)
        {
            // The request carries the entered frame count, rate and drop-frame flag, and always
            // marks the timecode valid.
            var request = new GetFrameInfoArrayForTimecode
            {
                frame = new Timecode
                {
                    dropFrame = timecode.DropFrame,
                    frameCount = (long)timecode.AbsoluteFrameCount,
                    frameRate = timecode.FrameRate,
                    valid = true
                }
            };

            return request;
        }

        private bool IsTimecodeTodayInTheFuture(MresTimecode timecode)
        {
            // Signed difference: true only when strictly later than the current timecode; equal
            // counts give false.
            return (long) timecode.AbsoluteFrameCount - CurrentFrameInfo.timecode.frameCount > 0;
        }

        private string GetSeamlessFilename()
        {
            // The wildcard flag decides whether the channel's clip naming or the wildcard naming
            // produces the name.
            if (!_isRecordingWildcard)
                return GetClipnamingFilename();

            return GetWildcardFilename();
        }

        private string GetClipnamingFilename()
        {
            // Builds the name from the channel's clip naming, passing the channel and its counter
            // repository along.
            var result = NamingHelper.GetStringFromNaming(Channel.Clipnaming, Channel, _channelCounterRepository);

            return result;
        }

        private string GetWildcardFilename()
        {
            // Uses the first wildcard naming entity; First throws when the repository returns
            // none.
            var result = NamingHelper.GetStringFromNaming(_wildRecordNamingRepository.GetEntities().First(), Channel, _channelCounterRepository);

            return result;
        }

        private string GetResponseFromValidateClip(string xml)
        {
            // Sends the configuration XML for validation only and hands back the recorder's
            // validation id.
            var validateProfileRequest = new ValidateProfile {configXML = xml};
            ValidateProfileResponse response = _loopRecorderSoap.ValidateProfile(validateProfileRequest);
            return response.validationId;
        }

        private ClipCreationConfigurationResponse GetResponseFromClipCreationRequest(string xml, string clipNamePattern, string humanReadableClipName)
        {
            // Sends the name pattern, readable name and configuration XML in one request and
            // returns the recorder's response unchanged.
            var configWithNamePattern = new ClipCreationConfigurationWithNamePattern
            {
                clipNamePattern = clipNamePattern,
                clipName = humanReadableClipName,
                configXML = xml
            };
            return _loopRecorderSoap.ClipCreationConfigurationWithNamePattern(configWithNamePattern);
        }

        private string CreateXmlForNewClip(string filename, MresTimecode startTimecode, out List<CheckInAafAction> checkInAAfActions, bool validationOnly = false)
        {
            // The filename only appears in warning logs. The XML itself depends on the profile,
            // channel, counters and start timecode.
            Logger.Info($"Channel {Channel.Name} - ****** NEW RECORDING *******");
            var xml = ClipCreationHelper.CreateClipConfigurationXml(
                RecordProfile, Channel, _channelCounterRepository, startTimecode, out checkInAAfActions, validationOnly
                );

            // An empty string counts as failure. There are up to three retries, so at most four
            // attempts, and checkInAAfActions comes from the last attempt. If all attempts fail,
            // the empty XML is logged and returned.
            for (int i = 3; xml == "" && i > 0; i--)
            {
                Logger.Warn($"Error generating clip configuration xml with clip name {filename}");
                Logger.Warn("Retrying...");
                xml = ClipCreationHelper.CreateClipConfigurationXml(
                            RecordProfile, Channel, _channelCounterRepository, startTimecode, out checkInAAfActions, validationOnly
                            );
            }

            Logger.Info($"Channel {Name} - Clip XML:\n" + xml);
            return xml;
        }

        private bool PromptStopRecordingFromCamera()
        {
            Logger.Info($"Channel {Name} - Recording Camera Clip. Will prompt to Stop Recording");
            MessageBoxResult result = MessageBoxHelper.ShowYesNoCancel($"If you manually stop recording the association between the Camera and the Clip will be lost. Are you sure?",
                MessageBoxImage.Exclamation, "Yes", "No", "Cancel");

            // Only Yes confirms; No, Cancel and closing the box all return false.
            if (result == MessageBoxResult.Yes)
                return true;
            return false;
        }


        private bool PromptStopChunkingRecording()
        {
            Logger.Info($"Channel {Name} - Chunking Mode is Recording. Will prompt to Stop Recording");
            MessageBoxResult result = MessageBoxHelper.ShowYesNoCancel($"Channel {Name} is recording in Chunking mode.\n\nDo you want to Stop Recording?",
                MessageBoxImage.Exclamation, "Yes", "No", "Cancel");

            // As with the camera prompt, only Yes confirms stopping.
            if (result == MessageBoxResult.Yes)
                return true;
            return false;
        }

        /// <summary>
        /// Ends chunking mode; every branch that acts sets ChunkingMode to Off before its stop
        /// call. With the prompt, the first button (Yes, labelled Disable Chunking) force-stops the
        /// seamless chunking clip, the second (No) calls StopChunking, and Cancel changes nothing.
        /// Without the prompt, stopRecording true calls StopChunking and false force-stops that
        /// clip.
        /// </summary>
        private void PromptStopChunkingOrRecording(bool showPrompt = true, bool stopRecording = true)
        {
            if (showPrompt)
            {
                Logger.Info($"Channel {Name} - Chunking Mode is Recording. Will prompt to Only Disable Chunking or Stop Clip And Disable Chunking");
                MessageBoxResult result = MessageBoxHelper.ShowYesNoCancel($"Channel {Name} is recording in Chunking mode.\n\nDo you want to disable Chunking mode and finish active recording or Stop Recording (will also disable Chunking Mode)?",
                MessageBoxImage.Exclamation, "Disable Chunking", "Stop Clip and Disable Chunking", "Cancel");

                switch (result)
                {
                    case MessageBoxResult.Yes:
                        ChunkingMode = ChunkingMode.Off;
                        ExecuteStopRecording(new CriteriaForceStop(),ChunkingClipIdSeamless);
                        Logger.Info($"Channel {Name} - Disable Chunking and Clip Seamless stopped");
                        break;
                    case MessageBoxResult.No:
                        ChunkingMode = ChunkingMode.Off;
                        StopChunking();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (stopRecording)
                {
                    ChunkingMode = ChunkingMode.Off;
                    StopChunking();
                }
                else
                {
                    ChunkingMode = ChunkingMode.Off;
                    ExecuteStopRecording(new CriteriaForceStop(),ChunkingClipIdSeamless);
                    Logger.Info($"Channel {Name} - Disable Chunking and Clip Seamless stopped");
                }

            }
        }

        private bool GetStopCondition(out Criteria stoppingCriteria, out MresTimecode stopTimecode)
        {
            // Only the remaining whole seconds are used here; the remaining timecode is discarded.
            long diffInSeconds = GetCurrentRecordingFramesDistanceToEndInSeconds(out _);
            // Default criteria are filled first, so the early return below still hands back a stop
            // target. The method returns false only when the user cancels the prompt.
            GetStopCriteriaUsingCurrentChannelTimecode(out stoppingCriteria, out stopTimecode);

            // The clip is at most 10 seconds away from its end, so no prompt is needed
            if (10 >= diffInSeconds) return true;

            // Prompt with the correct options depending on the stop criteria condition
            if (!PromptStopCondition(CurrentRecordingClipDuration, ref stoppingCriteria)) return false;

            // Update view if the stop criteria is Frame Absolute
            if (stoppingCriteria is CriteriaFrameAbsolute framePosition)
            {
                // For a frame-absolute stop, the clip duration becomes the target frame minus the
                // initial position. For example, frame 10500 with an initial position of 10000
                // gives 500 frames. The backing fields are written directly, then change
                // notifications are raised, and Out is recomputed from In plus that duration.
                _clipDuration = 
                    new MresTimecode((ushort)CurrentFrameInfo.timecode.frameRate,
                    (long) (framePosition.frame - (CurrentRecordingInitialPosition)),
                    CurrentFrameInfo.timecode.dropFrame);
                NotifyOfPropertyChange(() => ClipDuration);

                _outTimecode = GetOutTimecodeFromInAndDuration();
                NotifyOfPropertyChange(() => OutTimecode);
            }
           
            return true;
        }

        private void GetStopCriteriaUsingCurrentChannelTimecode(out Criteria stoppingCriteria, out MresTimecode stopTimecode)
        {
            // By default the recording stops at the current frame. With a desired clip duration
            // set, it stops at the Out timecode's position instead.
            ulong currentFramePosition = CurrentFrameInfo.position;
            stopTimecode = TimecodeHelper.CreateTimecodeFromFrameInfo(CurrentFrameInfo);
            if (!ClipDuration.IsDefault)
            {
                currentFramePosition = OutTimecode.FramePosition;
                stopTimecode = OutTimecode;
            }

            stoppingCriteria = new CriteriaFrameAbsolute
            {
                frame = currentFramePosition
            };
        }

        private bool PromptStopCondition(MresTimecode timecode, ref Criteria stoppingCriteria)
        {
            // Create Dialog
            string immediateStopLabel, stopWhenClipEndsLabel;
            string headMessage = GetStopConditionPromptMessage(timecode, out immediateStopLabel, out stopWhenClipEndsLabel);
            // The field holds the window only while the modal dialog is open; it is cleared as
            // soon as ShowDialog returns.
            _stopClipConditionWindow = MessageBoxHelper.CreateYesNoCancelPrompt(headMessage,
                MessageBoxImage.Exclamation,
                immediateStopLabel,
                stopWhenClipEndsLabel,
                "Cancel"
                );
            _stopClipConditionWindow.ShowDialog();

            // Set stop condition according to user response
            MessageBoxResult result = _stopClipConditionWindow.Result;
            _stopClipConditionWindow = null;
            // Yes forces an immediate stop and No recomputes the frame-absolute target. Cancel or
            // any other result returns false and leaves stoppingCriteria as passed in.
            switch (result)
            {
                case MessageBoxResult.Yes:
                    stoppingCriteria = new CriteriaForceStop();
                    break;
                case MessageBoxResult.No:
                    GetStopCriteriaUsingCurrentChannelTimecode(out stoppingCriteria, out _);
                    break;
                case MessageBoxResult.Cancel:
                    return false;
                default:
                    return false;
            }
            return true;
        }

        private string GetStopConditionPromptMessage(MresTimecode distanceToHeadTimecode, out string immediateStopLabel, out string stopWhenClipEndsLabel)
        {
            // The default wording is for open-ended recordings. A desired clip duration switches
            // the message and the wait label; the immediate label stays the same.
            string prompt = $"Clip \"{CurrentRecordingClipName}\" has not caught up to current time of day.\n\nWould you like to stop the recording immediately or wait until it reaches the current time of day?";
            immediateStopLabel = "Immediate stop";
            stopWhenClipEndsLabel = "Wait for current time of day";
            if (!ClipDuration.IsDefault)
            {
                prompt = $"Clip \"{CurrentRecordingClipName}\" has not caught up to desired clip duration.\n\nWould you like to stop the recording immediately or wait until it reaches the desired duration?";
                stopWhenClipEndsLabel = "Wait for desired duration";
            }
            return prompt;
        }

        /// <summary>
        /// Remaining time in whole seconds, ignoring the frames field. Example: 00:01:05:12 gives
        /// 65. With a clip duration set, the remainder is the desired frames minus the elapsed
        /// frames. Otherwise it is CurrentRecordingDistanceToHead when positive, and it stays at
        /// the default built from the current frame when not.
        /// </summary>
        private long GetCurrentRecordingFramesDistanceToEndInSeconds(out MresTimecode distanceToHeadTimecode)
        {
            distanceToHeadTimecode = TimecodeHelper.CreateDefaultTimecode(CurrentFrameInfo);
            try
            {
                if (!ClipDuration.IsDefault)
                {
                    distanceToHeadTimecode = new MresTimecode((ushort)CurrentFrameInfo.timecode.frameRate,
                        (long) (ClipDuration.AbsoluteFrameCount - CurrentRecordingClipDuration.AbsoluteFrameCount),
                        CurrentFrameInfo.timecode.dropFrame);
                }
                else
                {
                    if (CurrentRecordingDistanceToHead > 0)
                        distanceToHeadTimecode = new MresTimecode((ushort)CurrentFrameInfo.timecode.frameRate,
                            CurrentRecordingDistanceToHead,
                            CurrentFrameInfo.timecode.dropFrame);
                }
               
                return  (distanceToHeadTimecode.Hours)*3600+
                        (distanceToHeadTimecode.Minutes)*60+
                        (distanceToHeadTimecode.Seconds);
            }
            catch (Exception)
            {
                // Any failure yields 0. GetStopCondition treats 0 as within ten seconds and stops
                // without prompting.
                return 0;
            }
            
        }

        private bool CheckConfigChanges()
        {
            try
            {
                // The previous timestamp is sent back so the recorder reports whether anything
                // changed since then.
                var configChangedRequest = new ConfigChanged
                {
                    timestamp = (uint)_lastChange
                };
                ConfigChangedResponse configChangedResponse = _loopRecorderSoap.ConfigChanged(configChangedRequest);
                // Stored before the first-load check, so the first successful call only records a
                // baseline and returns false even if the recorder reports a change.
                _lastChange = configChangedResponse.timestamp;
                if (_firstLoad)
                {
                    _firstLoad = false;
                    return false;
                }
                if (configChangedResponse.changed) return true;
            }
            catch (Exception ex)
            {
                // A failed query is logged and treated as no change.
                Logger.Error($"Error checking config changes on channel {Channel.Name}: \n{ex.Message}");
            }

            return false;
        }

        private void UpdateChannelFromSoap()
        {
            // cycle counts iterations that got past the recorder call. markedForReset carries a
            // failure into a later iteration. requestClipTicker starts at 1, so the first
            // clip-failure check runs on cycle 10.
            long cycle = 0L;
            bool markedForReset = false;
            int requestClipTicker = 1;

            while (_runningThread)
            {
                try
                {
                    // The finally block still sleeps after each continue, so each waiting branch
                    // pauses about 600 ms per pass.
                    if (!IsVisible)
                    {
                        Thread.Sleep(500);
                        continue;
                    }

                    if (!IsIpv4ServerAddressValid())
                    {
                        // A usable converted address is required before the client is used;
                        // conversion is retried on every pass until it succeeds.
                        ConvertServerAddressToIPv4();
                        Thread.Sleep(500);
                        continue;
                    }

                    if (_loopRecorderSoap == null)
                    {
                        Thread.Sleep(500);
                        continue;
                    }

                    // CurrentFrameInfo is replaced only on an OK code; a non-OK answer keeps the
                    // previous frame.
                    RecorderInfoExtResponse recorderInfoResponse = _loopRecorderSoap.RecorderInfoExt(new RecorderInfoExt { });

                    if (recorderInfoResponse.@base.code == ResponseCode.ResponseCodeOk)
                    {
                        IsSoapCommunicationWithError = false;
                        CurrentFrameInfo = recorderInfoResponse.lastFrame;
                    }

                    // Incremented whatever the response code, as long as the call did not throw.
                    cycle++;

                    // Recording SHortcut Button has been changed. Recheck the toggle button state
                    if (_lastRecordingShortcutButton != Settings.Default.RecordingShortcutButton)
                    {
                        _lastRecordingShortcutButton = Settings.Default.RecordingShortcutButton;
                        NotifyOfPropertyChange(() => IsSeamlessAvailable);
                        NotifyOfPropertyChange(() => IsChunkingAvailable);
                    }

                    // Every tenth cycle runs the slower updates: camera state, rate string,
                    // recorder state, timecode fixes and clip info.
                    if (cycle % 10 == 0)
                    {
                        CameraState = recorderInfoResponse.lastFrame.cameraState;
                        _actualFrameRate = recorderInfoResponse.frameRate;
                        UpdateRecorderState(recorderInfoResponse);

                        // A pending validation waits until the core reports it is running.
                        if (_markedForValidation && RecorderState == nsCoreState.CoreStateRunning)
                        {
                            ResetProfileValidator();
                            _markedForValidation = false;
                        }

                        CheckIsDemo(recorderInfoResponse);
                        FixAllTimecodesToMatchCurrentTimecode(CurrentFrameInfo);
                        GetClipInfoForCurrentRecording();

                        // Counts down the tenth cycles, so the last-clip check runs on cycles 10,
                        // 50, 90, and so on.
                        requestClipTicker--;
                        if (requestClipTicker == 0)
                        {
                            CheckIfLastClipFailed();
                            requestClipTicker = 4;
                        }

                        if (ShowDetails && DetailsList == DetailsList.ClipList)
                        {
                            UpdateClipList(false);
                        }

                        if (ShowDetails && DetailsList == DetailsList.CameraClipList)
                        {
                            UpdateCameraList();
                        }

                        if (cycle % 50 == 0)
                        {
                            // Every 50th cycle checks for config changes. A change only marks
                            // validation, which runs on a later tenth cycle once the core is
                            // running: cycle 60 at the earliest, because the validation check
                            // comes first in this block.
                            if (CheckConfigChanges())
                            {
                                _markedForValidation = true;
                            }
                        }
                    }

                    if (markedForReset)
                    {
                        markedForReset = false;
                        // The reset scheduled by a failed iteration runs once an iteration gets
                        // this far without throwing.
                        ResetProfileValidator();
                    }

                    // Update the Timecode information
                    if (ShowDetails && DetailsList == DetailsList.TimecodeHistoryPage && cycle % 100 == 0 ||
                     !TimecodeHistoryPageList.Any())
                    {
                        // && binds tighter than ||, so the history refreshes every 100th cycle
                        // while its page is shown, and on any cycle while the list is empty.
                        UpdateTimecodeHistory();
                    }
                    else if (ShowDetails && DetailsList == DetailsList.LogHistory && cycle % 100 == 0)
                    {
                        // Log history refreshes only every 100th cycle while its page is shown and
                        // the timecode branch did not run.
                        UpdateLogHistory();
                    }

                    UpdateSdiSettings();

                    // The error counter resets only after a complete successful iteration, so it
                    // counts consecutive failures.
                    _soapErrorsCount = 0;
                }
                catch (Exception e)
                {
                    _soapErrorsCount++;

                    // Exactly the third consecutive failure clears the converted address, which
                    // forces reconversion on the next pass, and reports the error once per streak.
                    if (_soapErrorsCount == 3)
                    {
                        IpConvertedServerAddress = null;
                        RecorderHasSoapCommunicationErrors();
                        Logger.Error($"Error connecting Channel {Channel.Name}: \n{e.Message}");
                    }

                    // Any failure clears both validity flags and schedules a validator reset.
                    IsValidProfile = false;
                    IsInvalidProfile = false;
                    markedForReset = true;
                }
                finally
                {
                    Thread.Sleep(100);
                }
            }
        }

        private bool IsIpv4ServerAddressValid()
        {
            // Only checks that a converted address is present, not its format.
            return !string.IsNullOrEmpty(IpConvertedServerAddress);
        }

        private void UpdateRecordedAndTotalDuration()
        {
            try
            {
                var getEstimatedRecordedAndTotalFramesRequest = new GetEstimatedRecordedAndTotalFrames();
                GetEstimatedRecordedAndTotalFramesResponse estimatedRecordedAndTotalFramesResponse =  _loopRecorderSoap.GetEstimatedRecordedAndTotalFrames(getEstimatedRecordedAndTotalFramesRequest);
                // Nothing is updated on a non-OK code or while there is no current timecode or
                // timestamp.
                if (estimatedRecordedAndTotalFramesResponse.@base.code != ResponseCode.ResponseCodeOk || CurrentFrameInfo.timecode == null || CurrentFrameInfo.timestamp == 0)
                {
                    return;
                }

                var estimatedTotalFrames = (long)estimatedRecordedAndTotalFramesResponse.estimatedTotalFrames;
                var estimatedRecordedFrames = (long)estimatedRecordedAndTotalFramesResponse.estimatedRecordedFrames;

                // With fewer than 25 frames left, or more recorded than total, the recorded value
                // is shown as equal to the total. Example: total 1000 and recorded 980 both show
                // 1000.
                if (estimatedTotalFrames - estimatedRecordedFrames < 25 || estimatedTotalFrames < estimatedRecordedFrames)
                {
                    estimatedRecordedFrames = estimatedTotalFrames;
                }

                // Frame counts are formatted with the current frame's rate and drop-frame flag,
                // including the day component.
                var recordedTimecode = new MresTimecode((ushort)CurrentFrameInfo.timecode.frameRate, estimatedRecordedFrames, CurrentFrameInfo.timecode.dropFrame);
                RecordedDuration = recordedTimecode.TimecodeWithDayComponent;

                var totalTimecode = new MresTimecode((ushort) CurrentFrameInfo.timecode.frameRate, estimatedTotalFrames, CurrentFrameInfo.timecode.dropFrame);
                TotalDuration = totalTimecode.TimecodeWithDayComponent;
            }
            catch (Exception ex)
            {
                // Any failure shows placeholders, but only FaultException is logged.
                TotalDuration = "--:--:--:--";
                RecordedDuration = "--:--:--:--";
                if (ex is FaultException) Logger.Error($"Error requesting Estimated Total Frames in channel {Name} - {ex.Message}");
            }
        }

        private void UpdateTimecodeHistory()
        {
            // BackgroundWorker.RunWorkerAsync throws while a run is in progress, so a busy worker
            // skips this refresh.
            if (_updateTimecodeHistoryBackgroundWorker.IsBusy) return;
           
            _updateTimecodeHistoryBackgroundWorker.RunWorkerAsync();
        }

        private void CheckIsDemo(RecorderInfoExtResponse recorderInfoResponse)
        {
            IsDemo = recorderInfoResponse.demoVersion;
        }

        private void CreatePollingThread()
        {
            // Background thread, so it does not keep the process alive. Each call starts a new
            // loop, which runs until _runningThread is false, and the thread is named after the
            // channel.
            _pollingThread = new Thread(UpdateChannelFromSoap) { IsBackground = true, Name = "ChannelViewModel Thread " + Channel.Name };
            _pollingThread.Start();
        }
    }
}
