/*
 * Drives the dialog for recording a clip again, letting the user keep the clip's original name or
 * take the name produced by clip naming. The caller reads SelectedClipName after the dialog
 * closes. Accept resolves that name from HasClipnaming and ClipnameType and then closes with true.
 * Cancel closes with false and leaves the name as it was.
 */
using System.Drawing;
using Caliburn.Micro;
using System.Windows.Media;
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels.Interfaces;
using mResUILibrary.Controls;

namespace ElreRia.ViewModels
{
    public sealed class RecordAgainViewModel : Screen, IRecordAgainViewModel
    {
        private ClipnameType _clipnameType;
        private bool _hasClipnaming;
        private string _originalClipNameText;
        private string _selectedClipName;

        /// <summary>
        /// This constructor is for the case where no clip-naming name exists. The chained
        /// constructor leaves ClipNameFromClipnaming and SelectedClipName null and sets
        /// HasClipnaming to false, and then the original-name choice is preselected.
        /// </summary>
        public RecordAgainViewModel(IClip clip) : this(clip, null, false)
        {
            ClipnameType = ClipnameType.SameAsOriginal;
        }

        public RecordAgainViewModel(IClip clip, string clipNameFromClipNaming, bool hasClipnaming = true)
        {
            Clip = clip;
            ClipNameFromClipnaming = clipNameFromClipNaming;
            HasClipnaming = hasClipnaming;
            // Until Accept runs, SelectedClipName holds the clip-naming name, even if the user has
            // since picked the original one.
            SelectedClipName = ClipNameFromClipnaming;
            DisplayName = "Record clip again";
            OriginalClipNameText = Clip.Name;
        }

        public string Message
        {
            get
            {
                // The message shows Clip.Name rather than OriginalClipNameText, so editing the
                // latter does not change the prompt.
                return string.Format("You will record clip \"{0}\" again\n\nPlease select which clip name you want for new clip: ",Clip.Name);
            }
        }

        public ImageSource Icon
        {
            // A new image source is built from the system question icon on every read.
            get { return MessageBoxUserControl.ToImageSource(SystemIcons.Question); }
        }

        public IClip Clip { get; private set; }

        public string ClipNameFromClipnaming { get; private set; }

        public bool HasClipnaming 
        {
            get { return _hasClipnaming; }
            private set 
            {
                if (value == _hasClipnaming)
                {
                    return;
                }
                _hasClipnaming = value;
                NotifyOfPropertyChange(() => HasClipnaming);
            }
        }

        public string SelectedClipName
        {
            get { return _selectedClipName; }
            set
            {
                if (value == _selectedClipName)
                {
                    return;
                }
                _selectedClipName = value;
                NotifyOfPropertyChange(() => SelectedClipName);
            }
        }

        public ClipnameType ClipnameType 
        {
            get { return _clipnameType; }
            set
            {
                if (value == _clipnameType)
                {
                    return;
                }
                _clipnameType = value;
                NotifyOfPropertyChange(() => ClipnameType);
            }
        }

        public string OriginalClipNameText 
        {
            get { return _originalClipNameText; }
            set
            {
                if (value == _originalClipNameText)
                {
                    return;
                }
                _originalClipNameText = value;
                NotifyOfPropertyChange(() => OriginalClipNameText);
            }
        }

        public string FromClipnamingText
        {
            get { return string.Format("From Clipnaming: \"{0}\"", ClipNameFromClipnaming); }
        }

        public void Accept()
        {
            UpdateSelectedClipName();
            TryCloseAsync(true);
        }

        public void Cancel()
        {
            TryCloseAsync(false);
        }

        private void UpdateSelectedClipName()
        {
            // Without clip naming, the ClipnameType choice is ignored and the current
            // OriginalClipNameText is used. That text starts as Clip.Name but may have been
            // changed through its public setter.
            if (!HasClipnaming)
            {
                SelectedClipName = OriginalClipNameText;
                return;
            }
            // With clip naming, SameAsOriginal picks the original text, and any other ClipnameType
            // value picks the clip-naming name.
            SelectedClipName = ClipnameType == ClipnameType.SameAsOriginal
                ? OriginalClipNameText
                : ClipNameFromClipnaming;
        }
    }
}
