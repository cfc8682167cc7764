/*
 * A folder naming template that can render a sample path for a given target. GetExamplePath takes
 * the template pieces from the BaseNaming base and swaps each known placeholder token for a value
 * read from the target, its tier or its record profile. It then concatenates the pieces.
 */
namespace ElreRia.Model
{
    #region

    using System.Collections.Generic;
    using System.Linq;
    using Interfaces;
    using Utils;

    #endregion

    public class FolderNaming : BaseNaming<FolderElement>, Interfaces.IFolderNaming
    {
        #region Constructors

        public FolderNaming()
        {
            Targets = new List<Target>();
        }

        #endregion

        public virtual ICollection<Target> Targets { get; set; }

        /// <summary>
        /// Four tokens are replaced: AppendPath becomes AafAppendPath when isAaf is true,
        /// RecordProfileName becomes the tier's record profile name, CodecName becomes the tier
        /// name, and WrapperName becomes the target name. Other pieces stay as they are. For
        /// example, pieces [AppendPath token, "/", CodecName token] with append path "root" and
        /// tier "XDCAM" give "root/XDCAM".
        /// </summary>
        public string GetExamplePath(ITarget target, bool isAaf = false)
        {
            var templateCollection = GetTemplateCollection();
            for (var index = 0; index < templateCollection.Count; index++)
            {
                var separator = templateCollection[index];
                if (separator == MetadataType.AppendPath.ToFriendlyString())
                {
                    // Remove followed by Insert at the same index replaces the piece in place. The
                    // count stays the same, so the loop index stays aligned with the next piece.
                    templateCollection.Remove(separator);
                    templateCollection.Insert(index, isAaf ? target.AafAppendPath : target.AppendPath);
                    continue;
                }
                if (separator == MetadataType.RecordProfileName.ToFriendlyString())
                {
                    templateCollection.Remove(separator);
                    templateCollection.Insert(index, target.Tier.RecordProfile.Name);
                    continue;
                }
                if (separator == MetadataType.CodecName.ToFriendlyString())
                {
                    templateCollection.Remove(separator);
                    templateCollection.Insert(index, target.Tier.Name);
                    continue;
                }
                if (separator == MetadataType.WrapperName.ToFriendlyString())
                {
                    templateCollection.Remove(separator);
                    templateCollection.Insert(index, target.Name);
                }
            }
            // The pieces are joined with no separator, so any path separators must come from
            // template pieces or from the substituted values.
            var joinedString = string.Join(string.Empty, templateCollection);
            return joinedString;
        }
    }
}
