/*
 * Checks how the second import settings page keeps its checkboxes, its validity and the shared
 * configuration in step. The page writes the ticked groups straight into the configuration it is
 * given, so the tests read the configuration as well as the page to see each change.
 */
using ElreRia.Model;
using ElreRia.ViewModels.ImportSettings;
using Xunit;

namespace ElreRia.Tests.ViewModels.ImportSettings
{
    /// <summary>
    /// The wizard pages whose state decides Next. The conductors can't be built under Mono: each
    /// takes a last page whose interface has a WPF image.
    /// </summary>
    public class SecondImportSettingsViewModelTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ServersAndMetadata_TheOneTickedFirstRequiresTheOther_UntilItIsUnticked(bool serversFirst)
        {
            var configuration = new ImportSettingsConfiguration();
            var page = new SecondImportSettingsViewModel(configuration);

            // Ticking either servers or metadata profiles first also ticks the other, since each
            // requires the other.
            if (serversFirst)
                page.IsServersSelected = true;
            else
                page.IsMetadataProfileAndNamingsSelected = true;

            Assert.True(page.IsValid);
            Assert.True(configuration.IsServersSelected && configuration.IsMetadataProfileAndNamingsSelected);
            // The group ticked first stays enabled so it can be unticked. The required one is
            // disabled, and its label ends with (Required).
            Assert.Equal(serversFirst, page.IsServersEnabled);
            Assert.Equal(!serversFirst, page.IsMetadataProfileAndNamingsEnabled);
            Assert.EndsWith("(Required)", serversFirst ? page.MetadataProfileAndNamingsCheckboxText : page.ServerCheckboxText);

            // Unticking the first group releases the other: both go unticked, both are enabled
            // again, and the page is no longer valid with nothing selected.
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

            // SelectAll ticks all six groups in the configuration, which makes the page valid and
            // disables the command.
            page.SelectAll();

            Assert.True(configuration.IsServersSelected && configuration.IsMetadataProfileAndNamingsSelected && configuration.IsStoragesSelected
                        && configuration.IsRecordProfilesSelected && configuration.IsPersonalNotesSelected && configuration.IsGeneralSettingsSelected);
            Assert.True(page.IsValid);
            Assert.False(page.CanSelectAll);
        }
    }
}
