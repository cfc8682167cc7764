/*
 * Edits a folder naming template, whose ordered metadata elements describe how a folder path is
 * built, and adds folder-specific behaviour on top of the shared naming base. The base constructor
 * receives the entity, the repositories and the FolderNaming kind. This class then adds two
 * elements the user can insert: a read-only Append Path system element and a Sub-Folder element
 * whose value is a backslash. Validation reruns on every property check through ValidateInput, and
 * its result drives both the error flag and the warning text shown to the user.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class FolderNamingViewModel : BaseNamingViewModel<FolderNaming, FolderElement>, IFolderNamingViewModel
    {
        /// <summary>
        /// Palette of extra elements offered for insertion; the constructor fills it once with the
        /// single Sub-Folder entry.
        /// </summary>
        public BindableCollection<INamingElementViewModel> NewFolderNamingElementViewModels { get; set; }
        public IChannelCounterRepository ChannelCounterRepository { get; set; }
        public IRecordProfileRepository RecordProfileRepository { get; set; }

        public FolderNamingViewModel(IEventAggregator eventAggregator,
            INamingRepository<FolderNaming, FolderElement> namingRepository,
            IChannelCounterRepository channelCounterRepository,
            IRecordProfileRepository recordProfileRepository,
            IMetadataProfileRepository metadataProfileRepository,
            FolderNaming entity) : base(eventAggregator, namingRepository, metadataProfileRepository, entity, "Folder Naming", NamingKind.FolderNaming)
        {
            ChannelCounterRepository = channelCounterRepository;
            RecordProfileRepository = recordProfileRepository;
            // Reads Entity.Id, so it runs in the constructor body, after the base constructor has
            // been given the entity.
            CreateNewFolderNamingElementViewModels();
        }

        /// <summary>
        /// Either a bad name or a failed template check blocks the entity. IsValid comes from
        /// ValidateNaming, so a template that has elements but none of the unique-making types
        /// still counts as valid here.
        /// </summary>
        protected override bool HasEntityViewModelErrors()
        {
            return HasNameError || !IsValid;
        }

        /// <summary>
        /// Called once per bound property. Only the Name column can produce error text, which
        /// GetNameError fills through the ref argument. The whole template is re-checked on every
        /// call, so the warning stays current whichever field changed.
        /// </summary>
        protected override string ValidateInput(string columnName)
        {
            String errorText = String.Empty;
            if (columnName == "Name")
            {
                HasNameError = GetNameError(ref errorText);
            }

            ValidateNaming();
            return errorText;
        }

        /// <summary>
        /// Copies every naming field of the element held by the source into a new FolderElement at
        /// the given position; the two overloads differ only in where the fields are read from.
        /// </summary>
        protected override FolderElement CreateMetadataElement(int index,
            IHaveNamingElement haveNamingElement)
        {
            return new FolderElement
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

        protected override FolderElement CreateMetadataElement(int index,
            IMetadataElement metadataElement)
        {
            return new FolderElement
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

        /// <summary>
        /// Keeps the base system elements and appends Append Path last, read-only with a fixed
        /// value type, its display name taken from the enum's friendly string.
        /// </summary>
        protected override void CreateSystemNamingElementViewModels()
        {
            base.CreateSystemNamingElementViewModels();
            SystemNamingElementViewModels.Add(new NamingElementViewModel(EventAggregator, "Append Path",
                new NamingElement(NamingKind)
                {
                    Separator = Separator.None,
                    MetadataType = MetadataType.AppendPath,
                    Name = MetadataType.AppendPath.ToFriendlyString(),
                    MetadataValueType = MetadataValueType.Fixed,
                    IsReadOnly = true,
                    NamingId = Entity.Id
                }));
        }

        /// <summary>
        /// Resets both outputs first, so a template that failed earlier clears once it is fixed.
        /// For example, no elements gives IsValid false plus the empty warning; elements whose
        /// types are all outside the list keep IsValid true but set the not-unique warning; a
        /// single Date element passes both checks with no warning.
        /// </summary>
        protected override void ValidateNaming()
        {
            IsValid = true;
            FriendlyEntityWarning = "";

            if (!Entity.MetadataElements.Any())
            {
                IsValid = false;
                FriendlyEntityWarning = "Template is empty. Please add a Metadata element";
            }

            else if (Entity.MetadataElements.All(x => x.MetadataType != MetadataType.ChannelName &&
                                                      x.MetadataType != MetadataType.Date &&
                                                      x.MetadataType != MetadataType.ClipStartTimecode &&
                                                      x.MetadataType != MetadataType.RecordProfileName &&
                                                      x.MetadataType != MetadataType.AppendPath &&
                                                      x.MetadataType != MetadataType.CodecName &&
                                                      x.MetadataType != MetadataType.WrapperName &&
                                                      x.MetadataType != MetadataType.Time &&
                                                      x.MetadataType != MetadataType.Uuid &&
                                                      x.MetadataType != MetadataType.Act &&
                                                      x.MetadataType != MetadataType.Scene &&
                                                      x.MetadataType != MetadataType.Take))
            {
                // Reached only when no element has any of the twelve listed types. This is a
                // warning only and IsValid stays true.
                FriendlyEntityWarning = "Template generated may not be unique";
            }

            // CanResetTemplate and the border colour depend on the new validity and warning, so
            // they are refreshed after both are set.
            NotifyOfPropertyChange(() => CanResetTemplate);
            UpdateBorderColor();
        }

        /// <summary>
        /// The Sub-Folder entry is a Separator-type element whose fixed value is a backslash, so
        /// inserting it adds a path separator to the generated folder name.
        /// </summary>
        private void CreateNewFolderNamingElementViewModels()
        {
            var newFolderNamingElementViewModels = new BindableCollection<INamingElementViewModel>
            {
                new NamingElementViewModel(EventAggregator, "Add Sub-Folder",
                    new NamingElement(NamingKind.FolderNaming)
                    {
                        Separator = Separator.None,
                        MetadataType = MetadataType.Separator,
                        Name = "Sub-Folder",
                        Value = "\\",
                        MetadataValueType = MetadataValueType.Fixed,
                        IsReadOnly = true,
                        NamingId = Entity.Id
                    })
            };

            NewFolderNamingElementViewModels = newFolderNamingElementViewModels;

        }
    }
}
