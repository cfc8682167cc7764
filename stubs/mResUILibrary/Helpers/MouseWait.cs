// Stand-in for mResUILibrary's MouseWait (in-house UI library, not available): shows the wait
// cursor for the lifetime of a using block.
using System;
using System.Windows.Input;

namespace mResUILibrary.Helpers
{
    /// <summary>
    /// Shows the wait cursor over the whole application until disposed, then restores the
    /// cursor that was set before.
    /// </summary>
    public sealed class MouseWait : IDisposable
    {
        private readonly Cursor _previousCursor;

        public MouseWait()
        {
            _previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previousCursor;
        }
    }
}
