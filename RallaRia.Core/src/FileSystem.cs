/*
 * Forwards file and directory work unchanged to the System.IO File, Directory and FileStream
 * calls, adding no checks, caching or state of its own. Callers reach it through the single shared
 * instance, and calls may come in any order.
 */
using System.IO;
using System.Text;

namespace RallaRia.Core
{
    /// <summary>
    /// The one way the parts reach the file system: <see cref="Current"/> hands every call on to
    /// System.IO.
    /// </summary>
    public class FileSystem
    {
        /// <summary>
        /// Created once when the type is initialized and never replaced, so Current always returns
        /// this same object.
        /// </summary>
        private static readonly FileSystem _current = new FileSystem();

        public static FileSystem Current
        {
            get { return _current; }
        }

        /// <summary>
        /// File.Exists gives false instead of throwing for a null, empty or unreachable path.
        /// </summary>
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// With overwrite false, File.Copy throws IOException when destFileName already exists.
        /// </summary>
        public void CopyFile(string sourceFileName, string destFileName, bool overwrite)
        {
            File.Copy(sourceFileName, destFileName, overwrite);
        }

        public DirectoryInfo CreateDirectory(string path)
        {
            return Directory.CreateDirectory(path);
        }

        /// <summary>
        /// With recursive false, Directory.Delete throws IOException for a folder that is not
        /// empty.
        /// </summary>
        public void DeleteDirectory(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        public string[] GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public string[] GetDirectories(string path, string searchPattern)
        {
            return Directory.GetDirectories(path, searchPattern);
        }

        public string[] GetFiles(string path, string searchPattern)
        {
            return Directory.GetFiles(path, searchPattern);
        }

        public string[] GetFileSystemEntries(string path)
        {
            return Directory.GetFileSystemEntries(path);
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        public FileStream Open(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return new FileStream(path, mode, access, share);
        }

        public FileStream OpenRead(string path)
        {
            return File.OpenRead(path);
        }

        public string ReadAllText(string path, Encoding encoding)
        {
            return File.ReadAllText(path, encoding);
        }

        public void WriteAllText(string path, string contents, Encoding encoding)
        {
            File.WriteAllText(path, contents, encoding);
        }
    }
}
