using System;
using System.Runtime.CompilerServices;

namespace ValvaVik.Memory
{
    /// <summary>
    /// Owns one native timecode, as XmlCreatorHandle owns an XMLCreator: op_MemberSelection hands
    /// out the pointer and throws ObjectDisposedException once the handle holds null. The finalizer
    /// frees a timecode that was never disposed.
    /// </summary>
    internal sealed unsafe class TimecodeHandle : IDisposable
    {
        private NativeTimecode* _source;

        public TimecodeHandle(NativeTimecode* source)
        {
            _source = source;
        }

        [SpecialName]
        public NativeTimecode* op_MemberSelection()
        {
            NativeTimecode* value = _source;

            if (null == value)
                throw new ObjectDisposedException(string.Empty);

            return value;
        }

        public void Dispose()
        {
            Release();
            GC.SuppressFinalize(this);
        }

        ~TimecodeHandle()
        {
            Release();
        }

        private void Release()
        {
            if (_source != null)
            {
                NativeTimecode.Delete(_source);
                _source = null;
            }
        }
    }
}
