/*
 * Builds a list of available languages from INI descriptor files and tracks which one is selected,
 * so that callers can look up localized strings and the matching help file. The constructor scans
 * a "LANGUAGE" subfolder, or the given folder if that subfolder is missing, and keeps only files
 * whose extension matches their own "LanguageDesc" key. If no file matches the default extension,
 * it adds a fallback entry with no file. Selection always goes through SetLanguage(int), which
 * copies the entry into the m_Lang* fields that GetString and the properties read, and then raises
 * LanguageChanged unless that is suppressed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SELBERO.Language.Classes.General;

namespace SELBERO.Language.Classes
{
    /// <summary>
    /// Language system class, specify folder and filename of the ini language descriptor files.
    /// 
    /// Every descriptor file is named filename.EXT, where EXT is the language id.
    /// Its section "Main" holds the keys "Language" (display name),
    /// "LanguageDesc" (must match the file extension) and "Help" (help file).
    /// 
    /// </summary>
    public class clsLanguage
    {
        #region CONSTANTS
        private const string MAINSECTION = "Main";
        #endregion

        private int m_LangIndex;                //Selected language index
        /// <summary>
        /// Entries are kept in file enumeration order, with any fallback entry appended last, and a
        /// position in this list is the index that SetLanguage(int) and SelectedIndex use.
        /// </summary>
        private List<LANGUAGE_DESC> m_LangCol = null;
        /// <summary>
        /// An empty value marks the fallback entry, which has no file, so GetString returns its
        /// default value for that entry.
        /// </summary>
        private string m_LangFile = "";
        private string m_LangName = "";
        private string m_HelpFile = "";
        private bool m_SuppressLanguageChangedEvent = false;

        public clsLanguage(string path, string filename, string defext="GER", string defname="Deutsch", string defhelpname="")
        {
            m_LangCol = new List<LANGUAGE_DESC>();
            // For example, filename "APP" with defext "GER" gives the help file "APPGER.CHM".
            if (defhelpname == "")
            {
                defhelpname = filename + defext + ".CHM";
            }
            InitialiseLanguageSupport(path, filename, defext, defname, defhelpname);
        }

        public event EventHandler LanguageChanged;
        protected virtual void OnLanguageChanged(EventArgs e)
        {
            if (!m_SuppressLanguageChangedEvent) //if not suppressed
            {
                EventHandler handler = LanguageChanged;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        /// <summary>
        /// Files are matched by the pattern langdesfile + ".*", so "APP" finds "APP.ENG" and
        /// "APP.GER".
        /// </summary>
        private void InitialiseLanguageSupport(string path, string langdesfile, string defext, string defname, string defhlpfile)
        {
            string[] filelist;
            LANGUAGE_DESC lang;
            int defindex = -1;
            string readstr;


            string langfolder = Path.Combine(path, "LANGUAGE");
            if (!Directory.Exists(langfolder))
            {
                langfolder = path;
            }

            filelist = Directory.GetFiles(langfolder, langdesfile + ".*");

            foreach (string filename in filelist)
            {
                // check if filename is a language descriptor filename
                readstr = clsIniFile.ReadValue(filename, MAINSECTION, "Language", "");
                if (!string.IsNullOrEmpty(readstr))
                {
                    // A file is accepted only if its extension equals its own LanguageDesc,
                    // compared without regard to case: "APP.ENG" with LanguageDesc "eng" is
                    // accepted, while "APP.BAK" with LanguageDesc "ENG" is skipped.
                    if (Path.GetExtension(filename).ToUpper() == "." + clsIniFile.ReadValue(filename, MAINSECTION, "LanguageDesc", "").ToUpper())
                    {
                        lang = new LANGUAGE_DESC();
                        lang.name = readstr;
                        lang.file = filename;
                        lang.extension = Path.GetExtension(filename).ToUpper();
                        if (lang.extension != "")
                        {
                            // The leading dot is removed, so "ENG" is stored in upper case, which
                            // is the form SetLanguage(string) compares against.
                            lang.extension = lang.extension.Substring(1);
                        }
                        lang.HelpFile = clsIniFile.ReadValue(filename, MAINSECTION, "Help", defhlpfile);
                        if (defext != null && lang.extension == defext.ToUpper())
                        {
                            // If several files have the default extension, the last one found
                            // becomes the default.
                            defindex = m_LangCol.Count;  // This will become the default language if no other is set.
                        }
                        m_LangCol.Add(lang);
                    }
                }
            }


            // If there was no matching file then add a default language for the standard language
            if (defindex < 0)
            {
                // This fallback entry has an empty file, so every GetString call returns its
                // default value while it is selected.
                lang = new LANGUAGE_DESC();
                lang.name = defname;
                lang.file = "";
                lang.extension = defext.ToUpper();
                lang.HelpFile = defhlpfile;
                defindex = m_LangCol.Count;
                m_LangCol.Add(lang);
            }
            // No handlers can be attached at this point, so the event raised by this first
            // selection reaches nobody.
            SetLanguage(defindex);
        }
        #region LanguageFilesInformation

        public List<string> LanguageNameList
        {
            get
            {
                // A new list is built on each read, and each name's position matches the index
                // that SetLanguage(int) takes.
                List<string> namelist = new List<string>();
                foreach (LANGUAGE_DESC desc in m_LangCol)
                {
                    namelist.Add(desc.name);
                }
                return namelist;
            }
        }
        #endregion
        #region GetLanguageString
        public string GetString(string section, string name, string defvalue)
        {
            string result = defvalue;
            if (m_LangFile != "")
            {
                result = clsIniFile.ReadValue(m_LangFile, section, name, defvalue);
            }
            return result;
        }
        #endregion


        #region ChooseLanguage
        public int SelectedIndex
        {
            get
            {
                return m_LangIndex;
            }
        }

        public string SelectedName
        {
            get
            {
                return m_LangName;
            }
        }

        public string SelectedLanguageFile
        {
            get
            {
                return m_LangFile;
            }
        }

        public string HelpFile
        {
            get
            {
                return m_HelpFile;
            }
        }

        public bool SetLanguage(string lang)
        {
            bool result = false;
            // Both "ENG" and ".eng" select the same entry, because the dot is stripped and the
            // comparison is made in upper case.
            if (lang.StartsWith("."))
            {
                lang = lang.Substring(1);
            }
            for (int i = 0; i < m_LangCol.Count; i++)
            {
                if (m_LangCol[i].extension == lang.ToUpper())
                {
                    result = SetLanguage(i);
                    break;
                }
            }
            // If the id is unknown, the first entry is selected and LanguageChanged is raised, but
            // the method still returns false.
            if ((!result) && (m_LangCol.Count > 0))
            {
                SetLanguage(0);
            }
            return result;

        }

        public bool SetLanguage(int index)
        {
            bool result = false;
            // An index out of range selects entry 0 and returns false, so a language is always
            // selected whenever the list is not empty.
            if (index >= 0 & index < m_LangCol.Count)
            {
                result = true;
                m_LangIndex = index;
                m_LangFile = m_LangCol[index].file;
                m_LangName = m_LangCol[index].name;
                m_HelpFile = m_LangCol[index].HelpFile;
                // The event is raised on every valid call, even when the index is already the
                // selected one.
                OnLanguageChanged(new EventArgs());
            }
            if ((!result) && (m_LangCol.Count > 0))
            {
                SetLanguage(0);
            }
            return result;
        }

        /// <summary>
        /// While this is true, selections still update the state, but no LanguageChanged handlers
        /// are called.
        /// </summary>
        public bool SuppressLanguageChangeEvent
        {
            get
            {
                return m_SuppressLanguageChangedEvent;
            }
            set
            {
                m_SuppressLanguageChangedEvent = value;
            }
        }
        #endregion
        #region Structures
        private struct LANGUAGE_DESC
        {
            public string name;
            public string file;
            public string extension;
            public string HelpFile;
        }
        #endregion
    }
}
