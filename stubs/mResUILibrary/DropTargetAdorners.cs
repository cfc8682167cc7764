// Stand-in for mResUILibrary.DropTargetAdorners (in-house UI library, not available): the
// adorners a drop target can ask for.
using System;

namespace mResUILibrary
{
    /// <summary>
    /// The adorners that a drop target can set in <see cref="IDropInfo.DropTargetAdorner"/>.
    /// </summary>
    public static class DropTargetAdorners
    {
        /// <summary>
        /// A line in the gap where the dragged item would be inserted.
        /// </summary>
        public static Type Insert
        {
            get { return typeof(DropTargetInsertionAdorner); }
        }
    }
}
