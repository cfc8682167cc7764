/*
 * Carries the settings for an AAF check-in: an Interplay server address, port, secure-connection
 * flag, credentials and destination URI, a clip id, an MRes server and channel number, tier and
 * target indices, and the AAF location.
 */
namespace ElreRia.Model.Interfaces
{
    public interface ICheckInAafAction : IEntity
    {
        string InterplayServerAddress { get; set; }
        int InterplayPort { get; set; }
        bool InterplayUseSecureConnection { get; set; }
        string InterplayUsername { get; set; }
        string InterplayPassword { get; set; }
        string InterplayDestinationUri { get; set; }

        string ClipId { get; set; }

        string MResServerAddress { get; set; }
        string MResChannelNumber { get; set; }
        int TierIndex { get; set; }
        int TargetIndex { get; set; }
        string AafLocation { get; set; }
    }
}
