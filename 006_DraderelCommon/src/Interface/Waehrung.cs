/*
 * Lists currencies as int values numbered by position, so EURO is 0, USDOLLAR 1 and HRYWNA 41,
 * with Unknown last at 42.
 */
namespace Draderel.Common.Interface
{
    #region Waehrung
    public enum Waehrung
    {
        /// <summary>
        /// EURO, being 0, is also what an unset Waehrung field holds, so a missing currency reads
        /// as EURO rather than Unknown.
        /// </summary>
        EURO,
        USDOLLAR,
        POUND,
        SWISSFRANC,
        WIREURO,
        WIRFRANC,
        DANISHKRONE,
        WON,
        MEXPESO,
        NORWEGIANKRONE,
        ZLOTY,
        ROMANIANLEU,
        RUSSIANROUBLE,
        LIRA,
        FORINT,
        YEN,
        YUAN,
        SWEDISHKRONA,
        LEV,
        CZECHKORUNA,
        LITAS,
        CROATIANKUNA,
        AUSTRALIANDOLLAR,
        BRASILIANREAL,
        CANADIANDOLLAR,
        HONGKONGDOLLAR,
        INDONESIANRUPIAH,
        SHEKEL,
        INDIANRUPEE,
        MALAYSIANRINGGIT,
        NEWZEALANDDOLLAR,
        PHILLIPINEPESO,
        SINGAPOREDOLLAR,
        BAHT,
        RAND,
        VAEDirham,
        AFGHANI,
        OSTKARIBISCHERDOLLAR,
        LEK,
        EGYPTPOUND,
        SERBIANDINAR,
        HRYWNA,
        // No currency given, appended so stored numbers stay valid.
        Unknown
    }

    #endregion
}
