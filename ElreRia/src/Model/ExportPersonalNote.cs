/*
 * A bindable row for choosing which personal notes go into an export. Title and IsSelected raise
 * change notification only when the value really changes. PersonalNoteId links the row back to its
 * note and raises no notification.
 */
namespace ElreRia.Model
{
    #region

    using System;
    using System.ComponentModel.DataAnnotations;
    using Caliburn.Micro;

    #endregion

    public class ExportPersonalNote : PropertyChangedBase
    {
        #region Private Fields

        private bool _isSelected;
        private string _title;

        #endregion

        #region Public Properties

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // String equality compares text, so setting the same title again, even from
                // another string instance, fires no PropertyChanged.
                if (value == _title)
                {
                    return;
                }
                _title = value;
                NotifyOfPropertyChange(() => Title);
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Re-setting the current state, for example a checkbox bound to it echoing its
                // value back, raises no event.
                if (value == _isSelected)
                {
                    return;
                }
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        /// <summary>
        /// Plain auto-property, so views bound to it are not told when it changes.
        /// </summary>
        public Guid PersonalNoteId { get; set; }

        #endregion
    }
}
