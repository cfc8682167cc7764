using System;
using System.Runtime.InteropServices;

namespace ValvaVik.Memory
{
    /// <summary>
    /// Gives an opaque native type its smallest real form: a block of the type's size whose first
    /// bytes hold a handle to the managed object that keeps the native object's values. New
    /// allocates one, State reaches its values, Delete frees it.
    /// </summary>
    internal static unsafe class NativeObject
    {
        public static T* New<T>(object state) where T : unmanaged
        {
            IntPtr block = Marshal.AllocHGlobal(sizeof(T));
            *(IntPtr*)block = GCHandle.ToIntPtr(GCHandle.Alloc(state));
            return (T*)block;
        }

        public static TState State<TState>(void* native) where TState : class
        {
            return (TState)GCHandle.FromIntPtr(*(IntPtr*)native).Target;
        }

        public static void Delete(void* native)
        {
            if (native == null)
                return;

            GCHandle.FromIntPtr(*(IntPtr*)native).Free();
            Marshal.FreeHGlobal((IntPtr)native);
        }
    }
}
