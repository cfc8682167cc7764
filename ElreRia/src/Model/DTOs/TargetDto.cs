/*
 * Carries one target with three destinations, each with its own flags, append path and folder
 * naming: storage, AAF files and file acceleration. Each link is a nullable id beside the matching
 * DTO reference, except the tier, whose id is required.
 */
using System;
using ValvaVik.Media;

namespace ElreRia.Model.DTOs
{
    /// <summary>
    /// Exported copy of a target, linked to its tier, storages, servers and folder namings by id.
    /// </summary>
    public class TargetDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int Index { get; set; }
        public bool IsMandatory { get; set; }
        /// <summary>
        /// TargetKind and TargetKindName are stored side by side, and nothing in this class keeps
        /// the name in step with the kind.
        /// </summary>
        public MTargetKind TargetKind { get; set; }
        public string TargetKindName { get; set; }
        public string Livestream { get; set; }
        public bool IsGrowing { get; set; }
        public float MaxFrameChaseDuration { get; set; }
        /// <summary>
        /// Not nullable, so a target always carries a tier id, and an unset one reads as
        /// Guid.Empty.
        /// </summary>
        public Guid TierId { get; set; }
        public TierDto Tier { get; set; }
        public bool IsStorageAppendPathOnlySelected { get; set; }
        public string AppendPath { get; set; }
        public Guid? StorageId { get; set; }
        public StorageDto Storage { get; set; }
        public Guid? StorageFolderNamingId { get; set; }
        public FolderNamingDto StorageFolderNaming { get; set; }
        public bool UseAvidFilesDestinationToAafFiles { get; set; }
        public bool IsAafAppendPathOnlySelected { get; set; }
        public string AafAppendPath { get; set; }
        /// <summary>
        /// The AAF destination links to a storage and to an Interplay server by separate nullable
        /// ids, and this class requires neither.
        /// </summary>
        public Guid? AafStorageId { get; set; }
        public StorageDto AafStorage { get; set; }
        public Guid? AafInterplayServerId { get; set; }
        public InterplayServerDto AafInterplayServer { get; set; }
        public Guid? AafFolderNamingId { get; set; }
        public FolderNamingDto AafFolderNaming { get; set; }
        public bool UseFileAcceleration { get; set; }
        public bool IsFileAccelerationAppendPathOnlySelected { get; set; }
        public string FileAccelerationAppendPath { get; set; }
        public Guid? FileAccelerationServerId { get; set; }
        public FileAccelerationServerDto FileAccelerationServer { get; set; }
        public Guid? FileAccelerationFolderNamingId { get; set; }
        public FolderNamingDto FileAccelerationFolderNaming { get; set; }
    }
}
