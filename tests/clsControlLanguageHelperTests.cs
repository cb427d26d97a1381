/*
 * Checks clsControlLanguageHelper against frmTest, whose German captions are the built-in
 * language. The English texts come from a fresh temp folder holding one descriptor, app.ENG, with
 * a [frmTest] section keyed by control name. xUnit builds a new instance for each test, so the
 * constructor writes the file and creates the form and clsLanguage anew, and Dispose removes both.
 * Each test attaches a helper, switches language with SetLanguage or Update, and compares
 * Captions() with the GERMAN and ENGLISH lines, which list the same nineteen texts in Captions'
 * order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SELBERO.Language.Classes;
using SELBERO.Language.Classes.Translator;
using Xunit;

namespace SELBERO.Language.Tests
{
    /// <summary>
    /// A form with a named control of each kind the helper handles; its class name is the INI section.
    /// </summary>
    public class frmTest : Form
    {
        public ToolTip m_Tip = new ToolTip();
        public Label lblTitle = new Label { Name = "lblTitle", Text = "Titel" };
        public Button btnSave = new Button { Name = "btnSave", Text = "Speichern" };
        /// <summary>
        /// The file maps txtInput=Input, yet ENGLISH keeps Eingabe, so the expected text shows that
        /// text-box contents are left as they are.
        /// </summary>
        public TextBox txtInput = new TextBox { Name = "txtInput", Text = "Eingabe" };
        /// <summary>
        /// pnlBox=Box is likewise not applied, while the child lblInner becomes Inner: the panel's
        /// own Text stays, but its children are still translated.
        /// </summary>
        public Panel pnlBox = new Panel { Name = "pnlBox", Text = "Kasten" };
        public Label lblInner = new Label { Name = "lblInner", Text = "Innen" };
        public ComboBox cbMode = new ComboBox { Name = "cbMode" };
        public ListView lsvFiles = new ListView { Name = "lsvFiles" };
        public TabControl tabMain = new TabControl { Name = "tabMain" };
        public CheckBox chkAuto = new CheckBox { Name = "chkAuto", Text = "Automatisch" };
        public MenuStrip mnuMain = new MenuStrip { Name = "mnuMain" };
        public ToolStrip tsMain = new ToolStrip { Name = "tsMain" };

        public frmTest()
        {
            m_Tip.SetToolTip(btnSave, "Datei schreiben");
            pnlBox.Controls.Add(lblInner);
            cbMode.Items.AddRange(new object[] { "Schnell", "Langsam" });
            lsvFiles.Columns.Add("Datei");
            lsvFiles.Columns.Add("Groesse");
            tabMain.TabPages.Add(new TabPage("Allgemein") { Name = "tpGeneral" });
            tabMain.TabPages.Add(new TabPage("Mehr") { Name = "tpMore" });
            tabMain.TabPages[0].Controls.Add(chkAuto);
            // These two recent-file items get no Name, so they read a.txt and b.txt in both
            // languages.
            ToolStripMenuItem recent = new ToolStripMenuItem("Zuletzt") { Name = "mnuRecent" };
            recent.DropDownItems.Add("a.txt");
            recent.DropDownItems.Add("b.txt");
            ToolStripMenuItem file = new ToolStripMenuItem("Datei") { Name = "mnuFile" };
            file.DropDownItems.Add(new ToolStripMenuItem("Oeffnen") { Name = "mnuOpen" });
            // The separator takes position 1, which is why Captions reaches the recent menu at
            // DropDownItems[2].
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(recent);
            mnuMain.Items.Add(file);
            tsMain.Items.Add(new ToolStripButton("Drucken") { Name = "tsbPrint" });
            Controls.AddRange(new Control[] { lblTitle, btnSave, txtInput, pnlBox, cbMode, lsvFiles, tabMain, mnuMain, tsMain });
        }

        /// <summary>
        /// Every caption, tooltip, item, column, page and menu item the helper may rewrite, in one line.
        /// </summary>
        public string Captions()
        {
            // These positions are fixed by the constructor: the file menu is the strip's only
            // item, and recent was added third.
            ToolStripMenuItem file = (ToolStripMenuItem)mnuMain.Items[0];
            ToolStripMenuItem recent = (ToolStripMenuItem)file.DropDownItems[2];
            return string.Join(",", new[] { lblTitle.Text, btnSave.Text, m_Tip.GetToolTip(btnSave), txtInput.Text, pnlBox.Text, lblInner.Text }
                .Concat(cbMode.Items.Cast<object>().Select(i => i.ToString()))
                .Concat(lsvFiles.Columns.Cast<ColumnHeader>().Select(c => c.Text))
                .Concat(tabMain.TabPages.Cast<TabPage>().Select(p => p.Text))
                .Concat(new[] { chkAuto.Text, file.Text, file.DropDownItems[0].Text, recent.Text, recent.DropDownItems[0].Text, recent.DropDownItems[1].Text, tsMain.Items[0].Text }));
        }
    }

    public class clsControlLanguageHelperTests : IDisposable
    {
        /// <summary>
        /// Both lines follow Captions' order. In ENGLISH, Eingabe, Kasten, Langsam and the file
        /// names stay German for the reasons noted on the form and in the constructor.
        /// </summary>
        private const string GERMAN = "Titel,Speichern,Datei schreiben,Eingabe,Kasten,Innen,Schnell,Langsam,Datei,Groesse,Allgemein,Mehr,Automatisch,Datei,Oeffnen,Zuletzt,a.txt,b.txt,Drucken";
        private const string ENGLISH = "Title,Save,Write the file,Eingabe,Kasten,Inner,Fast,Langsam,File,Size,General,More,Automatic,File,Open,Recent,a.txt,b.txt,Print";

        /// <summary>
        /// Each instance gets its own GUID-named folder, so no two tests read or delete each
        /// other's descriptor.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly clsLanguage m_Language;
        private readonly frmTest m_Form = new frmTest();

        public clsControlLanguageHelperTests()
        {
            Directory.CreateDirectory(m_Folder);
            // cbMode1 is left out, so that item keeps its recorded original.
            File.WriteAllText(Path.Combine(m_Folder, "app.ENG"), string.Join("\n",
                "[Main]", "Language=English", "LanguageDesc=ENG",
                "[frmTest]", "lblTitle=Title", "btnSave=Save|Write the file", "txtInput=Input", "pnlBox=Box",
                "lblInner=Inner", "cbMode0=Fast", "cbBound0=Red", "lsvFiles_ColumnHeader0=File", "lsvFiles_ColumnHeader1=Size",
                "tpGeneral=General", "tpMore=More", "chkAuto=Automatic", "mnuFile=File", "mnuOpen=Open",
                "mnuRecent=Recent", "tsbPrint=Print", "lblBadge=New", "lblNote=Note"));
            // Created after the file exists. With two arguments German is the built-in default,
            // which the tests return to with SetLanguage("GER").
            m_Language = new clsLanguage(m_Folder, "app");
        }

        public void Dispose()
        {
            m_Form.Dispose();
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void LanguageChangeRewritesFormAndBuiltInLanguageRestoresIt()
        {
            // Object items and bound boxes keep their items; unnamed boxes and lists are not keyed.
            ComboBox cbDay = new ComboBox { Name = "cbDay", Items = { DayOfWeek.Monday } };
            // The file has cbBound0=Red, which would rename this item if bound lists were
            // rewritten; the assertion below expects Rot to remain.
            ComboBox cbBound = new ComboBox { Name = "cbBound", BindingContext = new BindingContext(), DataSource = new[] { "Rot" } };
            // The unnamed boxes and lists have the same empty name and identical content. Because
            // ENGLISH still matches, they do not disturb the named controls.
            m_Form.Controls.AddRange(new Control[] { cbDay, cbBound, new ComboBox { Items = { "Eins" } },
                new ComboBox { Items = { "Zwei" } }, new ListView { Columns = { "Spalte" } }, new ListView { Columns = { "Spalte" } } });
            // Built with the default flag, the helper is active at once, so no Initialize call is
            // needed before SetLanguage.
            new clsControlLanguageHelper(m_Language, m_Form, m_Form.m_Tip);

            m_Language.SetLanguage("ENG");
            Assert.Equal(ENGLISH, m_Form.Captions());
            Assert.Equal(DayOfWeek.Monday, cbDay.Items[0]);
            Assert.Equal("Rot", cbBound.Items[0]);

            // GER has no file, so switching back restores each caption recorded when the helper
            // was built, giving GERMAN exactly.
            m_Language.SetLanguage("GER");
            Assert.Equal(GERMAN, m_Form.Captions());
        }

        [Fact]
        public void UpdateRewritesOnDemandAndRaisesUpdateLanguage()
        {
            clsControlLanguageHelper helper = new clsControlLanguageHelper(m_Language, m_Form, m_Form.m_Tip);
            int updates = 0;
            helper.UpdateLanguage += (s, e) => updates++;
            // With the event suppressed, SetLanguage changes only the selection. The form stays
            // German until Update rewrites it and raises UpdateLanguage once.
            m_Language.SuppressLanguageChangeEvent = true;
            m_Language.SetLanguage("ENG");
            Assert.Equal(GERMAN, m_Form.Captions());

            helper.Update();

            Assert.Equal(ENGLISH, m_Form.Captions());
            Assert.Equal(1, updates);
        }

        [Fact]
        public void InitializeLeavesExcludedControlsAndTheirChildrenAlone()
        {
            // Passing false leaves the helper idle: Update neither rewrites anything nor raises
            // UpdateLanguage until Initialize is called.
            clsControlLanguageHelper helper = new clsControlLanguageHelper(m_Language, m_Form, m_Form.m_Tip, false);
            int updates = 0;
            helper.UpdateLanguage += (s, e) => updates++;
            helper.Update();
            Assert.Equal(0, updates);

            // Excluding tabMain also covers its pages and the chkAuto inside. cbMode keeps Schnell
            // even though cbMode0=Fast exists, as the expected line shows.
            helper.Initialize(m_Form.tabMain, m_Form.cbMode);
            m_Language.SetLanguage("ENG");

            Assert.Equal("Title,Save,Write the file,Eingabe,Kasten,Inner,Schnell,Langsam,File,Size,Allgemein,Mehr,Automatisch,File,Open,Recent,a.txt,b.txt,Print", m_Form.Captions());
        }

        private class ctlBadge : Label { }
        private class ctlNote : Label { }

        /// <summary>
        /// A minimal translator. SetDefault records the original text in DefaultCol under the
        /// control name, and Update looks that name up with the recorded default and uppercases the
        /// result, so lblBadge=New yields NEW.
        /// </summary>
        private class clsUpperTranslator : clsTranslatorBase
        {
            public override void SetDefault(clsControlLanguageHelper helper, Control ctrl, bool forcecontrols = false)
            {
                helper.DefaultCol.Add(ctrl.Name, ctrl.Text);
            }

            public override void Update(clsControlLanguageHelper helper, Control ctrl, bool forcecontrols = false)
            {
                ctrl.Text = helper.GetString(ctrl.Name, helper.DefaultCol[ctrl.Name]).ToUpper();
            }
        }

        [Fact]
        public void AddedTranslatorAndExcludedTypesAreUsed()
        {
            ctlBadge badge = new ctlBadge { Name = "lblBadge", Text = "Neu" };
            ctlNote note = new ctlNote { Name = "lblNote", Text = "Notiz" };
            m_Form.Controls.Add(badge);
            m_Form.Controls.Add(note);
            // AddTranslator is called on the class, and the helper built afterwards already routes
            // ctlBadge through the uppercase translator.
            clsControlLanguageHelper.AddTranslator(typeof(ctlBadge), new clsUpperTranslator());
            clsControlLanguageHelper helper = new clsControlLanguageHelper(m_Language, m_Form, m_Form.m_Tip);
            // Excluding ctlNote after the helper exists still takes effect at the next language
            // change: lblNote=Note is in the file, but Notiz stays.
            helper.StandardTranslator.ExcludeTypeList.Add(typeof(ctlNote));

            m_Language.SetLanguage("ENG");

            Assert.Equal("NEW", badge.Text);
            Assert.Equal("Notiz", note.Text);
            Assert.Equal(ENGLISH, m_Form.Captions());
        }

        [Fact]
        public void DisposedHelperLeavesFormAlone()
        {
            clsControlLanguageHelper helper = new clsControlLanguageHelper(m_Language, m_Form, m_Form.m_Tip);
            int updates = 0;
            helper.UpdateLanguage += (s, e) => updates++;

            // After Dispose, SetLanguage reaches neither the form nor the UpdateLanguage
            // subscribers.
            helper.Dispose();
            m_Language.SetLanguage("ENG");

            Assert.Equal(GERMAN, m_Form.Captions());
            Assert.Equal(0, updates);
        }
    }
}
