using System;
using System.Collections.Generic;
using ElreRia.Model;

namespace ElreRia.Utils
{
    /// <summary>
    /// Orders channels by their background colour in the order the colours are offered; colours
    /// not offered come after them, ordered by their text.
    /// </summary>
    public class ColorComparer : IComparer<Channel>
    {
        public int Compare(Channel x, Channel y)
        {
            var result = GetColorPosition(x.BackgroundColor).CompareTo(GetColorPosition(y.BackgroundColor));
            return result != 0 ? result : string.Compare(x.BackgroundColor, y.BackgroundColor, StringComparison.OrdinalIgnoreCase);
        }

        private static int GetColorPosition(string color)
        {
            var position = Array.FindIndex(ColorUtils.ChannelBackgroundColors, x => string.Equals(x, color, StringComparison.OrdinalIgnoreCase));
            return position < 0 ? int.MaxValue : position;
        }
    }
}
