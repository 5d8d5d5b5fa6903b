/*
 * Maps the tZustand table, an article condition, to typed properties using the same
 * index-per-enum-member pattern as the other tables, and adds lookups for one row by key and for
 * all rows. TryMapConditionFromWawi turns a row into a Condition by checking the marketplace codes
 * in a fixed order and, as a last step, the row's name in language 1 via TZustandSprache. The list
 * lookup and the mapping both catch exceptions and log them as warnings instead of throwing.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Enums;
using Draderel.Common.Logging;

#endregion

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Zustand eines Artikels.
    /// </summary>
    [Serializable]
    public sealed class TZustand : WawiTable
    {
        #region Enums

        /// <summary>
        /// Public and used here as filter keys in Where; its order fixes the literal indexes 1 to
        /// 13 used by the properties.
        /// </summary>
        public enum Columns
        {
            ID,
            Suffix,
            Aktiv,
            Color,
            Typ,
            Einschraenkung,
            Code,
            EbayCode,
            AmazonCode,
            Sort,
            LieferantenEntfernen,
            FFNCode,
            DeleteableByUser,
            SCXCondition
        }

        #endregion

        public TZustand()
            : base(typeof(Columns))
        { }

        public override string TableName => "tZustand";

        public string Suffix
        {
            get { return (string)this[1]; }
            set { this[1] = value; }
        }

        /// <summary>
        /// Read and written through DecodeIntBool/EncodeIntBool at index 2, so the column holds a
        /// number; GetAll's active filter compares it against 1.
        /// </summary>
        public bool Aktiv
        {
            get { return DecodeIntBool(2); }
            set { EncodeIntBool(2, value); }
        }

        public string Color
        {
            get { return (string)this[3]; }
            set { this[3] = value; }
        }

        public int Typ
        {
            get { return this.GetValue<int>(4); }
            set { this[4] = value; }
        }

        public int Einschraenkung
        {
            get { return this.GetValue<int>(5); }
            set { this[5] = value; }
        }

        public int Code
        {
            get { return this.GetValue<int>(6); }
            set { this[6] = value; }
        }

        public int EbayCode
        {
            get { return this.GetValue<int>(7); }
            set { this[7] = value; }
        }

        public int AmazonCode
        {
            get { return this.GetValue<int>(8); }
            set { this[8] = value; }
        }

        public int Sort
        {
            get { return this.GetValue<int>(9); }
            set { this[9] = value; }
        }

        public bool LieferantenEntfernen
        {
            get { return DecodeIntBool(10); }
            set { EncodeIntBool(10, value); }
        }

        public int FFNCode
        {
            get { return this.GetValue<int>(11); }
            set { this[11] = value; }
        }

        public int DeleteableByUser
        {
            get { return this.GetValue<int>(12); }
            set { this[12] = value; }
        }

        public int SCXCondition
        {
            get { return this.GetValue<int>(13); }
            set { this[13] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kZustand");
            this.RegisterColumn((int)Columns.Suffix, "cSuffix");
            this.RegisterColumn((int)Columns.Aktiv, "nAktiv");
            this.RegisterColumn((int)Columns.Color, "cColor");
            this.RegisterColumn((int)Columns.Typ, "nTyp");
            this.RegisterColumn((int)Columns.Einschraenkung, "nEinschraenkung");
            this.RegisterColumn((int)Columns.Code, "nCode");
            this.RegisterColumn((int)Columns.EbayCode, "nEbayCode");
            this.RegisterColumn((int)Columns.AmazonCode, "nAmazonCode");
            this.RegisterColumn((int)Columns.Sort, "nSort");
            this.RegisterColumn((int)Columns.LieferantenEntfernen, "nLieferantenEntfernen");
            this.RegisterColumn((int)Columns.FFNCode, "nFFNCode");
            this.RegisterColumn((int)Columns.DeleteableByUser, "nDeletableByUser");
            this.RegisterColumn((int)Columns.SCXCondition, "kSCXCondition");
        }

        /// <summary>
        /// Get the TZustand represented by the given TZustand primary key identifier.
        /// </summary>
        public static TZustand GetFromId(DatabaseConnector wawi, int id)
        {
            // Filters on kZustand equal to id and returns the first matching row via
            // CachedExecuteFirst.
            return CachedExecuteFirst<TZustand>(wawi, wawi.Select<TZustand>().Where(Columns.ID, id));
        }

        /// <summary>
        /// Get all TZustand values from the database.
        /// </summary>
        public static List<TZustand> GetAll(DatabaseConnector wawi, bool onlyActive = false)
        {
            try
            {
                // Without the flag the select has no condition, so inactive rows are included.
                var action = wawi.Select<TZustand>();
                if (onlyActive)
                {
                    // The filter keeps rows whose nAktiv equals 1.
                    action.Where(Columns.Aktiv, 1);
                }
                return CachedExecute<TZustand>(wawi, action);
            }
            catch (Exception ex)
            {
                // Any failure while building or running the query is logged as a warning and
                // swallowed; the caller then gets an empty list, which looks the same as a table
                // with no rows.
                Log.Warning(ex);
            }
            // DEV-6415 zur Sicherheit noch eine Liste erstellen
            return new List<TZustand>();
        }

        /// <summary>
        /// Mappt Zustand anhand von AmazonCode, EbayCode, Code, .. , genau in dieser priorität!
        /// </summary>
        public Condition? TryMapConditionFromWawi(DatabaseConnector wawi)
        {
            // Checks run in strict order: AmazonCode, EbayCode, Code, then the localized name. A
            // code above zero that has no case in its switch does not return but falls through to
            // the next source. Example: AmazonCode 12 with EbayCode 1000 yields Condition.neu from
            // the eBay switch.
            try
            {
                // Amazon codes 1 to 4 and 5 to 8 map to the same four conditions; 9 and 11 both
                // give neu and 10 gives NewWithDefects.
                if (AmazonCode > 0)
                {
                    switch (AmazonCode)
                    {
                        case 1: return Condition.wieNeu; // Fast wie Neu
                        case 2: return Condition.sehrGut;
                        case 3: return Condition.gut;
                        case 4: return Condition.akzeptabel; // Gebraucht

                        case 5: return Condition.wieNeu; // Fast wie neu (DE Only)
                        case 6: return Condition.sehrGut;
                        case 7: return Condition.gut;
                        case 8:return Condition.akzeptabel; // Gebraucht

                        case 9: return Condition.neu; // Neu (DE only)
                        case 10: return Condition.NewWithDefects;
                        case 11: return Condition.neu; // NEU
                    }
                }
                // Several eBay codes share a result: 2000 and 2500 give überholt, 3000 and 5000
                // give gut. A zero or negative code skips this block.
                if(EbayCode > 0)
                {
                    switch (EbayCode)
                    {
                        case 1000: return Condition.neu; //  = NEW                                    
                        case 1500: return Condition.NewOther; //  = NEW_OTHER                          
                        case 1750: return Condition.NewWithDefects; //  = NEW_DEFECTS                         
                        case 2000: return Condition.überholt;
                        case 2500: return Condition.überholt; //  = REFURB      Renoviert                       
                        case 2750: return Condition.wieNeu; //  = LIKE_NEW    Wie neu                         
                        case 3000: return Condition.gut;
                        case 4000: return Condition.sehrGut;
                        case 5000: return Condition.gut;
                        case 6000: return Condition.akzeptabel; //  = ACCEPTABLE Akzeptabel             
                        case 7000: return Condition.UsedPoor;
                    }
                }
                // Only codes 1 to 4 are mapped; any other positive value falls through to the name
                // lookup.
                if(Code > 0)
                {
                    switch (Code)
                    {
                        case 1: return Condition.UsedPoor; // Makuliert!!
                        case 2: return Condition.neu; // Neu
                        case 3: return Condition.überholt; // Neuwertig
                        case 4: return Condition.gut; // Gebraucht
                    }
                }
                
                // Fallback when no code matched: the name row for this Id with language key 1.
                // This is the only step that uses the wawi connector.
                var zustand = TZustandSprache.Get(wawi, this.Id, 1);
                // A missing row or a name without content skips this step and ends in null.
                if (zustand != null && zustand.Name.HasContent(false))
                {
                    return Artikel.GetConditionFromString(zustand.Name);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step, including the database lookup, are logged and turn
                // into a null result rather than propagating.
                Log.Warning(ex);
            }

            // Null means no source produced a condition: every code was zero or unmatched and
            // there was no usable name.
            return null;
        }
    }
}
