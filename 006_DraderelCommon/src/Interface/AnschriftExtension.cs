/*
 * Chooses a debtor collective account number for an Anschrift from ShopSettings, using the first
 * letter of the last name.
 */
using System;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    public static class AnschriftExtension
    {
        /// <summary>
        /// Checks shopSettings first, then returns 0 for an empty or null Nachname before any
        /// setting is read. A null anschrift fails when Nachname is read.
        /// </summary>
        public static int GetDebitorenNummer(this Anschrift anschrift, ShopSettings shopSettings)
        {
            if (shopSettings == null)
            {
                throw new ArgumentNullException(nameof(shopSettings));
            }

            if (anschrift.Nachname.IsNullOrEmpty())
            {
                return 0;
            }

            // ToUpperInvariant makes 'm' and 'M' pick the same setting. Umlauts such as 'Ä',
            // digits and punctuation match none of the A–Z cases and use the _Other setting. Every
            // case passes "000000000" to WithFallback.
            var iDebNr = char.ToUpperInvariant(anschrift.Nachname[0]) switch
            {
                'A' => shopSettings.DebitorSammelkontenNachname_A.WithFallback("000000000"),
                'B' => shopSettings.DebitorSammelkontenNachname_B.WithFallback("000000000"),
                'C' => shopSettings.DebitorSammelkontenNachname_C.WithFallback("000000000"),
                'D' => shopSettings.DebitorSammelkontenNachname_D.WithFallback("000000000"),
                'E' => shopSettings.DebitorSammelkontenNachname_E.WithFallback("000000000"),
                'F' => shopSettings.DebitorSammelkontenNachname_F.WithFallback("000000000"),
                'G' => shopSettings.DebitorSammelkontenNachname_G.WithFallback("000000000"),
                'H' => shopSettings.DebitorSammelkontenNachname_H.WithFallback("000000000"),
                'I' => shopSettings.DebitorSammelkontenNachname_I.WithFallback("000000000"),
                'J' => shopSettings.DebitorSammelkontenNachname_J.WithFallback("000000000"),
                'K' => shopSettings.DebitorSammelkontenNachname_K.WithFallback("000000000"),
                'L' => shopSettings.DebitorSammelkontenNachname_L.WithFallback("000000000"),
                'M' => shopSettings.DebitorSammelkontenNachname_M.WithFallback("000000000"),
                'N' => shopSettings.DebitorSammelkontenNachname_N.WithFallback("000000000"),
                'O' => shopSettings.DebitorSammelkontenNachname_O.WithFallback("000000000"),
                'P' => shopSettings.DebitorSammelkontenNachname_P.WithFallback("000000000"),
                'Q' => shopSettings.DebitorSammelkontenNachname_Q.WithFallback("000000000"),
                'R' => shopSettings.DebitorSammelkontenNachname_R.WithFallback("000000000"),
                'S' => shopSettings.DebitorSammelkontenNachname_S.WithFallback("000000000"),
                'T' => shopSettings.DebitorSammelkontenNachname_T.WithFallback("000000000"),
                'U' => shopSettings.DebitorSammelkontenNachname_U.WithFallback("000000000"),
                'V' => shopSettings.DebitorSammelkontenNachname_V.WithFallback("000000000"),
                'W' => shopSettings.DebitorSammelkontenNachname_W.WithFallback("000000000"),
                'X' => shopSettings.DebitorSammelkontenNachname_X.WithFallback("000000000"),
                'Y' => shopSettings.DebitorSammelkontenNachname_Y.WithFallback("000000000"),
                'Z' => shopSettings.DebitorSammelkontenNachname_Z.WithFallback("000000000"),
                _ => shopSettings.DebitorSammelkontenNachname_Other.WithFallback("000000000"),
            };

            // The chosen text is parsed with int.Parse, and 0 is passed as the value for a failed
            // parse. For example, "000000000" parses to 0. A number above 2147483647, such as any
            // ten-digit value starting with 3, does not fit an int and makes int.Parse throw.
            return TextUtils.CatchParseErrors(iDebNr, int.Parse, 0);
        }
    }
}
