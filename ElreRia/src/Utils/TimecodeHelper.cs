/*
 * Converts between the two SOAP FrameInfo shapes and the application's MresTimecode, and provides
 * timecode arithmetic and comparisons. Mismatched frame rates or drop-frame settings are handled
 * by rebuilding a timecode from its hours, minutes, seconds and frames. When the MresTimecode
 * constructor throws, MTimecodeUtils.timecode_fixer supplies the fallback value. Player-side
 * frames are copied into the recorder-side shape, so both types share one conversion, and several
 * methods catch every exception and return a default or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValvaVik;
using ElreRia.Model;
using IoC = Caliburn.Micro.IoC;

namespace ElreRia.Utils
{
    public static class TimecodeHelper
    {
        #region Timecodes Formats

        /// <summary>
        /// Names of timecode text formats: four include frames and four do not, and within each set
        /// they differ only in separator.
        /// </summary>
        public const string TimecodeHHMMSSFF = "HHMMSSFF";
        public const string TimecodeHHMMSSFFHyphen = "HH-MM-SS-FF";
        public const string TimecodeHHMMSSFF_ = "HH_MM_SS_FF";
        public const string TimecodeHHMMSSFFDot = "HH.MM.SS.FF";

        public const string TimecodeHHMMSS = "HHMMSS";
        public const string TimecodeHHMMSSHyphen = "HH-MM-SS";
        public const string TimecodeHHMMSS_ = "HH_MM_SS";
        public const string TimecodeHHMMSSDot = "HH.MM.SS";

        #endregion

        /// <summary>
        /// Builds an empty timecode that carries only the recorder frame's rate and drop-frame
        /// flag. Any failure, including a null frame info or a null timecode member, falls back to
        /// 30 fps non-drop-frame.
        /// </summary>
        public static MresTimecode CreateDefaultTimecode(LoopRecorderSOAP.FrameInfo currentFrameInfo)
        {
            try
            {
                return new MresTimecode((ushort)currentFrameInfo.timecode.frameRate,
                    currentFrameInfo.timecode.dropFrame);
            }
            catch (Exception)
            {
                return new MresTimecode(30, false);
            }
        }

        /// <summary>
        /// Same as the recorder overload, but for the player service's FrameInfo, which is a
        /// distinct type.
        /// </summary>
        public static MresTimecode CreateDefaultTimecode(mResPlayerClient.LoopRecorderPlayerSOAP.FrameInfo currentFrameInfo)
        {
            try
            {
                return new MresTimecode((ushort)currentFrameInfo.timecode.frameRate,
                    currentFrameInfo.timecode.dropFrame);
            }
            catch (Exception)
            {
                return new MresTimecode(30, false);
            }
        }

        public static MresTimecode GetPreviousTimecodeBy(MresTimecode timecode, long decrement)
        {
            // This is computed before the try, so both the normal path and the fallback use the
            // shifted position, and a failure on this line is not caught.
            var framePosition = timecode.FramePosition - (ulong)decrement;
            try
            {
                // The normal path moves the absolute frame count back by decrement, keeping the
                // rate, drop-frame flag and date. For example, FrameCount 900 with decrement 30
                // gives 870.
                return new MresTimecode(
                    timecode.FrameRate,
                    (long)timecode.FrameCount - decrement,
                    timecode.DropFrame,
                    timecode.TimecodeDate,
                    framePosition
                    );
            }
            catch (Exception)
            {
                // This fallback runs when the constructor throws and adjusts only the frames
                // field. timecode_fixer receives the unchanged hours, minutes and seconds,
                // together with Frames minus decrement narrowed to a byte.
                var newMTimecode = MTimecodeUtils.timecode_fixer(timecode.FrameRate, timecode.Hours, timecode.Minutes,
                    timecode.Seconds, (byte)(timecode.Frames - decrement), timecode.DropFrame);
                return new MresTimecode(newMTimecode, timecode.TimecodeDate, framePosition);
            }
        }

        /// <summary>
        /// Mirror of GetPreviousTimecodeBy: increment is added to the frame count and the frame
        /// position, and the fallback again adjusts only the frames field.
        /// </summary>
        public static MresTimecode GetNextTimecodeBy(MresTimecode timecode, long increment)
        {
            var framePosition = timecode.FramePosition + (ulong)increment;
            try
            {
                return new MresTimecode(
                    timecode.FrameRate,
                    (long)timecode.FrameCount + increment,
                    timecode.DropFrame,
                    timecode.TimecodeDate,
                    framePosition
                    );
            }
            catch (Exception)
            {
                var newMTimecode = MTimecodeUtils.timecode_fixer(timecode.FrameRate, timecode.Hours, timecode.Minutes,
                    timecode.Seconds, (byte)(timecode.Frames + increment), timecode.DropFrame);
                return new MresTimecode(newMTimecode, timecode.TimecodeDate, framePosition);
            }
        }

        /// <summary>
        /// Make sure the timecode always matches the current timecode. If the tc
        /// is null or invalid, return default TC matching cur TC, else return a fixed TC.
        /// </summary>
        /// <param name="timecode"></param>
        /// <returns></returns>
        public static MresTimecode FixTimecodeToMatchCurrentTimecode(LoopRecorderSOAP.FrameInfo lastFrameInfo, MresTimecode timecode)
        {
            // A non-null timecode already at the recorder's rate and drop-frame setting is
            // returned as the same instance. When timecode is non-null, lastFrameInfo and its
            // timecode are dereferenced here outside any try, so they must not be null.
            if (timecode != null && 
                timecode.DropFrame == lastFrameInfo.timecode.dropFrame && 
                timecode.FrameRate == lastFrameInfo.timecode.frameRate)
            {
                return timecode;
            }
            MresTimecode newTimecode;
            if (timecode != null)
            {
                // A default timecode has no time of its own, so it is replaced by a fresh default
                // at the recorder's settings instead of being rebuilt.
                if (timecode.IsDefault)
                {
                    return CreateDefaultTimecode(lastFrameInfo);
                }
                try
                {
                    // Keeps hours, minutes, seconds, frames, date and position, but reinterprets
                    // them under the recorder's rate and drop-frame flag. For example, a frames
                    // field of 28 taken from 30 fps exceeds what 25 fps can hold; if the
                    // constructor rejects such a value, the catch below takes over.
                    newTimecode = new MresTimecode((ushort)lastFrameInfo.timecode.frameRate, timecode.Hours, timecode.Minutes,
                        timecode.Seconds, timecode.Frames, lastFrameInfo.timecode.dropFrame, timecode.TimecodeDate,
                        timecode.FramePosition);
                }
                catch (Exception)
                {
                    newTimecode = new MresTimecode(MTimecodeUtils.timecode_fixer((ushort)lastFrameInfo.timecode.frameRate, timecode.Hours,
                            timecode.Minutes, timecode.Seconds, timecode.Frames, lastFrameInfo.timecode.dropFrame), timecode.TimecodeDate,
                        timecode.FramePosition);
                }
            }
            else
            {
                return CreateDefaultTimecode(lastFrameInfo);
            }

            return newTimecode;
        }

        /// <summary>
        /// There is no exception handling here, so a null frame info or null timecode throws to the
        /// caller. The timestamp becomes a local-time TimecodeDate, and position becomes
        /// FramePosition.
        /// </summary>
        public static MresTimecode CreateTimecodeFromFrameInfo(LoopRecorderSOAP.FrameInfo frameInfo)
        {
            var tc = frameInfo.timecode;
            var date = DateTimeHelper.ConvertToLocalDateTime(frameInfo.timestamp);
            return new MresTimecode((ushort)tc.frameRate, tc.frameCount, tc.dropFrame, date, frameInfo.position);
        }

        /// <summary>
        ///     Fixes the timecode using the input timecode and drop frame args, taking the date from the input timecode.
        /// </summary>
        /// <param name="timecode">The input timecode.</param>
        /// <param name="frameRate">The frame rate.</param>
        /// <param name="dropFrame">Determines whether drop frame is needed.</param>
        /// <returns></returns>
        public static MresTimecode FixTimecodeUsingFrameRateAndDropFrame(MresTimecode timecode, ushort frameRate, bool dropFrame)
        {
            // timecode must be non-null. A null makes IsDefault throw inside the try, and the
            // catch block then reads timecode again and throws from there.
            try
            {
                // A default input yields a fresh default at the requested rate and flag, without
                // the input's date or frame position.
                if (timecode.IsDefault)
                {
                    return new MresTimecode(frameRate, dropFrame);
                }
                return new MresTimecode(frameRate, timecode.Hours, timecode.Minutes, timecode.Seconds,
                    timecode.Frames, dropFrame, timecode.TimecodeDate, timecode.FramePosition);
            }
            catch (Exception)
            {
                return new MresTimecode(MTimecodeUtils.timecode_fixer(frameRate, timecode.Hours,
                    timecode.Minutes, timecode.Seconds, timecode.Frames, dropFrame), timecode.TimecodeDate, timecode.FramePosition);
            }
        }

        public static MresTimecode CreateTimecodeFromFrameInfo(mResPlayerClient.LoopRecorderPlayerSOAP.FrameInfo currentFramePlaying)
        {
            // Copies the player frame field by field into the recorder type, so the local-time
            // timestamp handling above applies to it too.
            var f = new LoopRecorderSOAP.FrameInfo()
            {
                position = currentFramePlaying.position,
                timecode = new LoopRecorderSOAP.Timecode()
                {
                    dropFrame = currentFramePlaying.timecode.dropFrame,
                    frameCount = currentFramePlaying.timecode.frameCount,
                    frameRate = currentFramePlaying.timecode.frameRate,
                    valid = currentFramePlaying.timecode.valid,
                    text = currentFramePlaying.timecode.text
                },
                timestamp = currentFramePlaying.timestamp
            };

            return CreateTimecodeFromFrameInfo(f);
        }

        /// <summary>
        /// Inverse of CreateTimecodeFromFrameInfo for the player type. Any exception yields a new,
        /// empty FrameInfo instead of a partly filled one.
        /// </summary>
        public static mResPlayerClient.LoopRecorderPlayerSOAP.FrameInfo CreateFrameInfoFromTimecode(MresTimecode timecode)
        {
            try
            {
                var f = new mResPlayerClient.LoopRecorderPlayerSOAP.FrameInfo()
                {
                    position = timecode.FramePosition
                };
                // valid is set to true whatever the source timecode holds.
                f.timecode = new mResPlayerClient.LoopRecorderPlayerSOAP.Timecode()
                {
                    dropFrame = timecode.DropFrame,
                    frameRate = timecode.FrameRate,
                    frameCount = timecode.FrameCount,
                    text = timecode.Text,
                    valid = true
                };
                // A missing date is encoded as timestamp 0.
                f.timestamp = timecode.TimecodeDate == null ? 0 : DateTimeHelper.ConvertToTimestamp((DateTime)timecode.TimecodeDate);
                return f;
            }
            catch (Exception)
            {
                return new mResPlayerClient.LoopRecorderPlayerSOAP.FrameInfo();
            }
        }

        /// <summary>
        /// Try-style method: returns true with a range labelled by number, or false with a null out
        /// value. A missing frame info or timecode, or a zero frame rate on any of the three
        /// frames, gives false. A null frameInfoRange throws inside the try and also ends as false.
        /// </summary>
        public static bool CreateTimecodeRange(
            LoopRecorderSOAP.FrameInfoRange frameInfoRange, 
            LoopRecorderSOAP.FrameInfo currentFrameInfo,
            int number,
            out TimecodeRange timecodeRange)
        {
            try
            {
                if (currentFrameInfo == null ||
                    currentFrameInfo.timecode == null || currentFrameInfo.timecode.frameRate == 0 ||
                    frameInfoRange.@in == null || frameInfoRange.@in.timecode == null ||
                    frameInfoRange.@in.timecode.frameRate == 0 ||
                    frameInfoRange.@out == null || frameInfoRange.@out.timecode == null ||
                    frameInfoRange.@out.timecode.frameRate == 0)
                {
                    timecodeRange = null;
                    return false;
                }

                var framePositionFrom = CreateTimecodeFromFrameInfo(frameInfoRange.@in);
                var framePositionTo = CreateTimecodeFromFrameInfo(frameInfoRange.@out);
                // The in and out timecodes keep their own rates, but the duration uses the current
                // frame's rate and drop-frame flag and counts frames between positions. For
                // example, in at 1000 and out at 1090 with a 30 fps current frame gives a 90-frame
                // duration, which is three seconds.
                var duration = new MresTimecode((ushort)currentFrameInfo.timecode.frameRate,
                    (long)(frameInfoRange.@out.position - frameInfoRange.@in.position),
                    currentFrameInfo.timecode.dropFrame);

                timecodeRange =
                    new TimecodeRange(number, framePositionFrom, framePositionTo, duration);
                return true;
            }
            catch (Exception)
            {
                timecodeRange = null;
                return false;
            }
        }

        /// <summary>
        /// A null or empty list gives false, a single entry gives true, and a null entry throws.
        /// </summary>
        public static bool SharesFrameRate(List<MresTimecode> timecodes)
        {
            if (timecodes == null || timecodes.Count == 0)
            {
                return false;
            }

            // all timecodes should have the same frame rate
            var sameFrameRates = timecodes.Select(tc => tc.FrameRate).Distinct().Count() == 1;
            if (!sameFrameRates)
            {
                return false;
            }

            // ALL targets must have same dropframe setting.
            var sameDropFrameSetting = timecodes.Select(tc => tc.DropFrame).Distinct().Count() == 1;
            if (!sameDropFrameSetting)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares FrameCount only, ignoring date and position. Because the comparison is strict,
        /// the first of several equal entries wins. Null or empty input throws a plain Exception.
        /// </summary>
        public static MresTimecode GetEarliestTimecode(List<MresTimecode> timecodes)
        {
            if (timecodes == null || timecodes.Count == 0)
            {
                throw new Exception("Invalid list of timecodes.");
            }
            var earliest = timecodes.First();
            foreach (var timecode in timecodes)
            {
                if (timecode.FrameCount < earliest.FrameCount)
                {
                    earliest = timecode;
                }
            }
            return earliest;
        }

        /// <summary>
        /// Uses the same scan as GetEarliestTimecode with the comparison reversed, and ties again
        /// keep the earliest list position.
        /// </summary>
        public static MresTimecode GetLatestTimecode(List<MresTimecode> timecodes)
        {
            if (timecodes == null || timecodes.Count == 0)
            {
                throw new Exception("Invalid list of timecodes.");
            }
            var latest = timecodes.First();
            foreach (var timecode in timecodes)
            {
                if (timecode.FrameCount > latest.FrameCount)
                {
                    latest = timecode;
                }
            }
            return latest;
        }

        /// <summary>
        /// The tolerance is rangeSeconds times the base timecode's frame rate, checked strictly on
        /// the absolute difference. For example, base FrameCount 1000 at 25 fps with the default 2
        /// seconds accepts 951 through 1049 and rejects 1050. An empty list returns true, and the
        /// other timecodes' own rates are ignored.
        /// </summary>
        public static bool TimecodesWithinFrameRange(MresTimecode baseTimecode, List<MresTimecode> timecodes, int rangeSeconds = 2)
        {
            return timecodes.All(tc => Math.Abs((long)tc.FrameCount - (long)baseTimecode.FrameCount) < (rangeSeconds*baseTimecode.FrameRate));
        }
    }
}
