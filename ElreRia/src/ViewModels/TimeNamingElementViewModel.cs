/*
 * Naming element that picks a time format from the Time enum. It writes the chosen value's name
 * into the underlying naming element, which the base labels "Time"; every enum value is offered
 * for selection.
 */
namespace ElreRia.ViewModels
{
    #region Using Directives

    using System;
    using System.Linq;

    using Caliburn.Micro;

    using ElreRia.Model.Interfaces;

    #endregion

    public class TimeNamingElementViewModel : NamingElementViewModel
    {
        #region Constructors and Destructors

        public TimeNamingElementViewModel(IEventAggregator eventAggregator, INamingElement namingElement)
            : base(eventAggregator, "Time", namingElement)
        {
            Time = Time.HHMMSS;
            ClipnamingTimes = new BindableCollection<Time>(Enum.GetValues(typeof(Time)).Cast<Time>());
        }

        #endregion

        #region Properties

        private Time _time;

        public Time Time
        {
            get
            {
                return _time;
            }

            set
            {
                if (value == _time)
                {
                    return;
                }

                _time = value;
                NotifyOfPropertyChange(() => Time);
                // Stores the enum member's name, so Time.HHMMSS becomes "HHMMSS". Because the
                // setter returns early on an unchanged value, the element is written only on a
                // real change.
                NamingElement.Value = Time.ToString();
            }
        }

        public BindableCollection<Time> ClipnamingTimes
        {
            get;
            private set;
        }

        #endregion
    }
}
