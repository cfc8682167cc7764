// Stand-in for the NDI SDK's WPF receive control (NewTek.NDI), which needs the native NDI library and
// can't be had. It receives nothing: it only says that no video can be shown.
using System;
using System.Windows;
using System.Windows.Controls;

namespace NewTek.NDI
{
    /// <summary>
    /// Shows the video of the NDI source in <see cref="ConnectedSource"/>; here, a note that NDI video
    /// isn't available.
    /// </summary>
    public class ReceiveView : UserControl, IDisposable
    {
        public static readonly DependencyProperty ConnectedSourceProperty = DependencyProperty.Register(
            nameof(ConnectedSource), typeof(Source), typeof(ReceiveView), new PropertyMetadata(null));

        public ReceiveView()
        {
            Content = new TextBlock
            {
                Text = "No video: NDI is not available in this build.",
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                TextWrapping = TextWrapping.Wrap
            };
        }

        /// <summary>
        /// The source to receive; null for none.
        /// </summary>
        public Source ConnectedSource
        {
            get { return (Source)GetValue(ConnectedSourceProperty); }
            set { SetValue(ConnectedSourceProperty, value); }
        }

        /// <summary>
        /// Nothing is received, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
