using System.Windows;

namespace ElreRia.Views
{
    /// <summary>
    /// Interaction logic for SplashScreenView.xaml
    /// </summary>
    public partial class SplashScreenView
    {
        /// <summary>
        /// Only loads the XAML; the splash screen has no logic of its own.
        /// </summary>
        public SplashScreenView()
        {
            InitializeComponent();
        }
    }
}
