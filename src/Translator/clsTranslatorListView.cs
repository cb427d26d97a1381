/*
 * Translates list view column header texts. SetDefault stores each header's text under a key built
 * from the control name and column index, and Update looks up each key and sets the header to the
 * translated text, with the stored original as fallback.
 */
using System;
using System.Text;

using System.Windows.Forms;
using SELBERO.Language.Classes;

namespace SELBERO.Language.Classes.Translator
{
    public class clsTranslatorListView : clsTranslatorBase
    {
        public override void SetDefault(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            ListView lsv = (ListView)parent;

            foreach (ColumnHeader header in lsv.Columns)
            {
                // Keys look like "lsvFiles_ColumnHeader0"; Add throws if the same list view is
                // saved twice. Unnamed list views cannot be keyed and are skipped.
                if (!string.IsNullOrEmpty(parent.Name))
                {
                    helper.DefaultCol.Add(parent.Name + "_ColumnHeader" + header.Index.ToString(), header.Text);
                }
            }
        }

        public override void Update(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            ListView lsv = (ListView)parent;

            foreach (ColumnHeader header in lsv.Columns)
            {
                // The key must match the one SetDefault built; an unnamed list view gives keys
                // like "_ColumnHeader0" that were never stored, so its headers stay unchanged.
                string name = parent.Name + "_ColumnHeader" + header.Index.ToString();

                if (helper.DefaultCol.ContainsKey(name))
                {
                    header.Text = helper.GetString(name, helper.DefaultCol[name]);
                }
            }
        }
    }
}
