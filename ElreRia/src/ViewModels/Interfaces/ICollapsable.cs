/*
 * Collapse state that can be set directly or flipped with ToggleIsCollapsed.
 */
namespace ElreRia.ViewModels.Interfaces
{
    public interface ICollapsable
    {
        bool IsCollapsed { get; set; }

        void ToggleIsCollapsed();
    }
}
