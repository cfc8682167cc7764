/*
 * Offers a fixed list of timecode format patterns for a clip start timecode naming element and
 * keeps the wrapped element's Value equal to the chosen pattern. The constructor builds the list,
 * and every selection, including the first one made there, goes through the property setter, which
 * writes the pattern into NamingElement.Value.
 */
using System.Linq;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Model.Interfaces;

namespace ElreRia.ViewModels
{
    public class ClipStartTimecodeNamingElementViewModel : NamingElementViewModel
    {
        public BindableCollection<string> ClipStartTimecodeCollection { get; private set; }

        private string _selectedClipStartTimecode;
        public string SelectedClipStartTimecode
        {
            get { return _selectedClipStartTimecode; }
            set
            {
                // An unchanged selection returns early, so it raises no notification and does not
                // rewrite the naming element.
                if (Equals(value, _selectedClipStartTimecode)) return;
                _selectedClipStartTimecode = value;
                NotifyOfPropertyChange(() => SelectedClipStartTimecode);
                NamingElement.Value = SelectedClipStartTimecode;
            }
        }

        public ClipStartTimecodeNamingElementViewModel(IEventAggregator eventAggregator, INamingElement namingElement)
            : base(eventAggregator, "Clip Start Timecode", namingElement)
        {
            CreateClipStartTimecodeColleciton();
        }

        private void CreateClipStartTimecodeColleciton()
        {
            ClipStartTimecodeCollection = new BindableCollection<string>
            {
                "HHMMSSFF",
                "HH-MM-SS-FF",
                "HH_MM_SS_FF",
                "HH.MM.SS.FF",
                "HHMMSS",
                "HH-MM-SS",
                "HH_MM_SS",
                "HH.MM.SS"
            };
            // The backing field starts null, so this first assignment always passes the equality
            // check and replaces whatever Value the naming element held with "HHMMSSFF".
            SelectedClipStartTimecode = ClipStartTimecodeCollection.First();
        }
    }
}
