/*
 * Maps rows of Verkauf.tExterneRechnungDokument, each tied to an external invoice through
 * kExterneRechnung, that hold a document as a link in cUrl, as raw bytes in bContent, or both.
 * TExterneRechnungDokument is the full row mapping and offers a fetch of only the bytes by key.
 * TExterneRechnungDokumentFilledCheck maps the same table a second time, with two computed 0/1
 * columns, so the kind of document can be told without loading the bytes. The public
 * GetDokumentTyp overloads delegate to that helper, and both layers catch and log exceptions, so
 * callers get None rather than an exception for missing rows and failures.
 */
namespace Draderel.Wawi.CYLATRO.NewTable {
    using System;
    using Draderel.Common.Database;
    
    [global::System.Serializable()]
    public sealed class TExterneRechnungDokument : WawiTable {
        
        /// <summary>
        /// The Columns enum passed here supplies the slot indices: every accessor below reads and
        /// writes this[(int)Columns.X], and RegisterColumns binds the same indices to database
        /// column names.
        /// </summary>
        public TExterneRechnungDokument() : 
                base(typeof(Columns)) {
        }
        
        public override string TableName {
            get {
                return "Verkauf.tExterneRechnungDokument";
            }
        }
        
        public int ExterneRechnung {
            get {
                return this.GetValue<int>(((int)(Columns.ExterneRechnung)));
            }
            set {
                this[((int)(Columns.ExterneRechnung))] = value;
            }
        }
        
        public string Beschreibung {
            get {
                return ((string)(this[((int)(Columns.Beschreibung))]));
            }
            set {
                // Stores the result of Cut(100), or an empty string when that result is null, so
                // this setter never writes null into the column.
                this[((int)(Columns.Beschreibung))] = (value.Cut(100) ?? string.Empty);
            }
        }
        
        public string Url {
            get {
                return ((string)(this[((int)(Columns.Url))]));
            }
            set {
                // Unlike Beschreibung, a null result from Cut(2048) is stored as null, which
                // GetDokumentTyp reads as no URL; an empty string would count as filled, because
                // that check only tests IS NULL.
                this[((int)(Columns.Url))] = (value.Cut(2048) ?? null);
            }
        }
        
        public string ContentType {
            get {
                return ((string)(this[((int)(Columns.ContentType))]));
            }
            set {
                this[((int)(Columns.ContentType))] = (value.Cut(50) ?? null);
            }
        }
        
        public byte[] Content {
            // The getter is private, so outside code can write the bytes but reads them through
            // GetContentById, which selects only this column.
            private get {
                return ((byte[])(this[((int)(Columns.Content))]));
            }
            set {
                this[((int)(Columns.Content))] = value;
            }
        }
        
        /// <summary>
        /// A new column needs both a Columns member and a RegisterColumn call here with the same
        /// member.
        /// </summary>
        protected override void RegisterColumns() {
            this.RegisterColumn(((int)(Columns.ID)), "kExterneRechnungDokument");
            this.RegisterColumn(((int)(Columns.ExterneRechnung)), "kExterneRechnung");
            this.RegisterColumn(((int)(Columns.Beschreibung)), "cBeschreibung");
            this.RegisterColumn(((int)(Columns.Url)), "cUrl");
            this.RegisterColumn(((int)(Columns.ContentType)), "cContentType");
            this.RegisterColumn(((int)(Columns.Content)), "bContent");
        }
        
        /// <summary>
        /// Selects only bContent for the row whose kExterneRechnungDokument equals id, runs it
        /// through TableObject.CachedExecuteFirst, and returns null when no row matches.
        /// </summary>
        public static byte[] GetContentById(DatabaseConnector wawi, System.Int32 id) {
            var aktion = wawi.Select<TExterneRechnungDokument>().ExplicitColumns(
                new System.Enum[] {Columns.Content}).Where(Columns.ID, id, false);

            var dbResult = TableObject.CachedExecuteFirst(wawi, aktion);
            return dbResult?.Content;
        }
        
        /// <summary>
        /// Looks up this row's own Id with a fresh query rather than using the Url or Content
        /// values already held by this object.
        /// </summary>
        public ExterneRechnungDokumentTyp GetDokumentTyp(DatabaseConnector wawi) {
            return TExterneRechnungDokument.GetDokumentTyp(wawi, Id);
        }
        
        /// <summary>
        /// Any exception escaping the helper is logged as a warning and None is returned, so a
        /// failed lookup looks the same as a row with neither URL nor content.
        /// </summary>
        public static ExterneRechnungDokumentTyp GetDokumentTyp(DatabaseConnector wawi, System.Int64 dokumentId) {
            ExterneRechnungDokumentTyp dokumentTyp = ExterneRechnungDokumentTyp.None;
            
            try {
                dokumentTyp = TExterneRechnungDokumentFilledCheck.GetDokumentTyp(wawi, dokumentId);
            }
            catch (Exception ex) {
                Draderel.Common.Logging.Log.Warning(ex);
            }
            
            return dokumentTyp;
        }
        
        public enum Columns {
            
            ID,
            
            ExterneRechnung,
            
            Beschreibung,
            
            Url,
            
            ContentType,
            
            Content,
        }
    }
    
    /// <summary>
    /// Read-only second mapping of the document table; its two bool slots are filled from aliases
    /// produced by the raw query in GetDokumentTyp.
    /// </summary>
    [Serializable()]
    internal sealed class TExterneRechnungDokumentFilledCheck : WawiTable {
        
        /// <summary>
        /// These alias names appear both in RegisterColumns and in the SELECT text; changing one
        /// place without the other breaks the match between query result and mapped slots.
        /// </summary>
        private const string COLUMNNAME_URL_ISFILLED = "kUrlIsFilled";

        private const string COLUMNNAME_CONTENT_ISFILLED = "kContentIsFilled";
        
        public TExterneRechnungDokumentFilledCheck() : 
                base(typeof(Columns)) {
        }
        
        public override string TableName {
            get {
                return "Verkauf.tExterneRechnungDokument";
            }
        }
        
        public bool UrlIsFilled {
            get {
                return this.DecodeIntBool(((int)(Columns.UrlIsFilled)));
            }
            set {
                this.EncodeIntBool(((int)(Columns.UrlIsFilled)), value);
            }
        }
        
        public bool ContentIsFilled {
            get {
                return this.DecodeIntBool(((int)(Columns.ContentIsFilled)));
            }
            set {
                this.EncodeIntBool(((int)(Columns.ContentIsFilled)), value);
            }
        }
        
        protected override void RegisterColumns() {
            this.RegisterColumn(((int)(Columns.ID)), "kExterneRechnungDokument");
            this.RegisterColumn(((int)(Columns.UrlIsFilled)), COLUMNNAME_URL_ISFILLED);
            this.RegisterColumn(((int)(Columns.ContentIsFilled)), COLUMNNAME_CONTENT_ISFILLED);
        }
        
        public static ExterneRechnungDokumentTyp GetDokumentTyp(DatabaseConnector wawi, System.Int64 dokumentId) {
            try {
                TExterneRechnungDokumentFilledCheck tExterneRechnungDokumentFilledCheck = new TExterneRechnungDokumentFilledCheck();
                TExterneRechnungDokument tExterneRechnungDokument = new TExterneRechnungDokument();
                // Builds a SELECT that returns the key plus 0 or 1 for whether cUrl and bContent
                // are NULL, so the bytes in bContent are not transferred. Column names come from
                // TExterneRechnungDokument's registration, and dokumentId is a long formatted as a
                // number into the WHERE clause.
                string fromString = string.Format(
    @"
                SELECT
                    {0}.{1},
                    CASE
                        WHEN {2}.{3} IS NULL THEN 0
                        ELSE 1
                    END AS {4},
                    CASE
                        WHEN {5}.{6} IS NULL THEN 0
                        ELSE 1
                    END AS {7}
                FROM {8}
                WHERE {9}.{10} = {11}",
                    tExterneRechnungDokumentFilledCheck.TableName,
                    tExterneRechnungDokument.GetColumnName(TExterneRechnungDokument.Columns.ID),
                    
                    tExterneRechnungDokumentFilledCheck.TableName,
                    tExterneRechnungDokument.GetColumnName(TExterneRechnungDokument.Columns.Url),
                    COLUMNNAME_URL_ISFILLED,
                    
                    tExterneRechnungDokumentFilledCheck.TableName,
                    tExterneRechnungDokument.GetColumnName(TExterneRechnungDokument.Columns.Content),
                    COLUMNNAME_CONTENT_ISFILLED,
                    
                    tExterneRechnungDokumentFilledCheck.TableName,
                    tExterneRechnungDokumentFilledCheck.TableName,
                    tExterneRechnungDokument.GetColumnName(TExterneRechnungDokument.Columns.ID),
                    dokumentId);
                TExterneRechnungDokumentFilledCheck executeFirst = (wawi.Select<TExterneRechnungDokumentFilledCheck>().Raw(fromString).ExecuteFirst());
                // A null result means no row has that key and gives None.
                if ((executeFirst == null)) {
                    return ExterneRechnungDokumentTyp.None;
                }
                // Example: cUrl set and bContent NULL gives UrlIsFilled true and ContentIsFilled
                // false, so the Url branch returns; both NULL matches none of the three branches
                // and falls through to None after the try block.
                if ((executeFirst.UrlIsFilled && executeFirst.ContentIsFilled)) {
                    return ExterneRechnungDokumentTyp.Both;
                }
                else {
                    if ((executeFirst.UrlIsFilled && !executeFirst.ContentIsFilled)) {
                        return ExterneRechnungDokumentTyp.Url;
                    }
                    else {
                        if ((!executeFirst.UrlIsFilled && executeFirst.ContentIsFilled)) {
                            return ExterneRechnungDokumentTyp.Content;
                        }
                    }
                }
            }
            catch (Exception ex) {
                Draderel.Common.Logging.Log.Warning(ex);
            }
            
            return ExterneRechnungDokumentTyp.None;
        }
        
        public enum Columns {
            
            ID,
            
            UrlIsFilled,
            
            ContentIsFilled,
        }
    }
}
