namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// The root view model that the bootstrapper shows in the main window.
    /// </summary>
    public interface IShell
    {
    }
}
