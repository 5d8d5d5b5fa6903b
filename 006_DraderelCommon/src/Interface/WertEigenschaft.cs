/*
 * Models a property paired with one of its values and converts lists of such pairs to and from a
 * flat text form. Each entry is written as eigenschaftId:eigenschaftName=wertId:wertName, and
 * entries are joined by semicolons. Info chooses whether ids, names or both are filled in. The two
 * FromString overloads parse that form back: one builds a fresh list, and one merges into an
 * existing list by position. Sorting for the text form relies on the CompareTo pair, which orders
 * by the base property first and then by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    /// <summary>
    /// Adds a value to the property fields inherited from EigenschaftBase. Wert is non-null after
    /// every constructor except when null is passed as the value to the two-argument one.
    /// </summary>
    [Serializable]
    public class WertEigenschaft
        : EigenschaftBase,
          IComparable<WertEigenschaft>
    {
        // Eigenschaft
        public Eigenschaftswert Wert { get; set; }

        // CTOR
        public WertEigenschaft()
        {
            Wert = new Eigenschaftswert();
        }

        public WertEigenschaft(EigenschaftBase eigenschaft)
            : this(eigenschaft, new Eigenschaftswert())
        { }

        public WertEigenschaft(EigenschaftBase eigenschaft, Eigenschaftswert wert)
        {
            // Copies only WawiId and Name from the source property, while the value reference is
            // stored as passed.
            WawiId = eigenschaft.WawiId;
            Name = eigenschaft.Name;
            Wert = wert;
        }

        public WertEigenschaft(long eigenschaftId, long wertId)
        {
            // Builds an id-only entry, so Name keeps its default from EigenschaftBase.
            WawiId = eigenschaftId;
            Wert = new Eigenschaftswert(wertId);
        }

        public WertEigenschaft(string eigenschaftName, string wertName)
        {
            Name = eigenschaftName;
            Wert = new Eigenschaftswert(wertName);
        }

        // ToString
        public override string ToString()
        {
            // Falls back to the bracketed id when Name is null. For example, WawiId 5 with no name
            // gives "[5]=" followed by the value's text.
            return (Name ?? "[" + WawiId + "]") + "=" + Wert?.ToString();
        }

        // Vergleiche
        public override int CompareTo(object obj)
        {
            // A non-WertEigenschaft argument reaches the typed overload as null. A tie there is
            // then broken by the base comparison on the original object.
            int result = CompareTo(obj as WertEigenschaft);
            if (result == 0)
            {
                result = base.CompareTo(obj);
            }
            return result;
        }

        public int CompareTo(WertEigenschaft other)
        {
            int result = base.CompareTo(other);
            // The values decide only when the base comparison ties and both sides carry a value;
            // otherwise the base result stands.
            if (result == 0 && Wert != null && other.Wert != null)
            {
                return Wert.CompareTo(other.Wert);
            }
            return result;
        }

        // Statische Methoden
        public static string ToString(List<WertEigenschaft> eigenschaften, Info info)
        {
            var result = new System.Text.StringBuilder();

            // Sorts the caller's list in place through IComparable<WertEigenschaft>, so the output
            // order follows the comparison rather than the input order.
            eigenschaften.Sort();

            // Fields that Info leaves out stay empty, so every entry keeps both colons. Info.Id
            // gives 5:=7:, Info.Name gives :Color=:Red, and Info.Both gives 5:Color=7:Red.
            string eigenschaftId = string.Empty;
            string eigenschaftName = string.Empty;
            string wertId = string.Empty;
            string wertName = string.Empty;

            switch (info)
            {
                case Info.Id:
                    foreach (var item in eigenschaften)
                    {
                        eigenschaftId = item.WawiId.ToString();
                        wertId = item.Wert.WawiId.ToString();
                        // A separator goes before every entry except the first, so the string has
                        // no leading or trailing semicolon.
                        if (result.Length > 0)
                        {
                            result.Append(";");
                        }
                        result.AppendFormat("{0}:{1}={2}:{3}", eigenschaftId, eigenschaftName, wertId, wertName);
                    }
                    break;
                case Info.Name:
                    foreach (var item in eigenschaften)
                    {
                        eigenschaftName = item.Name;
                        wertName = item.Wert.Wert;

                        if (result.Length > 0)
                        {
                            result.Append(";");
                        }
                        result.AppendFormat("{0}:{1}={2}:{3}", eigenschaftId, eigenschaftName, wertId, wertName);
                    }
                    break;
                case Info.Both:
                    foreach (var item in eigenschaften)
                    {
                        eigenschaftId = item.WawiId.ToString();
                        wertId = item.Wert.WawiId.ToString();
                        eigenschaftName = item.Name;
                        wertName = item.Wert.Wert;

                        if (result.Length > 0)
                        {
                            result.Append(";");
                        }
                        result.AppendFormat("{0}:{1}={2}:{3}", eigenschaftId, eigenschaftName, wertId, wertName);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(info), info, null);
            }
            return result.ToString();
        }

        public static List<WertEigenschaft> FromString(string text)
        {
            var result = new List<WertEigenschaft>();
            // Null or empty text yields an empty list instead of a split on null.
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            foreach (string komma in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // RemoveEmptyEntries drops blank halves. A segment such as "5:Color=", or one with
                // a second '=', therefore has a part count other than two and is skipped.
                var dp = komma.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                if (dp.Length == 2)
                {
                    var eintrag = new WertEigenschaft();
                    var eig = dp[0].Split(':');
                    // A side is used only when it holds exactly one colon. Otherwise, for example
                    // when a name contains ':', that side keeps its defaults while the entry is
                    // still added.
                    if (eig.Length == 2)
                    {
                        eig[0].TryParse(long.Parse, id => eintrag.WawiId = id);
                        eintrag.Name = eig[1];
                    }
                    var wert = dp[1].Split(':');
                    if (wert.Length == 2)
                    {
                        wert[0].TryParse(long.Parse, id => eintrag.Wert.WawiId = id);
                        eintrag.Wert.Wert = wert[1];
                    }

                    result.Add(eintrag);
                }
            }

            return result;
        }

        public static void FromString(string text, List<WertEigenschaft> eigenschaften)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Segments are matched to list entries by position. Index i counts every non-empty
            // segment, so a malformed segment at i is skipped and leaves eigenschaften[i]
            // untouched.
            var doppelpunkte = text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < doppelpunkte.Length; i++)
            {
                var dp = doppelpunkte[i].Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                if (dp.Length == 2)
                {
                    // Existing entries are updated in place, and any entries past the last segment
                    // are left as they are.
                    if (i < eigenschaften.Count)
                    {
                        var eintrag = eigenschaften[i];
                        var eig = dp[0].Split(':');
                        if (eig.Length == 2)
                        {
                            eig[0].TryParse(long.Parse, id => eintrag.WawiId = id);
                            // An existing name is replaced only when HasContent holds for the
                            // parsed one, whereas new entries below take the name as given.
                            if (eig[1].HasContent())
                                eintrag.Name = eig[1];
                        }
                        var wert = dp[1].Split(':');
                        if (wert.Length == 2)
                        {
                            // The value side follows the same rules: its id goes into Wert.WawiId,
                            // and its text replaces Wert.Wert only when HasContent holds.
                            wert[0].TryParse(long.Parse, id => eintrag.Wert.WawiId = id);
                            if (wert[1].HasContent())
                                eintrag.Wert.Wert = wert[1];
                        }
                    }
                    else
                    {
                        // Segments beyond the end of the list become new entries. They are built
                        // the same way as in the single-argument FromString and appended in text
                        // order.
                        var eintrag = new WertEigenschaft();
                        var eig = dp[0].Split(':');
                        if (eig.Length == 2)
                        {
                            eig[0].TryParse(long.Parse, id => eintrag.WawiId = id);
                            eintrag.Name = eig[1];
                        }
                        var wert = dp[1].Split(':');
                        if (wert.Length == 2)
                        {
                            wert[0].TryParse(long.Parse, id => eintrag.Wert.WawiId = id);
                            eintrag.Wert.Wert = wert[1];
                        }

                        eigenschaften.Add(eintrag);
                    }
                }
            }
        }
    }
}
