/*
 * Empty abstract Screen base type, also accepted by ControllerSettingsViewModel as a selection
 * message.
 */
namespace ElreRia.ViewModels
{
    using Caliburn.Micro;

    public abstract class EntityViewModel : Screen
    {
    }
}
