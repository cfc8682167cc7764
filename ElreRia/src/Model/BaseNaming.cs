using System.Collections.Generic;
using System.Linq;
using ElreRia.Model.Interfaces;
using ElreRia.Utils;

namespace ElreRia.Model
{
    /// <summary>
    /// A naming scheme: a named, ordered entity made of metadata elements that are joined in Index
    /// order to build a name.
    /// </summary>
    public abstract class BaseNaming<TMetadataElement> : OrderedEntity, INaming<TMetadataElement>
        where TMetadataElement : IMetadataElement
    {
        protected BaseNaming()
        {
            MetadataElements = new List<TMetadataElement>();
        }

        public string Name { get; set; }
        public bool IsValid { get; set; }
        public virtual ICollection<TMetadataElement> MetadataElements { get; set; }

        /// <summary>
        /// One display string per element, in Index order: placeholders show the friendly name of
        /// their type, date and time show their format with today's value, separators and free
        /// labels show their value, and keyed elements show name, separator and value.
        /// </summary>
        public List<string> GetTemplateCollection()
        {
            var templateCollection = new List<string>();
            foreach (var metadataElement in MetadataElements.OrderBy(x => x.Index))
            {
                switch (metadataElement.MetadataType)
                {
                    case MetadataType.Date:
                        templateCollection.Add(NamingHelper.GetDateElementToTemplateString(metadataElement));
                        break;
                    case MetadataType.Time:
                        templateCollection.Add(NamingHelper.GetTimeElementToTemplateString(metadataElement));
                        break;
                    case MetadataType.ClipStartTimecode:
                        templateCollection.Add($"{metadataElement.MetadataType.ToFriendlyString()} ({metadataElement.Value})");
                        break;
                    case MetadataType.Separator:
                        templateCollection.Add(metadataElement.Value);
                        break;
                    case MetadataType.AppendPath:
                    case MetadataType.RecordProfileName:
                    case MetadataType.CodecName:
                    case MetadataType.WrapperName:
                    case MetadataType.CameraClipName:
                    case MetadataType.ChannelName:
                    case MetadataType.TapeName:
                    case MetadataType.Uuid:
                        templateCollection.Add(metadataElement.MetadataType.ToFriendlyString());
                        break;
                    default:
                        templateCollection.Add(metadataElement.MetadataValueType == MetadataValueType.FreeLabel
                            ? metadataElement.Value
                            : metadataElement.Name + metadataElement.Separator.ToFriendlyString() + metadataElement.Value);
                        break;
                }
            }
            return templateCollection;
        }
    }
}
