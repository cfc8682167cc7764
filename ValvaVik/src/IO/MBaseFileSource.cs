/*
 * Reads bytes from a file through a BinaryReader layered over a read-only FileStream, answering
 * MAbstractSource's offset, read, remaining and seek calls. Offsets come from the underlying
 * stream's Position, so reads and seeks move the same cursor. Dispose closes the stream and the
 * reader.
 */
using System.Runtime.InteropServices;
using System;

namespace ValvaVik.IO
{
   public class MBaseFileSource : MAbstractSource, IDisposable
   {
      private System.IO.FileStream file_stream_;
      private System.IO.BinaryReader binary_reader_;
      /// <summary>
      /// Set only by bounded_info when its info is valid; a call with invalid info keeps the
      /// earlier values, which start at zero.
      /// </summary>
      private ulong initial_position_;
      private ulong final_position_;

      /// <summary>
      /// Opens file_name for reading. FileShare.ReadWrite lets a file that is still being written
      /// be read.
      /// </summary>
      public MBaseFileSource(string file_name)
      {
         file_stream_ = new System.IO.FileStream(file_name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
         binary_reader_ = new System.IO.BinaryReader(file_stream_);
      }
      private void ReleaseManagedResources() {
         if (file_stream_ != null) {
            file_stream_.Close();
         }
         if (binary_reader_ != null) {
            binary_reader_.Close();
         }
      }
      private void ReleaseUnmanagedResources() {
      }

      public override ulong absolute_offset()
      {
         return (ulong)binary_reader_.BaseStream.Position;
      }
      public override byte[] read(ulong size)
      {
         // ReadBytes returns a shorter array when the stream ends first: with 10 bytes left,
         // read(16) gives 10 bytes.
         return binary_reader_.ReadBytes((int)size);
      }
      public override ulong remaining()
      {
         // Length minus Position, e.g. a 100-byte file read up to offset 40 gives 60.
         return (ulong)(binary_reader_.BaseStream.Length - binary_reader_.BaseStream.Position);
      }
      public override void seek(ulong position)
      {
         // Position counts from the start of the file, not from the current cursor.
         binary_reader_.BaseStream.Seek((long)position, System.IO.SeekOrigin.Begin);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool requires_bounded_info()
      {
         // This source reports that it does not need bounded info from its caller.
         return false;
      }
      public override void bounded_info([MarshalAs(UnmanagedType.U1)]bool valid_info, ulong initial_position, ulong final_position)
      {
         if (valid_info)
         {
            initial_position_ = initial_position;
            final_position_ = final_position;
         }
      }

     [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
      {
         // Only the managed path closes the stream and reader; the other path calls the empty
         // unmanaged release.
         if (disposing)
         {
            ReleaseManagedResources(); 
         }
         else
         {
            ReleaseUnmanagedResources(); 
         }
      }
      public void Dispose() {
         Dispose(true);
         GC.SuppressFinalize(this);
      }
   }
}
