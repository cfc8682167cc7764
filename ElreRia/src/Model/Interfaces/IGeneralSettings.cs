/*
 * Application-wide options: notification and tooltip toggles, credential validation, integer
 * timing values and limits such as seamless overlap, jump back, threshold and SOAP timeout, and
 * flags for Avid clip relations, timecode-based chunking, periodic profile validation and tier
 * audio mapping.
 */
namespace ElreRia.Model.Interfaces
{
    public interface IGeneralSettings
    {
        bool ValidateCredentialsController { get; set; }
        bool ShowNotifications { get; set; }
        int SeamlessOverlap { get; set; }
        int JumpBackSeconds { get; set; }
        int DefaultThresholdLimit { get; set; }
        int ShowRecordingSpeedMode { get; set; }
        bool PreserveAvidClipRelation { get; set; }
        string AMARelinkTargetFormat { get; set; }
        bool UseTimecodeAsChunkingStopCriteria { get; set; }
        bool ShowTooltips { get; set; }
        int SOAPTimeoutInSeconds { get; set; }
        bool PeriodicProfileValidation { get; set; }
        bool AllowTierAudioMapping { get; set; }
    }
}
