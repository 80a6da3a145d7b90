using System;
using System.IO;
using System.Linq;
using DevMateKit.DMFramework;

namespace MemOptimizerCore
{
    public static class LogFileLocator
    {
        /// <summary>
        ///   The first *.log file by name in the program's local application data folder, or null.
        /// </summary>
        public static FileInfo FindFirstLog()
        {
            var folder = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                DMFrameworkSettings.CompanyName, DMFrameworkSettings.ApplicationName));
            if (!folder.Exists)
                return null;
            return folder.GetFiles("*.log").OrderBy(file => file.Name, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
        }
    }
}
