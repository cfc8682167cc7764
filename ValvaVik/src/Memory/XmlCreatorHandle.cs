using System;

namespace ValvaVik
{
    /// memory
    namespace Memory
    {
        public partial class XmlCreatorHandle: IDisposable
        {
            /// <summary>
            /// A null value means no object is held; op_MemberSelection refuses to hand it out.
            /// </summary>
            unsafe private ValvaVik.Media.XMLCreator* source_;

            unsafe public XmlCreatorHandle()
            {
                source_ = null;
            }

            /// <summary>
            /// The SpecialName attribute together with the op_MemberSelection name make this the
            /// member-selection operator, so C++/CLI callers can use -&gt; on the handle.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            unsafe public ValvaVik.Media.XMLCreator* op_MemberSelection()
            {
                ValvaVik.Media.XMLCreator* value = source_;

                // The exception message is empty, so callers can only tell this failure apart by
                // its type.
                if (null == value)
                    throw new ObjectDisposedException(string.Empty);

                return value;
            }

            unsafe public void reset()
            {
                // Same as reset with an explicit null, so the handle ends up empty.
                reset(null);    
            }

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    ReleaseOnDispose();
                    return;
                }
                
                ReleaseOnFinalize();
            }

            public void Dispose()
            {
                Dispose(true);

                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SupressFinalize to
                // take this object off the finalization queue
                // and prevent finalization code for this object
                // from executing a second time.
                GC.SuppressFinalize(this);
            }
        }
    }
}
