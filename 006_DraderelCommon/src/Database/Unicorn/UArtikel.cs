/*
 * Persists the per-shop upload state of articles and their sub-objects in tArtikel and decides
 * what each one needs sent next. Rows carry an Action, a Status, error counters, a SuppressUntil
 * time, flags and four free option texts. CheckAction runs a request through Accept and schedules
 * the result; GetAll and the Filter overloads pick the work; InProgress, Success and Error record
 * each run. Many writes go through Update, where GetOrCreate loads or builds an unsaved row, a
 * lambda edits it, and the row is saved. Main rows use SubWawiArtId -1 and Type "Artikel";
 * sub-object rows use the sub-object's WawiId and class name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Common.Database.Unicorn.Procedures;
using Draderel.Common.Database.Views;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Condition = Draderel.Common.Enums.Condition;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Each instance property reads or writes the slot whose index is the matching Columns value,
    /// and RegisterColumns ties those indexes to database column names. The static members build
    /// the queries and state changes on top of these rows.
    /// </summary>
    [Serializable]
    public sealed class UArtikel : UnicornTable
    {
        // Max day(s) to retry on each error code
        public const int ErrorRetryTresholdDay = 3;

        // Max day(s) to entirely remove an article from reuploading
        public const int ErrorRetryTresholdRemoveSchedule = 8;

        /// <summary>
        /// Counts how often the prefix occurs in FixShopIdEmulatedPrefix. It is consulted from the
        /// Save paths, from SetVariantDefinitionHash and from the Update(row, object) helpers
        /// whenever a ShopId starts with the prefix.
        /// </summary>
        private static readonly Regex RegexArtikelEmulatedPrefix = new Regex("Emulated-", RegexOptions.Compiled);

        //offical type names
        private const string CsArtikel = "Artikel";

        /// <summary>
        /// Type value of picture rows. ReSchedulePicturesNotUploadet and CheckAlreadyUploadedImages
        /// filter on it, matching the rows that GetOrCreate(…, subObject) creates with the
        /// sub-object's class name as Type.
        /// </summary>
        private const string CsArtikelBild = "ArtikelBild";

        // Define table name as const so that it is accessible for queries
        private const string CsTableName = "tArtikel";

        /// <summary>
        /// Each member's integer value is both the indexer slot and the key that RegisterColumns
        /// maps to a database column, so a new column needs a member here and a RegisterColumn
        /// call.
        /// </summary>
        public enum Columns
        {
            ID,
            Playground,
            WawiArtId,
            SubWawiArtId,
            ArtNr,
            Ean,
            ShopArtId,
            ShopId,
            Type,
            Action,
            Status,
            Error,
            Message,
            LastCheck,
            LatestNextCheck,
            Hash,
            Bestand,
            FinalPreis,
            Position,
            SuppressUntil,
            LastProcess,
            ErrorCount,
            ErrorCodes,
            HashArtikel,
            Flags,
            LastError,
            Emulated,
            ScheduledReason,
            InactiveReason,
            PortalId,
            Condition,
            Option1,
            Option2,
            PortalIdSync,
            ShopArtSku,
            ShopSubArtId,
            ShopSubArtSku,
            Option3,
            Option4
        }

        /// <summary>
        /// Selects which of the four free text columns FindByOption, SetOption and GetOption touch.
        /// The named members below are aliases with the same underlying values, so switches on
        /// Option1 to Option4 handle them too.
        /// </summary>
        public enum OptionNumber
        {
            Option1,
            Option2,
            Option3,
            Option4,
            // What the scheduler's async upload check (019) keeps in the article's free options.
            AsyncUploadRequestId = Option2,
            AsyncUploadTimestamp = Option3,
            AsyncUploadSuppressTimestamp = Option4,
            // The Wish connector (016) keeps there the stock it sent per warehouse.
            LagerbestandJson = Option1
        }


        /// <summary>
        /// Passes the Columns enum to the base so the row's slots are laid out from it.
        /// </summary>
        public UArtikel() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// The same table name is also interpolated into the raw SQL of this class;
        /// DeleteDuplicateEntries and ReScheduleAll additionally spell out the literal 'tArtikel'.
        /// </summary>
        public override string TableName => CsTableName;

        public bool Playground
        {
            // An empty or non-bool slot reads as false instead of throwing, unlike the string and
            // DateTime? properties, which cast the slot directly.
            get => (this[(int)Columns.Playground] as bool?) ?? default(bool);
            set => this[(int)Columns.Playground] = value;
        }

        public long WawiArtId
        {
            get => GetValue<long>((int)Columns.WawiArtId);
            set => this[(int)Columns.WawiArtId] = value;
        }

        /// <summary>
        /// -1 marks a main article row. Sub-object rows store the sub-object's own WawiId here,
        /// which is why the main-row lookups filter on SubWawiArtId -1.
        /// </summary>
        public long SubWawiArtId
        {
            get => GetValue<long>((int)Columns.SubWawiArtId);
            set => this[(int)Columns.SubWawiArtId] = value;
        }

        public string ArtNr
        {
            get => (string)this[(int)Columns.ArtNr];
            set => this[(int)Columns.ArtNr] = value;
        }

        public string Ean
        {
            get => (string)this[(int)Columns.Ean];
            set => this[(int)Columns.Ean] = value;
        }

        public string ShopArtId
        {
            get => (string)this[(int)Columns.ShopArtId];
            set => this[(int)Columns.ShopArtId] = value;
        }

        public long ShopId
        {
            get => GetValue<long>((int)Columns.ShopId);
            set => this[(int)Columns.ShopId] = value;
        }

        public string Type
        {
            get => (string)this[(int)Columns.Type];
            set => this[(int)Columns.Type] = value;
        }

        public string Hash
        {
            get => (string)this[(int)Columns.Hash];
            set => this[(int)Columns.Hash] = value;
        }

        /// <summary>
        /// Stored as text through SetEnum and GetEnum; Accept, CheckAction, GetAll and the Success
        /// and Error paths compare it against ActionValue members.
        /// </summary>
        public ActionValue Action
        {
            get => GetEnum<ActionValue>((int)Columns.Action);
            set => SetEnum((int)Columns.Action, value);
        }

        /// <summary>
        /// Scheduled rows are the ones GetAll picks up, InProgress makes Accept and the Filter
        /// methods skip the row, Uploaded feeds IsUploaded, and Asserted or Marketplaced are set by
        /// the error paths.
        /// </summary>
        public StatusValue Status
        {
            get => GetEnum<StatusValue>((int)Columns.Status);
            set => SetEnum((int)Columns.Status, value);
        }

        public ErrorValue ErrorType
        {
            get => GetEnum<ErrorValue>((int)Columns.Error);
            set
            {
                // None is written as a null column rather than as its name, so queries on
                // Columns.Error such as GetAllAssertsFromWawiId do not match on a stored None.
                if (value == ErrorValue.None)
                {
                    this[(int)Columns.Error] = null;
                    return;
                }

                SetEnum((int)Columns.Error, value);
            }
        }

        public string Message
        {
            get => (string)this[(int)Columns.Message];
            // Passed through Cut with a limit of 7999 before storing. A null message is stored as
            // null, which is how Success, CheckAction and ReSchedule clear it.
            set => this[(int)Columns.Message] = value?.Cut(7999, default(Points), true);
        }

        public DateTime? LastCheck
        {
            get => (DateTime?)this[(int)Columns.LastCheck];
            set => this[(int)Columns.LastCheck] = value;
        }

        public DateTime? LatestNextCheck
        {
            get => (DateTime?)this[(int)Columns.LatestNextCheck];
            set => this[(int)Columns.LatestNextCheck] = value;
        }

        public long Bestand
        {
            get => GetValue<long>((int)Columns.Bestand);
            set => this[(int)Columns.Bestand] = value;
        }

        public decimal FinalPreis
        {
            get => GetValue<decimal>((int)Columns.FinalPreis);
            set => this[(int)Columns.FinalPreis] = value;
        }

        public long Position
        {
            get => GetValue<long>((int)Columns.Position);
            set => this[(int)Columns.Position] = value;
        }

        public DateTime? SuppressUntil
        {
            get => (DateTime?)this[(int)Columns.SuppressUntil];
            set => this[(int)Columns.SuppressUntil] = value;
        }

        public DateTime? LastProcess
        {
            get => (DateTime?)this[(int)Columns.LastProcess];
            set => this[(int)Columns.LastProcess] = value;
        }

        public long ErrorCount
        {
            get => GetValue<long>((int)Columns.ErrorCount);
            set => this[(int)Columns.ErrorCount] = value;
        }

        /// <summary>
        /// Stored as a serialized list in one text column. The getter builds a new list on each
        /// read, empty when the column is null or cannot be parsed (the failure is logged), so
        /// adding to the returned list changes nothing; callers assign a whole list back, as Error
        /// does.
        /// </summary>
        public List<long> ErrorCodes
        {
            get
            {
                var list = new List<long>();

                try
                {
                    var str = (string)this[(int)Columns.ErrorCodes];
                    if (str != null)
                    {
                        list = str.DeserializeObject<List<long>>();
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                return list;
            }
            // The list is serialized as a whole; GetByErrorCode and GetAllByItemError later search
            // this text with LIKE.
            set => this[(int)Columns.ErrorCodes] = Serializer.SerializeObject(value);
        }

        [IgnoreAttribute]
        public string HashArtikel
        {
            get => (string)this[(int)Columns.HashArtikel];
            set => this[(int)Columns.HashArtikel] = value;
        }

        /// <summary>
        /// Parsed from the ';'-separated names in the Flags column, so 'UploadEan;EanUploaded'
        /// reads as a set holding both flags. Each read returns a fresh set, so a change only
        /// sticks when assigned back, which is why AddFlag and ClearFlag reassign the result of
        /// Update.
        /// </summary>
        public HashSet<ArtikelFlag> Flags
        {
            get => Option<string>.Create((string)this[(int)Columns.Flags])
                .Map(s => s.Split(';'))
                .Unflatten()
                .ParseEnum<string, ArtikelFlag>()
                .Flatten()
                .ToOwnHashSet();
            // Written back as the flag names joined with ';'. WithFlag later finds a flag with a
            // LIKE substring match on this text.
            set => this[(int)Columns.Flags] = value.ToList().Implode(";");
        }

        public DateTime? LastError
        {
            get => (DateTime?)this[(int)Columns.LastError];
            set => this[(int)Columns.LastError] = value;
        }

        /// <summary>
        /// Copied from the Artikel by Success and Error. ToArtikel turns a true value into a
        /// non-null Parent on the rebuilt Artikel.
        /// </summary>
        public bool Emulated
        {
            get => (this[(int)Columns.Emulated] as bool?) ?? default(bool);
            set => this[(int)Columns.Emulated] = value;
        }

        public string ScheduledReason
        {
            get => (string)this[(int)Columns.ScheduledReason];
            set => this[(int)Columns.ScheduledReason] = value;
        }

        public string InactiveReason
        {
            get => (string)this[(int)Columns.InactiveReason];
            set => this[(int)Columns.InactiveReason] = value;
        }

        public string PortalId
        {
            get => (string)this[(int)Columns.PortalId];
            set => this[(int)Columns.PortalId] = value;
        }

        /// <summary>
        /// Part of the EAN lookups: GetFromEan and GetFirstFromEan only match rows with the same
        /// Condition as the Artikel.
        /// </summary>
        public Condition Condition
        {
            get => GetEnum<Condition>((int)Columns.Condition);
            set => SetEnum((int)Columns.Condition, value);
        }

        /// <summary>
        /// The four option texts hold whatever the caller stores. SetOption and GetOption address
        /// them through OptionNumber, while the Save paths copy an Artikel's option only when it is
        /// a non-empty string, so a blank value there leaves the stored text in place.
        /// </summary>
        public string Option1
        {
            get => (string)this[(int)Columns.Option1];
            set => this[(int)Columns.Option1] = value;
        }

        public string Option2
        {
            get => (string)this[(int)Columns.Option2];
            set => this[(int)Columns.Option2] = value;
        }

        /// <summary>
        /// Reset for every row of the table at once by RemovePortalIdSyncFlag.
        /// </summary>
        public bool PortalIdSync
        {
            get => (this[(int)Columns.PortalIdSync] as bool?) ?? default(bool);
            set => this[(int)Columns.PortalIdSync] = value;
        }

        public string ShopArtSku
        {
            get => (string)this[(int)Columns.ShopArtSku];
            set => this[(int)Columns.ShopArtSku] = value;
        }

        public string ShopSubArtId
        {
            get => (string)this[(int)Columns.ShopSubArtId];
            set => this[(int)Columns.ShopSubArtId] = value;
        }

        public string ShopSubArtSku
        {
            get => (string)this[(int)Columns.ShopSubArtSku];
            set => this[(int)Columns.ShopSubArtSku] = value;
        }

        public string Option3
        {
            get => (string)this[(int)Columns.Option3];
            set => this[(int)Columns.Option3] = value;
        }

        public string Option4
        {
            get => (string)this[(int)Columns.Option4];
            set => this[(int)Columns.Option4] = value;
        }

        /// <summary>
        /// Maps each Columns slot to its database column name. These names must stay in step with
        /// the raw SQL elsewhere in this class, which spells out kShopId, cFlags, dSuppressUntil,
        /// cMessage and others directly.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.Playground, "bPlayground");
            RegisterColumn((int)Columns.WawiArtId, "kWawiArtId");
            RegisterColumn((int)Columns.SubWawiArtId, "kSubWawiArtId");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Ean, "cEan");
            RegisterColumn((int)Columns.ShopArtId, "cShopArtId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.Action, "cAction");
            RegisterColumn((int)Columns.Status, "cStatus");
            RegisterColumn((int)Columns.Error, "cError");
            RegisterColumn((int)Columns.Message, "cMessage");
            RegisterColumn((int)Columns.LastCheck, "dLastCheck");
            RegisterColumn((int)Columns.LatestNextCheck, "dLatestNextCheck");
            RegisterColumn((int)Columns.Hash, "cHash");
            RegisterColumn((int)Columns.Bestand, "kBestand");
            RegisterColumn((int)Columns.FinalPreis, "fFinalPreis");
            RegisterColumn((int)Columns.Position, "kPosition");
            RegisterColumn((int)Columns.SuppressUntil, "dSuppressUntil");
            RegisterColumn((int)Columns.LastProcess, "dLastProcess");
            RegisterColumn((int)Columns.ErrorCount, "kErrorCount");
            RegisterColumn((int)Columns.ErrorCodes, "cErrorCodes");
            RegisterColumn((int)Columns.HashArtikel, "cHashArtikel");
            RegisterColumn((int)Columns.Flags, "cFlags");
            RegisterColumn((int)Columns.LastError, "dLastError");
            RegisterColumn((int)Columns.Emulated, "bEmulated");
            RegisterColumn((int)Columns.ScheduledReason, "cScheduledReason");
            RegisterColumn((int)Columns.InactiveReason, "cInactiveReason");
            RegisterColumn((int)Columns.PortalId, "cPortalId");
            RegisterColumn((int)Columns.Condition, "cCondition");
            RegisterColumn((int)Columns.Option1, "cOption1");
            RegisterColumn((int)Columns.Option2, "cOption2");
            RegisterColumn((int)Columns.PortalIdSync, "bPortalIdSync");
            RegisterColumn((int)Columns.ShopArtSku, "cShopArtSku");
            RegisterColumn((int)Columns.ShopSubArtId, "cShopSubArtId");
            RegisterColumn((int)Columns.ShopSubArtSku, "cShopSubArtSku");
            RegisterColumn((int)Columns.Option3, "cOption3");
            RegisterColumn((int)Columns.Option4, "cOption4");
        }

        /// <summary>
        /// Copies identifiers, state, stock and options onto originArtikel, or onto a new Artikel
        /// when none is given, and returns that same object. Artikel.ShopId receives the
        /// marketplace-side ShopArtId, not this row's numeric ShopId; ArtNr, Condition, flags and
        /// error fields are not copied.
        /// </summary>
        public Artikel ToArtikel(Artikel originArtikel = null)
        {
            var artikel = originArtikel ?? new Artikel();
            artikel.WawiId = WawiArtId;
            artikel.Ean = Ean;
            artikel.ShopId = ShopArtId;
            artikel.ShopSku = ShopArtSku;
            artikel.Action = Action;
            artikel.Status = Status;
            artikel.Message = Message;
            artikel.LagerbestandWawi = Bestand;
            artikel.Option1 = Option1;
            artikel.Option2 = Option2;
            artikel.Option3 = Option3;
            artikel.Option4 = Option4;

            // An emulated row gets a blank Parent, so code that tests artikel.Parent, such as the
            // branch test at the start of CheckAction, sees a parent on the rebuilt Artikel.
            if (Emulated)
            {
                artikel.Parent = new Artikel();
            }

            return artikel;
        }

        /// <summary>
        /// Rebuilds a sub-object as an Artikel: its WawiId is the row's SubWawiArtId, its SKU comes
        /// from ShopSubArtSku, and ShopId is the row's ShopArtId.
        /// </summary>
        public Artikel ToSubArtikel()
        {
            var subArtikel = new Artikel
            {
                WawiId = SubWawiArtId,
                ShopId = ShopArtId,
                Action = Action,
                Status = Status,
                Message = Message,
                LagerbestandWawi = Bestand,
                ShopSku = ShopSubArtSku
            };

            return subArtikel;
        }

        /// <summary>
        /// Generic form used by FilterDeleted. Unlike ToSubArtikel() it takes ShopSku from
        /// ShopArtSku and copies no stock.
        /// </summary>
        public T ToSubArtikel<T>() where T : MappingObject, new()
        {
            var subArtikel = new T
            {
                ShopId = ShopArtId, ShopSku = ShopArtSku,
                WawiId = SubWawiArtId, Action = Action, Status = Status, Message = Message
            };
            return subArtikel;
        }

        /// <summary>
        /// Returns null, not an empty list, for a negative shopId, and GetAll(unicorn, shopId)
        /// passes that null on. This query does not call WithoutCache, unlike the lookups below.
        /// </summary>
        public static List<UArtikel> GetAll(DatabaseConnector unicorn, long shopId, string sType)
        {
            if (shopId < 0)
            {
                return null;
            }

            var artikels = (List<UArtikel>)unicorn.Select<UArtikel>()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, sType)
                .Execute();

            return artikels;
        }

        /// <summary>
        /// Every row of one article and type in a shop, whatever its SubWawiArtId; null for a
        /// negative shop or article id.
        /// </summary>
        private static List<UArtikel> GetAllByWawiId(DatabaseConnector unicorn, long shopId, long artikelWawiId,
            string sType)
        {
            if (shopId < 0)
            {
                return null;
            }

            if (artikelWawiId < 0)
            {
                return null;
            }

            var artikels = (List<UArtikel>)unicorn.Select<UArtikel>()
                .Where(Columns.WawiArtId, artikelWawiId)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, sType)
                .Execute();

            return artikels;
        }

        /// <summary>
        /// The default arguments select the main row (SubWawiArtId -1, Type 'Artikel'). Reads
        /// bypass the cache, so a row saved a moment ago through Update is seen. Callers such as
        /// GetOrCreate treat a null result as no row yet.
        /// </summary>
        public static UArtikel GetByWawiId(DatabaseConnector unicorn, long shopId, long artikelWawiId,
            long artikelSubWawiId = -1, string sType = CsArtikel)
        {
            // first check if the passed shopId is valid
            if (shopId < 0)
            {
                return null;
            }

            // then check if the passed wawiArtId is valid
            if (artikelWawiId < 0)
            {
                // there is a bug that caused invalid artikel to be created
                // we'll try to clean that up here
                DeleteInvalidEntries(unicorn);

                // So any lookup with a negative WawiArtId runs DeleteInvalidEntries first and then
                // reports no row, which makes GetOrCreate build a fresh unsaved row for it; Update
                // then refuses to save such a row.
                return null;
            }

            // find the article
            var uArtikel = (UArtikel)unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikelWawiId)
                .Where(Columns.SubWawiArtId, artikelSubWawiId)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, sType)
                .ExecuteFirst();

            return uArtikel;
        }

        /// <summary>
        /// Looks up one main row by article number. The status filter is added whenever the array
        /// is non-null; a params array is empty rather than null when no statuses are passed, so
        /// the WhereOr call still runs with an empty list.
        /// </summary>
        private static UArtikel GetByArtNr(DatabaseConnector unicorn, long shopId, string sArtNr,
            long artikelSubWawiId = -1, string sType = CsArtikel, params StatusValue[] status)
        {
            // first check if the passed shopId is valid
            if (shopId < 0)
            {
                return null;
            }

            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ArtNr, sArtNr)
                .Where(Columns.SubWawiArtId, artikelSubWawiId)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, sType);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikel = (UArtikel)selectAction.ExecuteFirst();
            return uArtikel;
        }

        /// <summary>
        /// Negative codes return null, which WithError turns into an empty list. The query has no
        /// shop condition, so shop filtering happens in WithError after the rows are loaded.
        /// </summary>
        private static List<UArtikel> GetByErrorCode(DatabaseConnector unicorn, int errorCode)
        {
            if (errorCode < 0)
            {
                return null;
            }

            // The code is matched as a substring, so 12 also matches 112 or 1203; WithError keeps
            // only rows holding the whole code.
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Random()
                .Where(Columns.ErrorCodes, "like", $"%{errorCode}%");

            var artikels = (List<UArtikel>)selectAction
                .Execute();

            return artikels;
        }

        private static List<UArtikel> GetByShopIdMessageSuppressUntil(DatabaseConnector unicorn, int shopId,
            string sMessage, bool bSuppressUntilNow = false)
        {
            // first check if the passed shopId is valid
            if (shopId < 0)
            {
                return null;
            }

            // The message is matched as a substring, so a short text also matches longer messages
            // that contain it.
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Random()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Message, "like", $"%{sMessage}%");

            // The two WhereRaw calls build one group, '(SuppressUntil IS NULL OR SuppressUntil <=
            // GETDATE())': the first opens the bracket and the second closes it, so they must stay
            // together. The same pair appears in WithFlag and GetAll.
            if (bSuppressUntilNow)
            {
                selectAction
                    .WhereRaw("AND (", Columns.SuppressUntil, "IS NULL")
                    .WhereRaw("OR", Columns.SuppressUntil, "<= GETDATE())");
            }

            var artikels = (List<UArtikel>)selectAction.Execute();

            return artikels;
        }

        /// <summary>
        /// Matches rows by the marketplace-side id and the playground flag rather than by
        /// WawiArtId, so several rows can come back.
        /// </summary>
        public static List<UArtikel> GetByShopArtId(DatabaseConnector unicorn, long shopId, string shopArtId,
            bool usePlayground, string sType)
        {
            var uArtikels = (List<UArtikel>)unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.ShopArtId, shopArtId)
                .Where(Columns.Playground, usePlayground)
                .Where(Columns.Type, sType)
                .Execute();

            return uArtikels;
        }

        /// <summary>
        /// A main row of article 42 renders as 'Artikel(42,-1) [Scheduled]: ' followed by its
        /// message.
        /// </summary>
        public override string ToString()
        {
            return $"{Type}({WawiArtId},{SubWawiArtId}) [{Status}]: {Message}";
        }

        /// <summary>
        /// Resets bPortalIdSync on every row of every shop. A failure is only logged, so callers
        /// get no signal.
        /// </summary>
        public static void RemovePortalIdSyncFlag(DatabaseConnector unicorn)
        {
            try
            {
                unicorn.Execute($"UPDATE {CsTableName} SET bPortalIdSync = 0");
            }
            catch (Exception e)
            {
                Log.ReleaseVerbose(e);
            }
        }

        /// <summary>
        /// Narrows the LIKE prefilter to this shop and to rows whose parsed ErrorCodes contain the
        /// exact code: code 12 finds a row holding [112] in the database, then Contains(12) drops
        /// it. A null prefilter result becomes an empty list.
        /// </summary>
        public static List<UArtikel> WithError(DatabaseConnector unicorn, UShop shop, ItemError error)
        {
            return GetByErrorCode(unicorn, error.Code)?.Where(a => a.ShopId == shop.Id && a.ErrorCodes.Contains(error.Code)).ToList() ?? new List<UArtikel>();
        }

        /// <summary>
        /// shop.Id is narrowed to int for the helper. considerSuppressDate keeps only rows whose
        /// suppression is unset or already over.
        /// </summary>
        public static List<UArtikel> WithError(DatabaseConnector unicorn, UShop shop, string errorMessage,
            bool considerSuppressDate = false)
        {
            return GetByShopIdMessageSuppressUntil(unicorn, (int)shop.Id, errorMessage, considerSuppressDate)
                ?.ToList() ?? new List<UArtikel>();
        }

        /// <summary>
        /// Goes through Update, so a missing row is created and saved with just this message.
        /// </summary>
        public static void SetMessage(DatabaseConnector unicorn, UShop shop, Artikel artikel, string message)
        {
            Update(unicorn, shop, artikel, uArtikel => { uArtikel.Message = message; }, "uArtikel.SetMessage()");
        }

        /// <summary>
        /// Adds the flag to the parsed set, stamps LastCheck and LastProcess, and writes a status
        /// message for the two EAN upload flags. A null suppressUntil leaves the stored
        /// SuppressUntil untouched rather than clearing it. A missing row is created and saved.
        /// </summary>
        public static void AddFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelFlag flag,
            DateTime? suppressUntil)
        {
            Update(unicorn, shop, artikel, uArtikel =>
            {
                uArtikel.Flags = uArtikel.Flags.Update(o => o.Add(flag));
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uArtikel.LastProcess = DateTime.Now;

                if (flag == ArtikelFlag.UploadEan)
                {
                    uArtikel.Message = "Artikel wurde für Produktdatenupload vorgemerkt.";
                }

                if (flag == ArtikelFlag.EanUploaded)
                {
                    uArtikel.Message =
                        $"Produktdaten wurden hochgeladen am {DateTime.Now:dd.MM.yyyy HH:mm:ss}, warte auf Freischaltung durch Marktplatz.";
                }

                if (suppressUntil != null)
                {
                    uArtikel.SuppressUntil = suppressUntil;
                }
            }, "uArtikel.AddFlag()");
        }

        /// <summary>
        /// Runs as two separate saves: ClearFlags empties the set, then AddFlag adds the single
        /// flag, so between them the row briefly holds no flags.
        /// </summary>
        public static void OverwriteFlags(DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelFlag flag,
            DateTime? suppressUntil)
        {
            ClearFlags(unicorn, shop, artikel);
            AddFlag(unicorn, shop, artikel, flag, suppressUntil);
        }

        /// <summary>
        /// For an article without a row, GetOrCreate hands back an unsaved row that has no flag
        /// text, so the answer is false and nothing is written.
        /// </summary>
        public static bool HasFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelFlag flag)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);
            return uArtikel?.Flags.Contains(flag) ?? false;
        }

        /// <summary>
        /// True when the parsed flag set is non-empty; a row with no stored flags counts as having
        /// none.
        /// </summary>
        public static bool HasAnyFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            return (GetOrCreate(unicorn, shop, artikel)?.Flags.Count ?? 0) > 0;
        }

        /// <summary>
        /// Selects the shop's rows whose flag text contains the flag name. The LastProcess ordering
        /// decides which rows a Top limit keeps; Shuffle then mixes the loaded list, so callers see
        /// the rows in no fixed order.
        /// </summary>
        public static List<UArtikel> WithFlag(DatabaseConnector unicorn, UShop shop, ArtikelFlag flag,
            bool considerSuppressDate = false, int top = -1)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Flags, "like", $"%{flag}%");

            // A top of 0 or less means no limit.
            if (top > 0)
            {
                selectAction.Top(top);
            }

            if (considerSuppressDate)
            {
                selectAction
                    .WhereRaw("AND (", Columns.SuppressUntil, "IS NULL")
                    .WhereRaw("OR", Columns.SuppressUntil, "<= GETDATE())");
            }

            selectAction.OrderBy(Columns.LastProcess);
            var list = (List<UArtikel>)selectAction.Execute();
            list.Shuffle();
            return list;
        }

        /// <summary>
        /// Adds 'to' before clearing 'from', in two saves. If from and to are the same flag, the
        /// clear runs last and the flag ends up removed.
        /// </summary>
        public static void ReplaceFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelFlag from,
            ArtikelFlag to, DateTime? suppressUntil)
        {
            AddFlag(unicorn, shop, artikel, to, suppressUntil);
            ClearFlag(unicorn, shop, artikel, from);
        }

        /// <summary>
        /// Removes only this flag; other flags and SuppressUntil stay as they are, while LastCheck
        /// is stamped.
        /// </summary>
        public static void ClearFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelFlag flag)
        {
            Update(unicorn, shop, artikel, uArtikel =>
            {
                uArtikel.Flags = uArtikel.Flags.Update(o => o.Remove(flag));
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
            }, "uArtikel.ClearFlag()");
        }

        /// <summary>
        /// Raw SQL: every 'Artikel' row of the shop gets exactly this one flag and no suppression,
        /// replacing any earlier flags. Errors are logged, not thrown.
        /// </summary>
        public static void ClearAndSetAllFlagsForShop(DatabaseConnector unicorn, UShop shop, ArtikelFlag flag)
        {
            try
            {
                unicorn.Execute(
                    $"UPDATE {CsTableName} SET cFlags = '{flag}', dSuppressUntil = null WHERE cType = 'Artikel' AND kShopId = {shop.Id}");
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Same as ClearAndSetAllFlagsForShop, limited to the 'Artikel' rows of one WawiArtId.
        /// </summary>
        public static void ClearAndSetFlagForArtikel(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            ArtikelFlag flag)
        {
            try
            {
                unicorn.Execute(
                    $"UPDATE {CsTableName} SET cFlags = '{flag}', dSuppressUntil = null WHERE cType = 'Artikel' AND kShopId = {shop.Id} AND kWawiArtId = {artikel.WawiId}");
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Replaces the flag set with an empty one and stamps LastCheck from the Artikel or the
        /// current time.
        /// </summary>
        public static void ClearFlags(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            Update(unicorn, shop, artikel, uArtikel =>
            {
                uArtikel.Flags = new HashSet<ArtikelFlag>();
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
            }, "uArtikel.ClearFlags()");
        }

        /// <summary>
        /// Resets error codes, count and message in one save; LastError and ErrorType stay as they
        /// are.
        /// </summary>
        public static void ClearErrorCodesAndMessages(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            Update(unicorn, shop, artikel, uArtikel =>
            {
                uArtikel.ErrorCodes = new List<long>();
                uArtikel.ErrorCount = 0;
                uArtikel.Message = null;
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
            }, "uArtikel.ClearFlags()");
        }

        /// <summary>
        /// Clears only SuppressUntil, which lets the row pass the suppression filters of GetAll and
        /// WithFlag again.
        /// </summary>
        public static void ClearSuppress(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            Update(unicorn, shop, artikel, uArtikel => { uArtikel.SuppressUntil = null; }, "uArtikel.ClearFlags()");
        }

        /// <summary>
        /// Adds UploadReport unless UploadReport or ReportUploaded is already set, so a report is
        /// flagged once per error streak until ClearUploadReportFlag resets it. The new set is
        /// computed from one load and written by Update on a second load of the same row.
        /// </summary>
        private static void AddUploadReportFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);

            if (uArtikel == null)
            {
                return;
            }

            if (uArtikel.Flags.Contains(ArtikelFlag.UploadReport) ||
                uArtikel.Flags.Contains(ArtikelFlag.ReportUploaded))
            {
                return;
            }

            var newFlags = uArtikel.Flags.Update(o => o.Add(ArtikelFlag.UploadReport));

            Update(unicorn, shop, artikel, uA =>
            {
                uA.Flags = newFlags;
                uA.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uA.LastProcess = DateTime.Now;
            }, "uArtikel.AddUploadReportFlag()");
        }

        /// <summary>
        /// Removes both report flags, so the next qualifying error can flag a report again. Does
        /// nothing when neither is set or no row is found.
        /// </summary>
        private static void ClearUploadReportFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);

            if (uArtikel == null)
            {
                return;
            }

            if (!uArtikel.Flags.Contains(ArtikelFlag.UploadReport) &&
                !uArtikel.Flags.Contains(ArtikelFlag.ReportUploaded))
            {
                return;
            }

            var newFlags = uArtikel.Flags.Update(o =>
            {
                o.Remove(ArtikelFlag.UploadReport);
                o.Remove(ArtikelFlag.ReportUploaded);
            });

            Update(unicorn, shop, artikel, uA =>
            {
                uA.Flags = newFlags;
                uA.LastCheck = artikel.LastCheck ?? DateTime.Now;
            }, "uArtikel.ClearUploadReportFlag()");
        }

        /// <summary>
        /// Serializes optionValue the same way SetOption does, so the search text equals the stored
        /// text; with serialize false both sides use ToString. Returns the first matching row in
        /// the shop, or null; a value outside the four cases also yields null.
        /// </summary>
        public static UArtikel FindByOption(DatabaseConnector unicorn, UShop shop, OptionNumber number, object optionValue,
            bool serialize = true)
        {
            var find = serialize ? optionValue.SerializeAllSimple() : optionValue.ToString();

            UArtikel uArtikel = null;
            switch (number)
            {
                case OptionNumber.Option1:
                    uArtikel = (UArtikel)unicorn.Select<UArtikel>()
                        .WithoutCache()
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Option1, find)
                        .ExecuteFirst();
                    break;
                case OptionNumber.Option2:
                    uArtikel = (UArtikel)unicorn.Select<UArtikel>()
                        .WithoutCache()
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Option2, find)
                        .ExecuteFirst();
                    break;
                case OptionNumber.Option3:
                    uArtikel = (UArtikel)unicorn.Select<UArtikel>()
                        .WithoutCache()
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Option3, find)
                        .ExecuteFirst();
                    break;
                case OptionNumber.Option4:
                    uArtikel = (UArtikel)unicorn.Select<UArtikel>()
                        .WithoutCache()
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Option4, find)
                        .ExecuteFirst();
                    break;
            }

            return uArtikel;
        }

        /// <summary>
        /// Writes one option column plus LastCheck and LastProcess; suppressUntil only replaces
        /// SuppressUntil when it has a value. Serialization and save errors are logged and
        /// swallowed.
        /// </summary>
        public static void SetOption(DatabaseConnector unicorn, UShop shop, Artikel artikel, OptionNumber number, object option, DateTime? suppressUntil = null, bool serialize = true)
        {
            string serialized;

            try
            {
                // A null option is stored as an empty string, which clears the column.
                serialized = option == null ? string.Empty : (serialize ? option.SerializeAllSimple() : option.ToString());

                Update(unicorn, shop, artikel, uArtikel =>
                {
                    switch (number)
                    {
                        case OptionNumber.Option1:
                            uArtikel.Option1 = serialized;
                            break;
                        case OptionNumber.Option2:
                            uArtikel.Option2 = serialized;
                            break;
                        case OptionNumber.Option3:
                            uArtikel.Option3 = serialized;
                            break;
                        case OptionNumber.Option4:
                            uArtikel.Option4 = serialized;
                            break;
                    }

                    uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                    uArtikel.LastProcess = DateTime.Now;

                    if (suppressUntil.HasValue)
                    {
                        uArtikel.SuppressUntil = suppressUntil;
                    }
                }, "uArtikel.SetOption()");
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Reads through GetFromWawiId, so no row is created. Returns defaultValue when the row is
        /// missing, when deserializing throws, or when number matches none of the cases; a null
        /// column is deserialized from an empty string.
        /// </summary>
        public static T GetOption<T>(T defaultValue, DatabaseConnector unicorn, UShop shop, Artikel artikel, OptionNumber number)
        {
            try
            {
                var uArtikel = GetFromWawiId(unicorn, shop, artikel);

                if (uArtikel != null)
                {
                    switch (number)
                    {
                        case OptionNumber.Option1:
                            return (uArtikel.Option1 ?? string.Empty).DeserializeAllSimple<T>();
                        case OptionNumber.Option2:
                            return (uArtikel.Option2 ?? string.Empty).DeserializeAllSimple<T>();
                        case OptionNumber.Option3:
                            return (uArtikel.Option3 ?? string.Empty).DeserializeAllSimple<T>();
                        case OptionNumber.Option4:
                            return (uArtikel.Option4 ?? string.Empty).DeserializeAllSimple<T>();
                    }
                }
                else
                {
                    Log.Warning($"UArtikel.GetOption(): Article not found: {artikel}");
                }
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }
            return defaultValue;
        }

        /// <summary>
        /// Tells the cases apart: null when the row is missing or the lookup fails, an empty string
        /// when the row exists but the column is null.
        /// </summary>
        public static string GetOption(DatabaseConnector unicorn, UShop shop, Artikel artikel, OptionNumber number)
        {
            try
            {
                var uArtikel = GetFromWawiId(unicorn, shop, artikel);

                if (uArtikel != null)
                {
                    switch (number)
                    {
                        case OptionNumber.Option1:
                            return uArtikel.Option1 ?? string.Empty;
                        case OptionNumber.Option2:
                            return uArtikel.Option2 ?? string.Empty;
                        case OptionNumber.Option3:
                            return uArtikel.Option3 ?? string.Empty;
                        case OptionNumber.Option4:
                            return uArtikel.Option4 ?? string.Empty;
                    }
                }
                else
                {
                    Log.Warning($"UArtikel.GetOption(): Article not found: {artikel}");
                }
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }
            return null;
        }

        /// <summary>
        /// True when the article-number lookup finds a main row; the article's own row counts too.
        /// </summary>
        public static bool ArtNrExists(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var artikels = GetFromArtNr(unicorn, shop, artikel);
            return artikels != null;
        }

        /// <summary>
        /// True only when another article (different WawiArtId) in the shop has the same EAN and
        /// Condition. If the EAN is held by WawiArtIds 5 and 7, checking 5 gives true; held only by
        /// 5 gives false. An empty EAN yields an empty list and false.
        /// </summary>
        public static bool EanExists(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var artikels = GetFromEan(unicorn, shop, artikel);
            if (artikels.Count == 0)
            {
                return false;
            }

            return artikels.Where(a => a.WawiArtId != artikel.WawiId)
                .Any(a => a.Condition == artikel.Condition);
        }

        /// <summary>
        /// Stores article number, EAN, portal id and LastCheck from the Artikel and forwards source
        /// to Update. Options are copied only when they are non-empty strings.
        /// </summary>
        public static void Save(DatabaseConnector unicorn, UShop shop, Artikel artikel, string source = null)
        {
            Update(unicorn, shop, artikel, uArtikel =>
            {
                uArtikel.ArtNr = artikel.ArtikelNummer;
                uArtikel.Ean = artikel.Ean;
                uArtikel.PortalId = artikel.PortalId;
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;

                // The 'as string' cast means a non-string option value is skipped as well, not
                // only empty text.
                var option1 = artikel.Option1 as string;
                if (option1.HasContent())
                {
                    uArtikel.Option1 = option1;
                }

                var option2 = artikel.Option2 as string;
                if (option2.HasContent())
                {
                    uArtikel.Option2 = option2;
                }

                var option3 = artikel.Option3 as string;
                if (option3.HasContent())
                {
                    uArtikel.Option3 = option3;
                }

                var option4 = artikel.Option4 as string;
                if (option4.HasContent())
                {
                    uArtikel.Option4 = option4;
                }
            }, source ?? "unknown from Save()");
        }

        /// <summary>
        /// Copies ArtNr and EAN back into the Artikel only when both are stored. A fresh unsaved
        /// row from GetOrCreate has neither, so Load returns false without touching the Artikel.
        /// </summary>
        public static bool Load(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);

            if (uArtikel.ArtNr.IsNullOrEmpty() || uArtikel.Ean.IsNullOrEmpty())
            {
                return false;
            }

            artikel.ArtikelNummer = uArtikel.ArtNr;
            artikel.Ean = uArtikel.Ean;
            return true;
        }

        /// <summary>
        /// A lookup failure or a missing row counts as not in progress.
        /// </summary>
        public static bool IsArtikelInProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            try
            {
                var uArtikel = GetFromWawiId(unicorn, shop, artikel);

                if (uArtikel != null)
                {
                    return uArtikel.Status == StatusValue.InProgress;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return false;
        }

        /// <summary>
        /// Saves only when the status actually changes; a missing row is left missing.
        /// </summary>
        public static void SetArtikelInProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            try
            {
                var uArtikel = GetFromWawiId(unicorn, shop, artikel);

                if (uArtikel != null && uArtikel.Status != StatusValue.InProgress)
                {
                    uArtikel.Status = StatusValue.InProgress;
                    unicorn.Save(uArtikel);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Returns an InProgress row to Scheduled so it can be picked up again; rows in other
        /// states are left alone.
        /// </summary>
        public static void RemoveArtikelInProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            try
            {
                var uArtikel = GetFromWawiId(unicorn, shop, artikel);

                if (uArtikel != null && uArtikel.Status == StatusValue.InProgress)
                {
                    uArtikel.Status = StatusValue.Scheduled;
                    unicorn.Save(uArtikel);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Each stored procedure call has its own try block, so a failure in the first still lets
        /// the variant propagation run.
        /// </summary>
        public static void SetArtikelModForOtherType(DatabaseConnector unicorn, UShop shop)
        {
            // when Art A is a parent to Art B
            // and Art A has type mod scheduled with "other" reasons
            // then also schedule every variant Art C of Art B with type mod and the same reasons
            try
            {
                Procedures.Unicorn.SetArtikelMod(unicorn, shop.Id);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // when Art A is a variant of Art B
            // and Art A is scheduled for mod with reasons "other"
            // then schedule every variant Art C of Art B with type mod and the same reasons
            try
            {
                Procedures.Unicorn.SetArtikelModVariants(unicorn, shop.Id);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Shop-wide form; the overload below limits the procedure to one WawiArtId.
        /// </summary>
        public static void SetArtikelMod(DatabaseConnector unicorn, UShop shop)
        {
            // when the article's collection is modified
            // then also schedule the article with type mod and also all the types
            try
            {
                Procedures.Unicorn.SetModScheduled(unicorn, shop.Id);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        public static void SetArtikelMod(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            // when the article's collection is modified
            // then also schedule the article with type mod and also all the types
            try
            {
                Procedures.Unicorn.SetModScheduled(unicorn, shop.Id, artikel.WawiId);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Reads the view of rows with special-price dates and reschedules each through Accept with
        /// Mod. For an uploaded row Accept returns Mod unless SuppressUntil lies in the future
        /// (None, skipped); for a row not uploaded it returns Add. Load failures and per-row
        /// failures are ignored silently.
        /// </summary>
        public static void CheckSonderPreisDatum(DatabaseConnector unicorn)
        {
            List<VSonderpreisDatum> vSonderpreisDatums = null;
            try
            {
                vSonderpreisDatums = unicorn.Select<VSonderpreisDatum>()
                    .Execute();
            }
            catch
            {
            }

            if (vSonderpreisDatums == null || vSonderpreisDatums.Count == 0)
            {
                return;
            }

            foreach (var vSonderpreisDatum in vSonderpreisDatums)
            {
                try
                {
                    var uArtikel = vSonderpreisDatum.ToUArtikel();
                    var nextAction = Accept(uArtikel, ActionValue.Mod);
                    if (nextAction == ActionValue.None)
                    {
                        continue;
                    }

                    // Saves only when Action, Status or SuppressUntil actually changed, so rows
                    // already scheduled this way are not rewritten.
                    var needsUpdate = false;

                    if (uArtikel.Action != nextAction)
                    {
                        uArtikel.Action = nextAction;
                        needsUpdate = true;
                    }

                    if (uArtikel.Status != StatusValue.Scheduled)
                    {
                        uArtikel.Status = StatusValue.Scheduled;
                        needsUpdate = true;
                    }

                    // Clearing the suppression lets the scheduled row pass the SuppressUntil
                    // filter in GetAll right away.
                    if (uArtikel.SuppressUntil != null)
                    {
                        uArtikel.SuppressUntil = null;
                        needsUpdate = true;
                    }

                    if (needsUpdate)
                    {
                        uArtikel.ScheduledReason = "UArtikel.CheckSonderPreisDatum";
                        unicorn.Save(uArtikel);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Schedules a sub-object row for deletion. Null inputs do nothing, and a missing row is
        /// created. It saves only when Action, Status, SuppressUntil, HashArtikel or LastCheck
        /// differ; errors are logged. ScheduledReason becomes 'caller :UArtikel.SetToDelete', or
        /// just the method name without a caller.
        /// </summary>
        public static void SetToDelete(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subobject,
            string caller = "")
        {
            if (artikel == null || subobject == null)
            {
                return;
            }

            try
            {
                // The row is created when missing, so the deletion schedule is recorded even for a
                // sub-object that was never stored.
                var uArtikel = GetOrCreate(unicorn, shop, artikel, subobject);

                var needsUpdate = false;

                if (uArtikel.Action != ActionValue.Del)
                {
                    uArtikel.Action = ActionValue.Del;
                    needsUpdate = true;
                }

                if (uArtikel.Status != StatusValue.Scheduled)
                {
                    uArtikel.Status = StatusValue.Scheduled;
                    needsUpdate = true;
                }

                if (uArtikel.SuppressUntil != null)
                {
                    uArtikel.SuppressUntil = null;
                    needsUpdate = true;
                }

                // A fixed marker text replaces the content hash, so GetFromHash with the
                // sub-object's real hash no longer finds this row.
                if (uArtikel.HashArtikel != "modified for deleting article subobject")
                {
                    uArtikel.HashArtikel = "modified for deleting article subobject";
                    needsUpdate = true;
                }

                // Without a LastCheck on the Artikel, the comparison uses the current time, which
                // differs from call to call, so repeated calls keep saving.
                var aLastCheck = artikel.LastCheck ?? DateTime.Now;
                if (uArtikel.LastCheck == null || uArtikel.LastCheck != aLastCheck)
                {
                    uArtikel.LastCheck = aLastCheck;
                    needsUpdate = true;
                }

                if (needsUpdate)
                {
                    var reason = (caller.HasContent() ? caller + " :" : string.Empty) +
                                 "UArtikel.SetToDelete";
                    uArtikel.ScheduledReason = reason;

                    unicorn.Save(uArtikel);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Only a Del result from Accept gets past the check, which needs a Del request and an
        /// uploaded row that isn't InProgress. Inactive on an uploaded row comes back as Inactive,
        /// and a row that isn't uploaded gives None, so both return here. Unlike SetToDelete,
        /// exceptions are not caught.
        /// </summary>
        public static void CheckAndSetToDelete(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            ActionValue action, string caller = "")
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);

            var nextAction = Accept(uArtikel, action);

            if (nextAction != ActionValue.Del)
            {
                return;
            }

            var needsUpdate = false;

            if (uArtikel.Action != nextAction)
            {
                uArtikel.Action = nextAction;
                needsUpdate = true;
            }

            if (uArtikel.Status != StatusValue.Scheduled)
            {
                uArtikel.Status = StatusValue.Scheduled;
                needsUpdate = true;
            }

            if (uArtikel.SuppressUntil != null)
            {
                uArtikel.SuppressUntil = null;
                needsUpdate = true;
            }

            // Marker text as in SetToDelete, with its own wording for whole articles.
            if (uArtikel.HashArtikel != "modified for deleting article")
            {
                uArtikel.HashArtikel = "modified for deleting article";
                needsUpdate = true;
            }

            var aLastCheck = artikel.LastCheck ?? DateTime.Now;
            if (uArtikel.LastCheck == null || uArtikel.LastCheck != aLastCheck)
            {
                uArtikel.LastCheck = aLastCheck;
                needsUpdate = true;
            }

            if (needsUpdate)
            {
                var reason = (caller.HasContent() ? caller + " :" : string.Empty) +
                             "UArtikel.CheckAndSetToDelete";
                uArtikel.ScheduledReason = reason;


                unicorn.Save(uArtikel);
            }
        }

        /// <summary>
        /// Turns a requested action into the one the row needs and schedules it. Without a passed
        /// uArtikel it first loads or creates the row and touches LastCheck, or hands variant
        /// children without emulation support to UVariant.CheckAction. Accept then picks the
        /// action, and an Add beyond the upload limit is parked instead. Accepted actions other
        /// than Del and Inactive spread to the variants. A rejected request is still recorded:
        /// Inactive and Del get their own handling, anything else is scheduled as requested.
        /// </summary>
        public static ActionValue CheckAction(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            bool maxArtikelLimitReached, ActionValue action, bool useShopInsteafOfTrigger, bool supportsVariantEmulation,
            HashSet<Features> supportedFeatureses, bool allowErrorRemoving = true, UArtikel uArtikel = null,
            string caller = "", bool allowVariantModSchedule = true, bool ignoreNonExistingArticle = false)
        {
            var actualAction = ActionValue.None;

            var checkVariantModSchedule = true;

            if (uArtikel == null)
            {
                // This branch covers articles without a parent, non-variant articles, and every
                // call with useShopInsteafOfTrigger false; only variant children on the shop path
                // fall through to the else.
                if (!useShopInsteafOfTrigger || artikel.Parent == null || !artikel.IsVako)
                {
                    uArtikel = ignoreNonExistingArticle
                        ? GetFromWawiId(unicorn, shop, artikel)
                        : GetOrCreate(unicorn, shop, artikel);

                    if (uArtikel == null)
                    {
                        return actualAction;
                    }

                    // False here means no variant in the loop below gets the extra flag; on the
                    // emulation path it stays true for the first variant only.
                    checkVariantModSchedule = false;

                    // Update fetches the row again without cache and saves that copy, so this
                    // LastCheck change is not reflected in the local uArtikel used further down.
                    Update(unicorn, shop, artikel, uA => { uA.LastCheck = artikel.LastCheck ?? DateTime.Now; },
                        "uArtikel.CheckAction(!useShopInsteadOfTrigger)");
                }
                else
                {
                    if (supportsVariantEmulation)
                    {
                        uArtikel = ignoreNonExistingArticle
                            ? GetFromWawiId(unicorn, shop, artikel)
                            : GetOrCreate(unicorn, shop, artikel);

                        if (uArtikel == null)
                        {
                            return actualAction;
                        }

                        Update(unicorn, shop, artikel, uA => { uA.LastCheck = artikel.LastCheck ?? DateTime.Now; },
                            "uArtikel.CheckAction(useShopInsteadOfTrigger)");
                    }
                    else
                    {
                        // Without emulation support the article is checked as a variant: a
                        // VakoArtikel built from the parent (or blank) gets the article's own
                        // WawiId, and UVariant's result is returned directly, skipping Accept
                        // below.
                        var parent = artikel.Parent != null
                            ? new VakoArtikel(artikel.Parent)
                            : new VakoArtikel();

                        parent.WawiId = artikel.WawiId;

                        return UVariant.CheckAction(unicorn, shop, parent, action, ignoreNonExistingArticle, true);
                    }
                }

                // Del and Inactive do not spread to variants here, and allowVariantModSchedule
                // lets callers turn the spread off. Failures while checking variants are
                // swallowed, so the main article still gets its action.
                if (action != ActionValue.Del && action != ActionValue.Inactive && allowVariantModSchedule)
                {
                    try
                    {
                        // check the action for all variants of the article
                        var vakoArtikels = UVariant.GetAll(unicorn, shop.Id, artikel);
                        foreach (var vako in vakoArtikels)
                        {
                            UVariant.CheckAction(unicorn, shop, vako, action, ignoreNonExistingArticle,
                                checkVariantModSchedule);

                            if (checkVariantModSchedule)
                            {
                                checkVariantModSchedule = false;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // An Add request for a row that is already Uploaded with no pending action only sets
            // Action Add and a one-minute suppression. Status stays Uploaded, so GetAll, which
            // selects Scheduled rows, does not pick it, and None is returned.
            if (action == ActionValue.Add && uArtikel.Action == ActionValue.None &&
                uArtikel.Status == StatusValue.Uploaded)
            {
                uArtikel.Action = ActionValue.Add;
                uArtikel.SuppressUntil = DateTime.Now.AddMinutes(1d);
                unicorn.Save(uArtikel);
                return actualAction;
            }

            // The caller prefix ends up in ScheduledReason, so caller 'Sync' gives 'Sync
            // :UArtikel.CheckAktion…'.
            var callerPrefix = (caller.HasContent() ? caller + " :" : string.Empty);
            actualAction = Accept(uArtikel, action);

            if (actualAction != ActionValue.None)
            {
                // An Add that would exceed the upload limit is parked through
                // SetSuppressedByUploadedLimit (Scheduled, suppressed for one hour by default) and
                // reported as None.
                if (actualAction == ActionValue.Add && maxArtikelLimitReached)
                {
                    var reason = callerPrefix + "UArtikel.CheckAktion";
                    SetSuppressedByUploadedLimit(unicorn, shop, artikel, reason);
                    return ActionValue.None;
                }

                Update(unicorn, shop, artikel, uA =>
                {
                    uA.Action = actualAction;
                    uA.Status = StatusValue.Scheduled;

                    // sonst kann man kaum nachvollziehen warum dieser Artikel, im Nachhinein, schedulet wurde
                    var reason = callerPrefix + "UArtikel.CheckAktion: ActualAction was not <none> and not (<add> and maxArtikelLimitReached)";
                    uA.ScheduledReason = reason;

                    // allowErrorRemoving false keeps Message, ErrorCount and ErrorCodes, so
                    // rescheduling does not hide the last error; the one-minute suppression
                    // applies either way.
                    if (allowErrorRemoving)
                    {
                        uA.Message = null;
                    }

                    // GetAll's suppression filter holds the accepted action back for this minute;
                    // quick modifications are exempt from that filter.
                    uA.SuppressUntil = DateTime.Now.AddMinutes(1d);

                    if (allowErrorRemoving)
                    {
                        uA.ErrorCount = 0;
                    }

                    if (allowErrorRemoving)
                    {
                        uA.ErrorCodes = new List<long>();
                    }
                }, "uArtikel.CheckAction(actualAction != None)");

                // Variants are checked with the accepted action and the flag set for each of them,
                // whether or not the variant loop above ran.
                if (actualAction != ActionValue.Del && actualAction != ActionValue.Inactive &&
                    allowVariantModSchedule)
                {
                    // UVariant.CheckAction() will check for relationships and schedule the variants
                    var vakoArtikels = UVariant.GetAll(unicorn, shop.Id, artikel);
                    foreach (var vako in vakoArtikels)
                    {
                        UVariant.CheckAction(unicorn, shop, vako, actualAction, false, true);
                    }
                }

                // Accepted Inactive or Del also goes through CheckAndSetToDelete; as traced there,
                // only Del on an uploaded row changes anything more.
                if (actualAction == ActionValue.Inactive || actualAction == ActionValue.Del)
                {
                    CheckAndSetToDelete(unicorn, shop, artikel, actualAction, caller);
                }
            }
            else
            {
                // Reached when Accept rejected Inactive, meaning the row is not uploaded or is
                // InProgress. The row still gets Action Inactive and the caller gets Inactive
                // back.
                if (action == ActionValue.Inactive)
                {
                    actualAction = ActionValue.Inactive;
                    Update(unicorn, shop, artikel, uA =>
                    {
                        uA.Action = actualAction;
                        uA.InactiveReason = artikel.InactiveReason;

                        // so that still uploaded and active remains still uploaded but scheduled and inactive gets no status
                        uA.Status = uA.IsUploaded()
                            ? StatusValue.Scheduled
                            : StatusValue.Uploaded;

                        // Unlike the accepted path, this clears SuppressUntil instead of
                        // suppressing for a minute.
                        uA.LastProcess = DateTime.Now;
                        if (allowErrorRemoving)
                        {
                            uA.Message = null;
                        }

                        uA.SuppressUntil = null;

                        if (allowErrorRemoving)
                        {
                            uA.ErrorCount = 0;
                        }

                        if (allowErrorRemoving)
                        {
                            uA.ErrorCodes = new List<long>();
                        }
                    }, "uArtikel.CheckAction(action == Inactive)");

                    CheckAndSetToDelete(unicorn, shop, artikel, actualAction, caller);
                    return actualAction;
                }

                // A Del the row doesn't need (not uploaded, or InProgress). A row never uploaded
                // is removed with mapping, variants and request hashes, unless the shop supports
                // Features.Feed, where the row stays. CheckAndSetToDelete then runs; after a
                // Delete it finds no row, creates an unsaved one, and Accept returns None, so
                // nothing more is written.
                if (action == ActionValue.Del)
                {
                    actualAction = ActionValue.Del;
                    if (!uArtikel.IsUploaded())
                    {
                        if (supportedFeatureses == null ||
                            !supportedFeatureses.Contains(Features.Feed))
                        {
                            Delete(unicorn, shop, artikel);
                        }
                    }

                    CheckAndSetToDelete(unicorn, shop, artikel, actualAction, caller);

                    return actualAction;
                }

                // Any other rejected request is still written as the requested action with Status
                // Scheduled, unless the row is already Scheduled. A Mod on an uploaded row
                // suppressed for an hour is rejected by Accept, stored as Mod/Scheduled, and keeps
                // its SuppressUntil, so GetAll waits for it.
                if (uArtikel.Status != StatusValue.Scheduled)
                {
                    Update(unicorn, shop, artikel, uA =>
                    {
                        uA.Action = action;
                        uA.Status = StatusValue.Scheduled;

                        // sonst kann man kaum nachvollziehen warum dieser Artikel, im Nachhinein, schedulet wurde
                        var reason = callerPrefix + "UArtikel.CheckAktion: ActualAction was <none>, originalAction was not <inactive> and not <del>";
                        uA.ScheduledReason = reason;
                    }, "uArtikel.CheckAction(actualAction was none, originalAction was not ianctive and not del)");
                }
            }

            return actualAction;
        }

        /// <summary>
        /// Maps a request to what the row needs. InProgress or a missing row gives None. For an
        /// uploaded row Add becomes Mod, Mod stays unless SuppressUntil is in the future, quick
        /// modifications drop when a full Mod is stored or the row is suppressed, Del and Inactive
        /// pass, and anything else is None. For a row not uploaded, None and every add or modify
        /// request become Add, while Del and Inactive give None.
        /// </summary>
        private static ActionValue Accept(UArtikel uArtikel, ActionValue action)
        {
            if (uArtikel == null)

            {
                return ActionValue.None;
            }

            if (uArtikel.Status == StatusValue.InProgress)
            {
                return ActionValue.None;
            }

            if (IsUploaded(uArtikel))
            {
                switch (action)
                {
                    case ActionValue.Add:
                        return ActionValue.Mod;
                    case ActionValue.Mod:
                        if (uArtikel.SuppressUntil != null && uArtikel.SuppressUntil > DateTime.Now)
                        {
                            return ActionValue.None;
                        }

                        return action;
                    case ActionValue.ModQuick:
                    case ActionValue.ModQuickPrio:
                        // A stored full Mod already covers a quick update, so the quick one is
                        // dropped.
                        if (uArtikel.Action == ActionValue.Mod)
                        {
                            return ActionValue.None;
                        }

                        if (uArtikel.SuppressUntil != null && uArtikel.SuppressUntil > DateTime.Now)
                        {
                            return ActionValue.None;
                        }

                        return action;
                    case ActionValue.Del:
                    case ActionValue.Inactive:
                        return action;
                    default:
                        return ActionValue.None;
                }
            }

            // upload
            if (action == ActionValue.None || action == ActionValue.Add || action == ActionValue.Mod ||
                action == ActionValue.ModQuick || action == ActionValue.ModQuickPrio)
            {
                return ActionValue.Add;
            }

            return ActionValue.None;
        }

        public static bool IsUploaded(UArtikel uArtikel)
        {
            return uArtikel.IsUploaded();
        }

        /// <summary>
        /// A ShopArtId with content decides alone: true unless it contains one of the three marker
        /// strings. Without one, the row counts as uploaded only with Status Uploaded and Action
        /// Add or None. ShopArtId 'Artikel-7' gives false even with Status Uploaded; an empty
        /// ShopArtId with Action Mod and Status Uploaded also gives false.
        /// </summary>
        public bool IsUploaded()
        {
            if (ShopArtId.HasContent())
            {
                return !ShopArtId.Contains("Uni2Raw-")
                       && !ShopArtId.Contains("Artikel-")
                       && !ShopArtId.Contains("emulatedVakoChilds");
            }

            if (Action == ActionValue.Add || Action == ActionValue.None)
            {
                if (Status == StatusValue.Uploaded)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Forces a plain Add schedule with no suppression, regardless of what Accept would return.
        /// </summary>
        public static void SetArticleAdd(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            Update(unicorn, shop, artikel, uA =>
            {
                uA.Action = ActionValue.Add;
                uA.Status = StatusValue.Scheduled;
                uA.SuppressUntil = null;
            }, "uArtikel.SetArticleAdd()");
        }

        /// <summary>
        /// Parks an article that would exceed the upload limit: Add/Scheduled, the limit message,
        /// suppression for suppressTimeInHours, an error count of 1 and a fixed code list.
        /// GetCountUploaded excludes rows carrying this exact message, so parked articles do not
        /// add to that count.
        /// </summary>
        public static void SetSuppressedByUploadedLimit(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            string caller, int suppressTimeInHours = 1)
        {
            Log.Info("Uploaded article limit reached for {0}({1}) on {2}, suppress for {3} hour(s).", artikel.Name,
                artikel.ArtikelNummer, shop.Marketplace, suppressTimeInHours);
            Update(unicorn, shop, artikel, uA =>
            {
                uA.Action = ActionValue.Add;
                uA.Status = StatusValue.Scheduled;

                // sonst kann man kaum nachvollziehen warum dieser Artikel, im Nachhinein, schedulet wurde
                var reason = (caller.HasContent() ? caller + " :" : string.Empty) +
                             "UArtikel.SetSuppressedByUploadLimit";
                uA.ScheduledReason = reason;

                uA.Message = ItemError.Artikel.Allgemeines.ArticleLimitReached.ToString();
                uA.SuppressUntil = DateTime.Now.AddHours(suppressTimeInHours);
                uA.ErrorCount = 1;
                uA.ErrorCodes = new List<long> { 11031 };
                uA.LastCheck = artikel.LastCheck ?? DateTime.Now;
            }, "uArtikel.SetSuppressByUploadLimit()");
        }

        /// <summary>
        /// Applies the daily API limit to every scheduled main row of the shop through ForAll. Each
        /// row gets the message, suppression, one more error and the single limit code, and is
        /// saved on its own; a failing row is logged verbosely and the rest continue.
        /// </summary>
        public static void SetSuppressedByApiDailyLimit(DatabaseConnector unicorn, UShop shop, int suppressTimeInHours = 1)
        {
            Log.Info($"API limit reached on {shop.Marketplace}, suppress for {suppressTimeInHours} hour(s).");
            ForAll(unicorn, shop, uA =>
            {
                uA.Message = $"{ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.ToString()}";
                uA.SuppressUntil = DateTime.Now.AddHours(suppressTimeInHours);
                uA.ErrorCount++;
                uA.ErrorCodes = new List<long>{(long)ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.Code};
                uA.LastCheck = DateTime.Now;
                unicorn.Save(uA);
            }, StatusValue.Scheduled);
        }

        /// <summary>
        /// Per-article form of the API limit: Status Scheduled, suppression for
        /// suppressTimeInMinutes, ErrorCount incremented and ErrorCodes replaced by the one item
        /// error code. Action stays as it is.
        /// </summary>
        public static void SetSuppressedByApiLimit(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            string caller, ItemError itemError, int suppressTimeInMinutes = 60)
        {
            Log.Info("API article limit reached for {0}({1}) on {2}, suppress for {3} minute(s).", artikel.Name,
                artikel.ArtikelNummer, shop.Marketplace, suppressTimeInMinutes);
            Update(unicorn, shop, artikel, uA =>
            {
                uA.Status = StatusValue.Scheduled;

                // sonst kann man kaum nachvollziehen warum dieser Artikel, im Nachhinein, schedulet wurde
                var reason = (caller.HasContent() ? caller + " :" : string.Empty) +
                             "UArtikel.SetSuppressedByApiLimit";
                uA.ScheduledReason = reason;
                uA.Message = itemError.ToString();
                uA.SuppressUntil = DateTime.Now.AddMinutes(suppressTimeInMinutes);
                uA.ErrorCount++;
                uA.ErrorCodes = new List<long>{ (long)itemError.Code };
                uA.LastCheck = artikel.LastCheck ?? DateTime.Now;
            }, "uArtikel.SetSuppressedByApiLimit()");
        }

        /// <summary>
        /// Runs the stored procedure by name; DoCatched swallows failures, so callers do not learn
        /// whether it ran.
        /// </summary>
        public static void ReSchedule(DatabaseConnector unicorn)
        {
            ExceptionUtils.DoCatched(() => { unicorn.Execute("draderel_spReScheduleArtikel"); });
        }

        public static void ReScheduleOld(DatabaseConnector unicorn)
        {
            ExceptionUtils.DoCatched(() => { unicorn.Execute("draderel_spReScheduleOldArtikel"); });
        }

        /// <summary>
        /// Marks the row as being processed. Through the private Save it first copies ShopArtId,
        /// stock, price, position, SKU and options from the Artikel; then a row without action
        /// becomes Add, and ErrorType and ScheduledReason are cleared. While InProgress, Accept and
        /// the Filter methods leave the row alone.
        /// </summary>
        public static void InProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            Save(unicorn, shop, artikel, uArtikel =>
            {
                uArtikel.Action = uArtikel.Action != ActionValue.None ? uArtikel.Action : ActionValue.Add;
                uArtikel.Status = StatusValue.InProgress;
                uArtikel.ErrorType = ErrorValue.None;
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uArtikel.ScheduledReason = string.Empty;
                uArtikel.Condition = artikel.Condition;
            }, "UArtikel.InProgress()");
        }

        /// <summary>
        /// Same for a sub-object row, located by the sub-object's WawiId and class name.
        /// </summary>
        public static void InProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject)
        {
            Save(unicorn, shop, artikel, subObject, uArtikel =>
            {
                uArtikel.Action = uArtikel.Action != ActionValue.None ? uArtikel.Action : ActionValue.Add;
                uArtikel.Status = StatusValue.InProgress;
                uArtikel.ErrorType = ErrorValue.None;
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uArtikel.ScheduledReason = string.Empty;
                uArtikel.Condition = artikel.Condition;
            }, "UArtikel.InProgress(subobject)");
        }

        /// <summary>
        /// Records a successful upload. The caller's Artikel.ShopId loses its marker prefix first.
        /// Errors and suppression are reset, HashArtikel is replaced only by a non-empty hash, and
        /// a Del or Inactive (requested or stored) clears ArtNr and ShopArtId and deletes mapping
        /// and sub-object rows. Status becomes Uploaded except for marker ShopIds. Afterwards both
        /// report flags are cleared, each in its own load and save.
        /// </summary>
        public static void Success(DatabaseConnector unicorn, UShop shop, Artikel artikel, string hashArtikel,
            ActionValue action = ActionValue.None, bool suppress = true, string source = null)
        {
            artikel.ShopId = artikel.ShopId.Replace("Uni2Raw-", string.Empty);

            Save(unicorn, shop, artikel, uArtikel =>
            {
                uArtikel.ErrorType = ErrorValue.None;
                uArtikel.Message = null;

                // While an asynchronous upload is still pending, the message tells the user to
                // wait instead of staying empty.
                if (uArtikel.Flags.Contains(ArtikelFlag.WaitingForAsyncUploadResult))
                {
                    uArtikel.Message = "Es wird darauf gewartet, dass der Marktplatz die übermittelten Daten einspielt. Dieser Vorgang kann bis zu 24h dauern.";
                }

                uArtikel.SuppressUntil = null;

                uArtikel.ErrorCount = 0;
                uArtikel.ErrorCodes = new List<long>();
                uArtikel.HashArtikel = TextUtils.HasContent(hashArtikel) ? hashArtikel : uArtikel.HashArtikel;
                uArtikel.Emulated = artikel.Emulated;
                uArtikel.Ean = artikel.Ean;
                uArtikel.PortalId = artikel.PortalId;
                uArtikel.Condition = artikel.Condition;

                var option1 = artikel.Option1 as string;
                if (option1.HasContent())
                {
                    uArtikel.Option1 = option1;
                }

                var option2 = artikel.Option2 as string;
                if (option2.HasContent())
                {
                    uArtikel.Option2 = option2;
                }

                var option3 = artikel.Option3 as string;
                if (option3.HasContent())
                {
                    uArtikel.Option3 = option3;
                }

                var option4 = artikel.Option4 as string;
                if (option4.HasContent())
                {
                    uArtikel.Option4 = option4;
                }

                // This runs inside the lambda, before the row itself is saved; the mapping and
                // sub-object deletions are separate writes. Update restores the previous ShopArtId
                // afterwards unless the final Action is Del or Inactive, which matters when a
                // stored Del is overridden by a different action argument.
                if (uArtikel.Action == ActionValue.Del || uArtikel.Action == ActionValue.Inactive ||
                    action == ActionValue.Del || action == ActionValue.Inactive)
                {
                    uArtikel.ArtNr = null;
                    uArtikel.ShopArtId = null;

                    UMapping.DeleteMapping(unicorn, shop, artikel);
                    DeleteSubojects(unicorn, shop, artikel);
                }

                // A non-None action argument replaces the stored Action, so after a successful Del
                // the row records Del.
                if (action != ActionValue.None)
                {
                    uArtikel.Action = action;
                }

                // Status here is still the value from before this success, so a row that had been
                // Asserted, Marketplaced or Unknown keeps the Artikel's InactiveReason; other rows
                // have it cleared.
                if (uArtikel.Action == ActionValue.Del || uArtikel.Action == ActionValue.Inactive ||
                    action == ActionValue.Del || action == ActionValue.Inactive ||
                    uArtikel.Status == StatusValue.Asserted ||
                    uArtikel.Status == StatusValue.Marketplaced ||
                    uArtikel.Status == StatusValue.Unknown)
                {
                    uArtikel.InactiveReason = artikel.InactiveReason;
                }
                else
                {
                    uArtikel.InactiveReason = string.Empty;
                }

                // A successful Add is suppressed for the shop's SuppressMinutes when suppress is
                // true, so SuppressMinutes 30 holds the row for 30 minutes.
                if (uArtikel.Action == ActionValue.Add || action == ActionValue.Add)
                {
                    if (suppress)
                    {
                        uArtikel.SuppressUntil = DateTime.Now.AddMinutes(shop.SuppressMinutes);
                    }
                }

                // For add and modify actions, Status becomes Uploaded only when the Artikel's
                // ShopId is free of marker strings; with a marker it does so only for sources
                // containing 'CheckScheduledArtikel().Emulated', otherwise Status keeps its
                // previous value. The remaining actions always end Uploaded.
                if (uArtikel.Action == ActionValue.Add || uArtikel.Action == ActionValue.Mod ||
                    uArtikel.Action == ActionValue.ModQuick || uArtikel.Action == ActionValue.ModQuick)
                {
                    // uploaded wird für folgende Fälle verwendet
                    // <add>
                    // normale add/mod/del Erfolgreich, der spezielle artikel darf nach einem add/mod/del bei UCN gesetzt werden
                    if (!artikel.ShopId.Contains("Uni2Raw-") && !artikel.ShopId.Contains("Artikel-") &&
                        !artikel.ShopId.Contains("emulatedVakoChilds"))
                    {
                        uArtikel.Status = StatusValue.Uploaded;
                    }
                    else
                    {
                        // </add>

                        // <del>
                        // artikel_erfolgreich_delete für Marktplätze
                        // ansonsten wird der spezielle artikel nach einem del nicht bei UCN gesetzt.
                        if (source.HasContent() &&
                            source.Contains("CheckScheduledArtikel().Emulated"))
                        {
                            uArtikel.Status = StatusValue.Uploaded;
                        }

                        // </del>
                    }
                }
                else
                {
                    uArtikel.Status = StatusValue.Uploaded;
                }

                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uArtikel.LastProcess = DateTime.Now;
                uArtikel.ScheduledReason = string.Empty;
            }, $"uArtikel.Success({source ?? "unknown soure by uArtikel.Success()"})");

            // HasFlag and ClearFlag each load the row again, so these run after the save above has
            // been written.
            if (HasFlag(unicorn, shop, artikel, ArtikelFlag.UploadReport))
            {
                ClearFlag(unicorn, shop, artikel, ArtikelFlag.UploadReport);
            }

            if (HasFlag(unicorn, shop, artikel, ArtikelFlag.ReportUploaded))
            {
                ClearFlag(unicorn, shop, artikel, ArtikelFlag.ReportUploaded);
            }
        }

        /// <summary>
        /// Sub-object form of Success: ArtNr is always cleared, mapping and sub-object rows are not
        /// deleted, only the stored Action is consulted, and there is no source-based exception for
        /// marker ShopIds.
        /// </summary>
        public static void Success(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject,
            string hashArtikel, bool suppress = true)
        {
            artikel.ShopId = artikel.ShopId.Replace("Uni2Raw-", string.Empty);
            Save(unicorn, shop, artikel, subObject, uArtikel =>
            {
                uArtikel.ErrorType = ErrorValue.None;
                uArtikel.Message = null;

                if (uArtikel.Flags.Contains(ArtikelFlag.WaitingForAsyncUploadResult))
                {
                    uArtikel.Message = "Es wird darauf gewartet, dass der Marktplatz die übermittelten Daten einspielt. Dieser Vorgang kann bis zu 24h dauern.";
                }

                uArtikel.SuppressUntil = null;
                uArtikel.ErrorCount = 0;
                uArtikel.ErrorCodes = new List<long>();
                uArtikel.ArtNr = null;
                uArtikel.HashArtikel = TextUtils.HasContent(hashArtikel) ? hashArtikel : uArtikel.HashArtikel;
                uArtikel.Emulated = artikel.Emulated;
                uArtikel.Ean = artikel.Ean;
                uArtikel.PortalId = artikel.PortalId;
                uArtikel.Condition = artikel.Condition;

                var option1 = artikel.Option1 as string;
                if (option1.HasContent())
                {
                    uArtikel.Option1 = option1;
                }

                var option2 = artikel.Option2 as string;
                if (option2.HasContent())
                {
                    uArtikel.Option2 = option2;
                }

                var option3 = artikel.Option3 as string;
                if (option3.HasContent())
                {
                    uArtikel.Option3 = option3;
                }

                var option4 = artikel.Option4 as string;
                if (option4.HasContent())
                {
                    uArtikel.Option4 = option4;
                }

                if (uArtikel.Action == ActionValue.Del || uArtikel.Action == ActionValue.Inactive)
                {
                    uArtikel.ArtNr = null;
                    uArtikel.ShopArtId = null;
                }

                if (uArtikel.Action == ActionValue.Del || uArtikel.Action == ActionValue.Inactive ||
                    uArtikel.Status == StatusValue.Asserted ||
                    uArtikel.Status == StatusValue.Marketplaced ||
                    uArtikel.Status == StatusValue.Unknown)
                {
                    uArtikel.InactiveReason = artikel.InactiveReason;
                }
                else
                {
                    uArtikel.InactiveReason = string.Empty;
                }

                if (uArtikel.Action == ActionValue.Add)
                {
                    if (suppress)
                    {
                        uArtikel.SuppressUntil = DateTime.Now.AddMinutes(shop.SuppressMinutes);
                    }
                }

                if (uArtikel.Action == ActionValue.Add || uArtikel.Action == ActionValue.Mod ||
                    uArtikel.Action == ActionValue.ModQuick || uArtikel.Action == ActionValue.ModQuick)
                {
                    // uploaded wird für folgende Fälle verwendet
                    // <add>
                    // normale add/mod/del Erfolgreich, der spezielle artikel darf nach einem add/mod/del bei UCN gesetzt werden
                    if (!artikel.ShopId.Contains("Uni2Raw-") && !artikel.ShopId.Contains("Artikel-") && !artikel.ShopId.Contains("emulatedVakoChilds"))
                        uArtikel.Status = StatusValue.Uploaded;
                    // </add>
                }
                else
                {
                    uArtikel.Status = StatusValue.Uploaded;
                }

                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uArtikel.LastProcess = DateTime.Now;
                uArtikel.ScheduledReason = string.Empty;
            }, "uArtikel.Success(subobject)");

            if (HasFlag(unicorn, shop, artikel, ArtikelFlag.UploadReport))
            {
                ClearFlag(unicorn, shop, artikel, ArtikelFlag.UploadReport);
            }

            if (HasFlag(unicorn, shop, artikel, ArtikelFlag.ReportUploaded))
            {
                ClearFlag(unicorn, shop, artikel, ArtikelFlag.ReportUploaded);
            }
        }

        /// <summary>
        /// Sets Status only, passing null as source; failures are logged.
        /// </summary>
        public static void SaveStatus(DatabaseConnector unicorn, UShop shop, Artikel artikel, StatusValue state)
        {
            try
            {
                Update(unicorn, shop, artikel, uArtikel => { uArtikel.Status = state; }, null);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// One MarketplaceAssert error in the list makes the whole call an assert, otherwise it is
        /// a MarketplaceError. The list is turned into one message text and a code list.
        /// </summary>
        public static void Error(DatabaseConnector unicorn, UShop shop, Artikel artikel, List<ItemError> errors)
        {
            var e = errors.Exists(error => error.ErrorType == ErrorValue.MarketplaceAssert)
                ? ErrorValue.MarketplaceAssert
                : ErrorValue.MarketplaceError;
            Error(unicorn, shop, artikel, e, errors.AsString(),
                errors.Map(error => (long)error.Code));
        }

        /// <summary>
        /// Records a failed upload and decides whether and when to retry. It picks the suppression
        /// window, resolves a lone -1 code, lets HandleShopError see each code while stripping
        /// codes from the message, then in one save sets Action, Status, error fields and the
        /// repeat counter, and finally adds or clears the report flag and lets CheckAndSetToDelete
        /// act on the resulting action.
        /// </summary>
        public static void Error(DatabaseConnector unicorn, UShop shop, Artikel artikel, ErrorValue error,
            string message, List<long> errorCodes, bool setAdd = false)
        {
            DateTime? suppressUnitl = null;
            // Only MarketplaceError gets a retry delay, twice SuppressMinutes (60 minutes for 30);
            // other error types store null and so clear any existing suppression.
            if (error == ErrorValue.MarketplaceError)
            {
                suppressUnitl = DateTime.Now.AddMinutes(shop.SuppressMinutes * 2);
            }

            // A single code of -1 is handed, with the message, to TryGetUnknownError; a match
            // replaces message and code and sets the delay. errorCodes is the caller's list and is
            // changed in place.
            if (errorCodes != null && errorCodes.Count == 1 && errorCodes[0] == -1)
            {
                var customError = ItemError.TryGetUnknownError(message);
                if (customError != null)
                {
                    message = customError.Message;
                    errorCodes.Clear();
                    errorCodes.Add((long)customError.Code);
                    suppressUnitl = DateTime.Now.AddMinutes(shop.SuppressMinutes * 2);
                }
            }

            var noRetry = false;

            if (errorCodes != null)
            {
                foreach (var errorCode in errorCodes)
                {
                    ItemError.HandleShopError(unicorn, shop, errorCode);
                    if (message != null)
                    {
                        // Removes every occurrence of the code's digits, then a leading ':' and
                        // surrounding spaces. Code 123 with message '123: Title missing' becomes
                        // 'Title missing'; the digits are also removed from inside longer numbers
                        // in the text.
                        message = message.Replace(errorCode.ToString(), string.Empty);
                        if (message.Length > 0 && message[0] == ':')
                        {
                            message = message.Substring(1);
                        }

                        message = message.Trim();

                        // This code switches Status below to Marketplaced instead of Scheduled, so
                        // GetAll, which selects Scheduled rows, no longer picks the row. The check
                        // sits inside the message block, so it only runs when a message is
                        // present.
                        if (!noRetry &&
                            errorCode == ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.Code)
                        {
                            noRetry = true;
                        }
                    }
                }
            }

            var addReportFlag = false;
            var clearReportFlag = false;
            var action = ActionValue.None;

            // action is assigned inside the lambda and read after Save returns, which relies on
            // Save running the lambda before it returns.
            Save(unicorn, shop, artikel, uArtikel =>
            {
                // The same message again with more than 8 counted errors gives None. Otherwise the
                // stored action is kept, with quick variants collapsed to ModQuick, unless it is
                // None or setAdd is set, which give Add. Stored ModQuickPrio with a new message
                // gives ModQuick; stored None gives Add.
                action = (message ?? string.Empty).Equals(uArtikel.Message ?? string.Empty) && uArtikel.ErrorCount > ErrorRetryTresholdRemoveSchedule
                    ? ActionValue.None
                    : uArtikel.Action != ActionValue.None && !setAdd
                        ? (uArtikel.Action == ActionValue.ModQuick || uArtikel.Action == ActionValue.ModQuickPrio
                            ? ActionValue.ModQuick
                            : uArtikel.Action)
                        : ActionValue.Add;

                uArtikel.Action = action;

                // MarketplaceAssert gives Asserted, AssertError and the not-active code give
                // Marketplaced, everything else stays Scheduled for another attempt.
                uArtikel.Status = error == ErrorValue.MarketplaceAssert
                    ? StatusValue.Asserted
                    : error == ErrorValue.AssertError
                        ? StatusValue.Marketplaced
                        : noRetry
                            ? StatusValue.Marketplaced
                            : StatusValue.Scheduled;

                uArtikel.ScheduledReason = error == ErrorValue.MarketplaceAssert
                    ? string.Empty
                    : error == ErrorValue.AssertError
                        ? string.Empty
                        : "UArtikel.Error, ErrorType = " + error;

                uArtikel.ErrorType = error;
                // Overwrites any earlier suppression, possibly with null; the repeat logic below
                // may extend it to a day.
                uArtikel.SuppressUntil = suppressUnitl;
                uArtikel.ErrorCodes = errorCodes;
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uArtikel.LastProcess = DateTime.Now;
                uArtikel.Emulated = artikel.Emulated;
                uArtikel.Condition = artikel.Condition;

                // For retried rows the counter rises at most once per hour for the same message:
                // with LastError 10:00, the same message at 10:30 and 11:05 counts only at 11:05.
                // Without a LastError the hour is measured from now, so nothing is counted on that
                // call. From the fourth counted error on, the row is suppressed for a day.
                if (uArtikel.Status == StatusValue.Scheduled)
                {
                    if ((message ?? string.Empty).Equals(uArtikel.Message ?? string.Empty))
                    {
                        uArtikel.Message = message;
                        if (DateTime.Now >= (uArtikel.LastError ?? DateTime.Now).AddHours(1))
                        {
                            uArtikel.LastError = DateTime.Now;
                            uArtikel.ErrorCount++;

                            if (uArtikel.ErrorCount > 3)
                            {
                                uArtikel.SuppressUntil = DateTime.Now.AddDays(1);
                            }

                            // Settings are loaded only when a count was added. The report flag is
                            // raised when mail warnings are on, the row has codes or a message,
                            // and the count reached the configured threshold or 8.
                            var settings = SettingsConnector.LoadSettings(unicorn);
                            if ((uArtikel.ErrorCodes != null && uArtikel.ErrorCodes.Count > 0 ||
                                 TextUtils.HasContent(uArtikel.Message))
                                && settings.MailWarningActive
                                && (uArtikel.ErrorCount >= settings.MailWarningTreshold ||
                                    uArtikel.ErrorCount >= ErrorRetryTresholdRemoveSchedule))
                            {
                                addReportFlag = true;
                            }
                        }
                    }
                    else
                    {
                        // A different message starts a new streak: count 1, LastError now, and the
                        // report flags are cleared after the save so the new streak can report
                        // again.
                        uArtikel.Message = message;
                        uArtikel.LastError = DateTime.Now;
                        uArtikel.ErrorCount = 1;
                        clearReportFlag = true;
                    }
                }
                else
                {
                    // For rows not retried (Asserted or Marketplaced) the count rises for the same
                    // message after an hour and otherwise restarts at 1; with mail warnings on,
                    // any such error with codes or a message raises the report flag at once.
                    if ((message ?? string.Empty).Equals(uArtikel.Message ?? string.Empty)
                        && DateTime.Now >= (uArtikel.LastError ?? DateTime.Now).AddHours(1))
                    {
                        uArtikel.ErrorCount++;
                    }
                    else
                    {
                        uArtikel.ErrorCount = 1;
                    }

                    uArtikel.Message = message;
                    uArtikel.LastError = DateTime.Now;

                    if (uArtikel.ErrorCodes != null && uArtikel.ErrorCodes.Count > 0 || TextUtils.HasContent(uArtikel.Message))
                    {
                        var settings = SettingsConnector.LoadSettings(unicorn);
                        if (settings.MailWarningActive)
                        {
                            addReportFlag = true;
                        }
                    }
                }

                // Uses the Status just set, unlike Success, so asserted or marketplaced rows keep
                // the Artikel's InactiveReason.
                if (uArtikel.Action == ActionValue.Del || uArtikel.Action == ActionValue.Inactive ||
                    action == ActionValue.Del || action == ActionValue.Inactive ||
                    uArtikel.Status == StatusValue.Asserted ||
                    uArtikel.Status == StatusValue.Marketplaced ||
                    uArtikel.Status == StatusValue.Unknown)
                {
                    uArtikel.InactiveReason = artikel.InactiveReason;
                }
                else
                {
                    uArtikel.InactiveReason = string.Empty;
                }
            }, "uArtikel.Error()");

            // The flag changes run after the main save because AddUploadReportFlag and
            // ClearUploadReportFlag load the row again.
            if (addReportFlag)
            {
                AddUploadReportFlag(unicorn, shop, artikel);
            }

            if (clearReportFlag)
            {
                ClearUploadReportFlag(unicorn, shop, artikel);
            }

            // With the computed action, CheckAndSetToDelete only acts when it is Del and the row
            // is uploaded.
            if (error != ErrorValue.None)
            {
                CheckAndSetToDelete(unicorn, shop, artikel, action, "UArtikel.Error");
            }
        }

        /// <summary>
        /// Re-derives a row's state from its stored error codes. The last code known to ItemError
        /// wins; with none known the row becomes Marketplaced and only status, suppression and
        /// LastCheck are written. A known code whose error type is neither assert kind schedules
        /// another attempt, with the same repeat counting and report logic as Error. Failures are
        /// logged.
        /// </summary>
        public static void CheckAndSetState(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            try
            {
                var uArtikel = GetOrCreate(unicorn, shop, artikel);
                var condition = artikel.Condition;
                uArtikel.Condition = condition;

                var newState = StatusValue.Marketplaced;
                var message = string.Empty;
                var typ = ErrorValue.MarketplaceError;
                foreach (var id in uArtikel.ErrorCodes)
                {
                    // Codes ItemError doesn't know, or that are not positive such as -1, are
                    // skipped, so [-1, n] with n a known MarketplaceError code ends Scheduled.
                    var error = ItemError.GetFromId(Convert.ToInt32(id));
                    if (error == null || error.Code <= 0)
                    {
                        continue;
                    }

                    newState = error.ErrorType == ErrorValue.MarketplaceAssert
                        ? StatusValue.Asserted
                        : error.ErrorType == ErrorValue.AssertError
                            ? StatusValue.Marketplaced
                            : StatusValue.Scheduled;
                    message = error.Message;
                    typ = error.ErrorType;
                }

                // Only the Scheduled outcome goes through the repeat counting; Asserted and
                // Marketplaced outcomes just update status, suppression and LastCheck in the else
                // branch.
                if (newState == StatusValue.Scheduled)
                {
                    var addReportFlag = false;
                    var clearReportFlag = false;
                    Save(unicorn, shop, artikel, uArtikelNew =>
                    {
                        // Unlike Error, a stored None becomes ModQuick rather than Add, and
                        // ModQuickPrio also collapses to ModQuick; the rule that sets None after
                        // more than 8 repeats still applies.
                        uArtikelNew.Action = message.Equals(uArtikelNew.Message ?? string.Empty) && uArtikelNew.ErrorCount > ErrorRetryTresholdRemoveSchedule ? ActionValue.None : (uArtikelNew.Action != ActionValue.None && uArtikelNew.Action != ActionValue.ModQuick && uArtikelNew.Action != ActionValue.ModQuickPrio ? uArtikelNew.Action : ActionValue.ModQuick);
                        uArtikelNew.Status = newState;
                        uArtikelNew.ScheduledReason = "UArtikel.CheckAndSetState, ErrorType = " + typ;
                        uArtikelNew.ErrorType = typ;
                        // The retry window is twice the shop's SuppressMinutes, lengthened to a
                        // day once the count passes 3.
                        uArtikelNew.SuppressUntil = DateTime.Now.AddMinutes(shop.SuppressMinutes * 2);
                        uArtikelNew.LastCheck = artikel.LastCheck ?? DateTime.Now;
                        uArtikelNew.LastProcess = DateTime.Now;
                        uArtikelNew.Condition = artikel.Condition;

                        if (message.Equals(uArtikelNew.Message ?? string.Empty))
                        {
                            uArtikelNew.Message = message;
                            if (DateTime.Now >= (uArtikelNew.LastError ?? DateTime.Now).AddHours(1))
                            {
                                uArtikelNew.LastError = DateTime.Now;
                                uArtikelNew.ErrorCount++;

                                if (uArtikelNew.ErrorCount > 3)
                                {
                                    uArtikelNew.SuppressUntil = DateTime.Now.AddDays(1);
                                }

                                if ((uArtikelNew.ErrorCodes != null && uArtikelNew.ErrorCodes.Count > 0 ||
                                     TextUtils.HasContent(uArtikelNew.Message)))
                                {
                                    var settings = SettingsConnector.LoadSettings(unicorn);
                                    if (settings.MailWarningActive
                                        && (uArtikelNew.ErrorCount >= settings.MailWarningTreshold ||
                                            uArtikelNew.ErrorCount >= ErrorRetryTresholdRemoveSchedule))
                                    {
                                        addReportFlag = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            uArtikelNew.Message = message;
                            uArtikelNew.LastError = DateTime.Now;
                            uArtikelNew.ErrorCount = 1;
                            clearReportFlag = true;
                        }
                    }, "uArtikel.CheckAndSetState(scheduled)");

                    if (addReportFlag)
                    {
                        AddUploadReportFlag(unicorn, shop, artikel);
                    }

                    if (clearReportFlag)
                    {
                        ClearUploadReportFlag(unicorn, shop, artikel);
                    }
                }
                else
                {
                    Save(unicorn, shop, artikel, uArtikelNew =>
                    {
                        uArtikelNew.Status = newState;
                        uArtikelNew.SuppressUntil = DateTime.Now.AddMinutes(shop.SuppressMinutes * 2);
                        uArtikelNew.LastCheck = artikel.LastCheck ?? DateTime.Now;
                    }, "uArtikel.CheckAndSetState(not scheduled)");
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// List form for sub-objects; unlike the article overload it forwards setAdd.
        /// </summary>
        public static void Error(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject,
            List<ItemError> errors, bool setAdd = false)
        {
            var e = errors.Exists(error => error.ErrorType == ErrorValue.MarketplaceAssert)
                ? ErrorValue.MarketplaceAssert
                : ErrorValue.MarketplaceError;
            Error(unicorn, shop, artikel, subObject, e, errors.AsString(),
                errors.Map(error => (long)error.Code), setAdd);
        }

        /// <summary>
        /// Sub-object form of Error with the same rules, except that each message clean-up step
        /// runs inside its own catch and there is no final CheckAndSetToDelete.
        /// </summary>
        public static void Error(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject,
            ErrorValue error, string message, List<long> errorCodes, bool setAdd = false)
        {
            DateTime? suppressUntil = null;
            if (error == ErrorValue.MarketplaceError)
            {
                suppressUntil = DateTime.Now.AddMinutes(shop.SuppressMinutes * 2);
            }

            if (errorCodes != null && errorCodes.Count == 1 && errorCodes[0] == -1)
            {
                var customError = ItemError.TryGetUnknownError(message);
                if (customError != null)
                {
                    message = customError.Message;
                    errorCodes.Clear();
                    errorCodes.Add((long)customError.Code);
                    suppressUntil = DateTime.Now.AddMinutes(shop.SuppressMinutes * 2);
                }
            }

            var noRetry = false;

            if (errorCodes != null)
            {
                foreach (var errorCode in errorCodes)
                {
                    ItemError.HandleShopError(unicorn, shop, errorCode);
					// Each clean-up step is wrapped, so an exception in one, such as from a null
					// message, is swallowed and the next step still runs.
					ExceptionUtils.DoCatched(() =>
					{
						message = message.Replace(errorCode.ToString(), string.Empty);
					});

					ExceptionUtils.DoCatched(() =>
					{
						if (message.Length > 0 && message[0] == ':')
						{
							message = message.Substring(1);
						}
					});
					ExceptionUtils.DoCatched(() =>
					{
						message = message.Trim();
					});

					try
					{
						if (errorCode == ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.Code)
						{
							noRetry = true;
						}
					}
					catch
					{
					}
				}
            }

            var addReportFlag = false;
            var clearReportFlag = false;

            Save(unicorn, shop, artikel, subObject, uArtikel =>
            {
                // Same action rule as the article form of Error.
                uArtikel.Action = message.Equals(uArtikel.Message ?? string.Empty) && uArtikel.ErrorCount > ErrorRetryTresholdRemoveSchedule ? ActionValue.None : (uArtikel.Action != ActionValue.None && !setAdd ? (uArtikel.Action == ActionValue.ModQuick || uArtikel.Action == ActionValue.ModQuickPrio ? ActionValue.ModQuick : uArtikel.Action) : ActionValue.Add);

                uArtikel.Status = error == ErrorValue.MarketplaceAssert
                    ? StatusValue.Asserted
                    : error == ErrorValue.AssertError
                        ? StatusValue.Marketplaced
                        : noRetry
                            ? StatusValue.Marketplaced
                            : StatusValue.Scheduled;

                uArtikel.ScheduledReason = error == ErrorValue.MarketplaceAssert
                    ? string.Empty
                    : error == ErrorValue.AssertError
                        ? string.Empty
                        : "UArtikel.Error, ErrorType = " + error;

                uArtikel.ErrorType = error;
                uArtikel.SuppressUntil = suppressUntil;
                uArtikel.ErrorCodes = errorCodes;
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uArtikel.LastProcess = DateTime.Now;
                uArtikel.Emulated = artikel.Emulated;
                uArtikel.Condition = artikel.Condition;

                if (uArtikel.Status == StatusValue.Scheduled)
                {
                    if (message.Equals(uArtikel.Message ?? string.Empty))
                    {
                        uArtikel.Message = message;
                        if (DateTime.Now >= (uArtikel.LastError ?? DateTime.Now).AddHours(1))
                        {
                            uArtikel.LastError = DateTime.Now;
                            uArtikel.ErrorCount++;

                            if (uArtikel.ErrorCount > 3)
                            {
                                uArtikel.SuppressUntil = DateTime.Now.AddDays(1);
                            }

                            if ((uArtikel.ErrorCodes != null && uArtikel.ErrorCodes.Count > 0 ||
                                 TextUtils.HasContent(uArtikel.Message)))
                            {
                                var settings = SettingsConnector.LoadSettings(unicorn);
                                if (settings.MailWarningActive
                                    && (uArtikel.ErrorCount >= settings.MailWarningTreshold ||
                                        uArtikel.ErrorCount >= ErrorRetryTresholdRemoveSchedule))
                                {
                                    addReportFlag = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        uArtikel.Message = message;
                        uArtikel.LastError = DateTime.Now;
                        uArtikel.ErrorCount = 1;
                        clearReportFlag = true;
                    }
                }
                else
                {
                    if (message.Equals(uArtikel.Message ?? string.Empty)
                        && DateTime.Now >= (uArtikel.LastError ?? DateTime.Now).AddHours(1))
                    {
                        uArtikel.ErrorCount++;
                    }
                    else
                    {
                        uArtikel.ErrorCount = 1;
                    }

                    uArtikel.Message = message;
                    uArtikel.LastError = DateTime.Now;

                    if (uArtikel.ErrorCodes != null && uArtikel.ErrorCodes.Count > 0 || TextUtils.HasContent(uArtikel.Message))
                    {
                        var settings = SettingsConnector.LoadSettings(unicorn);
                        if (settings.MailWarningActive)
                        {
                            addReportFlag = true;
                        }
                    }
                }

                if (uArtikel.Action == ActionValue.Del || uArtikel.Action == ActionValue.Inactive ||
                    uArtikel.Status == StatusValue.Asserted ||
                    uArtikel.Status == StatusValue.Marketplaced ||
                    uArtikel.Status == StatusValue.Unknown)
                {
                    uArtikel.InactiveReason = artikel.InactiveReason;
                }
                else
                {
                    uArtikel.InactiveReason = string.Empty;
                }
            }, "uArtikel.Error(subobject)");

            if (addReportFlag)
            {
                AddUploadReportFlag(unicorn, shop, artikel);
            }

            if (clearReportFlag)
            {
                ClearUploadReportFlag(unicorn, shop, artikel);
            }
        }

        /// <summary>
        /// Collapses repeated prefixes to one: a ShopId starting with 'Emulated-' and containing it
        /// more than once has every occurrence removed and one put back in front, so
        /// 'Emulated-a-Emulated-b' becomes 'Emulated-a-b'. A single prefix, or none, is returned
        /// unchanged.
        /// </summary>
        private static string FixShopIdEmulatedPrefix(string unfixedShopId)
        {
            // fix ShopId to prevent bug like "Emulated-Emulated-oakt0f4k3j3jus52q51fi4dfm9@5"
            if (unfixedShopId.HasContent() && unfixedShopId.StartsWith("Emulated-") &&
                RegexArtikelEmulatedPrefix.Matches(unfixedShopId).Count > 1)
            {
                unfixedShopId = unfixedShopId.Replace("Emulated-", string.Empty);
                unfixedShopId = "Emulated-" + unfixedShopId;
            }

            return unfixedShopId;
        }

        /// <summary>
        /// Shared writer for article-level state changes. It first normalizes the prefix of the
        /// Artikel's ShopId, then copies ShopArtId, LastCheck, stock, special-price date, price,
        /// position, condition, SKU and non-empty options, and only then runs onArtikel, so the
        /// callback can override any of these.
        /// </summary>
        private static void Save(DatabaseConnector unicorn, UShop shop, Artikel artikel, Action<UArtikel> onArtikel,
            string source = null)
        {
            artikel.ShopId = FixShopIdEmulatedPrefix(artikel.ShopId);

            Update(unicorn, shop, artikel, uArtikel =>
            {
                uArtikel.LastProcess = DateTime.Now;
                uArtikel.ShopArtId = artikel.ShopId;
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                // Convert.ToInt64 rounds a fractional stock to the nearest whole number with ties
                // to even: 2.5 becomes 2, 3.5 becomes 4.
                uArtikel.Bestand = Convert.ToInt64(artikel.Lagerbestand);
                // The special-price date becomes LatestNextCheck, which HasChanged treats as due
                // once it has passed.
                uArtikel.LatestNextCheck = artikel.SonderpreisDatum;
                uArtikel.FinalPreis = artikel.FinalPreis;
                uArtikel.Position = artikel.Position;
                uArtikel.Condition = artikel.Condition;
                uArtikel.ShopArtSku = artikel.ShopSku;

                var option1 = artikel.Option1 as string;
                if (option1.HasContent())
                {
                    uArtikel.Option1 = option1;
                }

                var option2 = artikel.Option2 as string;
                if (option2.HasContent())
                {
                    uArtikel.Option2 = option2;
                }

                var option3 = artikel.Option3 as string;
                if (option3.HasContent())
                {
                    uArtikel.Option3 = option3;
                }

                var option4 = artikel.Option4 as string;
                if (option4.HasContent())
                {
                    uArtikel.Option4 = option4;
                }

                onArtikel(uArtikel);
            }, source);
        }

        /// <summary>
        /// Sub-object form: ShopArtId and Position come from the sub-object, the other fields from
        /// the parent Artikel.
        /// </summary>
        private static void Save(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject,
            Action<UArtikel> onArtikel, string source = null)
        {
            artikel.ShopId = FixShopIdEmulatedPrefix(artikel.ShopId);

            Update(unicorn, shop, artikel, subObject, uArtikel =>
            {
                uArtikel.LastProcess = DateTime.Now;
                uArtikel.ShopArtId = subObject.ShopId;
                uArtikel.LastCheck = artikel.LastCheck ?? DateTime.Now;
                uArtikel.Bestand = Convert.ToInt64(artikel.Lagerbestand);
                uArtikel.LatestNextCheck = artikel.SonderpreisDatum;
                uArtikel.FinalPreis = artikel.FinalPreis;
                uArtikel.Position = subObject.Position;
                uArtikel.Condition = artikel.Condition;
                uArtikel.ShopArtSku = artikel.ShopSku;

                var option1 = artikel.Option1 as string;
                if (option1.HasContent())
                {
                    uArtikel.Option1 = option1;
                }

                var option2 = artikel.Option2 as string;
                if (option2.HasContent())
                {
                    uArtikel.Option2 = option2;
                }

                var option3 = artikel.Option3 as string;
                if (option3.HasContent())
                {
                    uArtikel.Option3 = option3;
                }

                var option4 = artikel.Option4 as string;
                if (option4.HasContent())
                {
                    uArtikel.Option4 = option4;
                }

                onArtikel(uArtikel);
            }, source);
        }

        /// <summary>
        /// Load or create, edit, save. If the callback emptied a ShopArtId that had content while
        /// the action is neither Del nor Inactive, the old id and the Artikel's Condition are put
        /// back. Rows with WawiArtId and SubWawiArtId both -1 and Type 'Artikel' are not saved;
        /// DeleteInvalidEntries removes such rows.
        /// </summary>
        public static void Update(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            Action<UArtikel> onArtikel, string source = null)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);

            var prevShopArtId = uArtikel.ShopArtId;

            onArtikel(uArtikel);

            // hier kommt er sollte auf null geprüft werden
            if (prevShopArtId.HasContent() && uArtikel.ShopArtId.IsNullOrEmpty() &&
                uArtikel.Action != ActionValue.Del && uArtikel.Action != ActionValue.Inactive)
            {
                uArtikel.ShopArtId = prevShopArtId;
                uArtikel.Condition = artikel.Condition;
            }

            if (uArtikel.WawiArtId == -1 && uArtikel.SubWawiArtId == -1 && uArtikel.Type == CsArtikel)
            {
                return;
            }

            unicorn.Save(uArtikel);
        }

        /// <summary>
        /// Sub-object form without the ShopArtId restore and without the invalid-row check; the row
        /// is always saved.
        /// </summary>
        private static void Update(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject,
            Action<UArtikel> onArtikel, string source = null)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel, subObject);

            onArtikel(uArtikel);

            unicorn.Save(uArtikel);
        }

        /// <summary>
        /// Returns the stored main row or a new unsaved one with SubWawiArtId -1, Type 'Artikel',
        /// Condition neu and Playground false. Nothing is written here: read-only callers such as
        /// IsSuppressed leave no trace, while Update saves the new row.
        /// </summary>
        public static UArtikel GetOrCreate(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {            
            var uArtikel = GetFromWawiId(unicorn, shop, artikel);
            if (uArtikel == null)
            {
                uArtikel = new UArtikel
                {
                    Playground = false,
                    WawiArtId = artikel.WawiId,
                    SubWawiArtId = -1,
                    ShopId = shop.Id,
                    ShopArtSku = artikel.ShopSku,
                    Type = CsArtikel,
                    Condition = Condition.neu
                };
            }

            return uArtikel;
        }

        /// <summary>
        /// Sub-object form; a new row takes the sub-object's WawiId as SubWawiArtId and its class
        /// name as Type.
        /// </summary>
        private static UArtikel GetOrCreate(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject)
        {
            var uArtikel = GetFromWawiId(unicorn, shop, artikel, subObject);
            if (uArtikel == null)
            {
                uArtikel = new UArtikel
                {
                    Playground = false,
                    WawiArtId = artikel.WawiId,
                    SubWawiArtId = subObject.WawiId,
                    ShopArtSku = artikel.ShopSku,
                    ShopId = shop.Id,
                    Type = subObject.GetType().Name,
                    Condition = Condition.neu
                };
            }

            return uArtikel;
        }

        /// <summary>
        /// Removes what is stored for the shop: its rows, mappings and variants, each step in its
        /// own DoCatched so one failure does not stop the others.
        /// </summary>
        public static void Purge(DatabaseConnector unicorn, UShop shop)
        {
            ExceptionUtils.DoCatched(() =>
            {
                unicorn.Delete<UArtikel>()
                    .Where(Columns.ShopId, shop.Id)
                    .Execute();
            });

            ExceptionUtils.DoCatched(() => { UMapping.Purge(unicorn, shop); });

            ExceptionUtils.DoCatched(() => { UVariant.Purge(unicorn, shop); });
        }

        /// <summary>
        /// Deletes every row of this WawiArtId in the shop, sub-object rows included, then its
        /// mapping, variants and request hashes. Exceptions propagate.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            unicorn.Delete<UArtikel>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Execute();

            UMapping.DeleteMapping(unicorn, shop, artikel);
            UVariant.Delete(unicorn, shop, artikel);
            URequestHash.DeleteArtikel(unicorn, artikel, shop);
        }

        /// <summary>
        /// Deletes the article's sub-object rows and keeps its 'Artikel' rows.
        /// </summary>
        public static void DeleteSubojects(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            unicorn.Delete<UArtikel>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.Type, "!=", CsArtikel)
                .Execute();
        }

        /// <summary>
        /// Deletes the matching sub-object rows; when the sub-object is itself an Artikel, the
        /// variants go too. Request hashes are deleted for the whole article.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject)
        {
            unicorn.Delete<UArtikel>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubWawiArtId, subObject.WawiId)
                .Where(Columns.Type, subObject.GetType().Name)
                .Execute();

            try
            {
                if (subObject.GetType().Name == typeof(Artikel).Name)
                {
                    UVariant.Delete(unicorn, shop, artikel);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            URequestHash.DeleteArtikel(unicorn, artikel, shop);
        }

        /// <summary>
        /// Deletes by marketplace-side id and type rather than WawiArtId, with the variants when
        /// the sub-object is an Artikel.
        /// </summary>
        public static void DeleteWithShopId(DatabaseConnector unicorn, UShop shop, MappingObject subObject)
        {
            unicorn.Delete<UArtikel>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.ShopArtId, subObject.ShopId)
                .Where(Columns.Type, subObject.GetType().Name)
                .Execute();

            try
            {
                if (subObject.GetType().Name == typeof(Artikel).Name)
                {
                    UVariant.Delete(unicorn, shop.Id, subObject.ShopId);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }
        }

        /// <summary>
        /// Deletes by marketplace-side id, playground flag and type; variant cleanup runs only for
        /// the Artikel type name and logs its errors.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, long shopId, string shopArtId, bool usePlayground,
            string sType)
        {
            unicorn.Delete<UArtikel>()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.ShopArtId, shopArtId)
                .Where(Columns.Playground, usePlayground)
                .Where(Columns.Type, sType)
                .Execute();

            try
            {
                if (sType == typeof(Artikel).Name)
                {
                    UVariant.Delete(unicorn, shopId, shopArtId);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Goes through GetByWawiId, so a negative WawiId triggers DeleteInvalidEntries and yields
        /// null.
        /// </summary>
        public static UArtikel GetFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var uArtikel = GetByWawiId(unicorn, shop.Id, artikel.WawiId, sType: CsArtikel);

            return uArtikel;
        }

        /// <summary>
        /// Passes the statuses on; with none given the array is empty, not null.
        /// </summary>
        public static UArtikel GetFromArtNr(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            params StatusValue[] status)
        {
            var uArtikel = GetByArtNr(unicorn, shop.Id, artikel.ArtikelNummer, sType: CsArtikel, status: status);

            return uArtikel;
        }

        /// <summary>
        /// Main rows with the same EAN and Condition in the shop, optionally limited to statuses.
        /// </summary>
        public static List<UArtikel> GetFromEan(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            params StatusValue[] status)
        {
            if (artikel.Ean.IsNullOrEmpty())
            {
                // for some shops (cdiscount) ean can be optional (have a look on the docs)
                // in this case we don't have to search for articles
                return new List<UArtikel>();
            }

            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.Ean, artikel.Ean)
                .Where(Columns.SubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel)
                .Where(Columns.Condition, artikel.Condition);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikels = (List<UArtikel>)selectAction.Execute();
            return uArtikels;
        }

        /// <summary>
        /// Like GetFromEan, but only the first match, or null for an empty EAN.
        /// </summary>
        public static UArtikel GetFirstFromEan(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            params StatusValue[] status)
        {
            if (artikel.Ean.IsNullOrEmpty())
            {
                // for some shops (cdiscount) ean can be optional (have a look on the docs)
                // in this case we don't have to search for articles
                return null;
            }

            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.Ean, artikel.Ean)
                .Where(Columns.SubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel)
                .Where(Columns.Condition, artikel.Condition);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikel = (UArtikel) selectAction.ExecuteFirst();
            return uArtikel;
        }

        /// <summary>
        /// Numeric-shop form that GetAll uses to fetch the uploaded main row of an article; there
        /// is no negative-id check here.
        /// </summary>
        public static UArtikel GetFromWawiId(DatabaseConnector unicorn, long shopId, Artikel artikel,
            params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubWawiArtId, -1)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, CsArtikel);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikel = (UArtikel) selectAction.ExecuteFirst();
            return uArtikel;
        }

        /// <summary>
        /// A call with only unicorn, shop and artikel binds to the three-parameter overload further
        /// up, because C# prefers a method applicable without expanding params; this one is reached
        /// only when statuses are passed.
        /// </summary>
        public static UArtikel GetFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikel = (UArtikel)selectAction.ExecuteFirst();
            return uArtikel;
        }

        /// <summary>
        /// All rows of one sub-object type for the article, across SubWawiArtIds.
        /// </summary>
        public static List<UArtikel> GetAllFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            MappingObject subObject, params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, subObject.GetType().Name);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            return uArtikels;
        }

        /// <summary>
        /// Finds the sub-object row whose stored HashArtikel equals hash; the marker texts written
        /// by SetToDelete and ReSchedule stop such rows from matching.
        /// </summary>
        public static UArtikel GetFromHash(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            MappingObject subObject, string hash)
        {
            var uArtikel = (UArtikel)unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, subObject.GetType().Name)
                .Where(Columns.HashArtikel, hash)
                .ExecuteFirst();

            return uArtikel;
        }

        public static List<UArtikel> GetAllFromType(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            MappingObject subObject)
        {
            var uArtikels = (List<UArtikel>)unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, subObject.GetType().Name)
                .Execute();

            return uArtikels;
        }

        /// <summary>
        /// Exact sub-object row: WawiArtId, SubWawiArtId and the class name as Type.
        /// </summary>
        public static UArtikel GetFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject,
            params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubWawiArtId, subObject.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, subObject.GetType().Name);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikel = (UArtikel)selectAction.ExecuteFirst();
            return uArtikel;
        }

        /// <summary>
        /// Status is required here and the actions are OR-ed; UpdateFromWawiId uses it to find a
        /// scheduled sub-object row with a given action.
        /// </summary>
        public static UArtikel GetFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject subObject,
            StatusValue status, params ActionValue[] action)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubWawiArtId, subObject.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, subObject.GetType().Name)
                .Where(Columns.Status, status);

            if (action != null)
            {
                selectAction.WhereOr(Columns.Action, action);
            }

            var uArtikel = (UArtikel)selectAction.ExecuteFirst();
            return uArtikel;
        }

        /// <summary>
        /// Looks up by marketplace-side id. If nothing matches and the id lacks the 'Uni2Raw-'
        /// marker, it searches again with the marker prepended, so '123' is followed by
        /// 'Uni2Raw-123'.
        /// </summary>
        public static UArtikel GetFromShopId(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopArtId, artikel.ShopId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikel = (UArtikel)selectAction.ExecuteFirst();

            // The second search only runs when the first found nothing and the id does not already
            // carry the marker.
            if (uArtikel == null && !artikel.ShopId.Contains("Uni2Raw-"))
            {
                selectAction = unicorn.Select<UArtikel>()
                    .WithoutCache()
                    .Where(Columns.ShopArtId, $"{"Uni2Raw-"}{artikel.ShopId}")
                    .Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Type, CsArtikel);

                if (status != null)
                {
                    selectAction.WhereOr(Columns.Status, status);
                }

                uArtikel = (UArtikel)selectAction.ExecuteFirst();
            }

            return uArtikel;
        }

        /// <summary>
        /// The same two-step lookup for sub-objects; artikel may be null to search the whole shop.
        /// </summary>
        public static UArtikel GetFromShopId(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            MappingObject subObject, params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopArtId, subObject.ShopId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, subObject.GetType().Name);

            if (artikel != null)
            {
                selectAction
                    .Where(Columns.WawiArtId, artikel.WawiId);
            }

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikel = (UArtikel)selectAction.ExecuteFirst();

            if (uArtikel == null && !subObject.ShopId.Contains("Uni2Raw-"))
            {
                selectAction = unicorn.Select<UArtikel>()
                    .WithoutCache()
                    .Where(Columns.ShopArtId, $"{"Uni2Raw-"}{subObject.ShopId}")
                    .Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Type, subObject.GetType().Name);

                if (artikel != null)
                {
                    selectAction
                        .Where(Columns.WawiArtId, artikel.WawiId);
                }

                if (status != null)
                {
                    selectAction.WhereOr(Columns.Status, status);
                }

                uArtikel = (UArtikel)selectAction.ExecuteFirst();
            }

            return uArtikel;
        }

        /// <summary>
        /// Main rows with Status Uploaded whose Action is one of those given.
        /// </summary>
        public static List<UArtikel> GetAllUploadedFromAction(DatabaseConnector unicorn, UShop shop,
            params ActionValue[] action)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel)
                .Where(Columns.Status, StatusValue.Uploaded);

            if (action != null)
            {
                selectAction.WhereOr(Columns.Action, action);
            }

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            return uArtikels;
        }

        public static List<UArtikel> GetAllFromShopId(DatabaseConnector unicorn, UShop shop,
            params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel);

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            return uArtikels;
        }

        /// <summary>
        /// Only WawiArtId and Message are read, so the other properties of the results do not
        /// reflect the stored rows.
        /// </summary>
        public static List<UArtikel> GetAllWithMessageFromShopId(DatabaseConnector unicorn, UShop shop)
        {
            var uArtikels = (List<UArtikel>)unicorn.Select<UArtikel>()
                .WithoutCache()
                .ExplicitColumns(Columns.WawiArtId, Columns.Message)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel)
                .Execute();

            return uArtikels;
        }

        /// <summary>
        /// Clears the message of every row of the shop, sub-object rows included.
        /// </summary>
        public static void DeleteAllMessagesFromShopId(DatabaseConnector unicorn, UShop shop)
        {
            unicorn.Execute($"UPDATE {CsTableName} SET {CsTableName}.cMessage = NULL WHERE kShopId = {shop.Id}");
        }

        /// <summary>
        /// include picks '=' or '!=' as the comparison for the status list. There is no type
        /// filter, so sub-object rows come back too.
        /// </summary>
        public static List<UArtikel> GetAllFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel, bool include,
            params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.ShopId, shop.Id);

            var compare = include ? "=" : "!=";

            if (status != null)
            {
                selectAction.WhereOr(Columns.Status, compare, status);
            }

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            return uArtikels;
        }

        /// <summary>
        /// Distinct WawiArtIds of rows with errors: ErrorCount above 0 or an error value, together
        /// with a non-empty message containing none of the listed words. The first WhereRaw opens a
        /// bracket that the last one closes, so the message conditions form one group.
        /// </summary>
        public static List<long> GetAllErrorWawiArtIds(DatabaseConnector unicorn, long shopId)
        {
            var query = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Distinct()
                .ExplicitColumns(Columns.WawiArtId)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.ErrorCount, ">", 0)
                .WhereOr(Columns.Error, "=", ErrorValues.AllErrors)
                .WhereRaw("AND (", Columns.Message, "IS NOT NULL")
                .WhereRaw("AND", Columns.Message, "!= ''")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%WasSuppressed%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%NotFound%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%zugewiesen%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%Bilder%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%Picture%')");

            var uArtikels = (List<UArtikel>)query.Execute();

            return uArtikels.Select(x => x.WawiArtId).ToList();
        }

        /// <summary>
        /// LIKE with "[[]%code%]" matches the code inside the stored JSON list; "[[]" is a literal bracket.
        /// </summary>
        public static List<UArtikel> GetAllByItemError(DatabaseConnector unicorn, UShop shop, long itemErrorCode)
        {
            // Codes of 0 or below give an empty list without querying.
            if (itemErrorCode <= 0)
            {
                return new List<UArtikel>();
            }

            var query = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.ErrorCount, ">", 0)
                .WhereRaw("AND ", Columns.ErrorCodes, $"LIKE '[[]%{itemErrorCode}%]'")
                .OrderBy(Columns.LastProcess);

            var uArtikels = (List<UArtikel>)query.Execute();
            return uArtikels;
        }

        /// <summary>
        /// A null artikel widens the query to the whole shop; the message filters are the same as
        /// in GetAllErrorWawiArtIds.
        /// </summary>
        public static List<UArtikel> GetAllErrorFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.ErrorCount, ">", 0);

            if (artikel != null)
            {
                selectAction.Where(Columns.WawiArtId, artikel.WawiId);
            }

            selectAction.WhereOr(Columns.Error, "=", ErrorValues.AllErrors);
            selectAction.WhereRaw("AND (", Columns.Message, "IS NOT NULL")
                .WhereRaw("AND", Columns.Message, "!= ''")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%WasSuppressed%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%NotFound%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%zugewiesen%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%Bilder%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%Picture%')");

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            return uArtikels;
        }

        /// <summary>
        /// Rows with a non-empty InactiveReason, for one article or, with null, for the whole shop.
        /// </summary>
        public static List<UArtikel> GetAllInactiveFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id);

            if (artikel != null)
            {
                selectAction.Where(Columns.WawiArtId, artikel.WawiId);
            }

            selectAction.WhereRaw("AND (", Columns.InactiveReason, "IS NOT NULL")
                .WhereRaw("AND", Columns.InactiveReason, "!= '')");

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            return uArtikels;
        }

        /// <summary>
        /// Rows whose error is AssertError and which carry a message.
        /// </summary>
        public static List<UArtikel> GetAllAssertsFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Error, ErrorValue.AssertError);

            if (artikel != null)
            {
                selectAction.Where(Columns.WawiArtId, artikel.WawiId);
            }

            selectAction.WhereRaw("AND (", Columns.Message, "IS NOT NULL")
                .WhereRaw("AND", Columns.Message, "!= '')");

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            return uArtikels;
        }

        /// <summary>
        /// ToArtikel(artikel) writes into and returns the caller's artikel, so every list element
        /// is that same instance and variants from all rows accumulate in its VakoArtikel list.
        /// Null for a negative shopId.
        /// </summary>
        public static List<Artikel> GetSpecific(DatabaseConnector unicorn, long shopId, bool includeVakos,
            Artikel artikel)
        {
            var uArtikels = GetAllByWawiId(unicorn, shopId, artikel.WawiId, CsArtikel);
            if (uArtikels == null)
            {
                return null;
            }

            var artikels = new List<Artikel>();
            foreach (var uArtikel in uArtikels)
            {
                var aArtikel = uArtikel.ToArtikel(artikel);

                if (includeVakos)
                {
                    var aVakos = UVariant.GetAllCached(unicorn, shopId, aArtikel);
                    if (aVakos != null)
                    {
                        aArtikel.VakoArtikel.AddRange(aVakos);
                    }
                }

                artikels.Add(aArtikel);
            }

            return artikels;
        }

        /// <summary>
        /// Collects the scheduled main rows for the requested actions and turns them into Artikel
        /// objects, optionally with variants. Del and Inactive are always requested together.
        /// Suppressed rows are left out unless a quick modification is requested. For Mod, uploaded
        /// main rows are added for articles with a scheduled sub-object row carrying a
        /// MarketplaceError.
        /// </summary>
        public static List<Artikel> GetAll(DatabaseConnector unicorn,
            long shopId, bool includeVakos, ModuloSplit split, params ActionValue[] action)
        {
            if (action.Contains(ActionValue.Del) && !action.Contains(ActionValue.Inactive))
            {
                // do also reschedule Inactive articles
                var actionList = action.ToList();
                actionList.Add(ActionValue.Inactive);
                action = actionList.ToArray();
            }

            if (action.Contains(ActionValue.Inactive) && !action.Contains(ActionValue.Del))
            {
                // do also reschedule Del articles
                var actionList = action.ToList();
                actionList.Add(ActionValue.Del);
                action = actionList.ToArray();
            }

            var artikels = new List<Artikel>();

            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, CsArtikel)
                .WhereOr(Columns.Action, action)
                .Where(Columns.Status, StatusValue.Scheduled);

            // Quick modifications ignore SuppressUntil, so a suppressed row is still returned when
            // ModQuick or ModQuickPrio is among the actions.
            if (!action.Contains(ActionValue.ModQuick) && !action.Contains(ActionValue.ModQuickPrio))
            {
                selectAction
                    .WhereRaw("AND (", Columns.SuppressUntil, "IS NULL")
                    .WhereRaw("OR", Columns.SuppressUntil, "<= GETDATE())");
            }

            // A split restricts the rows to WawiArtId % Modulo = Id, so Modulo 4 and Id 1 gives
            // WawiArtIds 1, 5, 9 and so on; the error-row query below uses the same partition.
            if (split != null)
            {
                selectAction
                    .Where(Columns.WawiArtId, $"% {split.Modulo} =", split.Id);
            }

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            // For Mod, scheduled sub-object rows with Add or Mod and a MarketplaceError bring in
            // their article's main row, but only when that row is Uploaded and the article is not
            // already in the list.
            if (action.Contains(ActionValue.Mod))
            {
                var errorSelectAction = unicorn.Select<UArtikel>()
                    .WithoutCache()
                    .Where(Columns.ShopId, shopId)
                    .Where(Columns.Type, "!=", CsArtikel)
                    .WhereOr(Columns.Action, ActionValue.Add, ActionValue.Mod)
                    .Where(Columns.Status, StatusValue.Scheduled)
                    .Where(Columns.Error, ErrorValue.MarketplaceError) // nur error artikel auswählen
                    .WhereRaw("AND (", Columns.SuppressUntil, "IS NULL")
                    .WhereRaw("OR", Columns.SuppressUntil, "<= GETDATE())");

                if (split != null)
                {
                    errorSelectAction
                        .Where(Columns.WawiArtId, $"% {split.Modulo} =", split.Id);
                }

                var errorArtikels = (List<UArtikel>)errorSelectAction.Execute();

                // Compared against the main rows selected above, before any additions.
                var extendedArtikels = errorArtikels
                    .Where(errorArtikel => uArtikels.All(p => p.WawiArtId != errorArtikel.WawiArtId)).ToList();

                var extendedCount = extendedArtikels.Count;
                for (var index = 0; index < extendedCount; index++)
                {
                    var extendedArtikel = extendedArtikels[index];

                    if (extendedArtikel == null)
                    {
                        continue;
                    }

                    var extendedArtikelWawiId = extendedArtikel.WawiArtId;
                    // A throwaway Artikel carrying only the WawiId is enough for the lookup;
                    // articles without an uploaded main row are skipped.
                    var uploadedArtikel = GetFromWawiId(unicorn, shopId, new Artikel { WawiId = extendedArtikelWawiId }, StatusValue.Uploaded);
                    if (uploadedArtikel == null)
                    {
                        continue;
                    }

                    uArtikels.Add(uploadedArtikel);
                }
            }

            // Null entries are skipped; each remaining row becomes a new Artikel.
            var uArtikelsCount = uArtikels.Count;
            for (var index = 0; index < uArtikelsCount; index++)
            {
                var uArtikel = uArtikels[index];

                if (uArtikel == null)
                {
                    continue;
                }

                var aArtikel = uArtikel.ToArtikel();

                if (includeVakos)
                {
                    aArtikel.VakoArtikel.AddRange(UVariant.GetAll(unicorn, shopId, aArtikel));
                }


                artikels.Add(aArtikel);
            }

            return artikels;
        }

        /// <summary>
        /// Price of the article's row in Uploaded, Scheduled or InProgress state, looked up by
        /// WawiId and then by article number.
        /// </summary>
        public static decimal GetFinalPreis(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var result = 0M;
            var uArtikel = GetFromWawiId(unicorn, shop, artikel, StatusValue.Uploaded, StatusValue.Scheduled,
                               StatusValue.InProgress)
                           ?? GetFromArtNr(unicorn, shop, artikel, StatusValue.Uploaded, StatusValue.Scheduled,
                               StatusValue.InProgress);
            // A stored price of 0.01 or less is treated as missing and gives 0.
            if (uArtikel != null && uArtikel.FinalPreis > 0.01M)
            {
                result = uArtikel.FinalPreis;
            }

            return result;
        }

        /// <summary>
        /// Copies state from the first EAN match into the Artikel; false when nothing matches.
        /// </summary>
        public static bool UpdateFromEan(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var uArtikels = GetFromEan(unicorn, shop, artikel, StatusValue.Uploaded, StatusValue.Scheduled,
                StatusValue.InProgress);

            if (uArtikels.Count == 0)
            {
                return false;
            }

            return Update(uArtikels[0], artikel);
        }

        public static bool UpdateFromArtNr(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            return Update(GetFromArtNr(unicorn, shop, artikel, StatusValue.Uploaded, StatusValue.Scheduled,
                StatusValue.InProgress), artikel);
        }

        public static bool UpdateFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            return Update(GetFromWawiId(unicorn, shop, artikel, StatusValue.Uploaded, StatusValue.Scheduled,
                StatusValue.InProgress), artikel);
        }

        public static bool UpdateFromShopId(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            params StatusValue[] status)
        {
            return Update(GetFromShopId(unicorn, shop, artikel, status), artikel);
        }

        /// <summary>
        /// Copies WawiId, marketplace id, action, status, message and uploaded state from the row
        /// onto the Artikel, returning false without changes for a null row. The Artikel's ShopId
        /// ends up as the stored ShopArtId.
        /// </summary>
        public static bool Update(UArtikel uArtikel, Artikel artikel)
        {
            if (uArtikel == null)
            {
                return false;
            }

            artikel.ShopId = FixShopIdEmulatedPrefix(artikel.ShopId);
            artikel.WawiId = uArtikel.WawiArtId;
            artikel.ShopId = uArtikel.ShopArtId;
            artikel.Action = uArtikel.Action;
            artikel.Status = uArtikel.Status;
            artikel.Message = uArtikel.Message;
            artikel.IsUploaded = uArtikel.IsUploaded();

            return true;
        }

        /// <summary>
        /// Finds a scheduled sub-object row with this action and copies its state onto the
        /// sub-object.
        /// </summary>
        public static bool UpdateFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            MappingObject subObject, ActionValue action)
        {
            return Update(GetFromWawiId(unicorn, shop, artikel, subObject, StatusValue.Scheduled, action), subObject);
        }

        public static bool UpdateFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            MappingObject subObject)
        {
            return Update(GetFromWawiId(unicorn, shop, artikel, subObject, StatusValue.Uploaded), subObject);
        }

        public static bool UpdateFromShopId(DatabaseConnector unicorn, UShop shop,
            MappingObject subObject)
        {
            return Update(GetFromShopId(unicorn, shop, null, subObject, StatusValue.Uploaded), subObject);
        }

        public static bool UpdateFromShopId(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            MappingObject subObject)
        {
            return Update(GetFromShopId(unicorn, shop, artikel, subObject, StatusValue.Uploaded), subObject);
        }

        /// <summary>
        /// Sub-object counterpart of Update(UArtikel, Artikel): WawiId comes from SubWawiArtId.
        /// </summary>
        private static bool Update(UArtikel uArtikel, MappingObject subObject)
        {
            if (uArtikel == null)
            {
                return false;
            }

            subObject.ShopId = FixShopIdEmulatedPrefix(subObject.ShopId);
            subObject.WawiId = uArtikel.SubWawiArtId;
            subObject.ShopId = uArtikel.ShopArtId;
            subObject.Action = uArtikel.Action;
            subObject.Status = uArtikel.Status;
            subObject.Message = uArtikel.Message;

            return true;
        }

        /// <summary>
        /// Loads all main rows of the shop first and runs onAction afterwards, so the callback may
        /// save rows while nothing is being read. A callback that throws is logged verbosely and
        /// the loop moves on.
        /// </summary>
        public static void ForAll(DatabaseConnector unicorn, UShop shop, Action<UArtikel> onAction)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.SubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel);

            var successList = new List<UArtikel>();

            selectAction.Execute(
                uArtikel =>
                {
                    successList.Add(uArtikel);
                    return true;
                },
                exception => { return true; });

            foreach (var uArtikel in successList)
            {
                try
                {
                    onAction(uArtikel);
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
            }
        }

        /// <summary>
        /// Same with a status filter; SetSuppressedByApiDailyLimit uses it for scheduled rows.
        /// </summary>
        public static void ForAll(DatabaseConnector unicorn, UShop shop, Action<UArtikel> onAction,
            params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.SubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel);

            selectAction.WhereOr(Columns.Status, status);

            var successList = new List<UArtikel>();

            selectAction.Execute(
                uArtikel =>
                {
                    successList.Add(uArtikel);
                    return true;
                },
                exception => { return true; });

            foreach (var uArtikel in successList)
            {
                try
                {
                    onAction(uArtikel);
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
            }
        }

        /// <summary>
        /// Counts the shop's main rows with one of the statuses.
        /// </summary>
        public static long Count(DatabaseConnector unicorn, UShop shop, params StatusValue[] status)
        {
            var selectAction = unicorn.AggregateFunction<UArtikel>(0L)
                .WithoutCache()
                .Count(Columns.ID)
                .Where(Columns.SubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel);

            selectAction.WhereOr(Columns.Status, status);

            var count = selectAction.Execute();

            return count;
        }

        /// <summary>
        /// Sub-object rows (SubWawiArtId other than -1) of one type for one article; callback
        /// failures are logged and skipped.
        /// </summary>
        public static void ForAll(DatabaseConnector unicorn, long shopId, long artikelWawiId, string sTypeName,
            Action<UArtikel> onAction, params StatusValue[] status)
        {
            var uArtikels = (List<UArtikel>)unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikelWawiId)
                .Where(Columns.SubWawiArtId, "!=", -1)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, sTypeName)
                .WhereOr(Columns.Status, status)
                .Execute();

            foreach (var uArtikel in uArtikels)
            {
                try
                {
                    onAction(uArtikel);
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
            }
        }

        /// <summary>
        /// Generic form whose type name comes from T.
        /// </summary>
        public static void ForAll<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, Action<UArtikel> onAction,
            params StatusValue[] status)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubWawiArtId, "!=", -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, typeof(T).Name);

            selectAction.WhereOr(Columns.Status, status);

            var uArtikels = (List<UArtikel>)selectAction.Execute();

            foreach (var uArtikel in uArtikels)
            {
                try
                {
                    onAction(uArtikel);
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
            }
        }

        /// <summary>
        /// Counts all main rows of the shop regardless of status; 0 when the query fails.
        /// </summary>
        public static long GetCountAll(DatabaseConnector unicorn, UShop shop)
        {
            var all = 0L;
            try
            {
                all = unicorn.AggregateFunction<UArtikel>(0L)
                    .WithoutCache()
                    .Count(Columns.ID)
                    .Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Type, CsArtikel)
                    .Execute();
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            Log.ReleaseVerbose("Uploaded count for shop {0} is: {1}", shop.Id, all);
            return all;
        }

        /// <summary>
        /// Sums two counts over its own connection: uploaded or in-progress main rows that are not
        /// being removed and do not carry the upload-limit message, plus the scheduled rows counted
        /// below. 100 uploaded rows and 5 scheduled Mods of rows with real ShopArtIds give 105. A
        /// failure in the second query leaves only the first count.
        /// </summary>
        public static long GetCountUploaded(UShop shop)
        {
            var count = 0L;

            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                try
                {
                    count = unicorn.AggregateFunction<UArtikel>(0L)
                        .WithoutCache()
                        .Count(Columns.ID)
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Type, CsArtikel)
                        .Where(Columns.Action, "!=", ActionValue.Inactive)
                        .Where(Columns.Action, "!=", ActionValue.Del)
                        .Where("AND (cMessage IS NULL OR",
                            Columns.Message, "!=", ItemError.Artikel.Allgemeines.ArticleLimitReached.ToString(), ")")
                        .WhereOr(Columns.Status, new[] { StatusValue.Uploaded, StatusValue.InProgress })
                        .Execute();

                    // Second count: scheduled main rows with Del or a modify action whose
                    // ShopArtId is non-empty and free of the 'Uni2Raw-' marker, again excluding
                    // the upload-limit message.
                    var countPenaltyQuery = unicorn.AggregateFunction<UArtikel>(0L)
                        .WithoutCache()
                        .Count(Columns.ID)
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Type, CsArtikel)
                        .Where(Columns.Status, StatusValue.Scheduled)
                        .Where(
                            $"AND (cShopArtId IS NOT NULL AND cShopArtId NOT LIKE '%{"Uni2Raw-"}%'" + " AND ",
                            Columns.ShopArtId, "!=", "", " )")
                        .Where("AND (cMessage IS NULL OR",
                            Columns.Message, "!=", ItemError.Artikel.Allgemeines.ArticleLimitReached.ToString(), ")")
                        .WhereOr(Columns.Action,
                            new[] { ActionValue.Del, ActionValue.Mod, ActionValue.ModQuick, ActionValue.ModQuickPrio });
                    var countPenalty = countPenaltyQuery.Execute();
                    count = count + countPenalty;
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                Log.ReleaseVerbose("Uploaded count for shop {0} is: {1}", shop.Id, count);
            }

            return count;
        }

        /// <summary>
        /// Counts sub-object rows of type T. Unlike Count, the status filter is only added when
        /// statuses were passed, and a null artikel covers the whole shop.
        /// </summary>
        public static long Count<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, params StatusValue[] status)
        {
            var selectAction = unicorn.AggregateFunction<UArtikel>(0L)
                .WithoutCache()
                .Count(Columns.ID)
                .Where(Columns.SubWawiArtId, "!=", -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, typeof(T).Name);

            if (artikel != null)
            {
                selectAction
                    .Where(Columns.WawiArtId, artikel.WawiId);
            }

            if (status.Length != 0)
            {
                selectAction.WhereOr(Columns.Status, status);
            }

            var count = selectAction.Execute();

            return count;
        }

        /// <summary>
        /// Sorts an incoming article: no row means new (onAdd), and an InProgress row is skipped.
        /// Otherwise the row's state is copied onto the Artikel; an Uploaded row is checked with
        /// HasChanged (onChange or onRest), any other status counts as new again.
        /// </summary>
        public static void Filter(DatabaseConnector unicorn, UShop shop, Artikel artikel, Action<Artikel> onAdd,
            Action<Artikel> onChange, Action<Artikel> onRest)
        {
            // Cooldown in days from the shop settings, passed on to HasChanged.
            var syncCoolDown = ShopSettings.Load(unicorn, shop).ArtikelSyncCooldown;
            var uArtikel = GetFromWawiId(unicorn, shop, artikel);
            if (uArtikel == null)
            {
                Log.Transaction("New: artikel {0}", artikel);
                onAdd(artikel);
            }
            else
            {
                if (object.Equals(uArtikel.Status, StatusValue.InProgress))
                {
                    return;
                }

                // hier werden vorerst alle gemergten Felder aktualisiert
                Update(uArtikel, artikel);

                if (object.Equals(uArtikel.Status, StatusValue.Uploaded))
                {
                    if (HasChanged(uArtikel, artikel, syncCoolDown))
                    {
                        Log.Transaction("Changed: artikel {0}", artikel);
                        onChange(artikel);
                    }
                    else
                    {
                        Log.Transaction("Unchanged: artikel {0}", artikel);
                        onRest(artikel);
                    }
                }
                else
                {
                    Log.Transaction("New: artikel {0}", artikel);
                    onAdd(artikel);
                }
            }
        }

        /// <summary>
        /// Decides whether an uploaded article must be sent again. Without a LastCheck only the
        /// special-price date and the price are checked. A price difference beyond the 0.005
        /// tolerance counts, so 9.99 stored and 10.00 now is a change.
        /// </summary>
        public static bool HasChanged(UArtikel uArtikel, Artikel artikel, long syncCoolDown)
        {
            if (uArtikel.LastCheck != null)
            {
                var dbLastCheck = (DateTime)uArtikel.LastCheck;

                // Under StockPolicy any stock difference beyond 0.0001 counts at once, before the
                // cooldown is considered.
                if (artikel.StockPolicy && !MathUtils.IsApproximatelyEqual(artikel.Lagerbestand, uArtikel.Bestand, 0.0001M))
                {
                    return true;
                }

                // A change newer than LastCheck triggers resending. With a cooldown, it only
                // triggers once the cooldown days have passed since LastCheck. Stock
                // falling to 0 bypasses the cooldown.
                if (dbLastCheck < artikel.LastChange)
                {
                    // With a cooldown of 3 days and LastCheck on day 0 at 10:00, a change made on
                    // day 1 counts from day 3 at 10:00.
                    if (syncCoolDown > 0)
                    {
                        // hier soll auf bestand 0 geprüft werden
                        // wenn der Lagerbestand sauk auf 0 dann soll soforth aktualisiert werden
                        if (artikel.Lagerbestand <= 0 && artikel.StockPolicy)
                        {
                            return true;
                        }

                        // ansonsten fürhen wir hier das cooldown/trends drossin so weiter
                        if (dbLastCheck.AddDays(syncCoolDown) <= DateTime.Now)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            // A special-price date that has passed counts as a change, even within a cooldown.
            if (uArtikel.LatestNextCheck != null)
            {
                if (uArtikel.LatestNextCheck <= DateTime.Now)
                {
                    return true;
                }
            }

            // The price is compared whether or not a LastCheck exists.
            if (!MathUtils.IsApproximatelyEqual(artikel.FinalPreis, uArtikel.FinalPreis, 0.005M))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Offers the sub-object as new unless its row is InProgress or Uploaded; a missing row or
        /// any other status counts as new.
        /// </summary>
        public static void Filter<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, T t, Action<T> onAdd)
            where T : MappingObject
        {
            var uArtikel = GetFromWawiId(unicorn, shop, artikel, t);
            if (uArtikel != null)
            {
                if (object.Equals(uArtikel.Status, StatusValue.InProgress))
                {
                    return;
                }

                if (object.Equals(uArtikel.Status, StatusValue.Uploaded))
                {
                    return;
                }
            }

            Log.Transaction("{0} {1} is new", t.GetType().Name, t);
            onAdd(t);
        }

        /// <summary>
        /// Sorts a sub-object with a change test. New means no row, a scheduled Add, or an uploaded
        /// Add whose ShopArtId still contains the type name. InProgress is skipped. Otherwise
        /// changed(row, t) decides.
        /// </summary>
        public static void Filter<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, T t, Action<T> onAdd,
            Func<UArtikel, T, bool> changed, Action<T> onChange) where T : MappingObject
        {
            var uArtikel = GetFromWawiId(unicorn, shop, artikel, t);

            if (uArtikel == null || (uArtikel.Status == StatusValue.Scheduled && uArtikel.Action == ActionValue.Add))
            {
                Log.Transaction("{0} {1} is new", t.GetType().Name, t);
                onAdd(t);
                return;
            }

            // An uploaded Add whose ShopArtId still contains the class name is handled as new;
            // ReSchedulePicturesNotUploadet deletes picture rows matching the same pattern.
            if (uArtikel.Status == StatusValue.Uploaded && uArtikel.Action == ActionValue.Add
                                                        && uArtikel.ShopArtId.Contains(t.GetType().Name))
            {
                Log.Transaction("{0} {1} is new", t.GetType().Name, t);
                onAdd(t);
                return;
            }

            if (uArtikel.Status == StatusValue.InProgress)
            {
                return;
            }

            // The row's state is copied onto t only when it counts as changed, just before
            // onChange sees it.
            if (changed(uArtikel, t))
            {
                Log.Transaction("{0} {1} has changed", t.GetType().Name, t);
                Update(uArtikel, t);
                onChange(t);
            }
            else
            {
                Log.Transaction("{0} {1} neither new nor changed", t.GetType().Name, t);
            }
        }

        /// <summary>
        /// Reports sub-objects stored as Uploaded for the article but missing from tList. Each row
        /// becomes a T through ToSubArtikel&lt;T&gt;, and ids of 0 or below are ignored.
        /// tList.Contains uses the Equals of the sub-object type.
        /// </summary>
        public static void FilterDeleted<T>(DatabaseConnector unicorn, long shopId, long artikelWawiId, List<T> tList,
            Action<T> onDelete) where T : MappingObject, new()
        {
            var sTypeName = typeof(T).Name;

            ForAll(unicorn, shopId, artikelWawiId, sTypeName, uArtikel =>
            {
                var t = uArtikel.ToSubArtikel<T>();

                if (t.WawiId <= 0)
                {
                    return;
                }

                if (t.Status != StatusValue.Uploaded)
                {
                    return;
                }

                if (tList.Contains(t))
                {
                    return;
                }

                Log.Transaction($"{sTypeName} {t} no longer linked to Artikel {artikelWawiId}");
                onDelete(t);
            });
        }

        /// <summary>
        /// The same test through ForAll&lt;T&gt; with the shop and the Artikel.
        /// </summary>
        public static void FilterDeleted<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, List<T> tList,
            Action<T> onDelete) where T : MappingObject, new()
        {
            ForAll<T>(unicorn, shop, artikel, uArtikel =>
            {
                var t = uArtikel.ToSubArtikel<T>();

                if (t.WawiId > 0 &&
                    !tList.Contains(t) &&
                    t.Status == StatusValue.Uploaded)
                {
                    Log.Transaction($"{t.GetType().Name} {t} no longer linked to {artikel}");
                    onDelete(t);
                }
            });
        }

        /// <summary>
        /// Offers a cross-selling link as new only when both articles have a main row in Uploaded,
        /// Scheduled or InProgress state and no uploaded link row exists. These checks copy row
        /// state onto artikel and crossArtikel as a side effect.
        /// </summary>
        public static void FilterNew(DatabaseConnector unicorn, UShop shop, Artikel artikel, CrossSelling crossArtikel,
            Action<CrossSelling> onAdd)
        {
            if (!UpdateFromWawiId(unicorn, shop, artikel) ||
                !UpdateFromWawiId(unicorn, shop, crossArtikel))
            {
                return;
            }

            // An uploaded link row already exists, so nothing is offered.
            if (UpdateFromWawiId(unicorn, shop, artikel, crossArtikel))
            {
                return;
            }

            onAdd(crossArtikel);
            Log.Transaction("Artikel {0} not linked to {1}", crossArtikel, artikel);
        }

        /// <summary>
        /// A picture counts as changed unless LastCheck is set, neither LastCheck nor LastProcess
        /// is earlier than the picture's LastChange, and the position is unchanged; in that case
        /// only a scheduled Mod counts. A LastProcess before the picture's LastChange therefore
        /// means changed.
        /// </summary>
        public static void Filter(DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelBild artikelBild,
            Action<ArtikelBild> onAdd, Action<ArtikelBild> onChange)
        {
            Filter(unicorn, shop, artikel, artikelBild, onAdd, (uArtikel, bild) =>
            {
                if (uArtikel.LastCheck != null)
                {
                    if (!(uArtikel.LastCheck < bild.LastChange))
                    {
                        if (!(uArtikel.LastProcess < bild.LastChange))
                        {
                            if (uArtikel.Position == bild.Position)
                            {
                                return uArtikel.Action == ActionValue.Mod &&
                                       uArtikel.Status == StatusValue.Scheduled;
                            }
                        }
                    }
                }

                return true;
            }, onChange);
        }

        /// <summary>
        /// Returns the stored variant-definition hash, or null when there is no row.
        /// </summary>
        public static string GetVariantDefinitionHash(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var uArtikel = GetFromWawiId(unicorn, shop, artikel);

            return uArtikel?.Hash;
        }

        /// <summary>
        /// Stores the Artikel's variant-definition hash; a missing row is created as an Uploaded
        /// main row with the Artikel's ShopId.
        /// </summary>
        public static void SetVariantDefinitionHash(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            artikel.ShopId = FixShopIdEmulatedPrefix(artikel.ShopId);
            var uArtikel = GetFromWawiId(unicorn, shop, artikel);

            if (uArtikel == null)
            {
                uArtikel = new UArtikel()
                {
                    Playground = false,
                    ShopId = shop.Id,
                    WawiArtId = artikel.WawiId,
                    SubWawiArtId = -1,
                    ShopArtId = artikel.ShopId,
                    Type = CsArtikel,
                    Status = StatusValue.Uploaded,
                    Condition = Condition.neu
                };
            }

            uArtikel.Hash = artikel.VariantDefinitionHash;
            unicorn.Save(uArtikel);
        }

        /// <summary>
        /// Distinct WawiArtIds of the shop's main rows.
        /// </summary>
        public static IEnumerable<long> GetWawiArtIds(DatabaseConnector unicorn, long shopId)
        {
            var selectAction = unicorn.Select<UArtikel>()
                .WithoutCache()
                .Distinct()
                .ExplicitColumns(Columns.WawiArtId)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, CsArtikel);

            var enumerable = selectAction.Execute().Select(x => x.WawiArtId).ToList();
            return enumerable;
        }

        /// <summary>
        /// True when a main row in the modulo partition has this action; modulo 4 and id 2 look at
        /// WawiArtIds 2, 6, 10 and so on.
        /// </summary>
        public static bool Contains(DatabaseConnector unicorn, UShop shop, long modulo, long id, ActionValue action)
        {
            return unicorn.ExistsFunction<UArtikel>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsArtikel)
                .Where(Columns.WawiArtId, $"% {modulo} =", id)
                .Where(Columns.Action, action)
                .Execute();
        }

        /// <summary>
        /// Rebuilds an Artikel from the row so Update finds it again by WawiId, then clears
        /// SuppressUntil; errors are logged.
        /// </summary>
        public static void RemoveSuppress(DatabaseConnector unicorn, UArtikel uArtikel, UShop shop)
        {
            if (uArtikel == null)
            {
                return;
            }

            var artikel = uArtikel.ToArtikel();

            try
            {
                Update(unicorn, shop, artikel, uA =>
                {
                    uA.SuppressUntil = null;
                }, "uArtikel.RemoveSuppress()");
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Reschedules a row. Add first deletes the article's mapping, and Mod on a row that isn't
        /// uploaded becomes Add. Only Add or an uploaded row is written, so Del or Inactive for a
        /// row never uploaded does nothing. Message, suppression and error count are reset.
        /// </summary>
        public static void ReSchedule(DatabaseConnector unicorn, UArtikel uArtikel, UShop shop, ActionValue action,
            string reason)
        {
            if (uArtikel == null)
            {
                return;
            }

            var artikel = uArtikel.ToArtikel();

            if (action == ActionValue.Add)
            {
                UMapping.DeleteMapping(unicorn, shop, artikel);
            }

            if (action == ActionValue.Mod && !IsUploaded(uArtikel))
            {
                action = ActionValue.Add;
            }

            if (action == ActionValue.Add || IsUploaded(uArtikel))
            {
                try
                {
                    Update(unicorn, shop, artikel, uA =>
                    {
                        uA.Action = action;
                        uA.Status = StatusValue.Scheduled;
                        uA.Message = null;
                        uA.SuppressUntil = null;
                        uA.ErrorCount = 0;
                        // The marker names the action; any action other than mod or add is
                        // labelled del.
                        uA.HashArtikel =
                            $"manually scheduled {(action == ActionValue.Mod ? "mod" : action == ActionValue.Add ? "add" : "del")} by user in gui";
                        // A fixed LastCheck far in the past makes HasChanged see the article's
                        // last change as newer and, with a cooldown, the cooldown as long expired.
                        uA.LastCheck = DateTime.Parse("1988/07/07 17:48:00");
                        uA.ScheduledReason = reason;
                    }, $"uArtikel.Reshedule({reason ?? "unknown reason by uArtikel.ReShedule()"})");
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
        }

        /// <summary>
        /// Rows stored as Uploaded with Action Inactive or Del pass IsUploaded only while their
        /// ShopArtId still holds a real id; those are rescheduled with the given action.
        /// </summary>
        public static void ReScheduleFalseInactive(DatabaseConnector unicorn, UShop shop, ActionValue action,
            string reason)
        {
            var uArtikels = GetAllUploadedFromAction(unicorn, shop, ActionValue.Inactive, ActionValue.Del);
            foreach (var uArtikel in uArtikels)
            {
                if (uArtikel.IsUploaded())
                {
                    ReSchedule(unicorn, uArtikel, shop, action, reason);
                }
            }
        }

        /// <summary>
        /// For Mod only Uploaded or Scheduled rows are considered; other actions search without a
        /// status filter.
        /// </summary>
        public static void ReSchedule(DatabaseConnector unicorn, Artikel artikel, UShop shop, ActionValue action,
            string reason)
        {
            var uArtikel = action == ActionValue.Mod
                ? GetFromShopId(unicorn, shop, artikel, StatusValue.Uploaded, StatusValue.Scheduled)
                : GetFromShopId(unicorn, shop, artikel);
            ReSchedule(unicorn, uArtikel, shop, action, reason);
        }

        /// <summary>
        /// Reschedules the shop's rows one by one through the overload above.
        /// </summary>
        public static void ReSchedule(DatabaseConnector unicorn, UShop shop, ActionValue action, string reason)
        {
            var uArtikels = action == ActionValue.Mod
                ? GetAllFromShopId(unicorn, shop, StatusValue.Uploaded, StatusValue.Scheduled)
                : GetAllFromShopId(unicorn, shop);

            foreach (var uArtikel in uArtikels)
            {
                ReSchedule(unicorn, uArtikel, shop, action, reason);
            }

            // Drops every stored request hash of the shop after rescheduling.
            URequestHash.DeleteAllForShop(unicorn, shop);
        }

        /// <summary>
        /// Single raw UPDATE on its own connection: every Uploaded or Scheduled row of the shop,
        /// sub-object rows included, becomes Scheduled with cleared message, suppression and error
        /// count, a marker hash and a LastCheck one month back. Action is kept. Returns the number
        /// of rows changed.
        /// </summary>
        public static int ReScheduleAll(UShop shop, string reason)
        {
            var sql =
                "UPDATE tArtikel SET cStatus = 'Scheduled', cMessage = null, dSuppressUntil = null, kErrorCount = 0, cHashArtikel = 'manually scheduled mod by user in gui', dLastCheck = DATEADD(m, -1, GETDATE()), cScheduledReason = @reason " +
                $"WHERE (cStatus = 'Uploaded' OR cStatus = 'Scheduled') AND kShopId = {shop.Id} ";

            int result;

            using (var unicorn = new DatabaseConnection(new UnicornLogin()))
            using (var cmd = unicorn.CreateCommand(sql))
            {
                // The reason is bound as a parameter, while the shop id is interpolated into the
                // SQL.
                cmd.Parameters.AddWithValue("@reason", reason ?? string.Empty);
                result = cmd.ExecuteNonQuery();
            }

            return result;
        }

        /// <summary>
        /// Deletes the article's picture rows whose ShopArtId still contains 'ArtikelBild', so
        /// Filter&lt;T&gt; treats those pictures as new on the next run.
        /// </summary>
        public static void ReSchedulePicturesNotUploadet(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            unicorn.Delete<UArtikel>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.Type, CsArtikelBild)
                .Where(Columns.ShopArtId, "LIKE", "%ArtikelBild%")
                .Execute();
        }

        public static void ReUploadAllOfType(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            MappingObject subObject, string reason)
        {
            ReUploadAllOfType(unicorn, shop, GetFromWawiId(unicorn, shop, artikel), subObject, reason);
        }

        /// <summary>
        /// Reschedules the article itself with Mod, then runs Update with an Artikel rebuilt from
        /// each row of the sub-object's type, setting Add, Scheduled, cleared errors, a marker
        /// hash, a fixed old LastCheck and the reason. A null row does nothing.
        /// </summary>
        public static void ReUploadAllOfType(DatabaseConnector unicorn, UShop shop, UArtikel uArtikel,
            MappingObject subObject, string reason)
        {
            if (uArtikel != null)
            {
                var artikel = uArtikel.ToArtikel();
                ReSchedule(unicorn, artikel, shop, ActionValue.Mod, reason);
                var uArtikels = GetAllFromType(unicorn, shop, artikel, subObject);

                foreach (var uArt in uArtikels)
                {
                    var art = uArt.ToArtikel();

                    Update(unicorn, shop, art, uA =>
                    {
                        uA.Action = ActionValue.Add;
                        uA.Status = StatusValue.Scheduled;
                        uA.Message = null;
                        uA.SuppressUntil = null;
                        uA.ErrorCount = 0;
                        uA.ErrorCodes = new List<long>();
                        uA.HashArtikel = "UArtikel.ReUploadAllOfType()";
                        uA.LastCheck = DateTime.Parse("1988/07/07 17:48:00");
                        uA.ScheduledReason = reason;
                    }, $"uArtikel.ReUploadAllOfType({reason ?? "unknown reason by ReUploadAllOfType()"})");
                }
            }
        }

        /// <summary>
        /// Reads the stored content hash, or an empty string when there is none; a missing row is
        /// not saved.
        /// </summary>
        public static string GetArtikelHash(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);
            return uArtikel.HashArtikel ?? string.Empty;
        }

        /// <summary>
        /// True only while SuppressUntil lies in the future.
        /// </summary>
        public static bool IsSuppressed(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);
            return uArtikel.SuppressUntil != null && uArtikel.SuppressUntil > DateTime.Now;
        }

        /// <summary>
        /// Returns true for Del and Inactive once the row isn't uploaded, for Add once it is, and
        /// for every modify action; other actions give false.
        /// </summary>
        public static bool ActionNotNeedetAnymore(DatabaseConnector unicorn, UShop shop,
            Artikel artikel, ActionValue action)
        {
            var uArtikel = GetOrCreate(unicorn, shop, artikel);
            if (uArtikel == null)
            {
                return false;
            }

            switch (action)
            {
                case ActionValue.Del:
                case ActionValue.Inactive:
                    return !IsUploaded(uArtikel);
                case ActionValue.Mod:
                case ActionValue.ModQuick:
                case ActionValue.ModQuickPrio:
                    return true;
                case ActionValue.Add:
                    return IsUploaded(uArtikel);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Marks pictures whose content hash is known in storage and whose storage picture id has
        /// an Uploaded picture row for this article with Action Add or Mod. Each storage row for
        /// the hash overwrites AlreadyUploaded, so the last one decides.
        /// </summary>
        public static void CheckAlreadyUploadedImages(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            foreach (var artikelBild in artikel.ArtikelBilder
                .Where(b => !b.AlreadyUploaded && b.Hash.HasContent()))
            {
                var uStorages = unicorn.Select<UStorage>()
                    .Where(UStorage.Columns.Hash, artikelBild.Hash)
                    .Execute();

                if (uStorages.Count == 0)
                {
                    artikelBild.AlreadyUploaded = false;
                    continue;
                }

                foreach (var uStorage in uStorages)
                {
                    if (uStorage.WawiPicId <= 0)
                    {
                        artikelBild.AlreadyUploaded = false;
                        continue;
                    }

                    var bImageAlreadyExists = unicorn.Select<UArtikel>()
                        .WithoutCache()
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Type, CsArtikelBild)
                        .Where(Columns.WawiArtId, artikel.WawiId)
                        .Where(Columns.SubWawiArtId, uStorage.WawiPicId)
                        .Where(Columns.Status, StatusValue.Uploaded)
                        .WhereOr(Columns.Action, ActionValue.Add, ActionValue.Mod)
                        .ExecuteFirst() != null;

                    artikelBild.AlreadyUploaded = bImageAlreadyExists;
                }
            }
        }

        /// <summary>
        /// Deletes main rows with both ids -1, the rows Update refuses to save.
        /// </summary>
        public static void DeleteInvalidEntries(DatabaseConnector unicorn)
        {
            try
            {
                unicorn.Execute($"DELETE FROM {CsTableName} WHERE kWawiArtId = -1 AND kSubWawiArtId = -1 AND cType = 'Artikel'");
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Finds 'Artikel' rows sharing playground, shop, type, WawiArtId and SubWawiArtId, groups
        /// them by shop and WawiArtId, and keeps one per group: the uploaded row with the highest
        /// Id, else the highest-Id row. Ids 10 uploaded, 12 not, 15 uploaded keep 15. Errors are
        /// logged.
        /// </summary>
        public static void DeleteDuplicateEntries(DatabaseConnector unicorn)
        {
            try
            {
                var duplicates = unicorn.Select<UArtikel>().Raw(
                    $"select a.* from {CsTableName} a join (select bPlayground, kShopId, cType, kWawiArtId, kSubWawiArtId from tArtikel group by bPlayground, kShopId, cType, kWawiArtId, kSubWawiArtId having count(*) > 1) b on a.bPlayground = b.bPlayground and a.kShopId = b.kShopId and a.cType = b.cType and a.cType = 'Artikel' and a.kWawiArtId = b.kWawiArtId and a.kSubWawiArtId = b.kSubWawiArtId"
                ).Execute();

                var shopIdDictionary = new Dictionary<long, List<UArtikel>>();

                foreach (var duplicate in duplicates)
                {
                    if (!shopIdDictionary.ContainsKey(duplicate.ShopId))
                    {
                        shopIdDictionary.Add(duplicate.ShopId, new List<UArtikel>());
                    }

                    shopIdDictionary[duplicate.ShopId].Add(duplicate);
                }

                if (duplicates.Count == 0)
                {
                    return;
                }

                foreach (var entry in shopIdDictionary)
                {
                    var shopId = entry.Key;

                    var shopWawiArtIdDictionary = new Dictionary<long, List<UArtikel>>();

                    foreach (var uArtikel in entry.Value)
                    {
                        if (!shopWawiArtIdDictionary.ContainsKey(uArtikel.WawiArtId))
                        {
                            shopWawiArtIdDictionary.Add(uArtikel.WawiArtId, new List<UArtikel>());
                        }

                        shopWawiArtIdDictionary[uArtikel.WawiArtId].Add(uArtikel);
                    }

                    if (shopWawiArtIdDictionary.Count == 0)
                    {
                        continue;
                    }

                    // remove all duplicate articles for a given shop and WawiArtId that are not uploaded
                    // do this only if they are there...

                    // if there are more than one uploaded
                    // choose the with the highest ID
                    // also do this only if they are there...
                    foreach (var nestedEntry in shopWawiArtIdDictionary)
                    {
                        var wawiArtId = nestedEntry.Key;
                        var uplodedList = new List<UArtikel>();
                        var nonUploadedList = new List<UArtikel>();

                        foreach (var uArtikel in nestedEntry.Value)
                        {
                            if (IsUploaded(uArtikel))
                            {
                                uplodedList.Add(uArtikel);
                            }
                            else
                            {
                                nonUploadedList.Add(uArtikel);
                            }
                        }

                        // only the highest ID should remain
                        UArtikel remainigUploadedArticle = null;

                        switch (uplodedList.Count)
                        {
                            case 0:
                                {
                                    if (nonUploadedList.Count > 0)
                                    {
                                        remainigUploadedArticle =
                                            nonUploadedList.OrderByDescending(item => item.Id).First();
                                    }
                                }
                                break;
                            case 1:
                                remainigUploadedArticle = uplodedList[0];
                                break;
                            default:
                                {
                                    remainigUploadedArticle = uplodedList.OrderByDescending(item => item.Id).First();
                                }
                                break;
                        }

                        if (remainigUploadedArticle != null)
                        {
                            // The delete filters only on shop, WawiArtId and Type, so every other
                            // 'Artikel' row of that article goes, whatever its SubWawiArtId or
                            // Playground value.
                            unicorn.Execute(
                                $"DELETE FROM {CsTableName} WHERE kShopId = {shopId} AND kWawiArtId = {wawiArtId} AND cType = 'Artikel' AND kId != {remainigUploadedArticle.Id}");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Every article row of the shop as an article with its variants (null for a negative shopId).
        /// </summary>
        public static List<Artikel> GetAll(DatabaseConnector unicorn, long shopId)
        {
            var uArtikels = GetAll(unicorn, shopId, CsArtikel);
            if (uArtikels == null)
            {
                return null;
            }

            var artikels = new List<Artikel>();
            foreach (var uArtikel in uArtikels)
            {
                var aArtikel = uArtikel.ToArtikel();
                // Variants come from UVariant.GetAllCached here, while GetAll with action filters
                // uses UVariant.GetAll.
                var aVakos = UVariant.GetAllCached(unicorn, shopId, aArtikel);
                if (aVakos != null)
                {
                    aArtikel.VakoArtikel.AddRange(aVakos);
                }
                artikels.Add(aArtikel);
            }

            return artikels;
        }
    }
}
