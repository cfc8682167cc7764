/*
 * Checks that the general settings view model starts from the values in ProgramSettings.Default
 * and writes each choice back to them. It also checks that flipping tier audio mapping publishes a
 * SettingsChangedEvent. Both tests change the shared default settings, so each keeps the old
 * values first and restores and saves them in finally. The class joins the ProgramSettings
 * collection so it never runs alongside the other tests in that collection.
 */
using System.Linq;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Tests.Services;
using ElreRia.Tests.ViewModels.Naming;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Settings
{
    [Collection(ProgramSettings.Collection)]
    public class GeneralSettingsViewModelTests
    {
        [Fact]
        public void TheListsStartOnTheStoredSettingsAndAChoiceIsStored()
        {
            var settings = ProgramSettings.Default;
            // The old values are kept as plain objects so they can be put back exactly, whatever
            // their stored type.
            var stored = new object[] { settings["ShowRecordingSpeedMode"], settings["AMARelinkTargetFormat"], settings["RecordingShortcutButton"] };
            // The speed mode is stored as an int, so the enum is cast before it is written.
            settings["ShowRecordingSpeedMode"] = (int)ShowRecordingSpeedMode.Never;
            settings["AMARelinkTargetFormat"] = "MOV";
            settings["RecordingShortcutButton"] = "Chunking";
            try
            {
                // The view model is built after the settings are changed, so its first selections
                // show whether it reads them on construction.
                var viewModel = new GeneralSettingsViewModel(null, new EventAggregator());

                // The int stored for Never comes back as the item whose Description is Never.
                Assert.Equal("Never", viewModel.RecordingSpeedModeSelected.Description);
                Assert.Equal("MOV", viewModel.AMARelinkTargetFormatSelected);
                Assert.Equal("Chunking", viewModel.RecordingShortcutButtonSelected);

                // The speed mode is picked from the view model's own collection by its
                // description, the way the list offers it.
                viewModel.RecordingSpeedModeSelected = viewModel.RecordingSpeedModeCollection.Single(x => x.Description == "Only when below real time");
                viewModel.AMARelinkTargetFormatSelected = "OP1a";
                viewModel.RecordingShortcutButtonSelected = "Seamless";

                // Each setter writes through to the settings at once, and the speed mode lands
                // there as the enum's int.
                Assert.Equal((int)ShowRecordingSpeedMode.OnlyBelowRealTime, settings["ShowRecordingSpeedMode"]);
                Assert.Equal("OP1a", settings["AMARelinkTargetFormat"]);
                Assert.Equal("Seamless", settings["RecordingShortcutButton"]);
            }
            finally
            {
                settings["ShowRecordingSpeedMode"] = stored[0];
                settings["AMARelinkTargetFormat"] = stored[1];
                settings["RecordingShortcutButton"] = stored[2];
                // Saving the restored values keeps a failing assert from leaving the changed
                // values behind in the stored settings.
                settings.Save();
            }
        }

        [Fact]
        public void ChangingTierAudioMappingIsAnnouncedToTheCodecs()
        {
            var settings = ProgramSettings.Default;
            // Read before the view model is built, so the test can flip the setting from whatever
            // it was.
            var stored = settings["AllowTierAudioMapping"];
            var eventAggregator = new EventAggregator();
            // The recorder stands in for the codecs that listen for settings changes.
            var codecs = new EventRecorder<SettingsChangedEvent>(eventAggregator);
            try
            {
                var viewModel = new GeneralSettingsViewModel(null, eventAggregator);

                viewModel.AllowTierAudioMapping = !(bool)stored;

                Assert.Equal(!(bool)stored, settings["AllowTierAudioMapping"]);
                // One change publishes exactly one event.
                Assert.Single(codecs.Messages);
            }
            finally
            {
                settings["AllowTierAudioMapping"] = stored;
                settings.Save();
            }
        }
    }
}
