/*
 * Checks how a folder naming turns its ordered elements into an example path for a target.
 * Separators and fixed values are copied, placeholders are filled from the target, its tier and
 * its record profile, and the append path depends on whether the path is for AAF.
 */
using System;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using Xunit;

namespace ElreRia.Tests.Model
{
    public class FolderNamingTests
    {
        [Theory]
        [InlineData(false, "news")]
        [InlineData(true, "aaf")]
        public void ExamplePath_FillsThePlaceholdersOfTheTemplateForTheTarget(bool isAaf, string appendPath)
        {
            var take = new KeyValueMetadata { MetadataType = MetadataType.Take, Value = "1" };
            var folderNaming = new FolderNaming();
            // The elements are added out of index order: index 6 comes first and index 0 second.
            // The expected path shows them joined by Index, with this underscore landing between
            // the wrapper name and the take.
            folderNaming.MetadataElements.Add(new FolderElement { Index = 6, MetadataType = MetadataType.Separator, Value = "_" });
            folderNaming.MetadataElements.Add(new FolderElement { Index = 0, MetadataType = MetadataType.AppendPath });
            folderNaming.MetadataElements.Add(new FolderElement { Index = 1, MetadataType = MetadataType.Separator, Value = "\\" });
            folderNaming.MetadataElements.Add(new FolderElement { Index = 2, MetadataType = MetadataType.RecordProfileName });
            folderNaming.MetadataElements.Add(new FolderElement { Index = 3, MetadataType = MetadataType.Separator, Value = "\\" });
            folderNaming.MetadataElements.Add(new FolderElement { Index = 4, MetadataType = MetadataType.CodecName });
            folderNaming.MetadataElements.Add(new FolderElement { Index = 5, MetadataType = MetadataType.WrapperName });
            folderNaming.MetadataElements.Add(new FolderElement
            {
                Index = 7, MetadataType = MetadataType.Take, MetadataValueType = MetadataValueType.Counter, Name = "Take", Separator = Separator.Hyphen,
                Value = "1", KeyValueMetadata = take
            });
            folderNaming.MetadataElements.Add(new FolderElement { Index = 8, MetadataType = MetadataType.Date, Value = "YYYY" });
            var target = new Target { Name = "MXF", AppendPath = "news", AafAppendPath = "aaf", Tier = new Tier { Name = "HD", RecordProfile = new RecordProfile { Name = "Prof" } } };

            // Every element counts as a template entry, separators included, so all nine are
            // counted.
            Assert.Equal(9, folderNaming.GetTemplateCollection().Count);
            // Traced by index: 0 gives "news", or "aaf" when isAaf is true; 1 and 3 give
            // backslashes; 2 gives the profile name Prof; 4 and 5 give the tier name HD and the
            // target name MXF. Index 6 gives the underscore, 7 gives the element name, a hyphen
            // and the value as "Take-1", and 8 with YYYY gives "Year (" plus the current year and
            // ")".
            Assert.Equal($"{appendPath}\\Prof\\HDMXF_Take-1Year ({DateTime.Now:yyyy})", folderNaming.GetExamplePath(target, isAaf));
        }
    }
}
