// Part of the stand-in for ToastNotifications (not served here): the plain WPF window that
// holds the messages of a notifier.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ToastNotifications.Position;

namespace ToastNotifications.Core
{
    /// <summary>
    /// Borderless window that stacks the messages, newest last, at the place the position
    /// provider gives.
    /// </summary>
    internal sealed class NotificationsWindow : Window
    {
        private const double AutoWidthMaxTextWidth = 350;

        private readonly ControlPositionProvider _positionProvider;
        private readonly DisplayOptions _displayOptions;
        private readonly Action<NotificationBase> _closeClicked;
        private readonly StackPanel _panel = new StackPanel();
        private readonly Dictionary<NotificationBase, FrameworkElement> _elements = new Dictionary<NotificationBase, FrameworkElement>();

        public NotificationsWindow(ControlPositionProvider positionProvider, DisplayOptions displayOptions, Action<NotificationBase> closeClicked)
        {
            _positionProvider = positionProvider;
            _displayOptions = displayOptions;
            _closeClicked = closeClicked;

            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = displayOptions.TopMost;
            WindowStartupLocation = WindowStartupLocation.Manual;
            if (displayOptions.Width > 0)
            {
                Width = displayOptions.Width;
                SizeToContent = SizeToContent.Height;
            }
            else
            {
                SizeToContent = SizeToContent.WidthAndHeight;
            }

            Content = _panel;
            if (!displayOptions.TopMost && positionProvider.ParentWindow.IsVisible)
            {
                Owner = positionProvider.ParentWindow;
            }

            SizeChanged += (sender, e) => UpdatePosition();
            positionProvider.UpdatePositionRequested += (sender, e) => UpdatePosition();
        }

        public bool IsEmpty
        {
            get { return _elements.Count == 0; }
        }

        public void Add(NotificationBase notification)
        {
            var element = CreateElement(notification);
            _elements.Add(notification, element);
            _panel.Children.Add(element);
        }

        public void Remove(NotificationBase notification)
        {
            FrameworkElement element;
            if (_elements.TryGetValue(notification, out element))
            {
                _panel.Children.Remove(element);
                _elements.Remove(notification);
            }
        }

        public void UpdatePosition()
        {
            var position = _positionProvider.GetPosition(ActualWidth, ActualHeight);
            Left = position.X;
            Top = position.Y;
        }

        private FrameworkElement CreateElement(NotificationBase notification)
        {
            var options = notification.Options ?? new MessageOptions();
            var text = new TextBlock
            {
                Text = notification.GetMessage(),
                Foreground = Brushes.White,
                TextWrapping = TextWrapping.Wrap,
                VerticalAlignment = VerticalAlignment.Center
            };
            if (options.FontSize.HasValue)
            {
                text.FontSize = options.FontSize.Value;
            }

            if (_displayOptions.Width <= 0)
            {
                text.MaxWidth = AutoWidthMaxTextWidth;
            }

            var layout = new DockPanel();
            if (options.ShowCloseButton)
            {
                var closeButton = new Button
                {
                    Content = "\u2715",
                    Foreground = Brushes.White,
                    Background = Brushes.Transparent,
                    BorderThickness = new Thickness(0),
                    Margin = new Thickness(8, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Top,
                    Focusable = false
                };
                closeButton.Click += (sender, e) => _closeClicked(notification);
                DockPanel.SetDock(closeButton, Dock.Right);
                layout.Children.Add(closeButton);
            }

            layout.Children.Add(text);

            var border = new Border
            {
                Background = notification.Background,
                CornerRadius = new CornerRadius(3),
                Padding = new Thickness(10, 8, 6, 8),
                Margin = new Thickness(0, 2, 0, 2),
                Child = layout
            };
            if (options.FreezeOnMouseEnter)
            {
                border.MouseEnter += (sender, e) => notification.IsFrozen = true;
                border.MouseLeave += (sender, e) =>
                {
                    notification.IsFrozen = false;
                    notification.ShownAt = DateTime.Now;
                };
            }

            return border;
        }
    }
}
