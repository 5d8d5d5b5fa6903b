/*
 * Attaches a file to an invoice. Insert checks its inputs, resolves a user through the unicorn
 * connection, stores the bytes as a tFile row through TFile.Insert, and then writes a
 * Rechnung.tRechnungFile row linking kRechnung to the new kFile. The two writes happen in that
 * order because the link row needs the file key returned by the first. A failed check or an
 * exception is logged as a warning and reported as false instead of being thrown.
 */
namespace Draderel.Wawi.CYLATRO.NewTable {
    using System;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Logging;
    using Draderel.Wawi.JTL.Table;
    
    [global::System.Serializable()]
    public sealed class TRechnungFile : WawiTable {
        
        private const string CS_CLASS = "TRechnungFile";

        public TRechnungFile() : 
                base(typeof(Columns)) {
        }
        
        public override string TableName {
            get {
                return "Rechnung.tRechnungFile";
            }
        }
        
        /// <summary>
        /// Returns false for the base class's UsePkProcedure switch, as TFile does.
        /// </summary>
        public override bool UsePkProcedure {
            get {
                return false;
            }
        }

        public long Rechnung {
            get {
                return this.GetValue<long>(((int)(Columns.Rechnung)));
            }
            set {
                this[((int)(Columns.Rechnung))] = value;
            }
        }
        
        public long File {
            get {
                return this.GetValue<long>(((int)(Columns.File)));
            }
            set {
                this[((int)(Columns.File))] = value;
            }
        }
        
        public long Benutzer {
            get {
                return this.GetValue<long>(((int)(Columns.Benutzer)));
            }
            set {
                this[((int)(Columns.Benutzer))] = value;
            }
        }
        
        public string Filename {
            get {
                return ((string)(this[((int)(Columns.Filename))]));
            }
            set {
                this[((int)(Columns.Filename))] = value;
            }
        }
        
        public long DokumentTyp {
            get {
                return this.GetValue<long>(((int)(Columns.DokumentTyp)));
            }
            set {
                this[((int)(Columns.DokumentTyp))] = value;
            }
        }
        
        protected override void RegisterColumns() {
            this.RegisterColumn(((int)(Columns.Id)), "kRechnungFile");
            this.RegisterColumn(((int)(Columns.Rechnung)), "kRechnung");
            this.RegisterColumn(((int)(Columns.File)), "kFile");
            this.RegisterColumn(((int)(Columns.Benutzer)), "kBenutzer");
            this.RegisterColumn(((int)(Columns.Filename)), "cFilename");
            this.RegisterColumn(((int)(Columns.DokumentTyp)), "nDokumentTyp");
        }
        
        /// <summary>
        /// Does not use the current object's values; it builds and inserts a new TRechnungFile.
        /// fileName is stored both in tFile and in the link row, while fileType reaches only tFile.
        /// </summary>
        public bool Insert(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, long rechnungId, byte[] fileBytes, DateTime? erstellDatum, string fileName = "preview.zip", string fileType = "zip") {
            try {
                // uShop is checked first because every later warning passes it to the logger; this
                // first warning is logged without it.
                if ((uShop == null)) {
                    Log.Warning($"TRechnungFile.Insert():\r\non sanity check: uShop\r\nuShop was null or length = 0, this is not allowed, abort TRechnungFile.Insert() with result = false");
                    return false;
                }
                
                if ((wawi == null)) {
                    Log.Warning($"TRechnungFile.Insert():\r\non sanity check: wawi\r\nwawi was null or length = 0, this is not allowed, abort TRechnungFile.Insert() with result = false", uShop);
                    return false;
                }

                if ((unicorn == null)) {
                    Log.Warning($"TRechnungFile.Insert():\r\non sanity check: unicorn\r\nunicorn was null or length = 0, this is not allowed, abort TRechnungFile.Insert() with result = false", uShop);
                    return false;
                }
                
                // Only positive invoice keys pass.
                if ((rechnungId <= 0)) {
                    Log.Warning($"TRechnungFile.Insert():\r\non sanity check: rechnungId\r\nrechnungId was <= 0, this is not allowed, abort TRechnungFile.Insert() with result = false", uShop);
                    return false;
                }
                
                // Empty byte arrays are rejected here, before any user lookup or write.
                if ((fileBytes == null || fileBytes.Length == 0)) {
                    Log.Warning($"TRechnungFile.Insert():\r\non sanity check: fileBytes\r\nfileBytes was null or length = 0, this is not allowed, abort TRechnungFile.Insert() with result = false", uShop);
                    return false;
                }
                
                // Resolving the user here and passing its Id on gives TFile.Insert a positive
                // benutzerId, so it skips its own user lookup.
                TBenutzer tBenutzer = TBenutzer.GetOrCreateUnicornBenutzer(unicorn, uShop);
                if ((tBenutzer == null || tBenutzer.Id <= 0)) {
                    Log.Warning($"TRechnungFile.Insert():\r\non sanity check: tBenutzer\r\ntBenutzer.Id was <= 0, this is not allowed, abort TRechnungFile.Insert() with result = false", uShop);
                    return false;
                }

                // TFile.Insert returns null on any of its own failures, and that ends this method
                // with false before any link row is written.
                long? tFileId = TFile.Insert(wawi, unicorn, uShop, fileBytes, erstellDatum, tBenutzer.Id, fileName, fileType);
                if (tFileId == null || tFileId <= 0) {
                    Log.Warning($"TRechnungFile.Insert():\r\non sanity check: tFileId\r\ntFileId was null or <= 0, this is not allowed, abort TRechnungFile.Insert() with result = false", uShop);
                    return false;
                }
                
                // This method always writes DokumentTyp as 3.
                TRechnungFile tRechnungFile = new TRechnungFile() {
                    Rechnung = rechnungId,
                    File = tFileId.Value,
                    Benutzer = tBenutzer.Id,
                    Filename = fileName,
                    DokumentTyp = 3
                };
                
                // Returns true once wawi.Insert returns without throwing; an exception here is
                // caught below and yields false.
                wawi.Insert(tRechnungFile);
                return true;
            }
            catch (Exception exc) {
                Log.Warning($"TRechnungFile.Insert():\r\n{exc.Message.WithFallbackNoExcMsg()}\r\n\r\nAbort TRechnungFile.Insert() with result = false", uShop);
                return false;
            }
        }
        
        public enum Columns {
            
            Id,
            
            Rechnung,
            
            File,
            
            Benutzer,
            
            Filename,
            
            DokumentTyp,
        }
    }
}
