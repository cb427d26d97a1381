/*
 * Default translator for controls with no type-specific one. It stores a control's Text, joined
 * with its tooltip by '|', under the control's name, then recurses into child controls through the
 * helper so each child gets its own translator. Update splits the translated string back into text
 * and tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SELBERO.Language.Classes;

namespace SELBERO.Language.Classes.Translator
{
    public class clsTranslatorStandard : clsTranslatorBase
    {
        /// <summary>
        /// Types listed here keep their own text untranslated, but their children are still
        /// visited; only exact types match, so subclasses are not excluded.
        /// </summary>
        private List<Type> m_ExcludeTypeList = null;

        public clsTranslatorStandard()
        {
            this.m_ExcludeTypeList = new List<Type>();

            this.m_ExcludeTypeList.Add(typeof(Panel));
            this.m_ExcludeTypeList.Add(typeof(StatusStrip));
            this.m_ExcludeTypeList.Add(typeof(TextBox));
        }

        public override void SetDefault(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            if (!this.m_ExcludeTypeList.Contains(parent.GetType()))
            {
                string name = parent.Name;

                // A name already stored is not overwritten, so the first control found with that
                // name wins.
                if (!string.IsNullOrEmpty(name) && !helper.DefaultCol.ContainsKey(name))
                {
                    string txt = parent.Text;

                    if (helper.Tooltip != null)
                    {
                        string tip = helper.Tooltip.GetToolTip(parent);

                        if (!string.IsNullOrEmpty(tip))
                        {
                            // For example, Text "Save" with tooltip "Store file" is stored as
                            // "Save|Store file".
                            txt = txt + "|" + tip;
                        }
                    }

                    // A control with empty text and no tooltip stores nothing and is therefore
                    // never updated.
                    if (txt != "")
                    {
                        helper.DefaultCol.Add(parent.Name, txt);
                    }
                }
            }

            // User controls are not entered unless forced; the helper forces only the root it
            // starts from.
            if (forcecontrols || !(parent is UserControl))
            {
                foreach (Control ctrl in parent.Controls)
                {
                    helper.SaveControlDefault(ctrl);
                }
            }
        }

        public override void Update(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            if (!this.m_ExcludeTypeList.Contains(parent.GetType()))
            {
                string name = parent.Name;

                if (!string.IsNullOrEmpty(name) && helper.DefaultCol.ContainsKey(name))
                {
                    // A translated text that itself contains '|' is split too, so only its first
                    // part becomes Text.
                    string[] strs = helper.GetString(name, helper.DefaultCol[name]).Split('|');

                    if (strs.Length >= 1)
                    {
                        parent.Text = strs[0];

                        if (helper.Tooltip != null)
                        {
                            // A string without '|' leaves the existing tooltip as it is.
                            if (strs.Length > 1)
                            {
                                helper.Tooltip.SetToolTip(parent, strs[1]);
                            }
                        }
                    }
                }
            }

            if (forcecontrols || !(parent is UserControl))
            {
                foreach (Control ctrl in parent.Controls)
                {
                    helper.UpdateControl(ctrl);
                }
            }
        }

        public List<Type> ExcludeTypeList
        {
            get
            {
                return m_ExcludeTypeList;
            }
        }
    }
}
