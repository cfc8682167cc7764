/*
 * Editor for the wild record naming entity, built on the shared naming base with the WildNaming
 * kind. It turns naming element view models or plain metadata elements into WildRecordElement
 * entries at a given index. It checks the whole naming on any input change and lists the key/value
 * metadata that may be used in a name.
 */
namespace ElreRia.ViewModels
{
    #region Using Directives

    using System.Linq;

    using Caliburn.Micro;

    using ElreRia.Model;
    using ElreRia.Model.Interfaces;
    using ElreRia.Services.Repository.Interfaces;
    using ElreRia.ViewModels.Interfaces;

    #endregion

    public class WildRecordNamingViewModel : BaseNamingViewModel<WildRecordNaming, WildRecordElement>, IWildRecordNamingViewModel
    {
        #region Constructors and Destructors
        
        public WildRecordNamingViewModel(IEventAggregator eventAggregator, IWildRecordNamingRepository wildRecordNamingRepository, IMetadataProfileRepository metadataProfileRepository, WildRecordNaming entity)
            : base(eventAggregator, wildRecordNamingRepository, metadataProfileRepository, entity, "Wild Record Naming", NamingKind.WildNaming)
        {
            // New editors start selected.
            IsSelected = true;
        }
        #endregion
        #region Methods

        protected override bool HasEntityViewModelErrors()
        {
            return !IsValid;
        }

        /// <summary>
        /// Any column change runs the full naming check. The empty string means no column-level
        /// message is shown; errors are reported through HasEntityViewModelErrors, which reads
        /// IsValid.
        /// </summary>
        protected override string ValidateInput(string columnName)
        {
            ValidateNaming();
            return string.Empty;
        }

        /// <summary>
        /// Copies the seven naming fields from the element view model's NamingElement and sets
        /// Index from the argument. The overload below does the same from a plain metadata element.
        /// </summary>
        protected override WildRecordElement CreateMetadataElement(int index, IHaveNamingElement haveNamingElement)
        {
            return new WildRecordElement
                       {
                           Separator = haveNamingElement.NamingElement.Separator,
                           MetadataType = haveNamingElement.NamingElement.MetadataType,
                           MetadataValueType = haveNamingElement.NamingElement.MetadataValueType,
                           Name = haveNamingElement.NamingElement.Name,
                           Value = haveNamingElement.NamingElement.Value,
                           ValueMaxChars = haveNamingElement.NamingElement.ValueMaxChars,
                           KeyValueMetadata = haveNamingElement.NamingElement.KeyValueMetadata,
                           Index = index,
                       };
        }

        protected override WildRecordElement CreateMetadataElement(int index, IMetadataElement metadataElement)
        {
            return new WildRecordElement
            {
                Separator = metadataElement.Separator,
                MetadataType = metadataElement.MetadataType,
                MetadataValueType = metadataElement.MetadataValueType,
                Name = metadataElement.Name,
                Value = metadataElement.Value,
                ValueMaxChars = metadataElement.ValueMaxChars,
                KeyValueMetadata = metadataElement.KeyValueMetadata,
                Index = index,
            };
        }

        protected override void CreateKeyValueMetadataNamingElementViewModels()
        {
            // Cleared first so repeated calls rebuild the list instead of adding duplicates.
            KeyValueMetadataNamingElementViewModels.Clear();
            
            // Create viewmodels for keyvaluemetadata naming elements
            foreach (var keyValueMetadata in MetadataProfileRepository.GetKeyValueMetadataEntities().Where(x=>x.MetadataType == MetadataType.GenericLabel || x.MetadataType == MetadataType.Cam || x.MetadataType == MetadataType.Iso))
            {
                // Only entries whose MetadataType is GenericLabel, Cam or Iso reach this line, and
                // each is wrapped by CreateViewModelForKeyValueMetadata.
                KeyValueMetadataNamingElementViewModels.Add(CreateViewModelForKeyValueMetadata(keyValueMetadata));
            }
        }

        #endregion
    }
}
