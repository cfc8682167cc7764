using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Tests.Services;
using ElreRia.ViewModels.ImportSettings;
using ElreRia.ViewModels.PersonalNotes;
using Xunit;

namespace ElreRia.Tests.ViewModels.Naming
{
    /// <summary>
    /// The wizard pages whose state decides Next. The conductors can't be built under Mono: each
    /// takes a last page whose interface has a WPF image.
    /// </summary>
    public class ImportExportWizardTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ServersAndMetadata_TheOneTickedFirstRequiresTheOther_UntilItIsUnticked(bool serversFirst)
        {
            var configuration = new ImportSettingsConfiguration();
            var page = new SecondImportSettingsViewModel(configuration);

            if (serversFirst)
                page.IsServersSelected = true;
            else
                page.IsMetadataProfileAndNamingsSelected = true;

            Assert.True(page.IsValid);
            Assert.True(configuration.IsServersSelected && configuration.IsMetadataProfileAndNamingsSelected);
            Assert.Equal(serversFirst, page.IsServersEnabled);
            Assert.Equal(!serversFirst, page.IsMetadataProfileAndNamingsEnabled);
            Assert.EndsWith("(Required)", serversFirst ? page.MetadataProfileAndNamingsCheckboxText : page.ServerCheckboxText);

            if (serversFirst)
                page.IsServersSelected = false;
            else
                page.IsMetadataProfileAndNamingsSelected = false;

            Assert.False(page.IsValid);
            Assert.False(configuration.IsServersSelected || configuration.IsMetadataProfileAndNamingsSelected);
            Assert.True(page.IsServersEnabled && page.IsMetadataProfileAndNamingsEnabled);
            Assert.DoesNotContain("(Required)", page.ServerCheckboxText + page.MetadataProfileAndNamingsCheckboxText);
        }

        [Fact]
        public void SelectAll_TicksEveryGroup_AndTurnsItselfOff()
        {
            var configuration = new ImportSettingsConfiguration();
            var page = new SecondImportSettingsViewModel(configuration);

            page.SelectAll();

            Assert.True(configuration.IsServersSelected && configuration.IsMetadataProfileAndNamingsSelected && configuration.IsStoragesSelected
                        && configuration.IsRecordProfilesSelected && configuration.IsPersonalNotesSelected && configuration.IsGeneralSettingsSelected);
            Assert.True(page.IsValid);
            Assert.False(page.CanSelectAll);
        }

        [Fact]
        public async Task NotesPage_FollowsTheRepository_AndAllowsNextOnlyWithASelectedNote()
        {
            var configuration = new ExportPersonalNotesConfiguration();
            var repository = new FakePersonalNoteRepository();
            repository.AddEntity(new PersonalNote { Name = "Kept" });
            var eventAggregator = new EventAggregator();
            var page = new SecondExportToPdfPersonalNotesViewModel(configuration, repository, eventAggregator);
            var added = new PersonalNote { Name = "Added" };

            await eventAggregator.PublishOnCurrentThreadAsync(new EntityAddedEvent<PersonalNote>(added));
            added.Name = "Renamed";
            await eventAggregator.PublishOnCurrentThreadAsync(new EntityUpdatedEvent<PersonalNote>(added));

            Assert.Equal(new[] { "Kept", "Renamed" }, configuration.ExportPersonalNoteCollection.Select(x => x.Title));
            Assert.False(page.IsValid);
            configuration.ExportPersonalNoteCollection[1].IsSelected = true;
            Assert.True(page.IsValid);
            Assert.True(page.CanSelectAll);

            await eventAggregator.PublishOnCurrentThreadAsync(new EntityDeletedEvent<PersonalNote>(added));

            Assert.Equal("Kept", Assert.Single(configuration.ExportPersonalNoteCollection).Title);
            Assert.False(page.IsValid);
        }
    }
}
