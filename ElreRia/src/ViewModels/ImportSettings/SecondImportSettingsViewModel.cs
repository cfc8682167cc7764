/*
 * Backs the wizard step where the user picks which categories of settings to import. Each
 * selection property reads and writes straight through to the passed-in
 * IImportSettingsConfiguration rather than a local field, so the choices live in that object.
 * Every selection setter raises its own change notice and one for CanSelectAll, then recomputes
 * IsValid. The servers and metadata-profile selections are coupled: while both are enabled,
 * selecting either one forces the other on, disables it and gives it a "(Required)" label. The two
 * enabled flags stop the coupling helpers from re-entering each other.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using ElreRia.Model.Interfaces;
using ElreRia.Properties;
using ElreRia.ViewModels.Interfaces;

namespace ElreRia.ViewModels.ImportSettings
{
    public class SecondImportSettingsViewModel : Screen, ISecondImportSettingsViewModel
    {
        /// <summary>
        /// Cached result of UpdateIsValid. It changes only through the private IsValid setter.
        /// </summary>
        private bool _isValid;
        /// <summary>
        /// Both enabled flags start true and are changed only by the coupling helpers, which also
        /// use them as their early-exit guards.
        /// </summary>
        private bool _isMetadataProfileAndNamingsEnabled = true;
        private bool _isServersEnabled = true;
        /// <summary>
        /// Starting labels, without the " (Required)" suffix that the coupling helpers may append.
        /// </summary>
        private string _metadataProfileAndNamingsCheckboxText = Resources.ImportMetadataProfileSettings_String;
        private string _serverCheckboxText = Resources.ImportServerSettings_String;


        /// <summary>
        /// Holds the actual selection flags, and every Is...Selected property reads it, so it must
        /// not be null.
        /// </summary>
        public IImportSettingsConfiguration ImportSettingsConfiguration { get; private set; }

        public SecondImportSettingsViewModel(IImportSettingsConfiguration importSettingsConfiguration)
        {
            ImportSettingsConfiguration = importSettingsConfiguration;
        }

        public bool IsValid
        {
            get { return _isValid; }
            private set
            {
                // Returning on an unchanged value avoids a redundant change notice.
                if (value.Equals(_isValid))
                    return;

                _isValid = value;
                NotifyOfPropertyChange(() => IsValid);
            }
        }

        /// <summary>
        /// True when at least one of the six categories is selected, so clearing all six makes the
        /// step invalid. Each selection setter calls this, but the constructor does not, so IsValid
        /// starts false until the first call.
        /// </summary>
        public void UpdateIsValid()
        {
            IsValid = IsMetadataProfileAndNamingsSelected ||
                    IsRecordProfilesSelected ||
                    IsServersSelected ||
                    IsStoragesSelected ||
                    IsGeneralSettingsSelected ||
                    IsPersonalNotesSelected;
        }

        public bool IsPersonalNotesSelected
        {
            get { return ImportSettingsConfiguration.IsPersonalNotesSelected; }
            set
            {
                if (value == ImportSettingsConfiguration.IsPersonalNotesSelected)
                    return;

                ImportSettingsConfiguration.IsPersonalNotesSelected = value;
                NotifyOfPropertyChange(() => IsPersonalNotesSelected);
                // CanSelectAll depends on all six selections, so it is re-announced whenever any
                // of them changes.
                NotifyOfPropertyChange(() => CanSelectAll);

                UpdateIsValid();
            }
        }

        public string ServerCheckboxText
        {
            get { return _serverCheckboxText; }
            private set
            {
                if (value == _serverCheckboxText)
                    return;

                _serverCheckboxText = value;
                NotifyOfPropertyChange(() => ServerCheckboxText);
            }
        }

        /// <summary>
        /// Caliburn.Micro uses a CanX property as the guard for action X. This enables SelectAll
        /// while at least one category is still unselected and disables it once all six are
        /// selected.
        /// </summary>
        public bool CanSelectAll
        {
            get
            {
                return !IsGeneralSettingsSelected ||
                        !IsMetadataProfileAndNamingsSelected ||
                        !IsServersSelected ||
                        !IsStoragesSelected ||
                        !IsRecordProfilesSelected ||
                        !IsPersonalNotesSelected;
            }
        }

        public bool IsMetadataProfileAndNamingsEnabled
        {
            get { return _isMetadataProfileAndNamingsEnabled; }
            set
            {
                if (value == _isMetadataProfileAndNamingsEnabled)
                    return;

                _isMetadataProfileAndNamingsEnabled = value;
                NotifyOfPropertyChange(() => IsMetadataProfileAndNamingsEnabled);
            }
        }

        public bool IsServersEnabled
        {
            get { return _isServersEnabled; }
            set
            {
                if (value == _isServersEnabled)
                    return;

                _isServersEnabled = value;
                NotifyOfPropertyChange(() => IsServersEnabled);
            }
        }

        public string MetadataProfileAndNamingsCheckboxText
        {
            get { return _metadataProfileAndNamingsCheckboxText; }
            set
            {
                if (value == _metadataProfileAndNamingsCheckboxText)
                    return;

                _metadataProfileAndNamingsCheckboxText = value;
                NotifyOfPropertyChange(() => MetadataProfileAndNamingsCheckboxText);
            }
        }

        /// <summary>
        /// Setting metadata first already forces servers on through UpdateServersCheckbox, so the
        /// later servers assignment finds an unchanged value and returns. Because every setter
        /// returns early on an unchanged value, calling this again raises no extra notices.
        /// </summary>
        public void SelectAll()
        {
            IsMetadataProfileAndNamingsSelected = true;
            IsGeneralSettingsSelected = true;
            IsRecordProfilesSelected = true;
            IsStoragesSelected = true;
            IsServersSelected = true;
            IsPersonalNotesSelected = true;
        }

        public bool IsServersSelected
        {
            get { return ImportSettingsConfiguration.IsServersSelected; }
            set
            {
                if (value == ImportSettingsConfiguration.IsServersSelected)
                    return;

                ImportSettingsConfiguration.IsServersSelected = value;
                NotifyOfPropertyChange(() => IsServersSelected);
                NotifyOfPropertyChange(() => CanSelectAll);
                UpdateIsValid();

                // Runs after IsValid is updated, and this is where selecting servers locks the
                // metadata-profile selection on.
                UpdateMetadataProfileCheckbox();
            }
        }

        public bool IsStoragesSelected
        {
            get { return ImportSettingsConfiguration.IsStoragesSelected; }
            set
            {
                if (value == ImportSettingsConfiguration.IsStoragesSelected)
                    return;

                ImportSettingsConfiguration.IsStoragesSelected = value;
                NotifyOfPropertyChange(() => IsStoragesSelected);
                NotifyOfPropertyChange(() => CanSelectAll);
                UpdateIsValid();
            }
        }

        public bool IsRecordProfilesSelected
        {
            get { return ImportSettingsConfiguration.IsRecordProfilesSelected; }
            set
            {
                if (value == ImportSettingsConfiguration.IsRecordProfilesSelected)
                    return;

                ImportSettingsConfiguration.IsRecordProfilesSelected = value;
                NotifyOfPropertyChange(() => IsRecordProfilesSelected);
                NotifyOfPropertyChange(() => CanSelectAll);
                UpdateIsValid();
            }
        }

        public bool IsMetadataProfileAndNamingsSelected
        {
            get { return ImportSettingsConfiguration.IsMetadataProfileAndNamingsSelected; }
            set
            {
                if (value == ImportSettingsConfiguration.IsMetadataProfileAndNamingsSelected)
                    return;

                ImportSettingsConfiguration.IsMetadataProfileAndNamingsSelected = value;
                NotifyOfPropertyChange(() => IsMetadataProfileAndNamingsSelected);
                NotifyOfPropertyChange(() => CanSelectAll);
                UpdateIsValid();
                // Mirror of the servers setter: selecting metadata profiles locks the servers
                // selection on.
                UpdateServersCheckbox();
            }
        }

        public bool IsGeneralSettingsSelected
        {
            get { return ImportSettingsConfiguration.IsGeneralSettingsSelected; }
            set
            {
                if (value == ImportSettingsConfiguration.IsGeneralSettingsSelected)
                    return;

                ImportSettingsConfiguration.IsGeneralSettingsSelected = value;
                NotifyOfPropertyChange(() => IsGeneralSettingsSelected);
                NotifyOfPropertyChange(() => CanSelectAll);
                UpdateIsValid();
            }
        }


        /// <summary>
        /// Does nothing while servers is disabled, which means metadata holds the lock; this guard
        /// ends the mutual calls. Trace: setting servers true with both enabled disables metadata
        /// and forces it selected. That nested setter calls UpdateServersCheckbox, which returns at
        /// once because metadata is now disabled. Setting servers false re-enables metadata and
        /// clears its selection.
        /// </summary>
        private void UpdateMetadataProfileCheckbox()
        {
            if (!IsServersEnabled)
                return;

            IsMetadataProfileAndNamingsEnabled = !IsServersSelected;
            // The selection follows the lock: locked means forced on, and unlocked means cleared,
            // so releasing the lock also deselects metadata.
            IsMetadataProfileAndNamingsSelected = !IsMetadataProfileAndNamingsEnabled;

            // The label is marked " (Required)" only while the checkbox is locked.
            MetadataProfileAndNamingsCheckboxText = IsMetadataProfileAndNamingsEnabled
                       ? Resources.ImportMetadataProfileSettings_String
                       : Resources.ImportMetadataProfileSettings_String + " (Required)";
        }

        /// <summary>
        /// Mirror of UpdateMetadataProfileCheckbox with the roles swapped. It returns while
        /// metadata is disabled, which means servers holds the lock. Selecting metadata disables
        /// servers and forces it selected. The nested IsServersSelected setter then stops in
        /// UpdateMetadataProfileCheckbox because servers is disabled.
        /// </summary>
        private void UpdateServersCheckbox()
        {
            if (!IsMetadataProfileAndNamingsEnabled)
                return;

            IsServersEnabled = !IsMetadataProfileAndNamingsSelected;
            // Releasing the lock also deselects servers, because the selection follows the enabled
            // flag.
            IsServersSelected = !IsServersEnabled;

            ServerCheckboxText = IsServersEnabled
                       ? Resources.ImportServerSettings_String
                       : Resources.ImportServerSettings_String + " (Required)";
        }

    }
}
