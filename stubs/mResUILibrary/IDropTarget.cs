// Stand-in for mResUILibrary.IDropTarget (in-house UI library, not available): the view model
// side of a drop target set up with the DragDrop attached properties.
namespace mResUILibrary
{
    /// <summary>
    /// Handles drags over and drops onto an element marked with <see cref="DragDrop.IsDropTargetProperty"/>.
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// Called while data is dragged over the target. Setting <see cref="IDropInfo.Effects"/>
        /// to something other than None accepts the drop.
        /// </summary>
        void DragOver(IDropInfo dropInfo);

        /// <summary>
        /// Called when accepted data is dropped onto the target.
        /// </summary>
        void Drop(IDropInfo dropInfo);
    }
}
