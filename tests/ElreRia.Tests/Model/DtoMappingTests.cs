/*
 * Checks two of the program's registered mappings. A group exported to its data object carries its
 * channels' ids, while a group built from a data object holding only an id and a name starts with
 * no channels. A tier's audio mapping also survives a round trip through its data object.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ElreRia.Model;
using ElreRia.Model.DTOs;
using ElreRia.Tests.Services;
using Xunit;

namespace ElreRia.Tests.Model
{
    /// <summary>
    /// Runs in the collection that registers the program's maps once for all its tests.
    /// </summary>
    [Collection(ProgramSettings.Collection)]
    public class DtoMappingTests
    {
        [Fact]
        public void Group_ExportsTheIdsOfItsChannels_AndAnImportedGroupStartsWithoutChannels()
        {
            var group = new Group { Name = "Studio" };
            group.Channels.Add(new Channel());
            group.Channels.Add(new Channel());

            var dto = Mapper.Map<GroupDto>(group);
            var imported = Mapper.Map<Group>(new GroupDto { Id = group.Id, Name = group.Name });

            Assert.Equal(group.Channels.Select(x => x.Id), dto.Channels.Select(x => x.Id));
            Assert.Empty(imported.Channels);
        }

        [Fact]
        public void Tier_KeepsItsAudioMappingThroughExport()
        {
            var tier = new Tier();
            tier.AudioMapping.Enabled = true;
            tier.AudioMapping.NumberOfTracks = 4;
            tier.AudioMapping.SetAudioTrackMapping(3, 7);

            var imported = Mapper.Map<Tier>(Mapper.Map<TierDto>(tier));

            Assert.True(imported.AudioMapping.Enabled);
            Assert.Equal(4, imported.AudioMapping.NumberOfTracks);
            // Track 3 was mapped to 7 and no other track was set, so the expected list holds 0 for
            // tracks 1 and 2 and ends at track 3, even though four tracks are configured.
            Assert.Equal(new List<int> { 0, 0, 7 }, imported.AudioMapping.AudioTrackMappingList());
        }
    }
}
