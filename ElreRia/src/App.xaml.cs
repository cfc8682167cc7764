using System.Windows;

namespace ElreRia
{
    /// <summary>
    /// The application; its resources create the <see cref="AppBootstrapper"/>, which starts the program.
    /// </summary>
    public partial class App : Application
    {
    }
}
