using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;

namespace ElreRia.Utils
{
    /// <summary>
    /// Background colours of channels and metadata entries. Colours are stored as "#AARRGGBB"
    /// strings, the form Color.ToString gives.
    /// </summary>
    public static class ColorUtils
    {
        public const string DefaultMetadataBackgroundColor = "#FF5A5A5A";

        /// <summary>
        /// The channel colours offered, in the order channels are sorted by colour. The first is
        /// the colour a new channel starts with.
        /// </summary>
        public static readonly string[] ChannelBackgroundColors =
        {
            "#FF4C4C4C", "#FF8B1A1A", "#FFB35900", "#FF8C7A00", "#FF2E7D32", "#FF00796B", "#FF1565C0", "#FF4527A0", "#FF8E24AA", "#FF6D4C41"
        };

        /// <summary>
        /// The names of the channel and the metadata colours alike, which come in the same hues.
        /// </summary>
        private static readonly string[] BackgroundColorNames =
        {
            "Grey", "Red", "Orange", "Yellow", "Green", "Teal", "Blue", "Indigo", "Purple", "Brown"
        };

        private static readonly string[] MetadataBackgroundColors =
        {
            DefaultMetadataBackgroundColor, "#FFB71C1C", "#FFE65100", "#FFF9A825", "#FF388E3C", "#FF00897B", "#FF1E88E5", "#FF5E35B1", "#FFAB47BC", "#FF8D6E63"
        };

        /// <summary>
        /// Throws a FormatException when the text is not a colour.
        /// </summary>
        public static Color ConvertHexStringToColor(this string hexColor)
        {
            return (Color)ColorConverter.ConvertFromString(hexColor);
        }

        public static ObservableCollection<ColorItem> GetAvailableChannelBackgroundColors()
        {
            return CreateColorItems(ChannelBackgroundColors);
        }

        public static ObservableCollection<ColorItem> GetAvailableMetadataBackgroundColors()
        {
            return CreateColorItems(MetadataBackgroundColors);
        }

        /// <summary>
        /// The channel colour fading to a darker shade of it from top to bottom.
        /// </summary>
        public static Brush GetChannelBackgroundGradientColor(string hexColor)
        {
            var color = ConvertHexStringToColor(hexColor);
            return new LinearGradientBrush(color, Darken(color), 90.0);
        }

        public static Brush GetChunkingBackgroundGradient()
        {
            return GetChannelBackgroundGradientColor(ChannelBackgroundColors[0]);
        }

        private static ObservableCollection<ColorItem> CreateColorItems(string[] colors)
        {
            return new ObservableCollection<ColorItem>(colors.Select((color, index) => new ColorItem(ConvertHexStringToColor(color), BackgroundColorNames[index])));
        }

        private static Color Darken(Color color)
        {
            return Color.FromArgb(color.A, (byte)(color.R / 2), (byte)(color.G / 2), (byte)(color.B / 2));
        }
    }
}
