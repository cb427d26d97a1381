/*
 * Translates a tab control by handing each tab page to the helper, which picks the page's
 * translator, the standard one unless one is registered for TabPage, so page captions and their
 * children are both saved and updated.
 */
using System.Windows.Forms;
using SELBERO.Language.Classes;

namespace SELBERO.Language.Classes.Translator
{
    public class clsTranslatorTabControl : clsTranslatorBase
    {
        public override void SetDefault(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            TabControl tb = parent as TabControl;

            foreach (TabPage page in tb.TabPages)
            {
                helper.SaveControlDefault(page);
            }
        }

        public override void Update(clsControlLanguageHelper helper, Control parent, bool forcecontrols = false)
        {
            TabControl tb = parent as TabControl;
            foreach (TabPage page in tb.TabPages)
            {
                helper.UpdateControl(page);
            }
        }
    }
}
