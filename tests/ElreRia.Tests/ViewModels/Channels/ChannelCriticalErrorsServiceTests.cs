/*
 * Exercises the critical errors service in two ways: directly through its error collection and
 * dismiss methods, and once end to end against a local fake SOAP server that answers recorder info
 * and log history requests. The first two tests add to CriticalErrorCollection by hand and read
 * the flags that follow from its contents. The third test lets the service's own polling fill the
 * collection and waits for the expected messages to show up.
 */
using System;
using System.Linq;
using System.Threading;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.Tests.Services;
using ElreRia.Utils;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Channels
{
    /// <summary>
    /// The rules of a channel's critical errors panel. The errors are put in its list as its polling
    /// puts them, or polled from a fake recorder for a channel that is hidden: a visible channel's
    /// errors go through the toast of NotificationManager, which needs WPF (Mono lacks it).
    /// </summary>
    public class ChannelCriticalErrorsServiceTests
    {
        /// <summary>
        /// Builds an error stamped now with the capture board as its source. The message is the
        /// only part that differs between the errors the tests add.
        /// </summary>
        private static CriticalError Error(string message)
        {
            return new ChannelErrorCriticalError(DateTime.Now, message, CoreInfoSources.CoreInfoSourcesCaptureBoard);
        }

        [Fact]
        public void ALoneSignalError_IsNoCriticalError_AndIsRememberedOnceOthersJoinItUntilDismissed()
        {
            using (var service = new ChannelCriticalErrorsService())
            {
                // With only the signal error listed, HasSignalErrorOnly is set and
                // HasCriticalErrors is not, so a lone signal error shows no critical state.
                service.CriticalErrorCollection.Add(Error("Signal Error on input"));
                Assert.True(service.HasSignalErrorOnly);
                Assert.False(service.HasCriticalErrors);
                Assert.False(service.HadSignalErrorOnly);

                // A second, non-signal error flips both flags and sets HadSignalErrorOnly, which
                // keeps the earlier signal-only state remembered.
                service.CriticalErrorCollection.Add(Error("Disk full"));
                Assert.False(service.HasSignalErrorOnly);
                Assert.True(service.HasCriticalErrors);
                Assert.True(service.HadSignalErrorOnly);

                // DismissSignalError is what clears the remembered signal-only state.
                service.DismissSignalError();
                Assert.False(service.HadSignalErrorOnly);
            }
        }

        [Fact]
        public void DismissingErrors_ClosesTheOpenListOnlyOnceNoCriticalErrorRemains()
        {
            using (var service = new ChannelCriticalErrorsService())
            {
                var diskFull = Error("Disk full");
                service.CriticalErrorCollection.Add(diskFull);
                service.CriticalErrorCollection.Add(Error("25 frames dropped"));
                service.CriticalErrorCollection.Add(Error("Fan failure"));
                // The panel is opened by hand so the test can see whether dismissing closes it.
                service.IsOpen = true;

                // Removing one of three errors leaves two, and the panel stays open while any
                // critical error remains.
                service.DismissCriticalError(diskFull);
                Assert.True(service.IsOpen);
                Assert.Equal(2, service.CriticalErrorCollection.Count);

                // Emptying the list clears HasCriticalErrors and closes the panel in the same
                // step.
                service.DismissAllCriticalErrors();
                Assert.Empty(service.CriticalErrorCollection);
                Assert.False(service.HasCriticalErrors);
                Assert.False(service.IsOpen);
            }
        }

        [Fact]
        public void ANewRecorderErrorJoinsAListedOne_AndARenamedChannelIsStillPolled()
        {
            // The response lambda below captures this variable and reads it on each request, so
            // appending to it later changes what the next poll returns.
            var errors = "<errors>Disk full</errors>";
            // The fake server on port 8001 answers any request mentioning RecorderInfo with an
            // error state plus the current errors. Every other request gets a one-entry log
            // history page.
            using (new FakeSoapServer(8001, request => request.Contains("RecorderInfo")
                ? ("RecorderInfoResponse", "<state>CoreState-Error</state>" + errors)
                : ("GetLogHistoryPageResponse", "<logInfoDataArray><timestamp>0</timestamp><message>started</message></logInfoDataArray>")))
            using (var service = new ChannelCriticalErrorsService())
            {
                // Checks the list every 100 ms for up to 100 tries, about ten seconds, then
                // reports whether the message is listed.
                Func<string, bool> listed = message =>
                {
                    for (var i = 0; i < 100 && service.CriticalErrorCollection.All(x => x.ErrorMessage != message); i++)
                        Thread.Sleep(100);
                    return service.CriticalErrorCollection.Any(x => x.ErrorMessage == message);
                };
                var address = ChannelHelper.GetSoapAddress("localhost", "2");

                service.UpdateSoapClient(ChannelHelper.SoapEndpoint, address, new Channel { Name = "CAM 2" });
                Assert.True(listed("Disk full"));
                // Appending a second error checks that an error first seen on a later poll joins
                // the one already listed rather than replacing it.
                errors += "<errors>Fan failure</errors>";
                Assert.True(listed("Fan failure"));

                // The same address with a renamed channel must still yield the disk full error, so
                // updating the client for a new name must not stop polling.
                service.UpdateSoapClient(ChannelHelper.SoapEndpoint, address, new Channel { Name = "CAM 2 wide" });
                Assert.True(listed("Disk full"));
            }
        }
    }
}
