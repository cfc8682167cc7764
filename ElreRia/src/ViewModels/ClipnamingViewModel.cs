/*
 * Edits one Clipnaming entity, building on the generic naming base. Validity is stored on the
 * entity itself, and each change notifies the view and publishes ClipNamingIsValidUpdatedEvent on
 * the UI thread. The view model also listens for updated clip naming elements and rebuilds its
 * template items when an update belongs to its own entity. The two CreateMetadataElement overloads
 * copy the same fields into a new ClipnamingElement at the given index.
 */
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Events.Repository;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class ClipnamingViewModel : BaseNamingViewModel<Clipnaming, ClipnamingElement>, IClipnamingViewModel, IHandle<EntityUpdatedEvent<ClipnamingElement>>
    {
        public IChannelCounterRepository ChannelCounterRepository { get; private set; }

        public override bool IsValid
        {
            get { return Entity.IsValid; }
            set
            {
                // An equal value returns here, so repeated assignments neither notify nor publish
                // the event.
                if (value == Entity.IsValid)
                    return;

                Entity.IsValid = value;
                NotifyOfPropertyChange(() => IsValid);
                NotifyOfPropertyChange(() => HasValidationErrors);
                // The returned task is not awaited, so the setter does not wait for subscribers to
                // handle the event.
                EventAggregator.PublishOnUIThreadAsync(new ClipNamingIsValidUpdatedEvent(Entity));
            }
        }

        public ClipnamingViewModel(IEventAggregator eventAggregator,
            IClipnamingRepository namingRepository,
            IChannelCounterRepository channelCounterRepository,
            IMetadataProfileRepository metadataProfileRepository,
            Clipnaming entity)
            : base(eventAggregator, namingRepository, metadataProfileRepository, entity, "Clip Naming", NamingKind.ClipNaming)
        {
            ChannelCounterRepository = channelCounterRepository;
        }

        public Task HandleAsync(EntityUpdatedEvent<ClipnamingElement> message, CancellationToken cancellationToken)
        {
            // Matching is by the owning naming's Id, so updates to elements of other clip namings
            // are ignored.
            if (message.Entity.Clipnaming.Id == Entity.Id)
            {
                CreateTemplateItemViewModels();
            }
            return Task.CompletedTask;
        }

        protected override bool HasEntityViewModelErrors()
        {
            // Either a name error or an invalid naming marks the entity view model as having
            // errors.
            return HasNameError || !IsValid;
        }

        protected override string ValidateInput(string columnName)
        {
            string errorMessage = string.Empty;
            // Only the "Name" column refreshes HasNameError, so other columns leave its earlier
            // value in place.
            if (columnName == "Name")
                HasNameError = GetNameError(ref errorMessage);
            // ValidateNaming runs for every column, so validating, say, "Separator" returns an
            // empty message but still re-checks the whole naming.
            ValidateNaming();
            return errorMessage;
        }

        /// <summary>
        /// Copies the wrapped naming element's fields; the index is supplied by the caller rather
        /// than taken from the source.
        /// </summary>
        protected override ClipnamingElement CreateMetadataElement(int index, IHaveNamingElement haveNamingElement)
        {
            return new ClipnamingElement
            {
                Separator = haveNamingElement.NamingElement.Separator,
                MetadataType = haveNamingElement.NamingElement.MetadataType,
                MetadataValueType = haveNamingElement.NamingElement.MetadataValueType,
                Name = haveNamingElement.NamingElement.Name,
                Value = haveNamingElement.NamingElement.Value,
                ValueMaxChars = haveNamingElement.NamingElement.ValueMaxChars,
                KeyValueMetadata = haveNamingElement.NamingElement.KeyValueMetadata,
                Index = index
            };
        }

        /// <summary>
        /// Takes the same fields as the overload above, so elements built from either source match
        /// in everything but their index.
        /// </summary>
        protected override ClipnamingElement CreateMetadataElement(int index, IMetadataElement metadataElement)
        {
            return new ClipnamingElement
            {
                Separator = metadataElement.Separator,
                MetadataType = metadataElement.MetadataType,
                MetadataValueType = metadataElement.MetadataValueType,
                Name = metadataElement.Name,
                Value = metadataElement.Value,
                ValueMaxChars = metadataElement.ValueMaxChars,
                KeyValueMetadata = metadataElement.KeyValueMetadata,
                Index = index
            };
        }
    }
}
