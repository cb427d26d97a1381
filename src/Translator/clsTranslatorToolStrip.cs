/*
 * Translates tool strip and menu strip items, which are not controls and so are not reached by
 * child-control recursion. SetDefault walks each item and, recursively, its dropdown items,
 * storing each item's text under its name; Update walks the same tree and applies the translated
 * text. Separators are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using SELBERO.Language.Classes;

namespace SELBERO.Language.Classes.Translator
{
    public class clsTranslatorToolStrip : clsTranslatorBase
    {
        /// <summary>
        /// Item types whose text is left alone; matching is by exact type.
        /// </summary>
        private List<Type> m_ExcludeList = null;

        public clsTranslatorToolStrip()
        {
            this.m_ExcludeList = new List<Type>();
            this.m_ExcludeList.Add(typeof(ToolStripSeparator));
        }

        private void SetDefaultToolStripItem(clsControlLanguageHelper helper, ToolStripItem item)
        {
            if (!this.m_ExcludeList.Contains(item.GetType()))
            {
                // A name already stored stops recursion too, so a dropdown's sub-items are not
                // saved when its own name is taken; unnamed items cannot be keyed and are skipped.
                if (!string.IsNullOrEmpty(item.Name) && !helper.DefaultCol.ContainsKey(item.Name))
                {
                    helper.DefaultCol.Add(item.Name, item.Text);

                    if (item is ToolStripDropDownItem)
                    {
                        foreach (ToolStripItem subitem in ((ToolStripDropDownItem)item).DropDownItems)
                        {
                            this.SetDefaultToolStripItem(helper, subitem);
                        }
                    }
                }
            }
        }

        private void UpdateToolStripItem(clsControlLanguageHelper helper, ToolStripItem item)
        {
            if (!this.m_ExcludeList.Contains(item.GetType()))
            {
                // Items with no stored default are left as they are, and their sub-items are not
                // visited either.
                if (helper.DefaultCol.ContainsKey(item.Name))
                {
                    // The stored original is passed as the fallback for a missing translation.
                    item.Text = helper.GetString(item.Name, helper.DefaultCol[item.Name]);

                    if (item is ToolStripDropDownItem)
                    {
                        foreach (ToolStripItem subitem in ((ToolStripDropDownItem)item).DropDownItems)
                        {
                            this.UpdateToolStripItem(helper, subitem);
                        }
                    }
                }
            }
        }

        public override void SetDefault(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            // The cast limits this translator to ToolStrip and its subclasses, such as MenuStrip,
            // which the helper registers separately.
            ToolStrip strip = (ToolStrip)parent;

            foreach (ToolStripItem item in strip.Items)
            {
                SetDefaultToolStripItem(helper, item);
            }
        }

        public override void Update(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            ToolStrip strip = (ToolStrip)parent;

            foreach (ToolStripItem item in strip.Items)
            {
                this.UpdateToolStripItem(helper, item);
            }
        }
    }
}
