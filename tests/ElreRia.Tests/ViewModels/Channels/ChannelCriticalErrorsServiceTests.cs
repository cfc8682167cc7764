using System;
using ElreRia.LoopRecorderSOAP;
using ElreRia.Model;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Channels
{
    /// <summary>
    /// The rules of a channel's critical errors panel. The errors are put in its list as its polling
    /// puts them: the polling itself can't run here, as every error it adds goes through the toast
    /// of NotificationManager, which needs WPF (Mono lacks it).
    /// </summary>
    public class ChannelCriticalErrorsServiceTests
    {
        private static CriticalError Error(string message)
        {
            return new ChannelErrorCriticalError(DateTime.Now, message, CoreInfoSources.CoreInfoSourcesCaptureBoard);
        }

        [Fact]
        public void ALoneSignalError_IsNoCriticalError_AndIsRememberedOnceOthersJoinItUntilDismissed()
        {
            using (var service = new ChannelCriticalErrorsService())
            {
                service.CriticalErrorCollection.Add(Error("Signal Error on input"));
                Assert.True(service.HasSignalErrorOnly);
                Assert.False(service.HasCriticalErrors);
                Assert.False(service.HadSignalErrorOnly);

                service.CriticalErrorCollection.Add(Error("Disk full"));
                Assert.False(service.HasSignalErrorOnly);
                Assert.True(service.HasCriticalErrors);
                Assert.True(service.HadSignalErrorOnly);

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
                service.IsOpen = true;

                service.DismissCriticalError(diskFull);
                Assert.True(service.IsOpen);
                Assert.Equal(2, service.CriticalErrorCollection.Count);

                service.DismissAllCriticalErrors();
                Assert.Empty(service.CriticalErrorCollection);
                Assert.False(service.HasCriticalErrors);
                Assert.False(service.IsOpen);
            }
        }
    }
}
