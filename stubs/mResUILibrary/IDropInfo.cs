// Stand-in for mResUILibrary.IDropInfo (in-house UI library, not available): what a drop target
// is told about a drag in progress.
using System;
using System.Windows;

namespace mResUILibrary
{
    /// <summary>
    /// A drag over, or a drop onto, a drop target.
    /// </summary>
    public interface IDropInfo
    {
        /// <summary>
        /// The dragged item: the item of the drag source under the mouse when the drag started,
        /// or the drag source's DataContext when it is not a list.
        /// </summary>
        object Data { get; }

        /// <summary>
        /// The gap of the target list where the data would be inserted: 0 before the first item,
        /// the number of items after the last one.
        /// </summary>
        int InsertIndex { get; }

        /// <summary>
        /// The adorner to show on the target, e.g. <see cref="DropTargetAdorners.Insert"/>; null
        /// shows none.
        /// </summary>
        Type DropTargetAdorner { get; set; }

        /// <summary>
        /// The effect of a drop; None refuses it.
        /// </summary>
        DragDropEffects Effects { get; set; }
    }
}
