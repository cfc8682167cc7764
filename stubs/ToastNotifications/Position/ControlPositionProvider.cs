// Stand-in for ToastNotifications.Position.ControlPositionProvider (ToastNotifications, not
// served here): places the messages at a corner of a control of a window.
using System;
using System.Windows;

namespace ToastNotifications.Position
{
    /// <summary>
    /// Places the messages at a corner of <c>element</c>, moved in by the offsets, and asks for
    /// a new place when the window moves or the element changes size.
    /// </summary>
    public class ControlPositionProvider
    {
        private readonly FrameworkElement _element;
        private readonly double _offsetX;
        private readonly double _offsetY;

        public ControlPositionProvider(Window parentWindow, FrameworkElement element, Corner corner, double offsetX, double offsetY)
        {
            ParentWindow = parentWindow;
            _element = element;
            _offsetX = offsetX;
            _offsetY = offsetY;

            parentWindow.LocationChanged += (sender, e) => RequestUpdatePosition();
            parentWindow.SizeChanged += (sender, e) => RequestUpdatePosition();
            parentWindow.StateChanged += (sender, e) => RequestUpdatePosition();
            element.SizeChanged += (sender, e) => RequestUpdatePosition();
        }

        /// <summary>
        /// The window that owns the messages.
        /// </summary>
        public Window ParentWindow { get; }

        /// <summary>
        /// Raised when the messages must be placed again.
        /// </summary>
        public event EventHandler UpdatePositionRequested;

        /// <summary>
        /// Screen position (device-independent units) of the top-left corner of a message window
        /// of the given size: its bottom-left corner at the element's bottom-left corner,
        /// <c>offsetX</c> to the right and <c>offsetY</c> up.
        /// </summary>
        public Point GetPosition(double actualPopupWidth, double actualPopupHeight)
        {
            var source = PresentationSource.FromVisual(_element);
            if (source == null || source.CompositionTarget == null)
            {
                return new Point(ParentWindow.Left + _offsetX, ParentWindow.Top + ParentWindow.ActualHeight - _offsetY - actualPopupHeight);
            }

            var bottomLeft = source.CompositionTarget.TransformFromDevice.Transform(
                _element.PointToScreen(new Point(0, _element.ActualHeight)));
            return new Point(bottomLeft.X + _offsetX, bottomLeft.Y - _offsetY - actualPopupHeight);
        }

        private void RequestUpdatePosition()
        {
            UpdatePositionRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
