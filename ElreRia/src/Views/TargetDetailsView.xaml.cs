using System.Windows;
using System.Windows.Controls;
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels;

namespace ElreRia.Views
{
    /// <summary>
    /// One target of a clip's encoding: its files, each shown in Explorer on request, and the export
    /// of all of them.
    /// </summary>
    public partial class TargetDetailsView : UserControl
    {
        public TargetDetailsView()
        {
            InitializeComponent();
        }

        private void OnOpenFilePathClick(object sender, RoutedEventArgs e)
        {
            ((TargetDetailsViewModel)DataContext).OpenFilePath((IFileDetails)((FrameworkElement)sender).DataContext);
        }
    }
}
