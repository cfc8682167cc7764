namespace ValvaVik
{
    namespace Memory
    {
        public partial class XmlCreatorHandle
        {
            /// <summary>
            /// Takes ownership of p. The object held before is freed, unless it is p itself.
            /// </summary>
            unsafe public void reset(ValvaVik.Media.XMLCreator* p)
            {
                if (p == source_)
                    return;

                ValvaVik.Media.XMLCreator* old = source_;
                source_ = p;
                NativeObject.Delete(old);
            }

            ~XmlCreatorHandle()
            {
                Dispose(false);
            }

            /// <summary>
            /// Dispose path: frees the held object and leaves the handle empty.
            /// </summary>
            unsafe private void ReleaseOnDispose()
            {
                reset(null);
            }

            /// <summary>
            /// Finalizer path: frees the held object if there is one.
            /// </summary>
            unsafe private void ReleaseOnFinalize()
            {
                reset(null);
            }
        }
    }
}
