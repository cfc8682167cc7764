/*
 * Builds the settings conductor anew for each test, with real storage, wild record naming and
 * general settings pages and a single OtherSettingsPage filling every remaining slot. The first
 * two tests publish what a selection or a link publishes and check which page the conductor
 * activates. The last test checks the menu and the text of a new wild record naming. The class
 * joins the ProgramSettings test collection, so it never runs in parallel with other tests in that
 * collection.
 */
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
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
        /// <summary>
        /// All pages share this aggregator, so what a test publishes reaches the conductor and its
        /// pages alike.
        /// </summary>
        private readonly EventAggregator _eventAggregator = new EventAggregator();
        private readonly StorageSettingsViewModel _storagePage;
        /// <summary>
        /// Kept as a field so the last test can read the naming the page adds.
        /// </summary>
        private readonly FakeWildRecordNamingRepository _wildRecordNamings = new FakeWildRecordNamingRepository();
        private readonly WildRecordNamingSettingsViewModel _wildRecordNamingPage;
        private readonly ControllerSettingsViewModel _controller;

        public ControllerSettingsViewModelTests()
        {
            _storagePage = new StorageSettingsViewModel(_eventAggregator, new FakeStorageRepository(), new FakeStorageViewModelFactory());
            // The third argument is null. The only call these tests make on this page is
            // AddNewEntity.
            _wildRecordNamingPage = new WildRecordNamingSettingsViewModel(_eventAggregator, _wildRecordNamings, null);
            var other = new OtherSettingsPage();
            // The same placeholder object stands in at eleven positions. Only the storage, wild
            // record naming and general settings pages are real.
            _controller = new ControllerSettingsViewModel(_eventAggregator, _storagePage, other, other, other, _wildRecordNamingPage, other, other,
                new GeneralSettingsViewModel(null, _eventAggregator), other, other, other, other, other, other);
        }

        [Fact]
        public async Task ASelectedStorageOpensTheStoragePageOnIt()
        {
            // The fake wraps a new storage entity, and the storage page should receive this exact
            // view model.
            var storage = new FakeStorageViewModel { Entity = new Storage() };

            // What EntityViewModel.IsSelected publishes when an entity is selected.
            await _eventAggregator.PublishOnUIThreadAsync(storage);

            // The conductor switches to the storage page, and the storage page holds the published
            // view model as the next child to load.
            Assert.Same(_storagePage, _controller.ActiveItem);
            Assert.Same(storage, _storagePage.NextToBeLoadedChildSettingViewModel);
        }

        [Fact]
        public async Task ARecordDestinationsLinkOpensTheStoragePage()
        {
            // Starting from the general settings page shows that the event moves the conductor
            // away from it.
            _controller.SelectedSetting = _controller.GeneralSettingsViewModel;

            await _eventAggregator.PublishOnUIThreadAsync(new GoToStorageSettingsEvent());

            Assert.Same(_storagePage, _controller.ActiveItem);
        }

        [Fact]
        public void TheWildRecordNamingPageIsInTheMenu_AndItsNewNamingHasNoTextUntilItHasAnElement()
        {
            Assert.Contains(_wildRecordNamingPage, _controller.SettingsList);

            // AddNewEntity stores one naming in the fake repository, which Single then fetches.
            _wildRecordNamingPage.AddNewEntity();
            var naming = _wildRecordNamings.GetEntities().Single();

            // A channel's Wild button needs a wild naming whose text is not empty.
            Assert.Empty(naming.ToString());
            // Adding one free label element gives the naming its text, showing that ToString is
            // built from the elements.
            naming.MetadataElements.Add(new WildRecordElement { MetadataType = MetadataType.GenericLabel, MetadataValueType = MetadataValueType.FreeLabel, Value = "WILD" });
            Assert.Equal("WILD", naming.ToString());
        }
    }
}
