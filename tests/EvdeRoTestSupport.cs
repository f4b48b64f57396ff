/*
 * Gives each test its own uniquely named folder under the system temp path; Sub creates subfolders
 * in it, and Dispose removes the whole tree.
 */
using System;
using System.IO;

namespace BackEnd.Tests
{
    /// <summary>
    /// A temporary folder for one test, deleted with everything in it on Dispose.
    /// </summary>
    public sealed class TempDir : IDisposable
    {
        public TempDir()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "quant-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public string Sub(string name)
        {
            string dir = System.IO.Path.Combine(Path, name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void Dispose()
        {
            try
            {
                // An IOException during deletion, such as a file still held open, is ignored so
                // cleanup never fails a test.
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
