using System;
using System.ComponentModel.DataAnnotations.Schema;
using ElreRia.Model.Interfaces;
using ValvaVik.Media;

namespace ElreRia.Model
{
    /// <summary>
    /// One output of a tier: its kind and name, where its files go (storage, AAF, file
    /// acceleration) and how each destination path is built.
    /// </summary>
    public class Target : ReorderableEntity, ITarget
    {
        /// <summary>
        /// Frame chase duration used when none is set.
        /// </summary>
        public const float DefaultMaxFrameChaseDuration = 6.0f;

        public Target()
        {
            MaxFrameChaseDuration = DefaultMaxFrameChaseDuration;
        }

        /// <summary>
        /// A new target of the given kind, named after the kind.
        /// </summary>
        public Target(MTargetKind targetKind, string targetKindName, bool isMandatory) : this()
        {
            TargetKind = targetKind;
            TargetKindName = targetKindName;
            Name = targetKindName;
            IsMandatory = isMandatory;
        }

        public string Name { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsAafAppendPathOnlySelected { get; set; }
        public Guid? AafInterplayServerId { get; set; }
        public virtual InterplayServer AafInterplayServer { get; set; }
        public bool UseFileAcceleration { get; set; }
        public Guid? FileAccelerationServerId { get; set; }
        public virtual FileAccelerationServer FileAccelerationServer { get; set; }
        public Guid? AafStorageId { get; set; }
        public virtual Storage AafStorage { get; set; }
        public string FileAccelerationAppendPath { get; set; }
        public bool IsFileAccelerationAppendPathOnlySelected { get; set; }
        public string AafAppendPath { get; set; }
        public string AppendPath { get; set; }
        public bool IsGrowing { get; set; }
        public float MaxFrameChaseDuration { get; set; }
        public string Livestream { get; set; }
        public string TargetKindName { get; set; }
        public MTargetKind TargetKind { get; set; }
        public Guid TierId { get; set; }
        public virtual Tier Tier { get; set; }
        public bool IsStorageAppendPathOnlySelected { get; set; }
        public Guid? StorageId { get; set; }

        /// <summary>
        /// Storage.Targets lists the targets that write here; the AAF storage link has no
        /// collection on the other side.
        /// </summary>
        [InverseProperty("Targets")]
        public virtual Storage Storage { get; set; }

        public Guid? StorageFolderNamingId { get; set; }

        /// <summary>
        /// FolderNaming.Targets lists the targets that name their storage folder with it; the AAF
        /// and file acceleration namings have no collection on the other side.
        /// </summary>
        [InverseProperty("Targets")]
        public virtual FolderNaming StorageFolderNaming { get; set; }

        public Guid? AafFolderNamingId { get; set; }
        public virtual FolderNaming AafFolderNaming { get; set; }
        public Guid? FileAccelerationFolderNamingId { get; set; }
        public virtual FolderNaming FileAccelerationFolderNaming { get; set; }
        public bool UseAvidFilesDestinationToAafFiles { get; set; }
    }
}
