/*
 * Checks TargetViewModel against a Target it edits in place: which destination kinds each codec
 * offers, how a change of destination renames and saves the target, how AAF settings copy from or
 * move between a storage and an Interplay server, and when a File Acceleration Server is required.
 * Assertions read the Target object itself, since the view model writes its edits there. xUnit
 * creates a new class instance for each test, so the repository fields start empty every time.
 * Storages and servers must be added before CreateViewModel for the view model to list them.
 */
using System.Linq;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Tests.Services;
using ElreRia.ViewModels;
using ValvaVik.Media;
using Xunit;

namespace ElreRia.Tests.ViewModels.Settings
{
    public class TargetViewModelTests
    {
        private readonly TargetSavingRecordProfileRepository _recordProfiles = new TargetSavingRecordProfileRepository();
        private readonly FakeStorageRepository _storages = new FakeStorageRepository();
        private readonly FakeInterplayServerRepository _interplayServers = new FakeInterplayServerRepository();

        /// <summary>
        /// Links the target and tier in both directions before construction. Only the codec Kind
        /// varies between tests; KindName is fixed.
        /// </summary>
        private TargetViewModel CreateViewModel(MEncodingKind codec, Target target)
        {
            var tier = new Tier { Kind = codec, KindName = "Codec" };
            tier.Targets.Add(target);
            target.Tier = tier;
            return new TargetViewModel(new EventAggregator(), _recordProfiles, _storages, new FakeFolderNamingRepository(),
                new FakeChannelCounterRepository(), _interplayServers, new FakeFileAccelerationServerRepository(), target);
        }

        /// <summary>
        /// Assert.Equal compares the lists in order. The H.264 streaming codec offers ISMV and ends
        /// with LiveStream, while the AVC-Intra codec offers neither.
        /// </summary>
        [Theory]
        [InlineData(MEncodingKind.EncodingKind_H264Streaming, new[] { "MPEG-DASH", "MPEG-DASH Live", "F4V", "ISMV", "M3U8", "MOV", "MP4", "LiveStream" })]
        [InlineData(MEncodingKind.EncodingKind_AvcIntra50Pn720Vbr15, new[] { "Avid OPAtom", "MXF OP1a" })]
        public void TheDestinationsOfferedAreTheCodecsWithLiveStreamWhereItWritesIsmv(MEncodingKind codec, string[] expected)
        {
            var viewModel = CreateViewModel(codec, new Target(MTargetKind.TargetKind_MOV, "MOV", true));

            Assert.Equal(expected, viewModel.TargetKindCollection);
        }

        /// <summary>
        /// A name matching the old destination ("MOV") is treated as a default and becomes "MP4". A
        /// custom name ("Camera A") is kept. In both cases the target must be the last one the
        /// record profile repository saved.
        /// </summary>
        [Theory]
        [InlineData("MOV", "MP4")]
        [InlineData("Camera A", "Camera A")]
        public void TheWrapperNameFollowsTheDestinationUnlessTheUserNamedIt(string name, string expected)
        {
            var target = new Target(MTargetKind.TargetKind_MOV, "MOV", true) { Name = name };
            var viewModel = CreateViewModel(MEncodingKind.EncodingKind_H264Streaming, target);

            viewModel.TargetKindName = "MP4";

            Assert.Equal(MTargetKind.TargetKind_MP4, target.TargetKind);
            Assert.Equal(expected, target.Name);
            Assert.Same(target, _recordProfiles.SavedTargets.Last());
        }

        /// <summary>
        /// The target writes only the append path under its storage. Turning on the AAF option
        /// copies the storage id, the path and the path-only flag into the AAF fields.
        /// </summary>
        [Fact]
        public void AafFilesWrittenWhereTheMediaGoesTakeTheStorageSettings()
        {
            var storage = new Storage { Name = "Media" };
            _storages.AddEntity(storage);
            var target = new Target(MTargetKind.TargetKind_AvidOPAtom, "Avid OPAtom", true)
            {
                Storage = storage,
                AppendPath = @"show\day1",
                IsStorageAppendPathOnlySelected = true
            };
            var viewModel = CreateViewModel(MEncodingKind.EncodingKind_AvcIntra50Pn720Vbr15, target);

            viewModel.UseAvidFilesDestinationToAafFiles = true;

            Assert.Equal(storage.Id, target.AafStorageId);
            Assert.Equal(@"show\day1", target.AafAppendPath);
            Assert.True(target.IsAafAppendPathOnlySelected);
        }

        /// <summary>
        /// Single expects exactly one Interplay server entry and one storage entry in
        /// AafDestinationCollection. Moving to the server turns backslashes into forward slashes;
        /// moving back restores backslashes and clears the server.
        /// </summary>
        [Fact]
        public void TheAafPathTakesTheSeparatorsOfTheDestinationChosen()
        {
            var storage = new Storage { Name = "Media" };
            _storages.AddEntity(storage);
            var interplayServer = new InterplayServer { Name = "Assets" };
            _interplayServers.AddEntity(interplayServer);
            var target = new Target(MTargetKind.TargetKind_AvidOPAtom, "Avid OPAtom", true) { AafAppendPath = @"show\day1" };
            var viewModel = CreateViewModel(MEncodingKind.EncodingKind_AvcIntra50Pn720Vbr15, target);

            viewModel.AafDestinationSelected = viewModel.AafDestinationCollection.Single(x => x.IsInterplayServer);

            Assert.Equal("show/day1", target.AafAppendPath);
            Assert.Equal(interplayServer.Id, target.AafInterplayServerId);

            viewModel.AafDestinationSelected = viewModel.AafDestinationCollection.Single(x => !x.IsInterplayServer);

            Assert.Equal(@"show\day1", target.AafAppendPath);
            Assert.Equal(storage.Id, target.AafStorageId);
            Assert.Null(target.AafInterplayServer);
        }

        /// <summary>
        /// Indexing the view model by property name returns its validation message, which is an
        /// empty string when there is no error.
        /// </summary>
        [Theory]
        [InlineData(false, "")]
        [InlineData(true, "Please select a File Acceleration Server")]
        public void AFileAccelerationServerIsRequiredOnlyWhileFileAccelerationIsOn(bool useFileAcceleration, string error)
        {
            var viewModel = CreateViewModel(MEncodingKind.EncodingKind_H264Streaming, new Target(MTargetKind.TargetKind_MOV, "MOV", true));

            viewModel.UseFileAcceleration = useFileAcceleration;

            Assert.Equal(error, viewModel["FileAccelerationServer"]);
        }
    }
}
