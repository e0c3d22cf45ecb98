using System.IO;

namespace RallaRia.Core.Util
{
    public static class DirUtil
    {
        /// <summary>
        /// The last name of a folder path ("C:\a\RCD\" gives "RCD").
        /// </summary>
        public static string GetFolderName(string dirPath)
        {
            return Path.GetFileName(dirPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        }

        /// <summary>
        /// True when the folder holds a file (not in its subfolders) that fits any of the patterns.
        /// </summary>
        public static bool ContainsFiles(string dirPath, string[] searchPatterns)
        {
            if (!Directory.Exists(dirPath))
            {
                return false;
            }
            foreach (string pattern in searchPatterns)
            {
                if (Directory.GetFiles(dirPath, pattern).Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the folder and all it holds, when there is one.
        /// </summary>
        public static void DeleteIfExists(string dirPath)
        {
            if (!string.IsNullOrEmpty(dirPath) && Directory.Exists(dirPath))
            {
                Directory.Delete(dirPath, true);
            }
        }
    }
}
