/*
 * Stores raw file bytes in the tFile table together with the user, creation time, a hash, name,
 * type and size in kilobytes. Insert checks the connections and bytes, fills in a missing creation
 * date and user, computes the hash and size, inserts the row through wawi and returns the
 * generated key. Any failed check or exception is logged as a warning and returned as null, so
 * callers such as TRechnungFile.Insert test for null or a non-positive key.
 */
namespace Draderel.Wawi.CYLATRO.NewTable {
    using System;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Logging;
    using Draderel.Wawi.JTL.Table;
    using Draderel.Utils;
    
    [global::System.Serializable()]
    public sealed class TFile : WawiTable {
        
        private const string CS_CLASS = "TFile";

        public TFile() : 
                base(typeof(Columns)) {
        }
        
        public override string TableName {
            get {
                // This table name has no schema prefix, unlike the Verkauf and Rechnung tables in
                // the neighbouring mappings.
                return "tFile";
            }
        }
        
        public override bool UsePkProcedure {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Unlike TExterneRechnungDokument.Content, this getter is public, so a loaded TFile
        /// exposes its bytes directly.
        /// </summary>
        public byte[] File {
            get {
                return ((byte[])(this[((int)(Columns.File))]));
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
        
        public DateTime? ErstellDatum {
            get {
                return ((DateTime?)(this[((int)(Columns.ErstellDatum))]));
            }
            set {
                this[((int)(Columns.ErstellDatum))] = value;
            }
        }
        
        public string FileHash {
            get {
                return ((string)(this[((int)(Columns.FileHash))]));
            }
            set {
                this[((int)(Columns.FileHash))] = value;
            }
        }
        
        public string FileName {
            get {
                return ((string)(this[((int)(Columns.FileName))]));
            }
            set {
                this[((int)(Columns.FileName))] = value;
            }
        }
        
        public string FileType {
            get {
                return ((string)(this[((int)(Columns.FileType))]));
            }
            set {
                this[((int)(Columns.FileType))] = value;
            }
        }
        
        public long FileSizeKb {
            get {
                return this.GetValue<long>(((int)(Columns.FileSizeKb)));
            }
            set {
                this[((int)(Columns.FileSizeKb))] = value;
            }
        }
        
        protected override void RegisterColumns() {
            this.RegisterColumn(((int)(Columns.Id)), "kFile");
            this.RegisterColumn(((int)(Columns.File)), "bFile");
            this.RegisterColumn(((int)(Columns.Benutzer)), "kBenutzer");
            this.RegisterColumn(((int)(Columns.ErstellDatum)), "dErstellDatum");
            this.RegisterColumn(((int)(Columns.FileHash)), "cFileHash");
            this.RegisterColumn(((int)(Columns.FileName)), "cFileName");
            this.RegisterColumn(((int)(Columns.FileType)), "cFileType");
            this.RegisterColumn(((int)(Columns.FileSizeKb)), "nFileSizeKB");
        }
        
        /// <summary>
        /// benutzerId defaults to 0, which makes the method look up the user itself; a null
        /// erstellDatum is replaced by the current local time.
        /// </summary>
        public static long? Insert(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, byte[] fileBytes, DateTime? erstellDatum, long benutzerId = 0, string fileName = "preview.zip", string fileType = "zip") {
            try {
                // uShop is checked before anything else because the later warnings pass it to the
                // logger.
                if (uShop == null) {
                    Log.Warning($"TFile.Insert():\r\non sanity check: uShop\r\nuShop was null or length = 0, this is not allowed, abort TFile.Insert() with result = null");
                    return null;
                }
                
                if ((wawi == null)) {
                    Log.Warning($"TFile.Insert():\r\non sanity check: wawi\r\nwawi was null or length = 0, this is not allowed, abort TFile.Insert() with result = null", uShop);
                    return null;
                }

                if ((unicorn == null)) {
                    Log.Warning($"TFile.Insert():\r\non sanity check: unicorn\r\nunicorn was null or length = 0, this is not allowed, abort TFile.Insert() with result = null", uShop);
                    return null;
                }
                
                if ((fileBytes == null || fileBytes.Length == 0)) {
                    Log.Warning($"TFile.Insert():\r\non sanity check: fileBytes\r\nfileBytes was null or length = 0, this is not allowed, abort TFile.Insert() with result = null", uShop);
                    return null;
                }

                if (erstellDatum == null) {
                    // DateTime.Now is local time, not UTC, so the stored creation date follows the
                    // time zone of the machine running this code.
                    erstellDatum = DateTime.Now;
                }

                // A zero or negative benutzerId triggers GetOrCreateUnicornBenutzer on the unicorn
                // connection; callers that already hold a positive user key skip this lookup.
                if (benutzerId <= 0) {
                    TBenutzer tBenutzer = TBenutzer.GetOrCreateUnicornBenutzer(unicorn, uShop);
                    if ((tBenutzer == null || tBenutzer.Id <= 0)) {
                        Log.Warning($"TFile.Insert():\r\non sanity check: tBenutzer\r\ntBenutzer.Id was <= 0, this is not allowed, abort TFile.Insert() with result = null", uShop);
                        return null;
                    }
                    benutzerId = tBenutzer.Id;
                }
                
                var fileSize = fileBytes.Length;
                // The hash is computed over the whole byte array and must have content, or the
                // method returns null before inserting.
                var fileHash = HashUtils.CalculateMd5Hash(fileBytes);
                if ((fileSize <= 0)) {
                    Log.Warning($"TFile.Insert():\r\non sanity check: fileSize\r\nfileSize was <= 0, this is not allowed, abort TFile.Insert() with result = false", uShop);
                    return null;
                }
                
                if ((!fileHash.HasContent())) {
                    Log.Warning($"TFile.Insert():\r\non sanity check: fileHash\r\nfileHash has no content, this is not allowed, abort TFile.Insert() with result = false", uShop);
                    return null;
                }
                
                // FileSizeKb rounds up to whole kilobytes with integer division: 1 byte gives (1 +
                // 1023) / 1024 = 1, 1024 bytes give 1, 1025 bytes give 2, 3000 bytes give 3.
                TFile tFile = new TFile() {
                    File = fileBytes,
                    Benutzer = benutzerId, 
                    ErstellDatum = erstellDatum,
                    FileHash = fileHash,
                    FileName = fileName,
                    FileType = fileType,
                    FileSizeKb = (fileSize + 1023) / 1024
                };
                
                wawi.Insert(tFile);
                // The key is read from tFile.Id after the insert, so the returned value is
                // whatever wawi.Insert leaves in the object's Id slot.
                return tFile.Id;
            }
            catch (Exception exc) {
                // Exceptions from hashing, the user lookup or the insert are all reported as null.
                Log.Warning($"TFile.Insert():\r\n{exc.Message.WithFallbackNoExcMsg()}\r\n\r\nAbort TFile.Insert() with result = null", uShop);
                return null;
            }
        }
        
        public enum Columns {
            
            Id,
            
            File,
            
            Benutzer,
            
            ErstellDatum,
            
            FileHash,
            
            FileName,
            
            FileType,
            
            FileSizeKb,
        }
    }
}
