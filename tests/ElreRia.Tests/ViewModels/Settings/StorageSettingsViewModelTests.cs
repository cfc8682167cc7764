/*
 * Checks that the storage settings page gives new storages the program-wide default threshold
 * limit, and that its list of storage view models follows the added and deleted events the
 * repository publishes. The tests use a real EventAggregator with a fake repository and a fake
 * view model factory. The first test changes a shared setting, so the class is in an xUnit
 * collection, which keeps it from running in parallel with the other tests in that collection.
 */
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Tests.Services;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Settings
{
    [Collection(ProgramSettings.Collection)]
    public class StorageSettingsViewModelTests
    {
        [Fact]
        public void ANewStorageTakesTheDefaultThresholdLimit()
        {
            var settings = ProgramSettings.Default;
            // The old value is kept so the finally block can put it back; otherwise other tests
            // reading ProgramSettings.Default would see 85.
            var stored = settings["DefaultThresholdLimit"];
            settings["DefaultThresholdLimit"] = 85;
            try
            {
                var storages = new FakeStorageRepository();
                var page = new StorageSettingsViewModel(new EventAggregator(), storages, new FakeStorageViewModelFactory());

                page.AddNewEntity();

                Assert.Equal(85, Assert.Single(storages.Entities).ThresholdLimit);
            }
            finally
            {
                settings["DefaultThresholdLimit"] = stored;
            }
        }

        [Fact]
        public async Task TheListFollowsTheStoragesAddedAndDeleted()
        {
            var eventAggregator = new EventAggregator();
            var storages = new FakeStorageRepository();
            var first = new Storage();
            storages.AddEntity(first);
            var page = new StorageSettingsViewModel(eventAggregator, storages, new FakeStorageViewModelFactory());
            // The cast lets the test check IsDisposed once this storage's deleted event has been
            // handled.
            var firstViewModel = (FakeStorageViewModel)Assert.Single(page.ViewModelCollection);
            var added = new Storage();

            // What the storage repository publishes when it adds and deletes.
            await eventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<Storage>(added));
            await eventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<Storage>(first));

            // One add and one delete leave a single entry. It must wrap the added storage and be
            // marked as created this session, and the first storage's view model must be disposed.
            var remaining = Assert.Single(page.ViewModelCollection);
            Assert.Same(added, remaining.Entity);
            Assert.True(remaining.StorageWasCreatedInThisSession);
            Assert.True(firstViewModel.IsDisposed);
        }
    }
}
