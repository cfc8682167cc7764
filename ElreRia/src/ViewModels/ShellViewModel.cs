/*
 * Hosts the application shell: a conductor that keeps one screen active, starting with the main
 * channel screen, and relays shell lifecycle and main window size changes to subscribers through
 * the event aggregator.
 */
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.ViewModels.Interfaces;
using System.Windows;

namespace ElreRia.ViewModels
{
    public sealed class ShellViewModel : Conductor<IScreen>.Collection.OneActive, IShell
    {
        private readonly IEventAggregator _eventAggregator;

        public ShellViewModel(IMainChannelViewModel mainChannelViewModel, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            ActivateItemAsync(mainChannelViewModel);
            DisplayName = Properties.Resources.ApplicationTitle_Label;
        }

        protected override void OnViewLoaded(object view)
        {
            // Let everyone know that the ShellViewModel has finished initializing.
            _eventAggregator.PublishOnUIThreadAsync(new ShellIsActiveEvent());
            // Each resize of the main window is rebroadcast as a MainWindowSizeChangedEvent, so
            // screens can react without holding a window reference.
            Application.Current.MainWindow.SizeChanged += OnMainWindowSizeChanged;
            base.OnViewLoaded(view);
        }

        private void OnMainWindowSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            _eventAggregator.PublishOnUIThreadAsync(new MainWindowSizeChangedEvent());
        }
    }
}
