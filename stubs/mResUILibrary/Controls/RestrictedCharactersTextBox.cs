// Part of the stand-in for the in-house mResUILibrary (not available): a text box that refuses
// a set of characters, typed or pasted.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace mResUILibrary.Controls
{
    /// <summary>
    /// Text box that refuses typed or pasted text containing any of the characters it is given.
    /// </summary>
    public abstract class RestrictedCharactersTextBox : TextBox
    {
        private readonly char[] _refusedCharacters;

        protected RestrictedCharactersTextBox(char[] refusedCharacters)
        {
            _refusedCharacters = refusedCharacters;
            DataObject.AddPastingHandler(this, OnPasting);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (IsRefused(e.Text))
            {
                e.Handled = true;
                return;
            }

            base.OnPreviewTextInput(e);
        }

        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            var text = e.DataObject.GetData(DataFormats.UnicodeText) as string;
            if (text != null && IsRefused(text))
            {
                e.CancelCommand();
            }
        }

        private bool IsRefused(string text)
        {
            return text.IndexOfAny(_refusedCharacters) >= 0;
        }
    }
}
