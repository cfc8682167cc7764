/*
 * Wraps a timecode object reached through a pointer held by Memory.TimecodeHandle, giving managed
 * access to its frame rate, clock fields, days, frame counts, drop-frame and field-mark flags and
 * text. MTimecode forwards every property and Add to a private TimecodeImpl, which calls through
 * the handle and then keeps itself reachable with GC.KeepAlive. Each constructor and op_Assign
 * create a fresh TimecodeImpl, and op_Assign disposes the one it replaces. Disposing MTimecode
 * disposes its TimecodeImpl, which in turn disposes the handle.
 */
using System;
using System.Runtime.InteropServices;
namespace ValvaVik
{
   public partial class MTimecode : IDisposable
   {
      partial class TimecodeImpl : IDisposable
      {
         /// <summary>
         /// Owned by this TimecodeImpl and released only in Dispose(true).
         /// </summary>
         readonly unsafe Memory.TimecodeHandle timecode_;
         private void ReleaseManagedResources() {
         }
         private void ReleaseUnmanagedResources() {
         }

         public unsafe ushort frame_rate()
         {
            // GC.KeepAlive after the call keeps this object reachable until the pointer call has
            // returned, so it cannot be collected while the handle is still in use; every accessor
            // below follows the same order.
            ushort retval_ = timecode_.op_MemberSelection()->get_frame_rate();
            GC.KeepAlive(this);
            return retval_;
         }

         public unsafe byte hours()
         {
            byte retval_ = timecode_.op_MemberSelection()->get_hours();
            GC.KeepAlive(this);
            return retval_;
         }
         public unsafe byte minutes()
         {
            byte retval_ = timecode_.op_MemberSelection()->get_minutes();
            GC.KeepAlive(this);
            return retval_;
         }
         public unsafe byte seconds()
         {
            byte retval_ = timecode_.op_MemberSelection()->get_seconds();
            GC.KeepAlive(this);
            return retval_;
         }
         public unsafe byte frames()
         {
            byte retval_ = timecode_.op_MemberSelection()->get_frames();
            GC.KeepAlive(this);
            return retval_;
         }
         [return: MarshalAs(UnmanagedType.U1)]
         public unsafe bool field_mark()
         {
            bool retval_ = timecode_.op_MemberSelection()->TestFieldMark();
            GC.KeepAlive(this);
            return retval_;
         }
         public unsafe long frame_count()
         {
            long retval_ = timecode_.op_MemberSelection()->GetFrameCount();
            GC.KeepAlive(this);
            return retval_;
         }
         public unsafe ulong absolute_frame_count()
         {
            // The signed count is cast to ulong, so a negative value such as -1 comes back as
            // 18446744073709551615.
            long retval_ = timecode_.op_MemberSelection()->GetAbsoluteFrameCount();
            GC.KeepAlive(this);
            return (ulong)retval_;
         }
         [return: MarshalAs(UnmanagedType.U1)]
         public unsafe bool drop_frame()
         {
            bool retval_ = timecode_.op_MemberSelection()->TestDropFrameOption();
            GC.KeepAlive(this);
            return retval_;
         }
         public unsafe void add(long value)
         {
            // Changes the wrapped timecode in place rather than returning a new one.
            timecode_.op_MemberSelection()->Add(value);
            GC.KeepAlive(this);
         }
         public unsafe short days()
         {
            short retval_ = timecode_.op_MemberSelection()->get_days();
            GC.KeepAlive(this);
            return retval_;
         }
         public unsafe string text()
         {
            // new string copies the null-terminated characters at the returned pointer into a
            // managed string, so the result does not depend on that pointer afterwards.
            string retval_ = new string(timecode_.op_MemberSelection()->outString());
            GC.KeepAlive(this);
            return retval_;
         }

         [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
         protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
         {
            if (disposing)
            {
               try
               {
               }
               finally
               {
                  // Disposing the handle inside a finally block keeps the release from being cut
                  // short by a thread abort on the .NET Framework.
                  timecode_.Dispose();
               }
            }
            else
            {
               // Release unmanaged resources
               ReleaseUnmanagedResources(); 
            }
         }
         public void Dispose()
         {
            Dispose(true);
            GC.SuppressFinalize(this);
         }
      };
      /// <summary>
      /// Replaced as a whole by op_Assign; every public property and Add forward to it.
      /// </summary>
      private TimecodeImpl impl_;

      // copy ctor
      public MTimecode(MTimecode timecode) {
         impl_ = new TimecodeImpl(timecode);
      }
      public MTimecode(IMTimecode timecode) {
         impl_ = new TimecodeImpl(timecode);
      }
      public MTimecode(ushort frame_rate, long frame_count, [MarshalAs(UnmanagedType.U1)]bool drop_frame) {
         impl_ = new TimecodeImpl(frame_rate, frame_count, drop_frame);
      }
      public MTimecode(ushort frame_rate, ValueType time, [MarshalAs(UnmanagedType.U1)]bool drop_frame) {
         impl_ = new TimecodeImpl(frame_rate, time, drop_frame);
      }
      public MTimecode(ushort frame_rate, byte hours, byte minutes, byte seconds, byte frames, [MarshalAs(UnmanagedType.U1)]bool drop_frame, [MarshalAs(UnmanagedType.U1)]bool field_mark) {
         impl_ = new TimecodeImpl(frame_rate, hours, minutes, seconds, frames, drop_frame, field_mark);
      }
      public MTimecode(ushort frame_rate, byte hours, byte minutes, byte seconds, byte frames, [MarshalAs(UnmanagedType.U1)]bool drop_frame) {
         // Same as the overload above with field_mark set to false.
         impl_ = new TimecodeImpl(frame_rate, hours, minutes, seconds, frames, drop_frame, false);
      }
      public MTimecode(ushort frame_rate, [MarshalAs(UnmanagedType.U1)]bool drop_frame) {
         impl_ = new TimecodeImpl(frame_rate, drop_frame);
      }


      [System.Runtime.CompilerServices.SpecialName()]
      public MTimecode op_Assign(MTimecode timecode)
      {
         // Self-assignment returns this unchanged, building and disposing nothing.
         if (this == timecode)
         {
            return this;
         }

         TimecodeImpl old_ = impl_;
         // The replacement is built before the old impl is disposed, so if building it throws,
         // impl_ still holds the old, undisposed impl.
         impl_ = new TimecodeImpl(timecode);
         if (old_ != null)
         {
            old_.Dispose();
         }

         return this;
      }

      virtual public ushort FrameRate { get { return impl_.frame_rate(); } }
      virtual public byte Hours { get { return impl_.hours(); } }
      virtual public byte Minutes { get { return impl_.minutes(); } }
      virtual public byte Seconds { get { return impl_.seconds(); } }
      virtual public byte Frames { get { return impl_.frames(); } }
      virtual public bool FieldMark { [return: MarshalAs(UnmanagedType.U1)]get { return impl_.field_mark(); } }
      virtual public long FrameCount { get { return impl_.frame_count(); } }
      virtual public ulong AbsoluteFrameCount { get { return impl_.absolute_frame_count(); } }
      virtual public bool DropFrame { [return: MarshalAs(UnmanagedType.U1)]get { return impl_.drop_frame(); } }
      virtual public short Days { get { return impl_.days(); } }
      virtual public void Add(long value) { impl_.add(value); }
      virtual public string Text { get { return impl_.text(); } }


      private void ReleaseManagedResources() {
         // A null impl_ is skipped; disposing the impl disposes its timecode handle.
         if (impl_ != null) {
            impl_.Dispose() ;
         }
      }
      private void ReleaseUnmanagedResources() {
      }


     [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
      {
         if (disposing)
         {
            ReleaseManagedResources(); 
         }
         else
         {
            ReleaseUnmanagedResources(); 
         }
      }
      public void Dispose()
      {
         // SuppressFinalize after Dispose(true) tells the runtime no finalizer call is needed for
         // this object.
         Dispose(true);
         GC.SuppressFinalize(this);
      }
   }
}
