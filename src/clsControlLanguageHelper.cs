/*
 * Binds one form or control tree to a clsLanguage. Initialize records each translatable text of
 * the tree as a default keyed by name and subscribes to LanguageChanged; each change then walks
 * the tree again and writes translated texts, looked up with the root's type name as section.
 * Translators are chosen per exact control type from a shared static table, falling back to the
 * standard translator. Initialize must run before SaveControlDefault or UpdateControl, since the
 * exclude list it creates also marks the helper as initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

using SELBERO.Language.Classes.General;
using SELBERO.Language.Classes.Translator;

namespace SELBERO.Language.Classes
{
    public class clsControlLanguageHelper:clsBaseClass
    {
        #region Private Variables
        private List<Component> m_ExcludeControlList = null;
        #endregion

        #region Private Static Variables
        /// <summary>
        /// Shared by all helpers and keyed by exact type, so a derived control type falls back to
        /// the standard translator unless it is registered itself.
        /// </summary>
        private static Dictionary<Type, clsTranslatorBase> m_TranslatorList = null;
        private static clsTranslatorStandard m_StandardTranslator = null;
        #endregion

        #region Static Constructor
        static clsControlLanguageHelper()
        {
            // Set default Translator...
            m_StandardTranslator = new clsTranslatorStandard();

            m_TranslatorList = new Dictionary<Type, clsTranslatorBase>();
            m_TranslatorList.Add(typeof(ComboBox), new clsTranslatorComboBox());
            m_TranslatorList.Add(typeof(ListView), new clsTranslatorListView());
            m_TranslatorList.Add(typeof(TabControl), new clsTranslatorTabControl());
            // MenuStrip needs its own entry because lookups do not follow inheritance.
            m_TranslatorList.Add(typeof(MenuStrip), new clsTranslatorToolStrip());
            m_TranslatorList.Add(typeof(ToolStrip), new clsTranslatorToolStrip());
        }

        #endregion

        #region Contructors
        public clsControlLanguageHelper(clsLanguage language, Control parent, ToolTip tooltip = null, bool initialize = true)
        {
            this.m_DefaultCol = new Dictionary<string, string>();

            this.m_Language = language;
            this.m_Parent = parent;
            this.m_Tooltip = tooltip;

            // The lookup section is the parent's runtime type name; a form of class MainForm, for
            // example, reads section "MainForm".
            this.m_Name = this.m_Parent.GetType().Name;

            if (initialize)
            {
                this.Initialize();
            }
        }
        #endregion

        #region Private Variables

        private Dictionary<string, string> m_DefaultCol = null;
        private Control m_Parent = null;
        private ToolTip m_Tooltip = null;
        private string m_Name = "";
        private clsLanguage m_Language = null;

        #endregion

        protected override bool Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.m_Language != null)
                {
                    // Unhooking stops the language from calling this helper and from keeping it
                    // reachable through the delegate.
                    this.m_Language.LanguageChanged -= this.Language_LanguageChanged;
                }
            }

            this.m_Language = null;

            return base.Dispose(disposing);
        }

        #region Events
        public event EventHandler UpdateLanguage;

        protected void OnUpdateLanguage(EventArgs e)
        {
            if (this.UpdateLanguage != null)
            {
                this.UpdateLanguage(this, e);
            }
        }
        #endregion

        #region Event Handlers

        private void Language_LanguageChanged(object sender, EventArgs e)
        {
            this.Update();
        }

        #endregion

        #region Public Methods
        public static void AddTranslator(Type type, clsTranslatorBase translator)
        {
            // The first registration for a type wins and later ones are ignored; the change
            // applies to every helper.
            if (!m_TranslatorList.ContainsKey(type))
            {
                m_TranslatorList.Add(type, translator);
            }
        }

        /// <summary>
        /// Defaults are saved only on the first call; later calls ignore the new exclusions and
        /// keep the handler subscribed once, so Dispose unhooks it.
        /// </summary>
        public void Initialize(params Component[] excluedctrls)
        {
            if (this.m_ExcludeControlList == null)
            {
                this.m_ExcludeControlList = new List<Component>();

                if (excluedctrls != null)
                {
                    foreach (Component comp in excluedctrls)
                    {
                        this.m_ExcludeControlList.Add(comp);
                    }
                }

                SaveControlDefault(this.m_Parent, true);
            }

            this.m_Language.LanguageChanged -= this.Language_LanguageChanged;
            this.m_Language.LanguageChanged += this.Language_LanguageChanged;
        }

        public void SaveControlDefault(Control parent, bool force = false)
        {
            // An excluded component is skipped together with its whole subtree, since children are
            // reached only through its translator.
            if (!this.m_ExcludeControlList.Contains(parent))
            {
                Type type = parent.GetType();

                // The StandardTranslator setter can replace this; if it is set to null,
                // unregistered types are skipped entirely.
                clsTranslatorBase translator = m_StandardTranslator;

                if (m_TranslatorList.ContainsKey(type))
                {
                    translator = m_TranslatorList[type];
                }

                if (translator != null)
                {
                    translator.SetDefault(this, parent, force);
                }
            }
        }

        public void UpdateControl(Control parent, bool force = false)
        {
            if (!this.m_ExcludeControlList.Contains(parent))
            {
                Type type = parent.GetType();

                clsTranslatorBase translator = m_StandardTranslator;

                if (m_TranslatorList.ContainsKey(type))
                {
                    translator = m_TranslatorList[type];
                }

                if (translator != null)
                {
                    translator.Update(this, parent, force);
                }
            }
        }

        public string GetString(string name, string defvalue)
        {
            string ret = defvalue;

            // After Dispose the language is cleared, so the stored original text is returned.
            if (this.m_Language != null)
            {
                ret = this.m_Language.GetString(this.m_Name, name, defvalue);
            }
            else
            {
                ret = defvalue;
            }

            return ret;
        }

        public void Update()
        {
            // Before Initialize there are no defaults, so nothing is updated and no event fires.
            if (this.m_ExcludeControlList != null)
            {
                // Forced so the root is entered even when it is a UserControl.
                UpdateControl(this.m_Parent, true);

                this.OnUpdateLanguage(new EventArgs());
            }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// The field is static, so setting it through any instance changes the fallback for all
        /// helpers.
        /// </summary>
        public clsTranslatorStandard StandardTranslator
        {
            get { return m_StandardTranslator; }
            set { m_StandardTranslator = value; }
        }

        public ToolTip Tooltip
        {
            get { return m_Tooltip; }
        }

        public Dictionary<string,string> DefaultCol
        {
            get {return m_DefaultCol;}
        }
        #endregion
    }
}
