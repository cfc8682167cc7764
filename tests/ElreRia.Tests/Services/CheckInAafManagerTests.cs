using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using ElreRia.Services;
using Xunit;

namespace ElreRia.Tests.Services
{
    /// <summary>
    /// The manager asks the recorder of each action's channel about its clip; channel 1 of the
    /// server "localhost" is answered by a fake recorder on port 8000 (ChannelHelper's port). The
    /// Interplay client is the stand-in, which reaches no Interplay. The toast shown after a failed
    /// check-in needs WPF, which Mono lacks, so a finished clip is followed here up to the warning
    /// it leaves on the clip.
    /// </summary>
    public class CheckInAafManagerTests
    {
        private static (string, string) RecorderAnswer(string request)
        {
            if (!request.Contains("ClipCreationClipInfo2"))
                return ("SimpleResponse", "<base><code>ResponseCodeOk</code></base>");

            switch (Regex.Match(request, "<clipId[^>]*>([^<]*)</clipId>").Groups[1].Value)
            {
                case "clip-finished":
                    return ("ClipCreationClipInfoResponse2", "<base><code>ResponseCodeOk</code></base><state>ClipStateFinished</state><clipErrorCode>ClipErrorNoError</clipErrorCode>");
                case "clip-failed":
                    return ("ClipCreationClipInfoResponse2", "<base><code>ResponseCodeOk</code></base><state>ClipStateFailed</state><clipErrorCode>ClipErrorNoError</clipErrorCode><clipErrorMsg>Input lost</clipErrorMsg>");
                case "clip-in-error":
                    return ("ClipCreationClipInfoResponse2", "<base><code>ResponseCodeUnknown</code><message>Clip not found</message></base><state>ClipStateRunning</state>");
                default:
                    return ("ClipCreationClipInfoResponse2", "<base><code>ResponseCodeOk</code></base><state>ClipStateRunning</state><clipErrorCode>ClipErrorNoError</clipErrorCode>");
            }
        }

        private static CheckInAafAction CreateAction(string clipId)
        {
            return new CheckInAafAction
            {
                ClipId = clipId,
                MResServerAddress = "localhost",
                MResChannelNumber = "1",
                InterplayServerAddress = "interplay",
                InterplayPort = 80,
                InterplayDestinationUri = "interplay://WG/Projects/Day1",
                AafLocation = "/media/" + clipId + ".aaf"
            };
        }

        [Fact]
        public void Actions_AreDroppedWhenTheClipFailed_WarnedOnTheClipWhenCheckInFails_AndKeptWhileRecording()
        {
            var repository = new FakeCheckInAafActionRepository();
            var service = new FakeSoapServer(8000, RecorderAnswer);
            var manager = new CheckInAafManager(repository);
            var recording = CreateAction("clip-recording");
            var failed = CreateAction("clip-failed");

            manager.AddCheckInActionsToDatabase(new List<CheckInAafAction> { recording, failed, CreateAction("clip-finished"), CreateAction("clip-in-error") });

            Assert.NotNull(service.WaitForRequest("SetClipWarningMessage", ">clip-finished</clipid>", "clip-finished.aaf failed to checkin to Interplay, because Interplay is not reachable!"));
            Assert.NotNull(service.WaitForRequest("SetClipWarningMessage", ">clip-in-error</clipid>", "because clip has errors: Clip not found"));
            for (var i = 0; i < 100 && !repository.Deleted.Contains(failed); i++)
                Thread.Sleep(100);
            Assert.Equal(new[] { failed }, repository.Deleted);
            Assert.Contains(recording, repository.Entities);
            Assert.DoesNotContain(service.Requests, r => r.Contains("SetClipWarningMessage") && (r.Contains(">clip-recording<") || r.Contains(">clip-failed<")));

            // The manager polls for as long as the program runs: with no action left it asks the
            // recorder nothing more, and the fake recorder stays until the test run ends.
            repository.DeleteAllEntities();
        }
    }
}
