/*
 * Checks that the personal notes export page copies the note repository into the configuration's
 * export list and then follows the added, updated and deleted events. It also checks that the page
 * is valid only while a listed note is selected. Events are published on the current thread and
 * awaited, so their handlers have run before the asserts.
 */
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Tests.Services;
using ElreRia.ViewModels.PersonalNotes;
using Xunit;

namespace ElreRia.Tests.ViewModels.PersonalNotes
{
    /// <summary>
    /// The wizard page whose state decides Next. The conductor can't be built under Mono: it takes a
    /// last page whose interface has a WPF image.
    /// </summary>
    public class SecondExportToPdfPersonalNotesViewModelTests
    {
        [Fact]
        public async Task NotesPage_FollowsTheRepository_AndAllowsNextOnlyWithASelectedNote()
        {
            var configuration = new ExportPersonalNotesConfiguration();
            var repository = new FakePersonalNoteRepository();
            // A note already in the repository should be listed as soon as the page is built.
            repository.AddEntity(new PersonalNote { Name = "Kept" });
            var eventAggregator = new EventAggregator();
            var page = new SecondExportToPdfPersonalNotesViewModel(configuration, repository, eventAggregator);
            var added = new PersonalNote { Name = "Added" };

            await eventAggregator.PublishOnCurrentThreadAsync(new EntityAddedEvent<PersonalNote>(added));
            // Renaming after the add and then publishing an update shows that the list entry
            // follows the note's new name, not the name it was added with.
            added.Name = "Renamed";
            await eventAggregator.PublishOnCurrentThreadAsync(new EntityUpdatedEvent<PersonalNote>(added));

            // Entries show each note's Name as their Title: the repository's note first, then the
            // added one.
            Assert.Equal(new[] { "Kept", "Renamed" }, configuration.ExportPersonalNoteCollection.Select(x => x.Title));
            Assert.False(page.IsValid);
            // Selecting the second entry makes the page valid. CanSelectAll stays true while only
            // one of the two entries is selected.
            configuration.ExportPersonalNoteCollection[1].IsSelected = true;
            Assert.True(page.IsValid);
            Assert.True(page.CanSelectAll);

            // Deleting the selected note removes its entry, and its selection with it, so the page
            // turns invalid again.
            await eventAggregator.PublishOnCurrentThreadAsync(new EntityDeletedEvent<PersonalNote>(added));

            Assert.Equal("Kept", Assert.Single(configuration.ExportPersonalNoteCollection).Title);
            Assert.False(page.IsValid);
        }
    }
}
