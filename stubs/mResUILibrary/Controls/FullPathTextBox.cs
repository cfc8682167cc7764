// Stand-in for mResUILibrary.Controls.FullPathTextBox (in-house UI library, not available):
// a text box that accepts only characters allowed in a path.
using System.IO;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// Text box for a full path: characters that a path can't hold are refused.
    /// </summary>
    public class FullPathTextBox : RestrictedCharactersTextBox
    {
        public FullPathTextBox()
            : base(Path.GetInvalidPathChars())
        {
        }
    }
}
