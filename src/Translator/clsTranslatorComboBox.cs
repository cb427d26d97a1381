using System.Text;

using System.Windows.Forms;
using SELBERO.Language.Classes;

namespace SELBERO.Language.Classes.Translator
{
    public class clsTranslatorComboBox : clsTranslatorBase
    {
        public override void SetDefault(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            ComboBox cb = parent as ComboBox;

            // Keys are name plus index, e.g. "cbMode0", "cbMode1"; a duplicate key throws, so
            // saving the same box twice fails. Unnamed boxes cannot be keyed and are skipped.
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (!string.IsNullOrEmpty(cb.Name))
                {
                    helper.DefaultCol.Add(cb.Name + i.ToString(), cb.Items[i].ToString());
                }
            }
        }

        public override void Update(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            ComboBox cb = (ComboBox)parent;

            for (int i = 0; i < cb.Items.Count; i++)
            {
                string name = cb.Name + i.ToString();

                // Only string items of an unbound box are replaced; object items and the items of a
                // box with a DataSource are left as they are.
                if (helper.DefaultCol.ContainsKey(name) && cb.DataSource == null && cb.Items[i] is string)
                {
                    // Matching is by position, so items inserted or removed after saving shift the
                    // translations.
                    cb.Items[i] = helper.GetString(name, helper.DefaultCol[name]);
                }
            }
        }
    }
}
