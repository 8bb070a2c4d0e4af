/*
 * The current locale, taken from the device language; OnLocalizationChange tells of a switch.
 */
using System;
using UnityEngine;

namespace Assets._Scripts.All
{
    public static class Localization
    {
        public static event Action<Local> OnLocalizationChange;

        /// <summary>
        /// Read again from Application.systemLanguage on every access, so nothing is cached here.
        /// </summary>
        public static Local Local
        {
            get
            {
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.English: return Local.ENG;
                    case SystemLanguage.Spanish: return Local.ISP;
                    case SystemLanguage.Portuguese: return Local.PORT;
                    case SystemLanguage.Russian: return Local.RUS;
                    case SystemLanguage.French: return Local.FRA;
                    // Any other system language, German included, gives none; ExitPanel then falls
                    // back to English.
                    default: return Local.none;
                }
            }
        }
    }
}
