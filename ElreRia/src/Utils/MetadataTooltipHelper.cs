using ElreRia.Model.Interfaces;

namespace ElreRia.Utils
{
    /// <summary>
    /// Tooltip texts for metadata values.
    /// </summary>
    public static class MetadataTooltipHelper
    {
        /// <summary>
        /// The metadata's name and the kind of its value, e.g. "Scene Metadata Value (Counter Type)";
        /// every value type other than Counter and Fixed reads as a free label.
        /// </summary>
        public static string GetMetadataValueTooltip(IKeyValueMetadata keyValueMetadata)
        {
            string valueType;
            switch (keyValueMetadata.MetadataValueType)
            {
                case MetadataValueType.Counter:
                    valueType = "Counter Type";
                    break;
                case MetadataValueType.Fixed:
                    valueType = "Fixed Type";
                    break;
                default:
                    valueType = "Free Label Type";
                    break;
            }

            return $"{keyValueMetadata.Name} Metadata Value ({valueType})";
        }
    }
}
