/*
 * Clicking into the original clip name text box checks its radio button and gives the box focus,
 * so typing a name also selects that option.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for RecordAgainView.xaml
    /// </summary>
    public partial class RecordAgainView
    {
        public RecordAgainView()
            : base(false)
        {
            InitializeComponent();
        }

        private void OnOriginalClipNameTextBoxPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            OriginalClipNameRadioButton.IsChecked = true;
            OriginalClipNameTextBox.Focus();
        }
    }
}
