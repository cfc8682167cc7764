using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        /// <summary>
        /// Values that export leaves out on purpose: validity is worked out again after import,
        /// and Changed only marks edits not yet saved.
        /// </summary>
        private static readonly string[] NotExported = { "IsValid", "Changed" };

        public static IEnumerable<object[]> ExportedEntities => new[]
        {
            new object[] { typeof(Storage), typeof(StorageDto) },
            new object[] { typeof(Server), typeof(ServerDto) },
            new object[] { typeof(Channel), typeof(ChannelDto) },
            new object[] { typeof(Clipnaming), typeof(ClipNamingDto) },
            new object[] { typeof(ClipnamingElement), typeof(ClipNamingElementDto) },
            new object[] { typeof(FolderNaming), typeof(FolderNamingDto) },
            new object[] { typeof(FolderElement), typeof(FolderElementDto) },
            new object[] { typeof(KeyValueMetadata), typeof(KeyValueMetadataDto) },
            new object[] { typeof(MetadataProfile), typeof(MetadataProfileDto) },
            new object[] { typeof(RecordProfile), typeof(RecordProfileDto) },
            new object[] { typeof(Tier), typeof(TierDto) },
            new object[] { typeof(Target), typeof(TargetDto) },
            new object[] { typeof(WildRecordNaming), typeof(WildRecordNamingDto) },
            new object[] { typeof(WildRecordElement), typeof(WildRecordElementDto) },
            new object[] { typeof(PersonalNote), typeof(PersonalNoteDto) },
            new object[] { typeof(InterplayServer), typeof(InterplayServerDto) },
            new object[] { typeof(FileAccelerationServer), typeof(FileAccelerationServerDto) },
            new object[] { typeof(Group), typeof(GroupDto) }
        };

        [Theory]
        [MemberData(nameof(ExportedEntities))]
        public void Entity_ExportedAndImportedAgain_KeepsEveryStoredValue_AndDropsItsLinkedEntities(Type entityType, Type dtoType)
        {
            var entity = Activator.CreateInstance(entityType);
            var values = StoredProperties(entityType).Where(x => !NotExported.Contains(x.Name)).ToList();
            for (var i = 0; i < values.Count; i++)
            {
                values[i].SetValue(entity, SampleValue(values[i].PropertyType, i));
            }
            LinkEveryNavigation(entity);

            var dto = Mapper.Map(entity, entityType, dtoType);
            var imported = Mapper.Map(dto, dtoType, entityType);

            Assert.All(values, x => Assert.Equal(x.GetValue(entity), x.GetValue(imported)));
            var linked = dtoType.GetProperties().Where(x => x.PropertyType.Name.EndsWith("Dto") || x.PropertyType.Name.StartsWith("List"));
            Assert.All(linked.Where(x => !(dtoType == typeof(GroupDto) && x.Name == nameof(GroupDto.Channels))), x => Assert.Null(x.GetValue(dto)));
        }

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
            Assert.Equal(new List<int> { 0, 0, 7 }, imported.AudioMapping.AudioTrackMappingList());
        }

        private static IEnumerable<PropertyInfo> StoredProperties(Type type)
        {
            return type.GetProperties().Where(x => x.CanWrite && x.GetIndexParameters().Length == 0 &&
                (x.PropertyType.IsValueType || x.PropertyType == typeof(string)));
        }

        private static object SampleValue(Type type, int seed)
        {
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying == typeof(string)) return "value " + seed;
            if (underlying == typeof(Guid)) return Guid.NewGuid();
            if (underlying == typeof(bool)) return true;
            if (underlying == typeof(int)) return 100 + seed;
            if (underlying == typeof(float)) return 2.5f + seed;
            if (underlying == typeof(DateTime)) return new DateTime(2024, 3, 7, 15, 4, seed % 60);
            if (underlying.IsEnum) return Enum.GetValues(underlying).Cast<object>().Last();
            throw new NotSupportedException(type.Name);
        }

        /// <summary>
        /// Gives every navigation a value, so a copied link would show in the export.
        /// </summary>
        private static void LinkEveryNavigation(object entity)
        {
            foreach (var property in entity.GetType().GetProperties().Where(x => x.CanWrite && x.PropertyType.Namespace == typeof(Channel).Namespace && x.PropertyType.IsClass))
            {
                if (property.PropertyType != typeof(AudioMapping) && property.GetValue(entity) == null)
                {
                    property.SetValue(entity, Activator.CreateInstance(property.PropertyType));
                }
            }
        }
    }
}
