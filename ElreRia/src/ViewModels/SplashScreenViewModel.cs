/*
 * Backs the splash screen, showing the controller version and closing itself once the shell
 * publishes ShellIsActiveEvent after its view has loaded.
 */
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events;

namespace ElreRia.ViewModels
{
    public class SplashScreenViewModel : Screen, IHandle<ShellIsActiveEvent>
    {
        public string Version { get { return AppBootstrapper.ControllerVersionLabel; } }

        public SplashScreenViewModel(IEventAggregator eventAggregator)
        {
            eventAggregator.Subscribe(this);
            DisplayName = Properties.Resources.ApplicationTitle_Label;
        }

        public Task HandleAsync(ShellIsActiveEvent message, CancellationToken cancellationToken)
        {
            // Closing is started but not awaited; the handler completes at once.
            TryCloseAsync();
            return Task.CompletedTask;
        }
    }
}
