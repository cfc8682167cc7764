/*
 * Edits the date part of a clip name by letting the user pick a Date enum value. It writes each
 * choice into the wrapped naming element as the enum member's name.
 */
namespace ElreRia.ViewModels
{
    using Caliburn.Micro;

    using Model.Interfaces;

    using System;
    using System.Linq;

    public class DateNamingElementViewModel : NamingElementViewModel
    {
        private Model.Interfaces.Date _date;

        /// <summary>
        /// Holds every defined Date value, ordered by underlying value, for the view's picker.
        /// </summary>
        public BindableCollection<Model.Interfaces.Date> ClipnamingDates { get; private set; }

        public Model.Interfaces.Date Date
        {
            get
            {
                return _date;
            }
            set
            {
                if (value == _date)
                {
                    return;
                }
                _date = value;
                NotifyOfPropertyChange(() => Date);
                // Stores the member name, e.g. Date.YYYYMMDD becomes "YYYYMMDD", so the naming
                // element always follows the selection.
                NamingElement.Value = Date.ToString();
            }
        }

        public DateNamingElementViewModel(IEventAggregator eventAggregator, INamingElement namingElement)
            : base(eventAggregator, "Date", namingElement)
        {
            ClipnamingDates =
                new BindableCollection<Model.Interfaces.Date>(
                    Enum.GetValues(typeof(Model.Interfaces.Date)).Cast<Model.Interfaces.Date>());

            // Goes through the setter, so the default choice is also written into the naming
            // element when it differs from the field's initial value.
            Date = Model.Interfaces.Date.YYYYMMDD;
        }
    }
}
