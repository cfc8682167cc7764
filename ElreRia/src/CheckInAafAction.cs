/*
 * Describes one pending AAF check-in job. It holds the Interplay server, credentials and
 * destination URI, the mRes server and channel to query for the clip, which tier and target hold
 * the AAF file, and whether the clip is still growing. CheckInAafManager reads these fields and
 * overwrites InterplayDestinationUri and AafLocation on the object before checking in.
 */
namespace ElreRia
{
    using ElreRia.Model.Interfaces;

    public class CheckInAafAction : BaseEntity, ICheckInAafAction
    {
        public string InterplayServerAddress { get; set; }

        public int InterplayPort { get; set; }

        public bool InterplayUseSecureConnection { get; set; }

        public string InterplayUsername { get; set; }

        public string InterplayPassword { get; set; }

        public string InterplayDestinationUri { get; set; }

        public string ClipId { get; set; }

        public string MResServerAddress { get; set; }

        public string MResChannelNumber { get; set; }

        /// <summary>
        /// Index into the encoding details of the parsed clip details; TargetIndex then indexes
        /// that entry's target details.
        /// </summary>
        public int TierIndex { get; set; }

        public int TargetIndex { get; set; }

        public string AafLocation { get; set; }

        public bool IsGrowing { get; set; }
    }
}
