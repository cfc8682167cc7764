/*
 * Entity view model for a metadata profile. It holds the profile's entries as key-value view
 * models and a reorder mode. It also has fields for a user-defined entry: name, value, value type,
 * main-UI flag and background colour picked from an Xceed colour list.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Services.Repository.Interfaces;

namespace ElreRia.ViewModels.Interfaces
{
    public interface IMetadataProfileViewModel : IEntityViewModel<MetadataProfile>
    {
        bool IsInReorderMode { get; set; }
        BindableCollection<KeyValueMetadataViewModel> KeyValueMetadataCollection { get; }

        BindableCollection<MetadataValueType> UserMetadataValueTypes { get; set; }
        MetadataValueType UserMetadataValueType { get; set; }
        string UserMetadataName { get; set; }
        string UserMetadataValue { get; set; }
        bool UserMetadataIsShowInMainUi { get; set; }
        /// <summary>
        /// Character limit for metadata values, exposed for the view.
        /// </summary>
        int MaxCharsMetadataValue { get; }

        ObservableCollection<Xceed.Wpf.Toolkit.ColorItem> AvailableBackgroundColors { get; }
        Color UserMetadataBackgroundColor { get; set; }
    }
}
