/*
 * Holds each application setting as a plain auto-property, and implementing IGeneralSettings lets
 * the copy be passed wherever that interface is expected.
 */
using ElreRia.Model.Interfaces;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of the application settings.
    /// </summary>
    public class GeneralSettingsDto : IGeneralSettings
    {
        public bool ValidateCredentialsController { get; set; }
        public bool ShowNotifications { get; set; }
        /// <summary>
        /// The numeric settings are plain ints with no range check in this class; only a name such
        /// as SOAPTimeoutInSeconds states a unit.
        /// </summary>
        public int SeamlessOverlap { get; set; }
        public int JumpBackSeconds { get; set; }
        public int DefaultThresholdLimit { get; set; }
        public int ShowRecordingSpeedMode { get; set; }
        public bool PreserveAvidClipRelation { get; set; }
        public string AMARelinkTargetFormat { get; set; }
        public bool UseTimecodeAsChunkingStopCriteria { get; set; }
        public bool ShowTooltips { get; set; }
        public int SOAPTimeoutInSeconds { get; set; }
        public bool PeriodicProfileValidation { get; set; }
        public bool AllowTierAudioMapping { get; set; }
    }
}
