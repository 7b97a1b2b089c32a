using System;
using System.IO;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    /// <summary>
    /// Where the application keeps its files: a folder under the user's application data, named
    /// by company and application.
    /// </summary>
    internal static class Common
    {
        public static string ApplicationDataFolder
        {
            get
            {
                return Path.Combine(Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    Application.CompanyName), Program.InstancedAppName);
            }
        }

        /// <summary>
        /// The tasks XML file.
        /// </summary>
        public static string ApplicationDataPath
        {
            get { return Path.Combine(ApplicationDataFolder, "tasks.xml"); }
        }

        /// <summary>
        /// The settings XML file.
        /// </summary>
        public static string ApplicationSettingsPath
        {
            get { return Path.Combine(ApplicationDataFolder, "settings.xml"); }
        }

        public static void CreateApplicationDataFolders()
        {
            Directory.CreateDirectory(ApplicationDataFolder);
        }
    }
}
