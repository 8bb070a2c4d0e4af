/*
 * Shows a localized "Exit?" prompt on a Panel. Awake fills the label from the current locale and
 * subscribes to locale changes, so the text follows later switches. TextInit maps ISP, PORT, RUS
 * and FRA to their own word. Every other locale, including none, gets English. A question mark is
 * then appended, so FRA gives "Sortie?".
 */
using UnityEngine;
using UnityEngine.UI;

using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;

namespace Assets._Scripts.Menu
{
    internal class ExitPanel : Panel
    {
        public Text     Text;

        void Awake()
        {
            TextInit(Localization.Local);
            Localization.OnLocalizationChange += TextInit;
        }
        void OnDestroy()
        {
            Localization.OnLocalizationChange -= TextInit;
        }
        void TextInit(Local local)
        {
            string name;

            switch (local)
            {
                case Local.ISP:
                name = "Salida";
                break;
                case Local.PORT:
                name = "Saída";
                break;
                case Local.RUS:
                name = "Выйти";
                break;
                case Local.FRA:
                name = "Sortie";
                break;
                default:
                name = "Exit";
                break;
            }

            Text.text = name + "?";
        }
    }
}
