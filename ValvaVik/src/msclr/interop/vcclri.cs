/*
 * Helpers for moving managed strings into native memory and releasing that memory afterward.
 * UnicodeStringBuffer allocates an unmanaged UTF-16 copy of a string, writes its address through
 * the caller's pointer and frees the block on Dispose. marshal_context keeps a list of objects
 * and, when disposed, disposes each disposable one in list order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    /// <summary>
    /// Copies a managed string into an unmanaged UTF-16 buffer and frees it on disposal.
    /// </summary>
    internal class UnicodeStringBuffer : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public unsafe UnicodeStringBuffer(char** _to_object, string _from_object)
        {
            // StringToHGlobalUni allocates a null-terminated UTF-16 copy; for a null string it
            // returns IntPtr.Zero, so the caller receives a null pointer and the free step is
            // skipped.
            IntPtr ip = Marshal.StringToHGlobalUni(_from_object);
            _ip = ip;
            *_to_object = (char*)_ip.ToPointer();
        }

        private void ___destructor()
        {
            if (_ip != IntPtr.Zero)
                Marshal.FreeHGlobal(_ip);
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                ___destructor();
            else
            {
                ___destructor();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Keeps the objects created during marshaling and disposes them together.
    /// </summary>
    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public marshal_context() {}

        public class CleanupScope
        {
            public CleanupScope() {}
        }

        private void ___cleanup()
        {
            // Walks the list from first to last, disposing each IDisposable entry and skipping the
            // rest; an empty list does nothing, and entries remain in the list afterward.
            LinkedList<object>.Enumerator it = this._clean_up_list.GetEnumerator();
            if (it.MoveNext())
                do
                {
                    IDisposable disp = it.Current as IDisposable;
                    if (disp != null)
                        disp.Dispose();
                }
                while (it.MoveNext());
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                ___cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
} // namespace msclr.interop
