/*
 * Wraps an optional FolderNaming as a choice that views can bind to. A null FolderNaming stands
 * for the "append path only" choice, and Name and IsAppendPathOnly are derived from it.
 * AppendPathOnly is the subclass that always passes null.
 */
using Caliburn.Micro;

namespace ElreRia.Model
{
    public class AppendPathType : PropertyChangedBase
    {
        private FolderNaming _folderNaming;

        public FolderNaming FolderNaming
        {
            get => _folderNaming;
            set
            {
                // Equals(object, object) accepts nulls. Setting the same naming again, or null
                // twice, raises no notices.
                if (Equals(value, _folderNaming)) return;
                _folderNaming = value;
                NotifyOfPropertyChange(() => FolderNaming);
                // Name and IsAppendPathOnly have no setters and read FolderNaming, so they are
                // notified here or bound views would keep stale values.
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => IsAppendPathOnly);
            }
        }

        public string Name => FolderNaming == null ? "Append Path Only: " : FolderNaming.Name;
        public bool IsAppendPathOnly => FolderNaming == null;

        public AppendPathType(FolderNaming folderNaming)
        {
            FolderNaming = folderNaming;
        }
    }

    public class AppendPathOnly : AppendPathType
    {
        /// <summary>
        /// Passing null makes IsAppendPathOnly true and Name "Append Path Only: ".
        /// </summary>
        public AppendPathOnly() : base(null)
        {
        }

    }
}
