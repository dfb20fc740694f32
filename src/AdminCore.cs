/*
 * Reads the rrapp.config XML beside the assembly into rrappConfiguration, whose Database and
 * Register fields carry server, database name, connection string and picture folder. It also shows
 * an about box from localized labels, the assembly version and the given server and database
 * names.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Admin.Core
{
    #region ConfigurationManagement

    public class rrappConfiguration
    {
        public DatabaseConfiguration Database;
        public RegisterConfiguration Register;
    }

    public class DatabaseConfiguration
    {
        public string Server;
        public string Name;
        public string ConnectionString;
    }

    public class RegisterConfiguration
    {
        public string StorePicture;
    }

    public static class ConfigurationManagement
    {
        /// <summary>
        /// Rereads and deserializes the file on every call. A missing file throws
        /// FileNotFoundException, and elements absent from the XML leave their fields null.
        /// </summary>
        public static rrappConfiguration Read()
        {
            // CodeBase: the build folder, also when the DLL is shadow-copied
            string folder = Path.GetDirectoryName(new Uri(typeof(ConfigurationManagement).Assembly.CodeBase).LocalPath);
            using (FileStream stream = File.OpenRead(Path.Combine(folder, "rrapp.config")))
            {
                return (rrappConfiguration)new XmlSerializer(typeof(rrappConfiguration)).Deserialize(stream);
            }
        }
    }

    #endregion

    #region ApplicationHelper

    public static class ApplicationHelper
    {
        public static void HelpAbout(string serverName, string dbName, string appTitle)
        {
            // Labels come from ResAppText, so a missing key prints an empty label, and
            // MessageBox.Show blocks until the box is closed.
            MessageBox.Show(string.Format("{0}: {1}\n{2}: {3}\n{4}: {5}", ResAppText.Text("Version"), SharedData.Version,
                ResAppText.Text("Server"), serverName, ResAppText.Text("Database"), dbName), appTitle);
        }
    }

    #endregion
}
