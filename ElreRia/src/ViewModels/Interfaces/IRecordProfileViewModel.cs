/*
 * Declares a collapsable RecordProfile view model with a name, a bindable list of tier view models
 * and an AddNewTier action.
 */
using Caliburn.Micro;
using ElreRia.Model;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IRecordProfileViewModel : IEntityViewModel<RecordProfile>, ICollapsable
    {
        string Name { get; set; }
        BindableCollection<ITierViewModel> TierCollection { get; }
        void AddNewTier();
    }
}
