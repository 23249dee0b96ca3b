/*
 * Checks whether paths longer than 260 characters can be created, written and deleted, first
 * through System.IO and then through AlphaFS, and combines the results as flags. One nested temp
 * path is built, and each pass creates it, writes a small file at the deepest level, then deletes
 * the tree from its top segment.
 */
using System;
using System.IO;

namespace Belveza.IO.FileSystem 
{
    /// <summary>
    /// Determines whether long filename paths (>260 chars) are supported by the
    /// .NET runtime/.NET Framework and/or AlphaFS based libraries/drivers.
    /// </summary>
    public class LongFileNameTester
    {
        public static string GenerateLongDirName()
        {
            string firstDir = null;
            return GenerateLongDirName(ref firstDir);
        }
        public static string GenerateLongDirName(ref string firstDirName)
        {
            string tempPath = Path.GetTempPath();
            // For i = 0 through 10 this adds eleven GUID segments of 36 characters each, so the
            // path grows by about 407 characters past the temp path.
            for (int i = 0; i <= 10; i++)
            {
                tempPath = Path.Combine(tempPath, System.Guid.NewGuid().ToString());
                // The first segment is handed back so one recursive delete of it removes the whole
                // nested tree.
                if (i == 0) firstDirName = tempPath;
            }
            return tempPath;
        }

        public static LongFileNameSupport Test()
        {
            LongFileNameSupport ret = LongFileNameSupport.None;

            // Les anforderungen an die Datei builden
            string firstDir = null;
            string pathToBigDirName = GenerateLongDirName(ref firstDir);

            // Dann nacheinander .NET-Runtime und AlphaFS testen
            for (int a = 0; a <= 2; a++)
            {
                // A failing step marks the pass as failed, but the later steps still run, so
                // cleanup is tried even after creation or writing throws.
                bool fail = false;
                if (a == 0)
                {
                    // Test the .NET runtime
                    try
                    {
                        Directory.CreateDirectory(pathToBigDirName);
                    }
                    catch (Exception) { fail = true; }
                    try
                    {
                        string testFile = Path.Combine(pathToBigDirName, "test.txt");
                        File.WriteAllText(testFile, "test");
                    }
                    catch (Exception) { fail = true; }
                    try
                    {
                        // Deleting from the first segment removes every nested folder, so the next
                        // pass starts with no leftover tree.
                        if (Directory.Exists(firstDir)) Directory.Delete(firstDir, true);
                    }
                    catch (Exception) { fail = true; }
                }
                else
                {
                    // Test the AlphaFS library
                    try
                    {
                        Alphaleonis.Win32.Filesystem.Directory.CreateDirectory(pathToBigDirName);
                    }
                    catch (Exception) { fail = true; }
                    try
                    {
                        string testFile = Alphaleonis.Win32.Filesystem.Path.Combine(pathToBigDirName, "test.txt");
                        Alphaleonis.Win32.Filesystem.File.WriteAllText(testFile, "test");
                    }
                    catch (Exception) { fail = true; }
                    try
                    {
                        if (Alphaleonis.Win32.Filesystem.Directory.Exists(firstDir)) Alphaleonis.Win32.Filesystem.Directory.Delete(firstDir, true);
                    }
                    catch (Exception) { fail = true; }
                }
                // Ergebnis eintragen:
                if (!fail)
                {
                    // Flags are combined with OR; pass 0 sets NETRuntime, and every later pass
                    // sets AlphaFS.
                    if (a == 0) ret |= LongFileNameSupport.NETRuntime;
                    else ret |= LongFileNameSupport.AlphaFS;
                }
            }

            // Returns None if no pass succeeded.
            return ret;
        }
    }
}
