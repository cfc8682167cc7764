// Stand-in for mResUILibrary.Controls.PasswordBoxShowHide (in-house UI library, not available):
// a password box with a button that shows the password as plain text while it is checked.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// Password entry with a show/hide toggle. <see cref="Password"/> can be bound (two-way by
    /// default), which a plain PasswordBox does not allow.
    /// </summary>
    public class PasswordBoxShowHide : UserControl
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
            nameof(Password),
            typeof(string),
            typeof(PasswordBoxShowHide),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged)
            {
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });

        private readonly PasswordBox _passwordBox;
        private readonly TextBox _plainTextBox;
        private readonly ToggleButton _showToggle;
        private bool _isUpdating;

        public PasswordBoxShowHide()
        {
            _passwordBox = new PasswordBox();
            _plainTextBox = new TextBox { Visibility = Visibility.Collapsed };
            _showToggle = new ToggleButton { Content = "Show", Margin = new Thickness(4, 0, 0, 0), Focusable = false };

            _passwordBox.PasswordChanged += (sender, e) => SetPasswordFromInput(_passwordBox.Password);
            _plainTextBox.TextChanged += (sender, e) => SetPasswordFromInput(_plainTextBox.Text);
            _showToggle.Checked += (sender, e) => ShowPlainText(true);
            _showToggle.Unchecked += (sender, e) => ShowPlainText(false);

            var inputs = new Grid();
            inputs.Children.Add(_passwordBox);
            inputs.Children.Add(_plainTextBox);

            var layout = new DockPanel();
            DockPanel.SetDock(_showToggle, Dock.Right);
            layout.Children.Add(_showToggle);
            layout.Children.Add(inputs);
            Content = layout;
        }

        /// <summary>
        /// The password typed by the user.
        /// </summary>
        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (PasswordBoxShowHide)d;
            if (control._isUpdating)
            {
                return;
            }

            control._isUpdating = true;
            var password = (string)e.NewValue ?? string.Empty;
            control._passwordBox.Password = password;
            control._plainTextBox.Text = password;
            control._isUpdating = false;
        }

        private void SetPasswordFromInput(string password)
        {
            if (_isUpdating)
            {
                return;
            }

            _isUpdating = true;
            if (_passwordBox.Password != password)
            {
                _passwordBox.Password = password;
            }

            if (_plainTextBox.Text != password)
            {
                _plainTextBox.Text = password;
            }

            Password = password;
            _isUpdating = false;
        }

        private void ShowPlainText(bool show)
        {
            _plainTextBox.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            _passwordBox.Visibility = show ? Visibility.Collapsed : Visibility.Visible;
            _showToggle.Content = show ? "Hide" : "Show";
        }
    }
}
