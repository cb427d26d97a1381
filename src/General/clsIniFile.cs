/*
 * Static wrappers over the Win32 private profile functions that read, write and delete key values
 * in a named section of an INI file.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace SELBERO.Language.Classes.General
{
    internal static class clsIniFile
    {
        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath);

        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            System.Text.StringBuilder retVal,
            int size,
            string filePath);

        public static void DeleteValue(string path, string section, string key)
        {
            // Passing null as the value makes WritePrivateProfileString remove the key from the
            // section.
            clsIniFile.WritePrivateProfileString(section, key, null, path);
        }

        public static void WriteValue(string path, string section, string Key, string Value)
        {
            clsIniFile.WritePrivateProfileString(section, Key, Value, path);
        }

        public static string ReadValue(string path, string Section, string Key, string defvalue)
        {
            System.Text.StringBuilder ret = new System.Text.StringBuilder(2048);

            // The buffer holds 2048 characters but only 2047 is passed as its size, so longer
            // values come back truncated; when the key is absent the default is copied in instead.
            clsIniFile.GetPrivateProfileString(Section, Key, defvalue, ret, 2047, path);

            return ret.ToString();
        }
    }
}
