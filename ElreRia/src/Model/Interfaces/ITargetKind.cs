/*
 * Pairs a ValvaVik.Media target kind with a display name.
 */
using ValvaVik.Media;

namespace ElreRia.Model.Interfaces
{
    public interface ITargetKind
    {
         MTargetKind Target { get; set;  }
         string Name { get; set; }
    }
}
