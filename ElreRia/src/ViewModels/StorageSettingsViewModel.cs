/*
 * Manages the storage settings list: it adds new storages through the repository, wraps each added
 * storage in a view model flagged as created this session, scrolls to and selects a chosen storage
 * in the list box, and, when the channel manager becomes active, asks the user whether unmonitored
 * storages should start being monitored. Storages the user declines are remembered for the life of
 * this object, so they are not asked about again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;
using mResUILibrary.Helpers;
using ElreRia.Views;

namespace ElreRia.ViewModels
{
    public class StorageSettingsViewModel : BaseSettingsViewModel<Storage, IStorageViewModel, IStorageRepository>, IStorageSettingsViewModel, IHandle<ChannelManagerIsActiveEvent>
    {
        /// <summary>
        /// Entities the user declined to monitor by answering No or Cancel; matched with
        /// List.Contains and never cleared.
        /// </summary>
        private readonly List<IStorage> _rejectedStoragesForMonitoring;

        public StorageSettingsViewModel(IEventAggregator eventAggregator, IStorageRepository storageRepository, IStorageViewModelFactory storageViewModelFactory)
            : base(eventAggregator, storageRepository, storageViewModelFactory)
        {
            _rejectedStoragesForMonitoring = new List<IStorage>();
        }

        public Task HandleAsync(ChannelManagerIsActiveEvent eventObject, CancellationToken cancellationToken)
        {
            PromptUserIfAnyStorageIsNotMonitored();
            return Task.CompletedTask;
        }

        public override string Name
        {
            get { return Properties.Resources.StorageSettings_Name; }
        }

        public override void AddNewEntity()
        {
            // Only the entity is added here; its view model is built in HandleAsync when an
            // EntityAddedEvent<Storage> arrives.
            Repository.AddEntity(new Storage { ThresholdLimit = Properties.Settings.Default.DefaultThresholdLimit });
        }

        public override void ShowEntityViewModel(IScreen selectedSettingViewModel)
        {
            var view = (StorageSettingsView)GetView();
            if (view == null)
                return;

            // Returns null if the list box has no container for that view model, in which case
            // nothing is scrolled or selected.
            var lbi = (FrameworkElement)view.Listbox.ItemContainerGenerator.ContainerFromItem(selectedSettingViewModel);
            if (lbi == null)
                return;

            lbi.BringIntoView();

            ((EntityViewModel<Storage>)selectedSettingViewModel).SetIsSelectedFromTreeView(true);
        }

        public override Task HandleAsync(EntityAddedEvent<Storage> message, CancellationToken cancellationToken)
        {
            var storageViewModel = ViewModelFactory.CreateViewModel(message.Entity);
            storageViewModel.StorageWasCreatedInThisSession = true;

            ViewModelCollection.Add(storageViewModel);
            return Task.CompletedTask;
        }

        private void PromptUserIfAnyStorageIsNotMonitored()
        {
            // Deferred query: it is re-run at each use below, so each pass sees the state at that
            // moment.
            var storageViewModelsToPromptToMonitor = ViewModelCollection.Where(x => x.CanPromptToMonitorStorage &&
                                                                                    _rejectedStoragesForMonitoring.Contains(x.Entity) == false);
            if (storageViewModelsToPromptToMonitor.Any() == false)
                return;

            var message = "Do you want to start monitoring the following storages?\n\n";
            foreach (var storage in storageViewModelsToPromptToMonitor)
            {
                // For two storages named A and B, the message lists Storage 'A' and Storage 'B' on
                // separate lines.
                message += string.Format("Storage '{0}'\n", storage.Name);
            }
            message += "\nMonitoring Storage allows you to save storage credentials, manage storage space and view connection status.";

            if (MessageBoxHelper.ShowYesNoCancel(message, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                foreach (var storage in storageViewModelsToPromptToMonitor)
                {
                    storage.IsMonitored = true;
                }
            }
            else
            {
                // Both No and Cancel count as a refusal.
                _rejectedStoragesForMonitoring.AddRange(storageViewModelsToPromptToMonitor.Select(x => x.Entity));
            }
        }
    }
}
