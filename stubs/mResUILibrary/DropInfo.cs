// Part of the stand-in for the in-house mResUILibrary (not available): the drag information
// that DragDrop hands to a drop target.
using System;
using System.Windows;

namespace mResUILibrary
{
    /// <summary>
    /// The drag information that <see cref="DragDrop"/> computes for a drop target.
    /// </summary>
    internal sealed class DropInfo : IDropInfo
    {
        public DropInfo(object data, int insertIndex)
        {
            Data = data;
            InsertIndex = insertIndex;
        }

        public object Data { get; }

        public int InsertIndex { get; }

        public Type DropTargetAdorner { get; set; }

        public DragDropEffects Effects { get; set; } = DragDropEffects.None;
    }
}
