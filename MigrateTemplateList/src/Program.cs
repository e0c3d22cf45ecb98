/*
 * Copies the template list from a fixed Program Files path into the common application data
 * folder, without its version segment, taking the first fixed drive that has the file.
 */
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MigrateTemplateList
{
    class Program
    {
        static void Main()
        {
            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                if (drive.DriveType == DriveType.Fixed)
                {
                    var file = Path.Combine(drive.Name, @"Program Files\GreenStar\TELVOVIO Rx Converter\RallaRia.TemplateList.xml");
                    
                    if (File.Exists(file))
                    {
                        var rootPath = Regex.Replace(Application.CommonAppDataPath, @"\d*\.\d*\.\d*\.\d*", string.Empty);
                        var destFile = Path.Combine(rootPath, "RallaRia.TemplateList.xml");
                        // Passing true overwrites any existing copy.
                        File.Copy(file, destFile, true);
                        // Later drives are never checked.
                        return;
                    }
                }
            }
        }
    }
}
