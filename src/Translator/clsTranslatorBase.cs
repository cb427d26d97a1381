/*
 * Contract for per-control-type translators: SetDefault records a control's original texts in the
 * helper, and Update writes the translated texts back.
 */
using System.Windows.Forms;

using SELBERO.Language.Classes;

namespace SELBERO.Language.Classes.Translator
{
    public abstract class clsTranslatorBase
    {
        public abstract void SetDefault(clsControlLanguageHelper helper, Control ctrl, bool forcecontrols = false);
        public abstract void Update(clsControlLanguageHelper helper, Control ctrl, bool forcecontrols = false);

        public clsTranslatorBase()
        {
        }
    }
}
