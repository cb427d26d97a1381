/*
 * Checks how clsLanguage finds language descriptors and selects among them, using files written
 * into a fresh GUID-named temp folder that Dispose deletes. Each descriptor has a [Main] section
 * with the Language display name and the LanguageDesc id. The tests vary the folder, extension,
 * ids and extra keys, then assert on the name list, the selected index, name and file, the help
 * file and GetString fallbacks.
 */
using System;
using System.IO;
using System.Linq;
using SELBERO.Language.Classes;
using Xunit;

namespace SELBERO.Language.Tests
{
    public class clsLanguageTests : IDisposable
    {
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        /// <summary>
        /// Writes a descriptor file (relative to the temp folder) with its [Main] keys and any more lines.
        /// </summary>
        private string Write(string file, string language, string desc, string more = "")
        {
            string path = Path.Combine(m_Folder, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Lines passed in more follow LanguageDesc directly, so each one carries its own \n,
            // as Help=en.chm\n does.
            File.WriteAllText(path, "[Main]\nLanguage=" + language + "\nLanguageDesc=" + desc + "\n" + more);
            return path;
        }

        [Fact]
        public void FindsDescriptorFilesInLanguageFolderAndAddsBuiltInDefault()
        {
            Write("LANGUAGE/app.ENG", "English", "ENG", "Help=en.chm\n");
            Write("LANGUAGE/app.fra", "Francais", "Fra");
            Write("LANGUAGE/app.ITA", "Italiano", "ESP");
            Write("LANGUAGE/app.TXT", "", "TXT");
            Write("LANGUAGE/other.ESP", "Espanol", "ESP");
            // Of these six, only app.ENG and app.fra are expected. A desc that differs from the
            // extension, an empty Language, another base name and a file outside LANGUAGE are all
            // left out.
            Write("app.RUS", "Russkij", "RUS");

            clsLanguage lang = new clsLanguage(m_Folder, "app", "GER", "Deutsch");

            Assert.Equal("Deutsch,English,Francais", string.Join(",", lang.LanguageNameList.OrderBy(n => n)));
            // With two descriptors found, the built-in Deutsch is at index 2 and selected, and it
            // has no file of its own.
            Assert.Equal(2, lang.SelectedIndex);
            Assert.Equal("Deutsch", lang.SelectedName);
            Assert.Equal("", lang.SelectedLanguageFile);
            // Without a help argument, the name is base name, id and .CHM. FRA has no Help key, so
            // it keeps appGER.CHM, while ENG's Help=en.chm replaces it.
            Assert.Equal("appGER.CHM", lang.HelpFile);

            lang.SetLanguage("FRA");
            Assert.Equal("appGER.CHM", lang.HelpFile);
            lang.SetLanguage("ENG");
            Assert.Equal("en.chm", lang.HelpFile);
        }

        [Fact]
        public void SearchesGivenFolderWithoutLanguageSubfolderAndStartsOnFileWithDefaultId()
        {
            // No LANGUAGE subfolder exists, so the given folder itself is searched.
            string ger = Write("app.GER", "Deutsch (Datei)", "GER");
            Write("app.ENG", "English", "ENG");

            // app.GER carries the default id, matched case-blind as ger, so it replaces the
            // built-in entry and becomes the start file. The fifth argument gives the help file.
            clsLanguage lang = new clsLanguage(m_Folder, "app", "ger", "Deutsch", "hilfe.chm");

            Assert.Equal("Deutsch (Datei),English", string.Join(",", lang.LanguageNameList.OrderBy(n => n)));
            Assert.Equal(ger, lang.SelectedLanguageFile);
            Assert.Equal("Deutsch (Datei)", lang.SelectedName);
            Assert.Equal("hilfe.chm", lang.HelpFile);
        }

        [Fact]
        public void SetLanguageSelectsByIdOrIndexAndRaisesLanguageChanged()
        {
            string eng = Write("LANGUAGE/app.ENG", "English", "ENG", "Help=en.chm\n");
            clsLanguage lang = new clsLanguage(m_Folder, "app");
            int raised = 0;
            lang.LanguageChanged += (s, e) => raised++;

            // A leading dot and lower case still match ENG, and the built-in GER follows at index
            // 1.
            Assert.True(lang.SetLanguage(".eng"));
            Assert.Equal(0, lang.SelectedIndex);
            Assert.Equal("English", lang.SelectedName);
            Assert.Equal(eng, lang.SelectedLanguageFile);
            Assert.Equal("en.chm", lang.HelpFile);
            Assert.Equal(1, raised);

            Assert.True(lang.SetLanguage("GER"));
            Assert.Equal(1, lang.SelectedIndex);
            Assert.Equal("", lang.SelectedLanguageFile);
            Assert.Equal(2, raised);

            // Suppression still changes the selection but leaves the event count at 2.
            lang.SuppressLanguageChangeEvent = true;
            Assert.True(lang.SetLanguage(0));
            Assert.Equal("English", lang.SelectedName);
            Assert.Equal(2, raised);
        }

        [Fact]
        public void UnknownIdOrIndexSelectsFirstLanguageAndReturnsFalse()
        {
            Write("LANGUAGE/app.ENG", "English", "ENG");
            clsLanguage lang = new clsLanguage(m_Folder, "app");

            Assert.False(lang.SetLanguage("XYZ"));
            Assert.Equal(0, lang.SelectedIndex);

            lang.SetLanguage(1);
            // Index 5 is out of range for two languages, so the selection falls back to 0 and
            // false is returned.
            Assert.False(lang.SetLanguage(5));
            Assert.Equal(0, lang.SelectedIndex);
        }

        [Fact]
        public void GetStringReadsSelectedFileAndFallsBackToDefault()
        {
            Write("LANGUAGE/app.ENG", "English", "ENG", "[frmMain]\nlblTitle=Title\n");
            clsLanguage lang = new clsLanguage(m_Folder, "app");

            lang.SetLanguage("ENG");
            Assert.Equal("Title", lang.GetString("frmMain", "lblTitle", "Titel"));
            Assert.Equal("Fehlt", lang.GetString("frmMain", "lblMissing", "Fehlt"));

            lang.SetLanguage("GER");
            // GER has no file, so even a key present in app.ENG yields the passed default.
            Assert.Equal("Titel", lang.GetString("frmMain", "lblTitle", "Titel"));
        }
    }
}
