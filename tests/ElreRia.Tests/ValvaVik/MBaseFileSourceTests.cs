/*
 * Checks that MBaseFileSource reads a file as a stream whose position drives read, seek, remaining
 * and absolute_offset. Each test gets a fresh 1000-byte temp file holding the byte values 0 to 255
 * repeated. The constructor writes the file, and Dispose deletes it after each test.
 */
using System;
using System.IO;
using System.Linq;
using ValvaVik.IO;
using Xunit;

namespace ElreRia.Tests.ValvaVik
{
    public class MBaseFileSourceTests : IDisposable
    {
        private readonly string _path = Path.GetTempFileName();
        private readonly byte[] _content = Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray();

        public MBaseFileSourceTests()
        {
            File.WriteAllBytes(_path, _content);
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void ReadSeekAndRemaining_FollowThePositionInTheFile()
        {
            using (var source = new MBaseFileSource(_path))
            {
                Assert.Equal(_content.Take(250), source.read(250));
                Assert.Equal(750UL, source.remaining());
                Assert.Equal(250UL, source.absolute_offset());

                source.seek(900);

                // Asking for 200 bytes with only 100 left returns just those 100 instead of
                // failing, and nothing remains afterwards.
                Assert.Equal(_content.Skip(900), source.read(200));
                Assert.Equal(0UL, source.remaining());
            }
        }

        [Fact]
        public void AfterDispose_ReadThrowsObjectDisposed()
        {
            var source = new MBaseFileSource(_path);
            source.Dispose();

            // Once disposed, the source refuses to read and throws ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => source.read(1));
        }
    }
}
