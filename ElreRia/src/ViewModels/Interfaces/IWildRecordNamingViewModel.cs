using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    /// <summary>
    /// Editor of the wild record naming.
    /// </summary>
    public interface IWildRecordNamingViewModel : INamingViewModel<WildRecordNaming, WildRecordElement>
    {
    }
}
