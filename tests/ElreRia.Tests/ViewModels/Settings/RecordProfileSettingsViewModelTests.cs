/*
 * Checks that the record-profile settings page replaces its view-model list, and raises a change
 * notification for it, only when a published update follows an index change that breaks the stored
 * order. The repository is refilled in index order before the event is published, so the page's
 * list must end in the repository's sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Tests.Services;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Settings
{
    public class RecordProfileSettingsViewModelTests
    {
        [Theory]
        [InlineData(0, false)]
        [InlineData(1, true)]
        [InlineData(2, true)]
        public async Task AnUpdatedProfileRebuildsTheListInTheStoredOrderOnlyWhenTheOrderBroke(int newIndexOfFirst, bool rebuilt)
        {
            var eventAggregator = new EventAggregator();
            var profiles = new FakeRecordProfileRepository();
            var first = new RecordProfile { Name = "First", Index = 0 };
            var second = new RecordProfile { Name = "Second", Index = 1 };
            profiles.ImportEntityCollection(new[] { first, second }, false);
            var page = new RecordProfileSettingsViewModel(eventAggregator, profiles, new FakeRecordProfileViewModelFactory());
            // Keep the original instance so a rebuild can be detected by reference.
            var list = page.ViewModelCollection;
            var changed = new List<string>();
            page.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            first.Index = newIndexOfFirst;
            // For 1 the indexes tie, and for 2 Second sorts first; both expect a rebuild.
            profiles.ImportEntityCollection(new[] { first, second }.OrderBy(x => x.Index).ToList(), true);
            await eventAggregator.PublishOnUIThreadAsync(new EntityUpdatedEvent<RecordProfile>(first));

            Assert.Equal(rebuilt, !ReferenceEquals(list, page.ViewModelCollection));
            Assert.Equal(rebuilt, changed.Contains(nameof(page.ViewModelCollection)));
            // In every case the entities must appear in the repository's order.
            Assert.Equal(profiles.GetEntities(), page.ViewModelCollection.Select(x => x.Entity));
        }
    }
}
