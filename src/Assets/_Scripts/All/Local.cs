/*
 * Locales for Localization. ExitPanel translates ISP, PORT, RUS and FRA, and falls back to English
 * for the rest.
 */
namespace Assets._Scripts.All
{
    public enum Local
    {
        ENG,
        ISP,
        ITAL,
        GER,
        POL,
        PORT,
        RUS,
        FRA,
        GRES,
        CHI,
        CHE,
        DAU,
        none
    }
}
