/*
 * Builds a German-captioned form in code and connects it to the language classes so its captions
 * can be switched while it runs. A clsLanguage reads the "Example" descriptors under the startup
 * folder, its language names fill the chooser, and a clsControlLanguageHelper over the form and
 * its tooltip rewrites the controls. The helper is created inactive and started by Initialize,
 * which also exempts the chooser. The command-line id is applied first, then the chooser is
 * synced, and only after that is its change handler attached.
 */
using System;
using System.Windows.Forms;
using SELBERO.Language.Classes;

namespace SELBERO.Language.Example
{
    /// <summary>
    /// Example form built in code: its captions are German, the built-in language; LANGUAGE/Example.ENG
    /// holds the English ones, keyed by control name in the section named after this class.
    /// </summary>
    public class frmExample : Form
    {
        private clsLanguage m_Language = null;
        private clsControlLanguageHelper m_LanguageHelper = null;
        /// <summary>
        /// DropDownList lets the user pick only listed entries, so the index passed to SetLanguage
        /// stays within the language list.
        /// </summary>
        private ComboBox cbLanguage = new ComboBox { Name = "cbLanguage", DropDownStyle = ComboBoxStyle.DropDownList };

        public frmExample(string languageid)
        {
            this.Name = "frmExample";
            this.Text = "Beispiel";
            this.ClientSize = new System.Drawing.Size(240, 360);

            ToolTip tooltip = new ToolTip();
            Button btnApply = new Button { Name = "btnApply", Text = "Übernehmen", AutoSize = true };
            // As the helper tests show, a file value written as caption|tooltip sets both the
            // button text and this tooltip.
            tooltip.SetToolTip(btnApply, "Den Namen übernehmen");
            ComboBox cbColor = new ComboBox { Name = "cbColor" };
            // Items are looked up by control name plus position, here cbColor0 to cbColor2.
            cbColor.Items.AddRange(new object[] { "Rot", "Grün", "Blau" });
            ListView lsvFiles = new ListView { Name = "lsvFiles", View = View.Details, Width = 210, Height = 60 };
            // Columns are keyed by list name, _ColumnHeader and index, such as
            // lsvFiles_ColumnHeader1.
            lsvFiles.Columns.Add("Datei", 120);
            lsvFiles.Columns.Add("Größe", 80);
            TabControl tabMain = new TabControl { Name = "tabMain", Width = 210, Height = 80 };
            tabMain.TabPages.Add(new TabPage("Allgemein") { Name = "tpGeneral" });
            tabMain.TabPages.Add(new TabPage("Extras") { Name = "tpExtras" });
            tabMain.TabPages[0].Controls.Add(new CheckBox { Name = "chkAutoSave", Text = "Automatisch speichern", AutoSize = true });
            ToolStripMenuItem mnuFile = new ToolStripMenuItem("Datei") { Name = "mnuFile" };
            mnuFile.DropDownItems.Add(new ToolStripMenuItem("Beenden", null, (s, e) => this.Close()) { Name = "mnuExit" });
            MenuStrip mnuMain = new MenuStrip { Name = "mnuMain" };
            mnuMain.Items.Add(mnuFile);

            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] { cbLanguage, new Label { Name = "lblName", Text = "Name:" },
                new TextBox { Name = "txtName", Text = "Muster" }, btnApply, cbColor, lsvFiles, tabMain });
            this.Controls.Add(flow);
            this.Controls.Add(mnuMain);

            // The chooser lists the languages and is kept out of the translation.
            m_Language = new clsLanguage(Application.StartupPath, "Example");
            cbLanguage.Items.AddRange(m_Language.LanguageNameList.ToArray());
            m_LanguageHelper = new clsControlLanguageHelper(m_Language, this, tooltip, false);
            m_LanguageHelper.Initialize(cbLanguage);

            if (languageid != null)
            {
                m_Language.SetLanguage(languageid);
            }
            // The chooser's positions are the language indices. Syncing it before the handler is
            // attached keeps this assignment from calling SetLanguage a second time.
            cbLanguage.SelectedIndex = m_Language.SelectedIndex;
            cbLanguage.SelectedIndexChanged += (s, e) => m_Language.SetLanguage(cbLanguage.SelectedIndex);
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new frmExample(args.Length > 0 ? args[0] : null));
        }
    }
}
