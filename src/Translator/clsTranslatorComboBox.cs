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
            // saving the same box twice fails.
            for (int i = 0; i < cb.Items.Count; i++)
            {
                helper.DefaultCol.Add(cb.Name + i.ToString(), cb.Items[i].ToString());
            }
        }

        public override void Update(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            ComboBox cb = (ComboBox)parent;

            for (int i = 0; i < cb.Items.Count; i++)
            {
                string name = cb.Name + i.ToString();

                if (helper.DefaultCol.ContainsKey(name))
                {
                    // Matching is by position, so items inserted or removed after saving shift the
                    // translations.
                    cb.Items[i] = helper.GetString(name, helper.DefaultCol[name]);
                }
            }
        }
    }
}
