using System.Configuration;
using ElreRia.Services;
using Xunit;

namespace ElreRia.Tests.Services
{
    /// <summary>
    /// The program's user settings (a class internal to it), read and written by name. Tests that
    /// depend on them, or on the program's maps, share one collection, so they don't run at the
    /// same time.
    /// </summary>
    internal static class ProgramSettings
    {
        public const string Collection = "Program settings";

        public static ApplicationSettingsBase Default =>
            (ApplicationSettingsBase)typeof(ImportExportDatabaseManager).Assembly
                .GetType("ElreRia.Properties.Settings").GetProperty("Default").GetValue(null);
    }

    [CollectionDefinition(ProgramSettings.Collection)]
    public class ProgramSettingsCollection : ICollectionFixture<ProgramMappings>
    {
    }
}
