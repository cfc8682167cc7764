/*
 * Checks three things the server settings page does with its repositories and the aggregator. A
 * new server gets one channel set up from the metadata profile. A clip naming applied to all is
 * set on every channel, with one update event each. The clip namings on offer follow the added and
 * deleted events. Each test gets a fresh page over fresh fake repositories.
 */
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Tests.Services;
using ElreRia.Tests.ViewModels.Naming;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Settings
{
    public class ServerSettingsViewModelTests
    {
        private readonly EventAggregator _eventAggregator = new EventAggregator();
        private readonly FakeServerRepository _servers = new FakeServerRepository();
        private readonly FakeChannelRepository _channels = new FakeChannelRepository();
        private readonly FakeMetadataProfileRepository _metadataProfiles = new FakeMetadataProfileRepository();
        private readonly FakeChannelCounterRepository _channelCounters = new FakeChannelCounterRepository();
        private readonly ServerSettingsViewModel _page;

        public ServerSettingsViewModelTests()
        {
            _page = new ServerSettingsViewModel(_eventAggregator, _servers, _channels, _metadataProfiles, new FakeClipnamingRepository(),
                new FakeServerViewModelFactory(), _channelCounters);
        }

        [Fact]
        public void ANewServerHasOneChannelWhoseCountersAreReady()
        {
            // The new channel should take this None-typed metadata entry, held by the only
            // profile, as its tape name element.
            var none = new KeyValueMetadata { Name = "None", MetadataType = MetadataType.None };
            var profile = new MetadataProfile();
            profile.MetadataCollection.Add(none);
            _metadataProfiles.AddEntity(profile);

            // Adding a server stores it with one channel, and the channel counters repository
            // records that channel as initialized.
            _page.AddNewEntity();

            var channel = Assert.Single(Assert.Single(_servers.Entities).Channels);
            Assert.Same(none, channel.TapeNameElement);
            // Single makes sure the counters were set up once, and for this channel only.
            Assert.Same(channel, Assert.Single(_channelCounters.ChannelsInitialized));
        }

        [Fact]
        public void AClipNamingAppliedToAllGoesToEveryChannelAndEachIsAnnounced()
        {
            var channels = new[] { new Channel(), new Channel() };
            _channels.ImportEntityCollection(channels, false);
            // Subscribed after the import, so only the updates made by ApplyClipnamingToAll are
            // recorded.
            var updates = new EventRecorder<EntityUpdatedEvent<Channel>>(_eventAggregator);
            var clipnaming = new Clipnaming();

            _page.ApplyClipnamingToAll(clipnaming);

            Assert.All(channels, x => Assert.Same(clipnaming, x.Clipnaming));
            // Comparing the sequences checks for one update per channel, in the channels' order.
            Assert.Equal(channels, updates.Messages.Select(x => x.Entity));
        }

        [Fact]
        public async Task TheClipNamingsOfferedFollowThoseAddedAndDeleted()
        {
            var clipnaming = new Clipnaming();

            // An added clip naming is taken into the offered list, so it is no longer empty.
            await _eventAggregator.PublishOnUIThreadAsync(new EntityAddedEvent<Clipnaming>(clipnaming));
            Assert.False(_page.IsClipnamingCollectionEmpty);

            // Deleting the same object takes it out again, leaving the list empty.
            await _eventAggregator.PublishOnUIThreadAsync(new EntityDeletedEvent<Clipnaming>(clipnaming));
            Assert.True(_page.IsClipnamingCollectionEmpty);
        }
    }
}
