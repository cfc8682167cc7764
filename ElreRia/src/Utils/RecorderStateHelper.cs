/*
 * Maps a recorder core state to the text label and RGB color shown for it, with recording and
 * clip-waiting flags adjusting the result. ConvertStateToSolidColorBrush builds a WPF brush from
 * the three-byte color chosen by GetCoreStateColorRepresentation. GetCoreStateString picks the
 * label on its own, so both must be given the same flags to agree.
 */
using System.Collections.Generic;
using System.Windows.Media;
using ElreRia.LoopRecorderSOAP;

namespace ElreRia.Utils
{
   public static class RecorderStateHelper
   {
      /// <summary>
      /// Each list is an RGB triple, read by index 0, 1 and 2 when a brush is built.
      /// </summary>
      public static readonly List<byte> Orange = new List<byte> { 255, 165, 0 };
      public static readonly List<byte> Gray = new List<byte> { 136, 136, 136 };
      public static readonly List<byte> Green = new List<byte> { 0, 187, 0 };
      public static readonly List<byte> Blue = new List<byte> { 0, 0, 187 };
      public static readonly List<byte> Yellow = new List<byte> { 204, 204, 0 };
      public static readonly List<byte> Red = new List<byte> { 204, 0, 0 };
      public static readonly List<byte> White = new List<byte> { 255, 255, 255 };

      /// <summary>
      /// Shown for CoreStateUnknown and for any state without its own case.
      /// </summary>
      private const string LabelUnknown = "Connecting...";
      private const string LabelNotInitialized = "Not Initialized";
      private const string LabelRunning = "Running";
      private const string LabelError = "Error";
      private const string LabelPaused = "Paused";
      private const string LabelStopped = "Stopped";
      private const string LabelUpdateRequested = "Update Requested";
      private const string LabelStarting = "Starting";
      private const string LabelWaitingForInput = "Waiting for input";

      public static SolidColorBrush ConvertStateToSolidColorBrush(nsCoreState state, bool isRecording = false)
      {
         var colorRepresentation = GetCoreStateColorRepresentation(state, isRecording);
         return new SolidColorBrush(Color.FromRgb(colorRepresentation[0], colorRepresentation[1], colorRepresentation[2]));
      }

      public static string GetCoreStateString(nsCoreState coreState, bool isRecording = false, bool isWaitingForClipToStart = false)
      {
         switch (coreState)
         {
            case nsCoreState.CoreStateError:
               return LabelError;
            case nsCoreState.CoreStateNotInitialized:
               return LabelNotInitialized;
            case nsCoreState.CoreStateRunning:
               // Waiting for a clip takes precedence over recording, so Running with both flags
               // set yields the waiting text.
               if (!isWaitingForClipToStart)
                  return isRecording ? "Recording" : LabelRunning;
               else
                  return "Waiting for Clip to start";
            case nsCoreState.CoreStateStopped:
            case nsCoreState.CoreStateStoppedWithPause:
               return LabelStopped;
            case nsCoreState.CoreStateUpdateRequested:
            case nsCoreState.CoreStateUpdateRequestedWithDatabaseClear:
               return LabelUpdateRequested;
            case nsCoreState.CoreStateStarting:
               return LabelStarting;
            case nsCoreState.CoreStateWaitingForInput:
               return LabelWaitingForInput;
            case nsCoreState.CoreStatePaused:
               return LabelPaused;
            default:
               return LabelUnknown;
         }
      }

      private static List<byte> GetCoreStateColorRepresentation(nsCoreState coreState, bool isRecording)
      {
         // Recording overrides the state color with Red except for Error; for example, Running
         // while recording gives 204,0,0, and Error while recording stays Orange.
         if (isRecording && coreState != nsCoreState.CoreStateError)
            return Red;

         switch (coreState)
         {
            case nsCoreState.CoreStateUnknown:
            case nsCoreState.CoreStateError:
               return Orange;
            case nsCoreState.CoreStateNotInitialized:
            case nsCoreState.CoreStateStarting:
            case nsCoreState.CoreStateWaitingForInput:
               return Gray;
            case nsCoreState.CoreStateRunning:
               return Green;
            case nsCoreState.CoreStateStopped:
            case nsCoreState.CoreStateStoppedWithPause:
               return Blue;
            // CoreStateUpdateRequestedWithDatabaseClear has no case here and falls to the Gray
            // default, while its label matches UpdateRequested.
            case nsCoreState.CoreStateUpdateRequested:
            case nsCoreState.CoreStatePaused:
               return Yellow;
            default:
               return Gray;
         }
      }
   }
}
