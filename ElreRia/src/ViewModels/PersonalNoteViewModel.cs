/*
 * Presents a personal note for editing: the Message and Author setters write straight to the
 * wrapped entity, raise change notifications and persist through the base class's
 * UpdateEntityOnDatabase. Validation runs one column at a time through ValidateInput, which sets
 * that column's error flag and refreshes the border colour. Each flag setter also re-raises
 * HasValidationErrors so that bindings recompute the combined state. Dispose unsubscribes from the
 * event aggregator once, guarded by _disposed.
 */
using System;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Properties;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Utils;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels
{
    public class PersonalNoteViewModel : NamedEntityViewModel<PersonalNote>, IPersonalNoteViewModel
    {
        private bool _disposed;
        private bool _hasAuthorError;
        private bool _hasMessageError;

        private bool _isCollapsed;

        public bool HasMessageError
        {
            get
            {
                return _hasMessageError;
            }
            set
            {
                if (value == _hasMessageError)
                    return;

                _hasMessageError = value;

                NotifyOfPropertyChange(() => HasMessageError);
                // HasValidationErrors is derived from the flags, so without this second
                // notification a bound view would keep showing the old combined state.
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }
        public bool HasAuthorError
        {
            get
            {
                return _hasAuthorError;
            }
            set
            {
                if (value == _hasAuthorError)
                    return;

                _hasAuthorError = value;

                NotifyOfPropertyChange(() => HasAuthorError);
                NotifyOfPropertyChange(() => HasValidationErrors);
            }
        }

        public string CreationDate
        {
            get
            {
                // The text is built from the entity on every read; with no setter and no
                // notification, a view only shows a new value when it reads the property again.
                var result = StringHelpers.GetPersonalNoteCreationDateString(Entity);
                return result;
            }
        }

        public PersonalNoteViewModel(IEventAggregator eventAggregator, PersonalNote entity, IRepository<PersonalNote> repository)
            : base(eventAggregator, entity, repository, Resources.PersonalNoteSettings_Name)
        {
            // Validating all three columns here means a new note with empty fields is flagged
            // before the user edits anything.
            ValidateInput("Name");
            ValidateInput("Message");
            ValidateInput("Author");
        }

        public bool IsCollapsed
        {
            get
            {
                return _isCollapsed;
            }
            set
            {
                if (value == _isCollapsed)
                    return;

                _isCollapsed = value;
                NotifyOfPropertyChange(() => IsCollapsed);
            }
        }

        public void ToggleIsCollapsed()
        {
            IsCollapsed = !IsCollapsed;
        }

        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public string Message
        {
            get
            {
                return Entity.Message;
            }

            set
            {
                // The equality guard skips both the notification and the database write when a
                // binding pushes back the value it already holds.
                if (value == Entity.Message)
                    return;

                Entity.Message = value;
                NotifyOfPropertyChange(() => Message);

                // This runs after the notification, once for every value that actually changed.
                UpdateEntityOnDatabase();
            }
        }

        public string Author
        {
            get
            {
                return Entity.Author;
            }

            set
            {
                if (value == Entity.Author)
                    return;

                Entity.Author = value;
                NotifyOfPropertyChange(() => Author);

                UpdateEntityOnDatabase();
            }
        }

        protected override bool HasEntityViewModelErrors()
        {
            // HasNameError is kept by the base class; any one of the three flags being true counts
            // as an error.
            return HasNameError || HasAuthorError || HasMessageError;
        }

        protected override string ValidateInput(string columnName)
        {
            // For a column name other than the three cases, the empty string is returned and no
            // flag changes, but the border is still refreshed.
            var errorMessage = string.Empty;

            switch (columnName)
            {
                case "Name":
                    HasNameError = GetNameError(ref errorMessage);
                    break;
                case "Message":
                    HasMessageError = GetMessageError(ref errorMessage);
                    break;
                case "Author":
                    HasAuthorError = GetAuthorError(ref errorMessage);
                    break;
            }

            UpdateBorderColor();

            return errorMessage;
        }

        private bool GetMessageError(ref string errorMessage)
        {
            // This returns true when Message is null or empty, for example "", and passes
            // errorMessage by ref so the helper can fill in the text.
            var result = ErrorMessagesHelper.IsPropertyNullOrEmpty(ref errorMessage, "Message", Message);
            return result;
        }

        private bool GetAuthorError(ref string errorMessage)
        {
            var result = ErrorMessagesHelper.IsPropertyNullOrEmpty(ref errorMessage, "Author", Author);
            return result;
        }

        /// <summary>
        /// The disposing flag separates explicit disposal from finalizer cleanup; only explicit
        /// disposal unsubscribes, and both paths mark the object disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                EventAggregator.Unsubscribe(this);
            }

            _disposed = true;
        }
    }
}
