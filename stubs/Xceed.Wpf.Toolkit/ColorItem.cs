// Stand-in for Xceed.Wpf.Toolkit.ColorItem (Extended WPF Toolkit, not served here): one named
// colour of a colour list.
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A colour with the name to show for it.
    /// </summary>
    public class ColorItem
    {
        public ColorItem(Color? color, string name)
        {
            Color = color;
            Name = name;
        }

        public Color? Color { get; set; }

        public string Name { get; set; }
    }
}
