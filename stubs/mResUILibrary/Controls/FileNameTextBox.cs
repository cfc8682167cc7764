// Stand-in for mResUILibrary.Controls.FileNameTextBox (in-house UI library, not available):
// a text box that accepts only characters allowed in a file name.
using System.IO;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// Text box for a file name: characters that a file name can't hold are refused.
    /// </summary>
    public class FileNameTextBox : RestrictedCharactersTextBox
    {
        public FileNameTextBox()
            : base(Path.GetInvalidFileNameChars())
        {
        }
    }
}
