/*
 * Sets up the program's AutoMapper configuration between model classes and their DTOs on
 * AutoMapper's static Mapper. RegisterMappings builds every map in a single Initialize call, and
 * the Ignore extension lets each map name destination members that AutoMapper should leave unset.
 * Each map is made two-way with ReverseMap, so the same registration covers model-to-DTO and
 * DTO-to-model conversion. RegisterMappings must run before any code maps through the static
 * Mapper.
 */
using System;
using System.Linq.Expressions;
using AutoMapper;
using ElreRia.Model;
using ElreRia.Model.DTOs;
using ElreRia.Utils;

namespace ElreRia.Services
{
    public static class AutoMapperConfiguration
    {
        /// <summary>
        /// With every need of adding new or changing a new dto or model,<br />
        /// the overall method must be checked if it needs to be overwritten<br />
        /// see http://docs.automapper.org/en/stable/Configuration.html for option for fields
        /// </summary>
        public static void RegisterMappings()
        {
            Logger.Info("Initializing Auto Mapper");
            // All maps must be declared inside this one callback, because the static Initialize
            // builds the whole configuration from it at once.
            Mapper.Initialize(cfg =>
            {
            // Ignore is applied before ReverseMap, so it acts on the DTO-side member of the
            // forward map, here StorageDto.Targets.
            cfg.CreateMap<Storage, StorageDto>()
                .Ignore(x => x.Targets).ReverseMap();

            cfg.CreateMap<Server, ServerDto>()
                .Ignore(x => x.Channels).ReverseMap();

            // Channel has the most ignored DTO members after Target, and each one is named on
            // ChannelDto rather than on Channel.
            cfg.CreateMap<Channel, ChannelDto>()
                .Ignore(x => x.Clipnaming)
                .Ignore(x => x.Server)
                .Ignore(x => x.RecordProfile)
                .Ignore(x => x.TapeNameElement)
                .ReverseMap();

            cfg.CreateMap<Clipnaming, ClipNamingDto>()
                .Ignore(x => x.IsValid)
                .Ignore(x => x.MetadataElements)
                .Ignore(x => x.Channels)
                .ReverseMap();

            cfg.CreateMap<ClipnamingElement, ClipNamingElementDto>()
                .Ignore(x => x.Clipnaming)
                .Ignore(x => x.KeyValueMetadata)
                .ReverseMap();

            cfg.CreateMap<FolderNaming, FolderNamingDto>()
                .Ignore(x => x.IsValid)
                .Ignore(x => x.MetadataElements)
                .Ignore(x => x.Targets)
                .ReverseMap();

            cfg.CreateMap<FolderElement, FolderElementDto>()
                .Ignore(x => x.FolderNaming)
                .Ignore(x => x.KeyValueMetadata)
                .ReverseMap();

            cfg.CreateMap<KeyValueMetadata, KeyValueMetadataDto>()
                .Ignore(x => x.Channels)
                .Ignore(x => x.ClipnamingElements)
                .Ignore(x => x.FolderElements)
                .Ignore(x => x.MetadataProfile)
                .Ignore(x => x.WildRecordElements)
                .ReverseMap();

            cfg.CreateMap<MetadataProfile, MetadataProfileDto>()
                .Ignore(x => x.MetadataCollection).ReverseMap();

            cfg.CreateMap<RecordProfile, RecordProfileDto>()
                .Ignore(x => x.IsValid)
                .Ignore(x => x.Channels)
                .Ignore(x => x.Tiers)
                .ReverseMap();

            cfg.CreateMap<Tier, TierDto>()
                .Ignore(x => x.Targets)
                .Ignore(x => x.RecordProfile)
                .ReverseMap();

            cfg.CreateMap<Target, TargetDto>()
                .Ignore(x => x.Storage)
                .Ignore(x => x.AafFolderNaming)
                .Ignore(x => x.StorageFolderNaming)
                .Ignore(x => x.AafStorage)
                .Ignore(x => x.AafInterplayServer)
                .Ignore(x => x.FileAccelerationServer)
                .Ignore(x => x.FileAccelerationFolderNaming)
                .Ignore(x => x.Tier)
                .ReverseMap();

            cfg.CreateMap<WildRecordNaming, WildRecordNamingDto>()
                .Ignore(x => x.IsValid)
                .Ignore(x => x.MetadataElements)
                .ReverseMap();

            cfg.CreateMap<WildRecordElement, WildRecordElementDto>()
                .Ignore(x => x.WildRecordNaming)
                .Ignore(x => x.KeyValueMetadata)
                .ReverseMap();

            // PersonalNote has no ignored members, so every DTO member AutoMapper can match from
            // the model is filled.
            cfg.CreateMap<PersonalNote, PersonalNoteDto>()
                .ReverseMap();

            cfg.CreateMap<InterplayServer, InterplayServerDto>()
                .Ignore(x => x.Targets)
                .ReverseMap();

            cfg.CreateMap<FileAccelerationServer, FileAccelerationServerDto>()
                .Ignore(x => x.Targets)
                .ReverseMap();

            // Group also maps with no ignored members.
            cfg.CreateMap<Group, GroupDto>().ReverseMap();
            });
        }


        /// <summary>
        /// Wraps ForMember so a mapping chain can skip a destination member in one call. It returns
        /// the same expression it was given, which lets calls be chained in the form Ignore(x =&gt;
        /// x.Targets).ReverseMap().
        /// </summary>
        public static IMappingExpression<TSource, TDestination> Ignore<TSource, TDestination>(
            this IMappingExpression<TSource, TDestination> map, Expression<Func<TDestination, object>> selector)
        {
            // The member the selector picks is marked as ignored, so AutoMapper leaves it unset
            // when mapping.
            map.ForMember(selector, config => { config.Ignore(); });
            return map;
        }
    }
}
