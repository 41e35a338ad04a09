using System;
using System.IO;

namespace FQ2_SoftwareCommon
{
    /// <summary>
    /// The display language: the culture chosen in the language setting, kept in the user's
    /// application data and used from the next start, else the culture given.
    /// </summary>
    public class Language
    {
        private readonly string cultureName;

        public Language(string cultureName)
        {
            this.cultureName = cultureName;
        }

        internal static string SettingFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FQ2_SoftwareCommon", "Language.txt"); }
        }

        public string LoadLanguageCulture()
        {
            return File.Exists(SettingFile) ? File.ReadAllText(SettingFile).Trim() : cultureName;
        }

        public void SaveLanguageCulture(string culture)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingFile));
            File.WriteAllText(SettingFile, culture);
        }
    }
}
