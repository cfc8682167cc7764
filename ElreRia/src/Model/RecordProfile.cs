using System.Collections.Generic;
using System.ComponentModel;
using ElreRia.Model.Interfaces;

namespace ElreRia.Model
{
    /// <summary>
    /// A set of tiers that channels record with. Changes of IsValid and Changed are announced, so
    /// channels using the profile can refresh what they allow.
    /// </summary>
    public class RecordProfile : ReorderableEntity, IRecordProfile, INotifyPropertyChanged
    {
        private bool _isValid;
        private bool _changed;

        public RecordProfile()
        {
            Tiers = new List<Tier>();
            Channels = new List<Channel>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        public bool IsValid
        {
            get => _isValid;
            set
            {
                if (value == _isValid) return;
                _isValid = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsValid)));
            }
        }

        public bool Changed
        {
            get => _changed;
            set
            {
                if (value == _changed) return;
                _changed = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Changed)));
            }
        }

        public virtual ICollection<Tier> Tiers { get; set; }
        public virtual ICollection<Channel> Channels { get; set; }
    }
}
