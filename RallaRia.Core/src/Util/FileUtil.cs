using System;
using System.IO;

namespace RallaRia.Core.Util
{
    public static class FileUtil
    {
        /// <summary>
        /// The name of the folder that holds the file.
        /// </summary>
        public static string GetFolderName(string filePath)
        {
            // A stream made without a file (a serializer or an empty path) has no folder.
            return string.IsNullOrEmpty(filePath) ? string.Empty : DirUtil.GetFolderName(Path.GetDirectoryName(filePath));
        }

        /// <summary>
        /// Deletes the file when there is one.
        /// </summary>
        public static void DeleteIfExists(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Deletes the file when there is one, and goes on without an error when it
        /// cannot be deleted.
        /// </summary>
        public static void SafeDeleteIfExists(string filePath)
        {
            try
            {
                DeleteIfExists(filePath);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// True when both paths name the same file (full paths compared without regard to case).
        /// </summary>
        public static bool AreSamePaths(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1) || string.IsNullOrEmpty(path2))
            {
                return false;
            }
            return string.Equals(Path.GetFullPath(path1), Path.GetFullPath(path2), StringComparison.OrdinalIgnoreCase);
        }
    }
}
