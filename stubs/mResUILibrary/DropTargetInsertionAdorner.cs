// Part of the stand-in for the in-house mResUILibrary (not available): the line that marks
// where a dragged item would be inserted.
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace mResUILibrary
{
    /// <summary>
    /// Draws a line between two points of the adorned list.
    /// </summary>
    internal sealed class DropTargetInsertionAdorner : Adorner
    {
        private readonly Point _start;
        private readonly Point _end;

        public DropTargetInsertionAdorner(UIElement adornedElement, Point start, Point end)
            : base(adornedElement)
        {
            _start = start;
            _end = end;
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawLine(new Pen(SystemColors.HighlightBrush, 2), _start, _end);
        }
    }
}
