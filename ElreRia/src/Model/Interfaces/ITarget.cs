/*
 * One output destination of a tier. A target always belongs to a tier, because TierId is a
 * non-nullable Guid. It may also point at a storage, an Interplay server for AAF, an AAF storage
 * and a file acceleration server; each of these is optional, with a nullable id beside the object.
 * The storage, AAF and file acceleration paths each have their own append path and optional folder
 * naming, so the three are configured separately.
 */
using System;
using ElreRia.Services.Repository;
using ValvaVik.Media;

namespace ElreRia.Model.Interfaces
{
    public interface ITarget : IOrderedEntity
    {
        string Name { get; set; }
        bool IsMandatory { get; set; }
        
        bool IsAafAppendPathOnlySelected { get; set; }
        Guid? AafInterplayServerId { get; set; }
        InterplayServer AafInterplayServer { get; set; }
        bool UseFileAcceleration { get; set; }
        Guid? FileAccelerationServerId { get; set; }
        FileAccelerationServer FileAccelerationServer { get; set; }
        Guid? AafStorageId { get; set; }
        Storage AafStorage { get; set; }
        string FileAccelerationAppendPath { get; set; }
        string AafAppendPath { get; set; }

        string AppendPath { get; set; }
        bool IsGrowing { get; set; }
        float MaxFrameChaseDuration { get; set; }
        string Livestream { get; set; }
        string TargetKindName { get; set; }
        MTargetKind TargetKind { get; set; }

        Guid TierId { get; set; }
        Tier Tier { get; set; }

        bool IsStorageAppendPathOnlySelected { get; set; }
        Guid? StorageId { get; set; }
        Storage Storage { get; set; }
        Guid? StorageFolderNamingId { get; set; }
        FolderNaming StorageFolderNaming { get; set; }
        Guid? AafFolderNamingId { get; set; }
        FolderNaming AafFolderNaming { get; set; }
        Guid? FileAccelerationFolderNamingId { get; set; }
        FolderNaming FileAccelerationFolderNaming { get; set; }

        bool UseAvidFilesDestinationToAafFiles { get; set; }
    }
}
