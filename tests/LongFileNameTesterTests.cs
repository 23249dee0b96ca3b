/*
 * Tests LongFileNameTester with xUnit. Generated paths must exceed 260 characters and sit under
 * the temp folder. Test must report NETRuntime in a writable temp directory and None when the temp
 * path is a file. TMPDIR is swapped around each Test call and restored afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace Belveza.IO.FileSystem.Tests
{
    /// <summary>
    /// One class, so that no two tests set TMPDIR at the same time.
    /// </summary>
    public class LongFileNameTesterTests
    {
        /// <summary>
        /// Points TMPDIR, which Path.GetTempPath reads on Unix, at tempDir while action runs. The
        /// old value, even null, is restored in finally.
        /// </summary>
        private static T WithTempDir<T>(string tempDir, Func<T> action)
        {
            string old = Environment.GetEnvironmentVariable("TMPDIR");
            Environment.SetEnvironmentVariable("TMPDIR", tempDir);
            try
            {
                return action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("TMPDIR", old);
            }
        }

        [Fact]
        public void GenerateLongDirNameGivesLongPathUnderTopFolder()
        {
            string firstDir = null;
            string path = LongFileNameTester.GenerateLongDirName(ref firstDir);

            Assert.True(path.Length > 260);
            Assert.StartsWith(firstDir, path);
            // GetTempPath ends with a separator and GetDirectoryName does not, so the separator is
            // trimmed first.
            Assert.Equal(Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar), Path.GetDirectoryName(firstDir));
        }

        [Fact]
        public void TestReportsNetRuntimeAndCleansUp()
        {
            string tempDir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                // The empty-folder check shows Test removed everything it created.
                Assert.Equal(LongFileNameSupport.NETRuntime, WithTempDir(tempDir + "/", LongFileNameTester.Test));
                Assert.Empty(Directory.GetFileSystemEntries(tempDir));
            }
            finally
            {
                Directory.Delete(tempDir, true);
            }
        }

        [Fact]
        public void TestReportsNoneWhenTempPathIsAFile()
        {
            string tempFile = Path.GetTempFileName();
            try
            {
                // Directories cannot be created beneath a file, so None is expected.
                Assert.Equal(LongFileNameSupport.None, WithTempDir(tempFile, LongFileNameTester.Test));
            }
            finally
            {
                File.Delete(tempFile);
            }
        }
    }
}
