using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Tests.Services;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Settings
{
    /// <summary>
    /// The general settings page in the conductor reads the program settings.
    /// </summary>
    [Collection(ProgramSettings.Collection)]
    public class ControllerSettingsViewModelTests
    {
        private readonly EventAggregator _eventAggregator = new EventAggregator();
        private readonly StorageSettingsViewModel _storagePage;
        private readonly ControllerSettingsViewModel _controller;

        public ControllerSettingsViewModelTests()
        {
            _storagePage = new StorageSettingsViewModel(_eventAggregator, new FakeStorageRepository(), new FakeStorageViewModelFactory());
            var other = new OtherSettingsPage();
            _controller = new ControllerSettingsViewModel(_eventAggregator, _storagePage, other, other, other, other, other, other,
                new GeneralSettingsViewModel(null, _eventAggregator), other, other, other, other, other, other);
        }

        [Fact]
        public async Task ASelectedStorageOpensTheStoragePageOnIt()
        {
            var storage = new FakeStorageViewModel { Entity = new Storage() };

            // What EntityViewModel.IsSelected publishes when an entity is selected.
            await _eventAggregator.PublishOnUIThreadAsync(storage);

            Assert.Same(_storagePage, _controller.ActiveItem);
            Assert.Same(storage, _storagePage.NextToBeLoadedChildSettingViewModel);
        }

        [Fact]
        public async Task ARecordDestinationsLinkOpensTheStoragePage()
        {
            _controller.SelectedSetting = _controller.GeneralSettingsViewModel;

            await _eventAggregator.PublishOnUIThreadAsync(new GoToStorageSettingsEvent());

            Assert.Same(_storagePage, _controller.ActiveItem);
        }
    }
}
