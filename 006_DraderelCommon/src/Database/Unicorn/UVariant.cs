/*
 * Maps rows of the tVariant table, which record per shop the upload action, status, errors and
 * shop ids of article variants and their sub-objects, and holds the static queries and state
 * changes over those rows. Rows created with Type "VakoArtikel" and SubSubWawiArtId -1 stand for
 * variants, while sub-object rows carry the sub-object's runtime class name and its own WawiId as
 * SubSubWawiArtId. Status changes such as CheckAction, InProgress, Success, Error, flags and
 * options go through the private Update methods: GetOrCreate finds or builds the row, a callback
 * edits it, and the row is saved. Most queries read the playground flag from ShopSettings on each
 * call, and shop article ids with the "Uni2Raw-" prefix get their own matching and copy rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Row type for tVariant. The base indexer and GetValue/GetEnum read columns by the int value
    /// of Columns, so the properties here are typed views over those slots. Many setters are
    /// private, so Origin*, Type, ErrorType, Bestand and FinalPreis change only through the static
    /// methods of this class.
    /// </summary>
    [Serializable]
    public sealed class UVariant : UnicornTable
    {
        /// <summary>
        /// Type value of top-level variant rows; most variant queries filter on it together with
        /// SubSubWawiArtId -1, while sub-object rows store their class name in this column instead.
        /// </summary>
        private const string CsVakoArtikel = "VakoArtikel";

        /// <summary>
        /// Column slots: each member's int value is the index used by the indexer and by
        /// RegisterColumns, which binds it to a database column name. Hash is registered but has no
        /// property here.
        /// </summary>
        public enum Columns
        {
            ID,
            Playground,
            WawiArtId,
            SubWawiArtId,
            SubSubWawiArtId,
            ShopArtId,
            ShopId,
            OriginId,
            OriginName,
            OriginBoth,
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
            SuppressUntil,
            ErrorCount,
            ErrorCodes,
            Flags,
            ScheduledReason,
            InactiveReason,
            Option1,
            Option2,
            ShopSubId,
            ShopSku,
            ShopSubSku
        }

        /// <summary>
        /// Hands the Columns enum to the base so it can size and index the column slots.
        /// </summary>
        public UVariant() : base(typeof(Columns))
        {
        }

        public override string TableName => "tVariant";

        /// <summary>
        /// Private setter: only Create sets the playground flag, taking it from the shop settings.
        /// </summary>
        public bool Playground
        {
            // A null column value gives false through GetValueOrDefault.
            get { return (this[(int)Columns.Playground] as bool?).GetValueOrDefault(); }
            private set { this[(int) Columns.Playground] = value; }
        }

        public long WawiArtId
        {
            get { return GetValue<long>((int)Columns.WawiArtId); }
            set { this[(int)Columns.WawiArtId] = value; }
        }

        public long SubWawiArtId
        {
            get { return GetValue<long>((int)Columns.SubWawiArtId); }
            set { this[(int)Columns.SubWawiArtId] = value; }
        }

        public long SubSubWawiArtId
        {
            get { return GetValue<long>((int)Columns.SubSubWawiArtId); }
            set { this[(int)Columns.SubSubWawiArtId] = value; }
        }

        public string ShopArtId
        {
            // Cast rather than GetValue, so a null column stays null; IsUploaded and the Save
            // paths treat an empty value and a "Uni2Raw-" prefixed value specially.
            get { return (string)this[(int)Columns.ShopArtId]; }
            set { this[(int)Columns.ShopArtId] = value; }
        }

        public long ShopId
        {
            get { return GetValue<long>((int)Columns.ShopId); }
            set { this[(int)Columns.ShopId] = value; }
        }

        private String OriginId
        {
            set { this[(int)Columns.OriginId] = value; }
        }

        private String OriginName
        {
            set { this[(int)Columns.OriginName] = value; }
        }

        /// <summary>
        /// Holds property ids and names in one string; ToVakoArtikel, UpdateForWawi and Update
        /// rebuild Eigenschaften from it with WertEigenschaft.FromString.
        /// </summary>
        private String OriginBoth
        {
            get { return (string) this[(int)Columns.OriginBoth]; }
            set { this[(int)Columns.OriginBoth] = value; }
        }

        /// <summary>
        /// Tells variant rows ("VakoArtikel") from sub-object rows, which store their class name;
        /// only Create sets it.
        /// </summary>
        private string Type
        {
            get { return (string)this[(int)Columns.Type]; }
            set { this[(int)Columns.Type] = value; }
        }

        public ActionValue Action
        {
            get { return GetEnum<ActionValue>((int)Columns.Action); }
            set { SetEnum<ActionValue>((int)Columns.Action, value); }
        }

        public StatusValue Status
        {
            get { return GetEnum<StatusValue>((int)Columns.Status); }
            set { SetEnum<StatusValue>((int)Columns.Status, value); }
        }

        /// <summary>
        /// Maps to the Error column; setting None stores null instead of the enum value, so rows
        /// without an error keep the column empty.
        /// </summary>
        private ErrorValue ErrorType
        {
            get { return GetEnum<ErrorValue>((int)Columns.Error); }
            set
            {
                if (value == ErrorValue.None)
                    this[(int)Columns.Error] = null;
                else
                    SetEnum<ErrorValue>((int)Columns.Error, value);
            }
        }

        public string Message
        {
            get { return (string) this[(int) Columns.Message]; }
            private set { this[(int) Columns.Message] = value; }
        }

        /// <summary>
        /// Compared with the VakoArtikel's LastChange in HasChanged; most writes set it to the
        /// VakoArtikel's LastCheck or to now.
        /// </summary>
        private DateTime? LastCheck
        {
            get { return (DateTime?) this[(int) Columns.LastCheck]; }
            set { this[(int) Columns.LastCheck] = value; }
        }

        /// <summary>
        /// Filled from SonderpreisDatum; once it lies in the past, HasChanged reports a change.
        /// </summary>
        private DateTime? LatestNextCheck
        {
            get { return (DateTime?)this[(int)Columns.LatestNextCheck]; }
            set { this[(int)Columns.LatestNextCheck] = value; }
        }

        /// <summary>
        /// Whole-number stock copy of the VakoArtikel's Lagerbestand; the article-wide ReSchedule
        /// writes -1 here.
        /// </summary>
        private long Bestand
        {
            get { return GetValue<long>((int) Columns.Bestand); }
            set { this[(int) Columns.Bestand] = value; }
        }

        /// <summary>
        /// Last known final price; GetFinalPreis treats values up to 0.01 as unset.
        /// </summary>
        private decimal FinalPreis
        {
            get { return GetValue<decimal>((int) Columns.FinalPreis); }
            set { this[(int) Columns.FinalPreis] = value; }
        }

        /// <summary>
        /// While this lies in the future, Accept drops modification requests and GetAll skips the
        /// row unless a quick modification is requested.
        /// </summary>
        public DateTime? SuppressUntil
        {
            get { return (DateTime?) this[(int) Columns.SuppressUntil]; }
            set { this[(int) Columns.SuppressUntil] = value; }
        }

        /// <summary>
        /// Counts consecutive errors with the same message; Error escalates at more than 3 and at
        /// more than 6.
        /// </summary>
        public long ErrorCount
        {
            get { return GetValue<long>((int) Columns.ErrorCount); }
            set { this[(int) Columns.ErrorCount] = value; }
        }

        /// <summary>
        /// Stored as a serialized list of long in a string column. Each read builds a new list, so
        /// changing the returned list does not change the row until the list is assigned back.
        /// </summary>
        public List<long> ErrorCodes
        {
            get
            {
                // Starts empty so that a null column and a failed deserialization both give an
                // empty list rather than null.
                var value = new List<long>();
                try
                {
                    var s = (string)this[(int)Columns.ErrorCodes];
                    if (s != null)
                        value = Serializer.DeserializeObject<List<long>>(s);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                return value;
            }
            set { this[(int)Columns.ErrorCodes] = Serializer.SerializeObject(value); }
        }

        /// <summary>
        /// The Flags column is a ';'-separated list of Flag names; the getter splits it and parses
        /// each part into the enum, and the setter writes the set back with the same separator. The
        /// returned set is a new object, so it must be assigned back to persist.
        /// </summary>
        private HashSet<Flag> Flags
        {
            get
            {
                return Option<string>.Create((string) this[(int) Columns.Flags])
                    .Map(s => s.Split(new[] {';'})).Unflatten().ParseEnum<string, Flag>().Flatten().ToOwnHashSet();
            }
            set { this[(int) Columns.Flags] = value.ToList().Implode(";"); }
        }

        /// <summary>
        /// Free text stored when CheckAction or ReSchedule schedules the row.
        /// </summary>
        public string ScheduledReason
        {
            get { return (string) this[(int) Columns.ScheduledReason]; }
            set { this[(int) Columns.ScheduledReason] = value; }
        }

        /// <summary>
        /// Written by Success and Error: the VakoArtikel's reason for removing actions and for
        /// asserted, marketplaced or None statuses, an empty string otherwise.
        /// </summary>
        public string InactiveReason
        {
            get { return (string) this[(int) Columns.InactiveReason]; }
            set { this[(int) Columns.InactiveReason] = value; }
        }

        public string Option1
        {
            get { return (string) this[(int) Columns.Option1]; }
            set { this[(int) Columns.Option1] = value; }
        }

        public string Option2
        {
            get { return (string) this[(int) Columns.Option2]; }
            set { this[(int) Columns.Option2] = value; }
        }

        public string ShopSubId
        {
            get { return (string) this[(int) Columns.ShopSubId]; }
            set { this[(int) Columns.ShopSubId] = value; }
        }

        public string ShopSku
        {
            get { return (string) this[(int) Columns.ShopSku]; }
            set { this[(int) Columns.ShopSku] = value; }
        }

        public string ShopSubSku
        {
            get { return (string) this[(int) Columns.ShopSubSku]; }
            set { this[(int) Columns.ShopSubSku] = value; }
        }

        /// <summary>
        /// Binds each Columns slot to its tVariant column name. The name must match the database,
        /// and several differ from the property names, e.g. ShopSubId is stored as cShopSubArtId
        /// and ShopSku as cShopArtSku.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.Playground, "bPlayground");
            RegisterColumn((int)Columns.WawiArtId, "kWawiArtId");
            RegisterColumn((int)Columns.SubWawiArtId, "kSubWawiArtId");
            RegisterColumn((int)Columns.SubSubWawiArtId, "kSubSubWawiArtId");
            RegisterColumn((int)Columns.ShopArtId, "cShopArtId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.OriginId, "cOriginId");
            RegisterColumn((int)Columns.OriginName, "cOriginName");
            RegisterColumn((int)Columns.OriginBoth, "cOriginBoth");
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
            RegisterColumn((int)Columns.SuppressUntil, "dSuppressUntil");
            RegisterColumn((int)Columns.ErrorCount, "kErrorCount");
            RegisterColumn((int)Columns.ErrorCodes, "cErrorCodes");
            RegisterColumn((int)Columns.Flags, "cFlags");
            RegisterColumn((int)Columns.ScheduledReason, "cScheduledReason");
            RegisterColumn((int)Columns.InactiveReason, "cInactiveReason");
            RegisterColumn((int) Columns.Option1, "cOption1");
            RegisterColumn((int)Columns.Option2, "cOption2");
            RegisterColumn((int)Columns.ShopSubId, "cShopSubArtId");
            RegisterColumn((int)Columns.ShopSku, "cShopArtSku");
            RegisterColumn((int)Columns.ShopSubSku, "cShopSubArtSku");
        }

        /// <summary>
        /// Returns the distinct SubWawiArtId values of the shop's top-level variant rows. Only that
        /// column is selected, so the other properties of the rows read here are not loaded.
        /// </summary>
        public static IEnumerable<long> GetSubWawiArtIds(DatabaseConnector unicorn, long shopId)
        {
            return unicorn.Select<UVariant>()
                .WithoutCache()
                .Distinct()
                .ExplicitColumns(Columns.SubWawiArtId)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, CsVakoArtikel)
                .Execute().Select(x => x.SubWawiArtId);
        }

        /// <summary>
        /// Unlike most lookups in this class, these three queries neither bypass the cache nor
        /// filter on Playground or Type, so they can return rows of both playground states and of
        /// any type.
        /// </summary>
        private static List<UVariant> GetByShopIdSubWawiArtId(DatabaseConnector unicorn, long shopId, long subWawiArtId)
        {
            return unicorn.Select<UVariant>()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.SubWawiArtId, subWawiArtId)
                .Execute();
        }

        private static List<UVariant> GetByShopIdSubSubWawiArtId(DatabaseConnector unicorn, long shopId, long subSubWawiArtId)
        {
            return unicorn.Select<UVariant>()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.SubSubWawiArtId, subSubWawiArtId)
                .Execute();
        }

        private static List<UVariant> GetByShopIdWawiArtId(DatabaseConnector unicorn, long shopId, long wawiArtId)
        {
            return unicorn.Select<UVariant>()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.WawiArtId, wawiArtId)
                .Execute();
        }

        /// <summary>
        /// Tries the id as a sub id, then as a sub-sub id, then as a parent id, and returns the
        /// first lookup that yields exactly one row. Example: an id that matches two rows as sub id
        /// falls through to the sub-sub lookup; when no lookup gives exactly one row the result is
        /// null.
        /// </summary>
        public static UVariant FindSingleByShopIdArtikelWawiId(DatabaseConnector unicorn, long shopId, long artikelWawiId)
        {
            //sub
            var list = GetByShopIdSubWawiArtId(unicorn, shopId, artikelWawiId);
            if (list != null && list.Count == 1)
                return list[0];
            //subsub
            list = GetByShopIdSubSubWawiArtId(unicorn, shopId, artikelWawiId);
            if (list != null && list.Count == 1)
                return list[0];
            //parent
            list = GetByShopIdWawiArtId(unicorn, shopId, artikelWawiId);
            if (list != null && list.Count == 1)
                return list[0];

            return null;
        }

        /// <summary>
        /// Builds a VakoArtikel view of this row under the given parent. WawiId takes the sub id
        /// when it is positive and the parent id otherwise, e.g. SubWawiArtId 0 and WawiArtId 500
        /// give 500; Eigenschaften are rebuilt from OriginBoth and Bestand becomes
        /// LagerbestandWawi.
        /// </summary>
        public VakoArtikel ToVakoArtikel(Artikel parent)
        {
            return new VakoArtikel(parent)
            {
                WawiId = SubWawiArtId > 0 ? SubWawiArtId : WawiArtId,
                ShopId = ShopArtId,
                ShopSku = ShopSku,
                Status = Status,
                Message = Message,
                Eigenschaften = WertEigenschaft.FromString(OriginBoth),
                LagerbestandWawi = Bestand,
                Option1 = Option1,
                Option2 = Option2
            };
        }

        /// <summary>
        /// Builds a sub-object of type T from a sub-object row: WawiId comes from SubSubWawiArtId
        /// and ShopId from ShopArtId. FilterDeleted&lt;T&gt; tests these objects against the
        /// caller's list with Contains.
        /// </summary>
        public T ToSubArtikel<T>() where T : MappingObject, new()
        {
            return new T
            {
                ShopId = ShopArtId,
                WawiId = SubSubWawiArtId,
                Status = Status,
                Message = Message
            };
        }

        /// <summary>
        /// Example output for a variant row with parent 500 and sub 501: "VakoArtikel(500,501)
        /// [Uploaded]: " followed by the message.
        /// </summary>
        public override string ToString()
        {
            return $"{Type}({WawiArtId},{SubWawiArtId}) [{Status}]: {Message}";
        }

        /// <summary>
        /// Decides which upload action a variant needs and records it. It loads or creates the row,
        /// stamps LastCheck, optionally reschedules the parent, then either marks an uploaded idle
        /// variant for Add or lets Accept translate the requested action. Each database step has
        /// its own catch, so one failing write does not stop the next. The return value is the
        /// action that was scheduled, or None.
        /// </summary>
        public static ActionValue CheckAction(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            ActionValue action, bool ignoreNonExistingArticle = false, bool resheduleFather = true)
        {
            var actualAction = ActionValue.None;
            UVariant uVariant = null;
            try
            {
                // With ignoreNonExistingArticle only an existing row is looked up, so a missing
                // row returns None without creating anything; otherwise GetOrCreate may return a
                // new, unsaved row.
                uVariant = ignoreNonExistingArticle
                    ? GetFromWawiId(unicorn, shop, vakoArtikel)
                    : GetOrCreate(unicorn, shop, vakoArtikel);
                if (uVariant == null)
                    return actualAction;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                // This write loads the row again through Update, which saves it. If the lookup
                // above threw, this call can still create and save a row, but the method then
                // returns None below.
                Update(unicorn, shop, vakoArtikel, uA => uA.LastCheck = vakoArtikel.LastCheck ?? DateTime.Now);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }


            // A variant that is InProgress gets no new action.
            if (uVariant == null || uVariant.Status == StatusValue.InProgress)
                return ActionValue.None;

            // The stored procedure call receives the shop id and the parent WawiArtId;
            // resheduleFather defaults to true.
            if (resheduleFather)
            {
                try
                {
                    Procedures.Unicorn.SetModScheduled(unicorn, shop.Id, uVariant.WawiArtId);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }

            // An Add request on a row that is uploaded and has no pending action only sets Action
            // to Add and leaves Status as it is; actualAction stays None, so None is returned.
            if (action == ActionValue.Add && uVariant.Action == ActionValue.None &&
                uVariant.Status == StatusValue.Uploaded)
            {
                try
                {
                    Update(unicorn, shop, vakoArtikel, uA => uA.Action = ActionValue.Add);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
            else
            {
                try
                {
                    // Accept maps the requested action to the one the row needs; an exception
                    // leaves actualAction at None and falls through to the cases below.
                    actualAction = Accept(uVariant, action);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                if (actualAction != ActionValue.None)
                {
                    try
                    {
                        // A non-None result schedules the row: Status Scheduled, the reason text
                        // recorded, and Message and SuppressUntil cleared so nothing holds the row
                        // back.
                        Update(unicorn, shop, vakoArtikel, uA =>
                        {
                            uA.Action = actualAction;
                            uA.Status = StatusValue.Scheduled;
                            uA.ScheduledReason = "UVariant.CheckAction: ActualAction was not <none>";
                            uA.Message = null;
                            uA.SuppressUntil = null;
                        });
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }

                    return actualAction;
                }

                // Reached only when Accept gave None; for Inactive that means the variant was not
                // uploaded, so the lambda, which evaluates IsUploaded on the freshly loaded row,
                // normally stores Status Uploaded and records the action without scheduling it.
                if (action == ActionValue.Inactive)
                {
                    try
                    {
                        Update(unicorn, shop, vakoArtikel, uA =>
                        {
                            uA.Action = ActionValue.Inactive;
                            uA.Status = uA.IsUploaded() ? StatusValue.Scheduled : StatusValue.Uploaded;
                            uA.Message = null;
                            uA.SuppressUntil = null;
                        });
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }

                    return actualAction;
                }

                // For Del on a variant that is not uploaded, the local rows are deleted directly
                // instead of scheduling a removal; None is still returned.
                if (action == ActionValue.Del)
                {
                    if (!uVariant.IsUploaded())
                    {
                        try
                        {
                            Delete(unicorn, shop, vakoArtikel);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }

                    return actualAction;
                }
            }

            return actualAction;
        }

        /// <summary>
        /// Translates a requested action against the row's state. Uploaded rows: Add becomes Mod,
        /// Mod and the quick variants are dropped while SuppressUntil is in the future, the quick
        /// variants are also dropped while a full Mod is pending, Del and Inactive pass through.
        /// Example: Mod on a row that is not uploaded gives Add; ModQuick on an uploaded row whose
        /// Action is Mod gives None.
        /// </summary>
        private static ActionValue Accept(UVariant uVariant, ActionValue action)
        {
            if (uVariant.Status == StatusValue.InProgress)
                return ActionValue.None;

            if (IsUploaded(uVariant))
            {
                switch (action)
                {
                    case ActionValue.Add:
                        return ActionValue.Mod;
                    case ActionValue.Mod:
                        if (uVariant.SuppressUntil != null && uVariant.SuppressUntil > DateTime.Now)
                            return ActionValue.None;
                        return action;
                    case ActionValue.ModQuick:
                    case ActionValue.ModQuickPrio:
                        if (uVariant.Action == ActionValue.Mod)
                            return ActionValue.None;
                        if (uVariant.SuppressUntil != null && uVariant.SuppressUntil > DateTime.Now)
                            return ActionValue.None;
                        return action;
                    case ActionValue.Del:
                    case ActionValue.Inactive:
                        return action;
                    default:
                        return ActionValue.None;
                }
            }

            // Rows not uploaded: Del and Inactive need no work, and every other request, None
            // included, becomes Add.
            return action == ActionValue.Del || action == ActionValue.Inactive
                ? ActionValue.None
                : ActionValue.Add;
        }

        /// <summary>
        /// Instance form of the static rule below.
        /// </summary>
        public bool IsUploaded()
        {
            return IsUploaded(this);
        }

        /// <summary>
        /// A ShopArtId with content decides alone: uploaded unless it contains "Uni2Raw-". Without
        /// one, Add or None rows count as uploaded only with Status Uploaded, and rows with any
        /// other action count as uploaded except when the action is Inactive and Status is
        /// Uploaded. Example: empty ShopArtId, Action Mod, Status Scheduled gives true; Action
        /// Inactive, Status Uploaded gives false.
        /// </summary>
        private static bool IsUploaded(UVariant uVariant)
        {
            if (uVariant.ShopArtId.HasContent()) return !uVariant.ShopArtId.Contains("Uni2Raw-");

            if (uVariant.Action == ActionValue.Add || uVariant.Action == ActionValue.None)
                return uVariant.Status == StatusValue.Uploaded;

            return uVariant.Action != ActionValue.Inactive || uVariant.Status != StatusValue.Uploaded;
        }

        /// <summary>
        /// Loads the uploaded rows whose action is Inactive or Del and reschedules each one that
        /// IsUploaded still reports as uploaded, that is, whose ShopArtId has content without the
        /// prefix or whose action is Del. The action argument reaches ReSchedule unchanged.
        /// </summary>
        public static void ReScheduleFalseInactive(DatabaseConnector unicorn, UShop shop, ActionValue action,
            string reason)
        {
            var vakoArtikelList = GetAllUploadedFromAction(unicorn, shop, ActionValue.Inactive, ActionValue.Del);
            if (vakoArtikelList == null)
                return;

            foreach (var vakoArtikel in vakoArtikelList)
            {
                if (!vakoArtikel.IsUploaded()) continue;
                ReSchedule(unicorn, vakoArtikel, shop, action, reason);
            }
        }

        /// <summary>
        /// Runs the named stored procedure without parameters; what it changes is defined in the
        /// database.
        /// </summary>
        public static void ReSchedule(DatabaseConnector unicorn)
        {
            unicorn.Execute("draderel_spReScheduleVariant");
        }

        /// <summary>
        /// Runs the second stored procedure, also without parameters.
        /// </summary>
        public static void ReScheduleOld(DatabaseConnector unicorn)
        {
            unicorn.Execute("draderel_spReScheduleOldVariant");
        }

        /// <summary>
        /// Marks the variant as being processed: an existing action is kept and None becomes Add,
        /// Status becomes InProgress and the error kind is cleared. CheckAction, Filter and the
        /// Filter&lt;T&gt; overloads leave rows in this state alone.
        /// </summary>
        public static void InProgress(DatabaseConnector unicorn, UShop shop, VakoArtikel vako)
        {
            Save(unicorn, shop, vako, uVariant =>
            {
                uVariant.Action = uVariant.Action != ActionValue.None ? uVariant.Action : ActionValue.Add;
                uVariant.Status = StatusValue.InProgress;
                uVariant.ErrorType = ErrorValue.None;
                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;
            });
        }

        /// <summary>
        /// Same transition for a sub-object row, found or created through the sub-object
        /// GetOrCreate.
        /// </summary>
        public static void InProgress(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, MappingObject subObject)
        {
            Save(unicorn, shop, vako, subObject, uVariant =>
            {
                uVariant.Action = uVariant.Action != ActionValue.None ? uVariant.Action : ActionValue.Add;
                uVariant.Status = StatusValue.InProgress;
                uVariant.ErrorType = ErrorValue.None;
                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;
            });
        }

        /// <summary>
        /// Records a successful upload. The prefix is removed from the VakoArtikel's ShopId first,
        /// so the private Save stores the plain id; the callback then clears the error state, and
        /// for Del or Inactive also clears ShopArtId and removes the mapping and the sub-object
        /// rows.
        /// </summary>
        public static void Success(DatabaseConnector unicorn, UShop shop, VakoArtikel vako,
            ActionValue? newActionValue = null)
        {
            // remove playground shopkey
            vako.ShopId = vako.ShopId.Replace("Uni2Raw-", string.Empty);

            Save(unicorn, shop, vako, uVariant =>
            {
                // A row without a pending action is recorded as Add, so the Add-only suppression
                // below also applies to it.
                if (uVariant.Action == ActionValue.None)
                    uVariant.Action = ActionValue.Add;

                uVariant.Status = StatusValue.Uploaded;
                uVariant.ErrorType = ErrorValue.None;
                uVariant.Message = null;
                uVariant.SuppressUntil = null;
                uVariant.ErrorCount = 0;
                uVariant.ErrorCodes = new List<long>();

                if (vako.Option1 is string option1 && option1.HasContent())
                    uVariant.Option1 = option1;

                if (vako.Option2 is string option2 && option2.HasContent())
                    uVariant.Option2 = option2;

                // For Del or Inactive ShopArtId is cleared; Update restores a cleared ShopArtId
                // only for other actions, so the empty value is what gets saved.
                if (uVariant.Action == ActionValue.Del || uVariant.Action == ActionValue.Inactive)
                {
                    uVariant.ShopArtId = null;
                    UMapping.DeleteMapping(unicorn, shop, vako);
                    DeleteSubobjects(unicorn, shop, vako);
                }

                // Status was set to Uploaded above, so here only a Del or Inactive action picks
                // the VakoArtikel's InactiveReason; other rows get an empty reason, which
                // GetAllInactiveFromWawiId excludes.
                if (uVariant.Action == ActionValue.Del || uVariant.Action == ActionValue.Inactive ||
                    uVariant.Status == StatusValue.Asserted || uVariant.Status == StatusValue.Marketplaced ||
                    uVariant.Status == StatusValue.None)
                {
                    uVariant.InactiveReason = vako.InactiveReason;
                }
                else
                {
                    uVariant.InactiveReason = string.Empty;
                }

                // A fresh Add holds the row back for twice the shop's SuppressMinutes, e.g. 15
                // minutes gives SuppressUntil 30 minutes from now; this is decided before
                // newActionValue replaces the action.
                if (uVariant.Action == ActionValue.Add)
                    uVariant.SuppressUntil = DateTime.Now.AddMinutes(shop.SuppressMinutes * 2);

                // An explicit newActionValue overrides the action last, after the suppression and
                // InactiveReason decisions were made with the old one.
                if (newActionValue != null) uVariant.Action = newActionValue.Value;
                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;
            });
        }

        /// <summary>
        /// Sub-object form of Success. Unlike the variant form it keeps Action None as it is,
        /// removes no mapping or other rows, and takes no replacement action.
        /// </summary>
        public static void Success(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, MappingObject subObject)
        {
            // remove playground shopkey
            vako.ShopId = vako.ShopId.Replace("Uni2Raw-", string.Empty);

            Save(unicorn, shop, vako, subObject, uVariant =>
            {
                uVariant.Status = StatusValue.Uploaded;
                uVariant.ErrorType = ErrorValue.None;
                uVariant.Message = null;
                uVariant.SuppressUntil = null;
                uVariant.ErrorCount = 0;
                uVariant.ErrorCodes = new List<long>();

                if (vako.Option1 is string option1 && option1.HasContent())
                    uVariant.Option1 = option1;

                if (vako.Option2 is string option2 && option2.HasContent())
                    uVariant.Option2 = option2;

                // For Del or Inactive only ShopArtId is cleared; no mapping or sub-object rows are
                // removed here.
                if (uVariant.Action == ActionValue.Del || uVariant.Action == ActionValue.Inactive)
                    uVariant.ShopArtId = null;

                if (uVariant.Action == ActionValue.Del || uVariant.Action == ActionValue.Inactive ||
                    uVariant.Status == StatusValue.Asserted || uVariant.Status == StatusValue.Marketplaced ||
                    uVariant.Status == StatusValue.None)
                {
                    uVariant.InactiveReason = vako.InactiveReason;
                }
                else
                {
                    uVariant.InactiveReason = string.Empty;
                }

                // Action is not defaulted to Add in this overload, so the suppression applies only
                // to rows already marked Add.
                if (uVariant.Action == ActionValue.Add)
                    uVariant.SuppressUntil = DateTime.Now.AddMinutes(shop.SuppressMinutes * 2);

                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;
            });
        }

        /// <summary>
        /// Folds a list of item errors into one call: any MarketplaceAssert entry makes the whole
        /// batch MarketplaceAssert, otherwise it is MarketplaceError; the message is the list's
        /// text form and the codes are the item codes as long.
        /// </summary>
        public static void Error(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, List<ItemError> errors,
            bool setAdd = false)
        {
            var isAssert = errors.Exists(error => error.ErrorType == ErrorValue.MarketplaceAssert)
                ? ErrorValue.MarketplaceAssert
                : ErrorValue.MarketplaceError;
            Error(unicorn, shop, vako, isAssert, errors.AsString(), errors.Map(error => (long)error.Code), setAdd);
        }

        /// <summary>
        /// Records a failed upload. Each error code goes to ItemError.HandleShopError and is
        /// removed from the message. The saved row gets an action, status and suppression derived
        /// from the error kind and from how often the same message repeated: a repeated message
        /// escalates from the normal delay to one day, and finally to Action None.
        /// </summary>
        public static void Error(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, ErrorValue error,
            string message, List<long> errorCodes, bool setAdd = false)
        {
            // Only MarketplaceError without setAdd gets a delay, three times SuppressMinutes, e.g.
            // 10 minutes gives 30; other errors leave it null unless the repetition rule below
            // applies.
            DateTime? suppressUnitl = null;
            if (error == ErrorValue.MarketplaceError && !setAdd)
                suppressUnitl = DateTime.Now.AddMinutes(shop.SuppressMinutes * 3);

            var noRetry = false;
            if (errorCodes != null)
                foreach (var errorCode in errorCodes)
                {
                    ItemError.HandleShopError(unicorn, shop, errorCode);
                    // Example for code 123 and message "123: Title too long": removing the code
                    // leaves ": Title too long", then the leading ':' is cut and the rest trimmed
                    // to "Title too long". Each step is wrapped on its own, so an exception in one
                    // step skips only that step's assignment.
                    ExceptionUtils.DoCatched(() =>
                        message = message.Replace(errorCode.ToString(), string.Empty));
                    ExceptionUtils.DoCatched(() =>
                    {
                        if (message.Length > 0 && message[0] == ':')
                            message = message.Substring(1);
                    });
                    ExceptionUtils.DoCatched(() => message = message.Trim());

                    try
                    {
                        // The ArticleNotActiveForThisShop code makes the final status Asserted
                        // instead of Scheduled, so queries that take only Scheduled rows, such as
                        // GetAll, no longer return the row.
                        if (errorCode == ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.Code)
                            noRetry = true;
                    }
                    catch
                    {
                    }
                }

            // Inside the callback the row's Message and ErrorCount still hold the previous values,
            // so the new error is compared with the last one.
            Save(unicorn, shop, vako, uVariant =>
            {
                // Action rule, in order: the same message as stored with more than 6 prior errors
                // gives None, which stops further attempts; otherwise an existing action is kept,
                // with ModQuick and ModQuickPrio widened to Mod, unless setAdd or a missing action
                // forces Add. Example: equal message and ErrorCount 7 give None; ModQuick without
                // setAdd gives Mod.
                uVariant.Action =
                    message.Equals(uVariant.Message ?? string.Empty) && uVariant.ErrorCount > 6
                        ? ActionValue.None
                        : uVariant.Action != ActionValue.None && !setAdd
                            ? uVariant.Action == ActionValue.ModQuick || uVariant.Action == ActionValue.ModQuickPrio
                                ? ActionValue.Mod
                                : uVariant.Action
                            : ActionValue.Add;

                // Status: MarketplaceAssert gives Marketplaced, AssertError or the not-active code
                // gives Asserted, and anything else gives Scheduled, so the row is picked up again
                // once its suppression ends.
                uVariant.Status = error == ErrorValue.MarketplaceAssert ? StatusValue.Marketplaced :
                    error == ErrorValue.AssertError ? StatusValue.Asserted : noRetry ? StatusValue.Asserted : StatusValue.Scheduled;
                uVariant.ErrorType = error;
                var previousMessage = uVariant.Message ?? string.Empty;
                uVariant.Message = message;

                // Repetition escalation: an unchanged message with more than 3 prior errors
                // suppresses the row for a day, otherwise the delay computed from the error kind
                // is used. Example: ErrorCount 4 and the same message give now plus one day, and
                // ErrorCount becomes 5.
                uVariant.SuppressUntil = message.Equals(previousMessage) && uVariant.ErrorCount > 3
                    ? DateTime.Now.AddDays(1)
                    : suppressUnitl;

                // The counter restarts at 1 whenever the message text changes, so the thresholds
                // above count consecutive identical errors.
                uVariant.ErrorCount = message.Equals(previousMessage) ? uVariant.ErrorCount + 1 : 1;
                uVariant.ErrorCodes = errorCodes;
                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;

                // Unlike Success, Status here can be Asserted or Marketplaced, so those errors
                // also keep the VakoArtikel's InactiveReason.
                if (uVariant.Action == ActionValue.Del || uVariant.Action == ActionValue.Inactive ||
                    uVariant.Status == StatusValue.Asserted || uVariant.Status == StatusValue.Marketplaced ||
                    uVariant.Status == StatusValue.None)
                {
                    uVariant.InactiveReason = vako.InactiveReason;
                }
                else
                {
                    uVariant.InactiveReason = string.Empty;
                }
            });
        }

        /// <summary>
        /// Sub-object form of the list overload, with the same classification.
        /// </summary>
        public static void Error(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, MappingObject subObject,
            List<ItemError> errors, bool setAdd = false)
        {
            var isAssert = errors.Exists(error => error.ErrorType == ErrorValue.MarketplaceAssert)
                ? ErrorValue.MarketplaceAssert
                : ErrorValue.MarketplaceError;
            Error(unicorn, shop, vako, subObject, isAssert, errors.AsString(), errors.Map(error => (long)error.Code), setAdd);
        }

        /// <summary>
        /// Sub-object form of Error; code handling and the action, status, suppression and counter
        /// rules match the variant form, but the row is found or created through the sub-object
        /// lookup.
        /// </summary>
        public static void Error(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, MappingObject subObject,
            ErrorValue error, string message, List<long> errorCodes, bool setAdd = false)
        {
            DateTime? suppressUnitl = null;
            if (error == ErrorValue.MarketplaceError && !setAdd)
                suppressUnitl = DateTime.Now.AddMinutes(shop.SuppressMinutes * 3);

            var noRetry = false;
            if (errorCodes != null)
                foreach (var errorCode in errorCodes)
                {
                    ItemError.HandleShopError(unicorn, shop, errorCode);
                    ExceptionUtils.DoCatched(() =>
                        message = message.Replace(errorCode.ToString(), string.Empty));
                    ExceptionUtils.DoCatched(() =>
                    {
                        if (message.Length > 0 && message[0] == ':')
                            message = message.Substring(1);
                    });
                    ExceptionUtils.DoCatched(() => message = message.Trim());

                    try
                    {
                        if (errorCode == ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop.Code)
                            noRetry = true;
                    }
                    catch
                    {
                    }
                }

            Save(unicorn, shop, vako, subObject, uVariant =>
            {
                uVariant.Action =
                    message.Equals(uVariant.Message ?? string.Empty) && uVariant.ErrorCount > 6
                        ? ActionValue.None
                        : uVariant.Action != ActionValue.None && !setAdd
                            ? uVariant.Action == ActionValue.ModQuick || uVariant.Action == ActionValue.ModQuickPrio
                                ? ActionValue.Mod
                                : uVariant.Action
                            : ActionValue.Add;

                uVariant.Status = error == ErrorValue.MarketplaceAssert ? StatusValue.Marketplaced :
                    error == ErrorValue.AssertError ? StatusValue.Asserted : noRetry ? StatusValue.Asserted : StatusValue.Scheduled;
                uVariant.ErrorType = error;
                var previousMessage = uVariant.Message ?? string.Empty;
                uVariant.Message = message;

                uVariant.SuppressUntil = message.Equals(previousMessage) && uVariant.ErrorCount > 3
                    ? DateTime.Now.AddDays(1)
                    : suppressUnitl;

                uVariant.ErrorCount = message.Equals(previousMessage) ? uVariant.ErrorCount + 1 : 1;
                uVariant.ErrorCodes = errorCodes;
                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;

                if (uVariant.Action == ActionValue.Del || uVariant.Action == ActionValue.Inactive ||
                    uVariant.Status == StatusValue.Asserted || uVariant.Status == StatusValue.Marketplaced ||
                    uVariant.Status == StatusValue.None)
                {
                    uVariant.InactiveReason = vako.InactiveReason;
                }
                else
                {
                    uVariant.InactiveReason = string.Empty;
                }
            });
        }

        /// <summary>
        /// Adds the flag to the variant row and optionally moves SuppressUntil; a null
        /// suppressUntil leaves the stored value as it is. A flag already present leaves the set
        /// unchanged.
        /// </summary>
        public static void AddFlag(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, Flag tag,
            DateTime? suppressUntil)
        {
            Update(unicorn, shop, vako, uVariant =>
            {
                uVariant.Flags = uVariant.Flags.Update(o => o.Add(tag));
                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;
                if (suppressUntil.HasValue) uVariant.SuppressUntil = suppressUntil;
            });
        }

        /// <summary>
        /// Reads the flag through Update, so the check also saves the row, and creates it when no
        /// row matched.
        /// </summary>
        public static bool HasFlag(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, Flag tag)
        {
            var hasFlag = false;
            Update(unicorn, shop, vako, uVariant => hasFlag = uVariant.Flags.Contains(tag));
            return hasFlag;
        }

        /// <summary>
        /// Removes one flag and saves; the other flags stay.
        /// </summary>
        public static void ClearFlag(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, Flag tag)
        {
            Update(unicorn, shop, vako, uVariant => { uVariant.Flags = uVariant.Flags.Update(o => o.Remove(tag)); });
        }

        public static void ClearFlags(DatabaseConnector unicorn, UShop shop, VakoArtikel vako)
        {
            Update(unicorn, shop, vako, uVariant => { uVariant.Flags = new HashSet<Flag>(); });
        }

        /// <summary>
        /// Finds the shop's rows whose Flags text contains the flag name, matched with LIKE. With
        /// considerSuppressDate only rows without SuppressUntil or with one already passed are
        /// returned. Results of more than two rows are shuffled, so the order differs between
        /// calls.
        /// </summary>
        public static List<UVariant> WithFlag(DatabaseConnector unicorn, UShop shop, Flag flag,
            bool considerSuppressDate = false)
        {
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Flags, "like", $"%{flag}%");

            // The two raw clauses form one parenthesised OR group: the first opens it, the second
            // closes it after GETDATE().
            if (considerSuppressDate)
                selectAction
                    .WhereRaw("AND (", Columns.SuppressUntil, "IS NULL")
                    .WhereRaw("OR", Columns.SuppressUntil, "<= GETDATE())");

            var uVariants = selectAction.Execute();

            if (uVariants.Count > 2)
                uVariants.Shuffle();

            return uVariants;
        }

        /// <summary>
        /// The LIKE filter on the serialized codes only narrows the read: code 12 would also match
        /// a row holding 123, so the deserialized list is checked for the exact code afterwards.
        /// </summary>
        public static List<UVariant> WithError(DatabaseConnector unicorn, UShop shop, ItemError error)
        {
            return unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.ErrorCodes, "like", $"%{error.Code}%")
                .Execute()
                .Where(uVariant => uVariant.ErrorCodes.Contains(error.Code)).ToList();
        }

        /// <summary>
        /// Matches the text anywhere in Message; no exact check follows, so every row whose message
        /// contains the text is returned.
        /// </summary>
        public static List<UVariant> WithError(DatabaseConnector unicorn, UShop shop, string errorMessage,
            bool considerSuppressDate = false)
        {
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Message, "like", "%" + errorMessage + "%");

            if (considerSuppressDate)
                selectAction
                    .WhereRaw("AND (", Columns.SuppressUntil, "IS NULL")
                    .WhereRaw("OR", Columns.SuppressUntil, "<= GETDATE())");

            var uVariants = selectAction.Execute();

            if (uVariants.Count > 2)
                uVariants.Shuffle();

            return uVariants;
        }

        /// <summary>
        /// Adds the new flag before clearing the old one, as two separate load-and-save calls; when
        /// from and to are the same flag, the clear runs last and the flag ends up removed.
        /// </summary>
        public static void ReplaceFlag(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, Flag from, Flag to,
            DateTime? suppressUntil)
        {
            AddFlag(unicorn, shop, vako, to, suppressUntil);
            ClearFlag(unicorn, shop, vako, from);
        }

        /// <summary>
        /// Returns the first shop row whose chosen option column equals optionValue exactly; a
        /// failing query is logged and gives null.
        /// </summary>
        public static UVariant FindByOption(DatabaseConnector unicorn, UShop shop, UArtikel.OptionNumber number,
            string optionValue)
        {
            try
            {
                var why = unicorn.Select<UVariant>();
                why.WithoutCache();
                why.Where(Columns.ShopId, shop.Id);

                switch (number)
                {
                    case UArtikel.OptionNumber.Option1:
                        why.Where(Columns.Option1, optionValue);
                        break;
                    case UArtikel.OptionNumber.Option2:
                        why.Where(Columns.Option2, optionValue);
                        break;
                }

                return why.ExecuteFirst();
            }
            catch (Exception e) {
                Log.Warning(e);
            }

            return null;
        }

        /// <summary>
        /// Stores an option value on the row: by default serialized with SerializeAllSimple,
        /// otherwise as its ToString text. GetOption reads values back with DeserializeAllSimple,
        /// which matches the serialized form.
        /// </summary>
        public static void SetOption(DatabaseConnector unicorn, UShop shop, VakoArtikel artikel, UArtikel.OptionNumber number,
            object option, DateTime? suppressUntil, bool serialize = true)
        {
            // ToString is called on the argument directly, so a null option with serialize false
            // throws before any database access.
            var serialized = serialize ? Serializer.SerializeAllSimple(option) : option.ToString();

            Update(unicorn, shop, artikel, uVariant =>
            {
                switch (number)
                {
                    case UArtikel.OptionNumber.Option1:
                        uVariant.Option1 = serialized;
                        break;
                    case UArtikel.OptionNumber.Option2:
                        uVariant.Option2 = serialized;
                        break;
                }

                uVariant.LastCheck = artikel.LastCheck ?? DateTime.Now;
                if (suppressUntil.HasValue) uVariant.SuppressUntil = suppressUntil;
            });
        }

        /// <summary>
        /// A stored option that is null gives false.
        /// </summary>
        public static bool HasOption(DatabaseConnector unicorn, UShop shop, VakoArtikel artikel,
            UArtikel.OptionNumber number, string option)
        {
            // An option without content is rejected before any lookup. The check below is a
            // substring test on the stored text, e.g. option "ab" matches a stored "xabc".
            if (!option.HasContent())
                return false;

            // When no row exists, GetOrCreate returns an unsaved new row whose options are empty,
            // so the result is false.
            var uVariant = GetOrCreate(unicorn, shop, artikel, true);
            if (uVariant == null)
                return false;

            switch (number)
            {
                case UArtikel.OptionNumber.Option1:
                    return uVariant.Option1?.Contains(option) == true;
                case UArtikel.OptionNumber.Option2:
                    return uVariant.Option2?.Contains(option) == true;
            }

            return false;
        }

        /// <summary>
        /// Reads an option from the variant row whose SubWawiArtId equals the article's WawiId and
        /// deserializes it to T; a null column is deserialized from an empty string. A missing row
        /// logs a warning and any exception is logged at verbose level; both return defaultValue.
        /// </summary>
        public static T GetOption<T>(T defaultValue, DatabaseConnector unicorn, UShop shop, Artikel artikel,
            UArtikel.OptionNumber number)
        {
            try
            {
                var vakoArtikel = GetFromWawiId(unicorn, shop, artikel);
                if (vakoArtikel != null)
                {
                    switch (number)
                    {
                        case UArtikel.OptionNumber.Option1:
                            return Serializer.DeserializeAllSimple<T>(vakoArtikel.Option1 ?? string.Empty);
                        case UArtikel.OptionNumber.Option2:
                            return Serializer.DeserializeAllSimple<T>(vakoArtikel.Option2 ?? string.Empty);
                    }
                }
                else
                    Log.Warning($"UArtikel.GetOption(): Article not found: {artikel}");
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }

            return defaultValue;
        }

        /// <summary>
        /// Shared wrapper for status changes: copies the VakoArtikel's shop id, check date, stock,
        /// price, next-check date and non-empty options into the row before the specific callback
        /// runs, so the callback can still override them.
        /// </summary>
        private static void Save(DatabaseConnector unicorn, UShop shop, VakoArtikel vako,
            Action<UVariant> onVakoArtikel)
        {
            Update(unicorn, shop, vako, uVariant =>
            {
                // ShopArtId rule: the incoming shop id replaces the stored one unless the stored
                // one has content without the prefix and the incoming one has the prefix. Example:
                // stored "A1" with incoming "Uni2Raw-A1" keeps "A1"; stored "Uni2Raw-A1" with
                // incoming "A1" stores "A1".
                if (!uVariant.ShopArtId.HasContent() || uVariant.ShopArtId.Contains("Uni2Raw-") ||
                    !vako.ShopId.Contains("Uni2Raw-"))
                    uVariant.ShopArtId = vako.ShopId;

                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;
                // Convert.ToInt64 rounds a fractional stock to the nearest whole number, halves to
                // even, e.g. 2.5 becomes 2 and 3.5 becomes 4, and throws for values outside the
                // long range.
                uVariant.Bestand = Convert.ToInt64(vako.Lagerbestand);
                uVariant.LatestNextCheck = vako.SonderpreisDatum;
                uVariant.FinalPreis = vako.FinalPreis;

                if (vako.Option1 is string option1 && option1.HasContent())
                    uVariant.Option1 = option1;

                if (vako.Option2 is string option2 && option2.HasContent())
                    uVariant.Option2 = option2;

                onVakoArtikel(uVariant);
            });
        }

        /// <summary>
        /// Marks the variant Uploaded with no message through the full SaveStatus overload.
        /// </summary>
        public static void Save(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            SaveStatus(unicorn, shop, vakoArtikel, StatusValue.Uploaded, null);
        }

        /// <summary>
        /// Changes only Status; failures, including those of the lookup inside Update, are logged
        /// and not thrown.
        /// </summary>
        public static void SaveStatus(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            StatusValue status)
        {
            try
            {
                Update(unicorn, shop, vakoArtikel, uVariant => { uVariant.Status = status; });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Writes the full identity and state of a variant from the VakoArtikel: action, parent and
        /// sub ids, skus and sub id, shop article id, origin strings, status and message, check
        /// dates, stock, price and non-empty options.
        /// </summary>
        public static void SaveStatus(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            StatusValue status, string message)
        {
            Update(unicorn, shop, vakoArtikel, uVariant =>
            {
                uVariant.Action = vakoArtikel.Action;

                // These self-assignments pass each value back through its setter; ErrorCodes, for
                // one, is read as a list, empty when the column is null or unreadable, and written
                // out serialized again.
                uVariant.ErrorCodes = uVariant.ErrorCodes;
                uVariant.ErrorCount = uVariant.ErrorCount;
                uVariant.SuppressUntil = uVariant.SuppressUntil;
                uVariant.ErrorType = uVariant.ErrorType;

                // Parent.WawiId is read without a null check, so this overload needs a VakoArtikel
                // with a parent; only the ShopSku line tolerates a missing one.
                uVariant.WawiArtId = vakoArtikel.Parent.WawiId;
                uVariant.SubWawiArtId = vakoArtikel.WawiId;
                uVariant.ShopSubSku = vakoArtikel.ShopSubSku;
                uVariant.ShopSubId = vakoArtikel.ShopSubId;
                uVariant.ShopSku = vakoArtikel.Parent?.ShopSku;

                if (!uVariant.ShopArtId.HasContent() || uVariant.ShopArtId.Contains("Uni2Raw-") ||
                    !vakoArtikel.ShopId.Contains("Uni2Raw-"))
                    uVariant.ShopArtId = vakoArtikel.ShopId;

                uVariant.OriginId = vakoArtikel.Eigenschaften.ToString(Info.Id);
                uVariant.OriginName = vakoArtikel.Eigenschaften.ToString(Info.Name);
                uVariant.OriginBoth = vakoArtikel.Eigenschaften.ToString(Info.Both);

                uVariant.Status = status;
                uVariant.Message = message;

                uVariant.LastCheck = vakoArtikel.LastCheck ?? DateTime.Now;
                uVariant.LatestNextCheck = vakoArtikel.SonderpreisDatum;
                uVariant.Bestand = Convert.ToInt64(vakoArtikel.Lagerbestand);
                uVariant.FinalPreis = vakoArtikel.FinalPreis;

                if (vakoArtikel.Option1 is string option1 && option1.HasContent())
                    uVariant.Option1 = option1;

                if (vakoArtikel.Option2 is string option2 && option2.HasContent())
                    uVariant.Option2 = option2;
            });
        }

        /// <summary>
        /// Central load-edit-save step: GetOrCreate finds the row by ids or properties or builds a
        /// new one, the callback edits it, and the row is saved. A failing save is logged and not
        /// rethrown, while a failing lookup or callback still throws to the caller.
        /// </summary>
        private static void Update(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            Action<UVariant> onVariant)
        {
            var uVariant = GetOrCreate(unicorn, shop, vakoArtikel);
            // Kept so that a shop article id cleared by the callback can be put back.
            var oldShopArtId = uVariant.ShopArtId;
            
            onVariant(uVariant);

            // When the callback left ShopArtId empty although one existed before, the old value is
            // restored unless the action is Del or Inactive, the case in which Success clears it.
            if (oldShopArtId.HasContent() && !uVariant.ShopArtId.HasContent() && uVariant.Action != ActionValue.Del &&
                uVariant.Action != ActionValue.Inactive)
                if (!uVariant.ShopArtId.HasContent() || uVariant.ShopArtId.Contains("Uni2Raw-") ||
                    !oldShopArtId.Contains("Uni2Raw-"))
                    uVariant.ShopArtId = oldShopArtId;

            try
            {
                unicorn.Save(uVariant);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Lookup order: the variant row by parent and sub id with no status filter, since the
        /// explicit null array disables it; then by property strings; finally a new unsaved row
        /// from Create. The result is not null, and a created row reaches the database only through
        /// a later save.
        /// </summary>
        public static UVariant GetOrCreate(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            bool getDetailsFromParent = true)
        {
            return GetFromWawiId(unicorn, shop, vakoArtikel, null) ?? GetFromEigenschaften(unicorn, shop, vakoArtikel) ??
                   Create(unicorn, shop, vakoArtikel, getDetailsFromParent);
        }

        /// <summary>
        /// Marks a sub-object row Uploaded and passes the VakoArtikel's LastCheck through as it is,
        /// so a null LastCheck is stored as null.
        /// </summary>
        public static void Save(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel, MappingObject subObject)
        {
            SaveStatus(unicorn, shop, vakoArtikel, subObject, StatusValue.Uploaded, null, vakoArtikel.LastCheck);
        }

        /// <summary>
        /// This overload stores a null LastCheck, unlike the callback-based changes, which fall
        /// back to now.
        /// </summary>
        public static void SaveStatus(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            MappingObject subObject, StatusValue status, string message)
        {
            SaveStatus(unicorn, shop, vakoArtikel, subObject, status, message, null);
        }
        

        /// <summary>
        /// Sub-object status write; LastCheck is taken from the argument as given, without the
        /// fallback to now used elsewhere.
        /// </summary>
        public static void SaveStatus(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            MappingObject subObject, StatusValue status, string message, DateTime? lastCheck)
        {
            Update(unicorn, shop, vakoArtikel, subObject, uVariant =>
            {
                uVariant.Status = status;
                uVariant.Message = message;

                // Same ShopArtId rule as the variant Save, with the sub-object's ShopId as the
                // incoming value.
                if (!uVariant.ShopArtId.HasContent() || uVariant.ShopArtId.Contains("Uni2Raw-") ||
                    !subObject.ShopId.Contains("Uni2Raw-"))
                    uVariant.ShopArtId = subObject.ShopId;

                uVariant.LastCheck = lastCheck;
                uVariant.LatestNextCheck = vakoArtikel.SonderpreisDatum;
                uVariant.Bestand = Convert.ToInt64(vakoArtikel.Lagerbestand);
                uVariant.FinalPreis = vakoArtikel.FinalPreis;
            });
        }

        /// <summary>
        /// Sub-object counterpart of the private Save wrapper: ShopArtId comes from the sub-object,
        /// the other shared fields from the VakoArtikel, then the specific callback runs.
        /// </summary>
        private static void Save(DatabaseConnector unicorn, UShop shop, VakoArtikel vako, MappingObject subObject,
            Action<UVariant> onVakoArtikel)
        {
            Update(unicorn, shop, vako, subObject, uVariant =>
            {
                if (!uVariant.ShopArtId.HasContent() || uVariant.ShopArtId.Contains("Uni2Raw-") ||
                    !subObject.ShopId.Contains("Uni2Raw-"))
                    uVariant.ShopArtId = subObject.ShopId;

                uVariant.LastCheck = vako.LastCheck ?? DateTime.Now;
                uVariant.Bestand = Convert.ToInt64(vako.Lagerbestand);
                uVariant.LatestNextCheck = vako.SonderpreisDatum;
                uVariant.FinalPreis = vako.FinalPreis;

                if (vako.Option1 is string option1 && option1.HasContent())
                    uVariant.Option1 = option1;

                if (vako.Option2 is string option2 && option2.HasContent())
                    uVariant.Option2 = option2;

                onVakoArtikel(uVariant);
            });
        }

        /// <summary>
        /// Sub-object load-edit-save; unlike the variant Update it restores no ShopArtId and does
        /// not catch a failing save, which reaches the caller.
        /// </summary>
        private static void Update(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            MappingObject subObject, Action<UVariant> onVariant)
        {
            var uVariant = GetOrCreate(unicorn, shop, vakoArtikel, subObject);

            onVariant(uVariant);

            unicorn.Save(uVariant);
        }

        /// <summary>
        /// Sub-object rows are matched by parent, sub-sub id, type name and origin strings; a miss
        /// builds a new unsaved row.
        /// </summary>
        private static UVariant GetOrCreate(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            MappingObject subObject)
        {
            return GetFromEigenschaftenAndWawiId(unicorn, shop, vakoArtikel, subObject) ??
                   Create(unicorn, shop, vakoArtikel, subObject);
        }

        /// <summary>
        /// Removes every row of the shop, in both playground states and of every type.
        /// </summary>
        public static void Purge(DatabaseConnector unicorn, UShop shop)
        {
            unicorn.Delete<UVariant>()
                .Where(Columns.ShopId, shop.Id)
                .Execute();
        }

        /// <summary>
        /// Same purge keyed by the shop id alone.
        /// </summary>
        public static void Purge(DatabaseConnector unicorn, long shopId)
        {
            unicorn.Delete<UVariant>()
                .Where(Columns.ShopId, shopId)
                .Execute();
        }

        /// <summary>
        /// Deletes every row with the article as parent, variant and sub-object rows alike, in the
        /// current playground state.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            unicorn.Delete<UVariant>()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Execute();
        }

        /// <summary>
        /// Matches the exact shop article id, so a row stored with the prefix is not removed by the
        /// plain id; no playground filter applies.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, long shopId, string shopArtId)
        {
            unicorn.Delete<UVariant>()
                .Where(Columns.ShopId, shopId)
                .Where(Columns.ShopArtId, shopArtId)
                .Execute();
        }

        /// <summary>
        /// Deletes the sub-object rows of this variant: same parent, a type other than VakoArtikel,
        /// and OriginId or OriginName equal to the variant's; the type condition keeps the variant
        /// row itself.
        /// </summary>
        public static void DeleteSubobjects(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            unicorn.Delete<UVariant>()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                .Where(Columns.Type, "!=", CsVakoArtikel)
                .Where("AND (", Columns.OriginId, vakoArtikel.Eigenschaften.ToString(Info.Id))
                .Where("OR", Columns.OriginName, "=", vakoArtikel.Eigenschaften.ToString(Info.Name), ")")
                .Execute();
        }

        /// <summary>
        /// Narrows the delete by sub id when the VakoArtikel has a positive WawiId, otherwise by
        /// origin strings when it has properties. With neither, the remaining filters match every
        /// row of the parent in this shop and playground state, sub-object rows included.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var deleteAction = unicorn.Delete<UVariant>()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId);

            if (vakoArtikel.WawiId > 0)
                deleteAction.Where(Columns.SubWawiArtId, vakoArtikel.WawiId);
            else if (vakoArtikel.Eigenschaften != null && vakoArtikel.Eigenschaften.Count > 0)
                deleteAction.Where("AND (", Columns.OriginId, vakoArtikel.Eigenschaften.ToString(Info.Id))
                    .Where("OR", Columns.OriginName, "=", vakoArtikel.Eigenschaften.ToString(Info.Name), ")");

            deleteAction.Execute();
        }

        /// <summary>
        /// Deletes the rows of one sub-object, chosen by its WawiId as sub-sub id and by the
        /// variant's origin strings.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            MappingObject subObject)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            unicorn.Delete<UVariant>()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                .Where(Columns.SubSubWawiArtId, subObject.WawiId)
                .Where("AND (", Columns.OriginId, vakoArtikel.Eigenschaften.ToString(Info.Id))
                .Where("Or", Columns.OriginName, "=", vakoArtikel.Eigenschaften.ToString(Info.Name), ")")
                .Execute();
        }

        /// <summary>
        /// Loads the article's variant rows in the given statuses and only afterwards runs onAction
        /// on each, so the read has finished before any callback writes. Each callback failure is
        /// logged at verbose level and the loop goes on with the next row.
        /// </summary>
        public static void ForAll(DatabaseConnector unicorn, UShop shop, Artikel artikel, Action<UVariant> onAction,
            params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel);

            selectAction.WhereOr(Columns.Status, status);

            var successList = new List<UVariant>();
            // The first callback only collects rows; the second receives read exceptions and
            // returns true without logging them.
            selectAction.Execute(uVariant =>
            {
                successList.Add(uVariant);
                return true;
            }, exception => { return true; });

            foreach (var uVariant in successList)
                try
                {
                    onAction(uVariant);
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
        }

        /// <summary>
        /// Counts the shop's variant rows whose status is one of the given values.
        /// </summary>
        public static long Count(DatabaseConnector unicorn, UShop shop, params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);

            var countAction = unicorn.AggregateFunction<UVariant>(0)
                .WithoutCache()
                .Count(Columns.ID)
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel);

            countAction.WhereOr(Columns.Status, status);

            return countAction.Execute();
        }

        /// <summary>
        /// Same count limited to one article's variants.
        /// </summary>
        public static long Count(DatabaseConnector unicorn, UShop shop, Artikel artikel, params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);

            var countAction = unicorn.AggregateFunction<UVariant>(0)
                .WithoutCache()
                .Count(Columns.ID)
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel);

            countAction.WhereOr(Columns.Status, status);

            return countAction.Execute();
        }

        /// <summary>
        /// Counts the article's variant rows with exactly the given status and any of the given
        /// actions.
        /// </summary>
        public static long Count(DatabaseConnector unicorn, UShop shop, Artikel artikel, StatusValue status,
            params ActionValue[] action)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);

            var countAction = unicorn.AggregateFunction<UVariant>(0)
                .WithoutCache()
                .Count(Columns.ID)
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel)
                .Where(Columns.Status, status);

            countAction.WhereOr(Columns.Action, action);

            return countAction.Execute();
        }

        /// <summary>
        /// Sums two disjoint counts: rows with Status Uploaded whose action is none of Inactive,
        /// Del and None, and rows with Status Scheduled whose action is none of Add, None, Inactive
        /// and Del. Example: Uploaded with Add counts, Scheduled with Add does not, Scheduled with
        /// Mod does.
        /// </summary>
        public static long CountUploaded(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);

            var countUploaded = unicorn.AggregateFunction<UVariant>(0)
            .WithoutCache()
            .Count(Columns.ID)
            .Where(Columns.Playground, shopSettings.UsePlayground)
            .Where(Columns.WawiArtId, artikel.WawiId)
            .Where(Columns.SubSubWawiArtId, -1)
            .Where(Columns.ShopId, shop.Id)
            .Where(Columns.Type, CsVakoArtikel)
            .Where(Columns.Status, StatusValue.Uploaded)
            .Where(Columns.Action, "!=", ActionValue.Inactive)
            .Where(Columns.Action, "!=", ActionValue.Del)
            .Where(Columns.Action, "!=", ActionValue.None);


            var countScheduled = unicorn.AggregateFunction<UVariant>(0)
                .WithoutCache()
                .Count(Columns.ID)
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel)
                .Where(Columns.Status, StatusValue.Scheduled)
                .Where(Columns.Action, "!=", ActionValue.Add)
                .Where(Columns.Action, "!=", ActionValue.None)
                .Where(Columns.Action, "!=", ActionValue.Inactive)
                .Where(Columns.Action, "!=", ActionValue.Del);

            return countUploaded.Execute() + countScheduled.Execute();
        }

        /// <summary>
        /// Generic form for sub-object rows: T's class name selects the Type, and rows must share
        /// the variant's parent and match its origin strings. Rows are collected first and the
        /// callbacks run afterwards, each failure logged.
        /// </summary>
        public static void ForAll<T>(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            Action<UVariant> onAction, params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where("AND (", Columns.OriginId, vakoArtikel.Eigenschaften.ToString(Info.Id))
                .Where("Or", Columns.OriginName, "=", vakoArtikel.Eigenschaften.ToString(Info.Name), ")")
                .Where(Columns.Type, typeof(T).Name);

            selectAction.WhereOr(Columns.Status, status);

            var successList = new List<UVariant>();
            selectAction.Execute(uVariant =>
            {
                successList.Add(uVariant);
                return true;
            }, exception => { return true; });

            foreach (var uVariant in successList)
                try
                {
                    onAction(uVariant);
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }
        }

        /// <summary>
        /// Counts the sub-object rows of type T under this variant in the given statuses.
        /// </summary>
        public static long Count<T>(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var countAction = unicorn.AggregateFunction<UVariant>(0)
                .WithoutCache()
                .Count(Columns.ID)
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where("AND (", Columns.OriginId, vakoArtikel.Eigenschaften.ToString(Info.Id))
                .Where("Or", Columns.OriginName, "=", vakoArtikel.Eigenschaften.ToString(Info.Name), ")")
                .Where(Columns.Type, typeof(T).Name);

            countAction.WhereOr(Columns.Status, status);

            return countAction.Execute();
        }

        /// <summary>
        /// Builds an unsaved variant row; SubSubWawiArtId -1 and Type VakoArtikel mark it as a
        /// top-level variant so the variant queries find it once saved. With getDetailsFromParent
        /// false, shop article id and sku start empty instead of coming from the parent.
        /// </summary>
        private static UVariant Create(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            bool getDetailsFromParent = true)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            return new UVariant
            {
                Playground = shopSettings.UsePlayground,
                WawiArtId = vakoArtikel.Parent.WawiId,
                SubWawiArtId = vakoArtikel.WawiId,
                SubSubWawiArtId = -1,
                ShopArtId = getDetailsFromParent ? vakoArtikel.Parent?.ShopId : null,
                ShopSku = getDetailsFromParent ? vakoArtikel.Parent?.ShopSku : null,
                ShopSubId = vakoArtikel.ShopSubId,
                ShopSubSku = vakoArtikel.ShopSubSku,
                ShopId = (int) shop.Id,
                OriginId = vakoArtikel.Eigenschaften.ToString(Info.Id),
                OriginName = vakoArtikel.Eigenschaften.ToString(Info.Name),
                OriginBoth = vakoArtikel.Eigenschaften.ToString(Info.Both),
                Type = CsVakoArtikel
            };
        }

        /// <summary>
        /// Builds an unsaved sub-object row: the sub-object's WawiId becomes SubSubWawiArtId and
        /// its runtime class name the Type, which GetFromEigenschaftenAndWawiId matches on later.
        /// </summary>
        private static UVariant Create(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            MappingObject subObject)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            return new UVariant
            {
                Playground = shopSettings.UsePlayground,
                WawiArtId = vakoArtikel.Parent.WawiId,
                SubWawiArtId = vakoArtikel.WawiId,
                SubSubWawiArtId = subObject.WawiId,
                ShopArtId = subObject.Parent?.ShopId,
                ShopSku = subObject.Parent?.ShopSku,
                ShopSubId = subObject.ShopId,
                ShopSubSku = subObject.ShopSku,
                ShopId = (int) shop.Id,
                Type = subObject.GetType().Name,
                OriginId = vakoArtikel.Eigenschaften.ToString(Info.Id),
                OriginName = vakoArtikel.Eigenschaften.ToString(Info.Name),
                OriginBoth = vakoArtikel.Eigenschaften.ToString(Info.Both)
            };
        }

        /// <summary>
        /// Looks up a variant row whose sub id equals the article's WawiId, with no parent filter;
        /// ExecuteFirst returns the first match.
        /// </summary>
        public static UVariant GetFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.SubWawiArtId, artikel.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel);

            return selectAction.ExecuteFirst();
        }

        /// <summary>
        /// Looks up a variant row by parent and sub id; a null status array skips the status
        /// filter, which GetOrCreate relies on.
        /// </summary>
        public static UVariant GetFromWawiId(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.SubWawiArtId, vakoArtikel.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel);

            if (status != null)
                selectAction.WhereOr(Columns.Status, status);

            return selectAction.ExecuteFirst();
        }

        /// <summary>
        /// Returns the article's variant rows; include chooses between = and != for the status
        /// comparisons, and a null status array skips that filter.
        /// </summary>
        public static List<UVariant> GetAllFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel, bool include,
            params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel);

            if (status != null)
            {
                var op = include ? "=" : "!=";
                selectAction.WhereOr(Columns.Status, op, status);
            }

            return selectAction.Execute();
        }

        /// <summary>
        /// Returns the distinct parent ids of the shop's variant rows with repeated errors:
        /// ErrorCount above 1, an error kind in ErrorValues.AllErrors, and a non-empty message that
        /// contains none of the listed substrings.
        /// </summary>
        public static List<long> GetAllErrorWawiArtIds(DatabaseConnector unicorn, long shopId)
        {
            return unicorn.Select<UVariant>()
                .WithoutCache()
                .Distinct()
                .ExplicitColumns(Columns.WawiArtId)
                .Where(Columns.ShopId, shopId)
                .Where(Columns.Type, CsVakoArtikel)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ErrorCount, ">", 1)
                .WhereOr(Columns.Error, "=", ErrorValues.AllErrors)
                .WhereRaw("AND (", Columns.Message, "IS NOT NULL")
                .WhereRaw("AND", Columns.Message, "!= ''")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%WasSuppressed%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%NotFound%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%zugewiesen%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%Bilder%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%Picture%')")
                .Execute()
                .Select(x => x.WawiArtId).ToList();
        }

        /// <summary>
        /// Same error filter as GetAllErrorWawiArtIds, returning whole rows; a null article
        /// searches the whole shop. The raw clauses open a parenthesis in the first clause and
        /// close it in the last, so added clauses must keep that pairing.
        /// </summary>
        public static List<UVariant> GetAllErrorFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel)
                .Where(Columns.ErrorCount, ">", 1);

            if (artikel != null)
                selectAction.Where(Columns.WawiArtId, artikel.WawiId);

            selectAction.WhereOr(Columns.Error, "=", ErrorValues.AllErrors);

            selectAction.WhereRaw("AND (", Columns.Message, "IS NOT NULL")
                .WhereRaw("AND", Columns.Message, "!= ''")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%WasSuppressed%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%NotFound%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%zugewiesen%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%Bilder%'")
                .WhereRaw("AND", Columns.Message, "NOT LIKE '%Picture%')");
            return selectAction.Execute();
        }

        public static List<UVariant> GetAllUploadedFromAction(DatabaseConnector unicorn, UShop shop,
            params ActionValue[] action)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel)
                .Where(Columns.Status, StatusValue.Uploaded);

            if (action != null)
                selectAction.WhereOr(Columns.Action, action);

            return selectAction.Execute();
        }

        /// <summary>
        /// Rows with a non-empty InactiveReason; a null article searches the whole shop.
        /// </summary>
        public static List<UVariant> GetAllInactiveFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel);

            if (artikel != null)
                selectAction.Where(Columns.WawiArtId, artikel.WawiId);

            selectAction.WhereRaw("AND (", Columns.InactiveReason, "IS NOT NULL")
                .WhereRaw("AND", Columns.InactiveReason, "!= '')");
            return selectAction.Execute();
        }

        /// <summary>
        /// Rows whose error kind is AssertError and whose message is non-empty; a null article
        /// searches the whole shop.
        /// </summary>
        public static List<UVariant> GetAllAssertsFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel)
                .Where(Columns.Error, ErrorValue.AssertError);

            if (artikel != null)
                selectAction.Where(Columns.WawiArtId, artikel.WawiId);

            selectAction.WhereRaw("AND (", Columns.Message, "IS NOT NULL")
                .WhereRaw("AND", Columns.Message, "!= '')");

            return selectAction.Execute();
        }

        /// <summary>
        /// Finds a variant row by shop article id. An exact match in this shop comes first. For an
        /// id without the prefix, the prefixed form is tried in this shop and then in any shop; for
        /// an id with the prefix, the plain form is tried in this shop. Example: "A1" tries "A1",
        /// then "Uni2Raw-A1" here, then "Uni2Raw-A1" in any shop.
        /// </summary>
        private static UVariant GetFromShopId(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.SubSubWawiArtId, -1)
                .Where(Columns.ShopArtId, vakoArtikel.ShopId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, CsVakoArtikel);

            if (status != null)
                selectAction.WhereOr(Columns.Status, status);

            var uVariant = selectAction.ExecuteFirst();

            if (uVariant == null)
            {
                if (!vakoArtikel.ShopId.Contains("Uni2Raw-"))
                {
                    selectAction = unicorn.Select<UVariant>()
                        .WithoutCache()
                        .Where(Columns.Playground, shopSettings.UsePlayground)
                        .Where(Columns.SubSubWawiArtId, -1)
                        .Where(Columns.ShopArtId, $"Uni2Raw-{vakoArtikel.ShopId}")
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Type, CsVakoArtikel);
                    if (status != null)
                        selectAction.WhereOr(Columns.Status, status);
                    uVariant = selectAction.ExecuteFirst();


                    if (uVariant == null)
                    {
                        // This query has no ShopId filter, so it can return a row of another shop.
                        selectAction = unicorn.Select<UVariant>()
                            .WithoutCache()
                            .Where(Columns.Playground, shopSettings.UsePlayground)
                            .Where(Columns.SubSubWawiArtId, -1)
                            .Where(Columns.ShopArtId, $"Uni2Raw-{vakoArtikel.ShopId}")
                            .Where(Columns.Type, CsVakoArtikel);
                        if (status != null)
                            selectAction.WhereOr(Columns.Status, status);

                        uVariant = selectAction.ExecuteFirst();
                    }
                }

                if (uVariant == null && vakoArtikel.ShopId.Contains("Uni2Raw-"))
                {
                    selectAction = unicorn.Select<UVariant>()
                        .WithoutCache()
                        .Where(Columns.Playground, shopSettings.UsePlayground)
                        .Where(Columns.SubSubWawiArtId, -1)
                        .Where(Columns.ShopArtId, vakoArtikel.ShopId.Replace("Uni2Raw-", string.Empty))
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Type, CsVakoArtikel);
                    if (status != null)
                        selectAction.WhereOr(Columns.Status, status);

                    uVariant = selectAction.ExecuteFirst();
                }
            }

            return uVariant;
        }

        /// <summary>
        /// Finds a variant row of the same parent by property strings. With both an id and a name,
        /// OriginId or OriginName may match; with only a name, OriginName must match; with only an
        /// id, OriginId must match. The fixed id string compared here is never used as a search
        /// key, and without a usable key the result is null.
        /// </summary>
        private static UVariant GetFromEigenschaften(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var originId = vakoArtikel.Eigenschaften.ToString(Info.Id);
            var originName = vakoArtikel.Eigenschaften.ToString(Info.Name);

            // Without an id and a name there is nothing to compare, so no query runs.
            if (!originId.HasContent() && !originName.HasContent())
                return null;

            SelectAction<UVariant> selectAction = null;
            if (originName.HasContent() && originId != "0:=0:;0:=0:")
                selectAction = unicorn.Select<UVariant>()
                    .WithoutCache()
                    .Where(Columns.Playground, shopSettings.UsePlayground)
                    .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                    .Where(Columns.SubSubWawiArtId, -1)
                    .Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Type, CsVakoArtikel)
                    .Where("AND (", Columns.OriginId, originId)
                    .Where("OR", Columns.OriginName, "=", originName, ")");
            else if (originName.HasContent())
                selectAction = unicorn.Select<UVariant>()
                    .WithoutCache()
                    .Where(Columns.Playground, shopSettings.UsePlayground)
                    .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                    .Where(Columns.SubSubWawiArtId, -1)
                    .Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Type, CsVakoArtikel)
                    .Where(Columns.OriginName, originName);
            else if (originId != "0:=0:;0:=0:")
                selectAction = unicorn.Select<UVariant>()
                    .WithoutCache()
                    .Where(Columns.Playground, shopSettings.UsePlayground)
                    .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                    .Where(Columns.SubSubWawiArtId, -1)
                    .Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Type, CsVakoArtikel)
                    .Where(Columns.OriginId, originId);

            if (selectAction == null)
                return null;

            if (status != null)
                selectAction.WhereOr(Columns.Status, status);

            return selectAction.ExecuteFirst();
        }

        /// <summary>
        /// Lookup from the VakoArtikel's Hinweis text, limited to the parent when it has a positive
        /// id. It first looks for Hinweis as a whole property value, then adds every word; with no
        /// hit it retries with plain substring matches, and with several hits it returns the first
        /// row whose property values equal every word. Any failure is logged and gives null.
        /// </summary>
        private static UVariant GetFromEigenschaftsWerte(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            params StatusValue[] status)
        {
            try
            {
                var shopSettings = ShopSettings.Load(unicorn, shop);
                var selectAction = unicorn.Select<UVariant>()
                    .WithoutCache()
                    .Where(Columns.Playground, shopSettings.UsePlayground)
                    .Where(Columns.SubSubWawiArtId, -1)
                    .Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Type, CsVakoArtikel);
                if (vakoArtikel.Parent != null && vakoArtikel.Parent.WawiId > 0)
                    selectAction.Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId);

                if (status != null)
                    selectAction.WhereOr(Columns.Status, status);

                List<UVariant> list;
                if (vakoArtikel.Hinweis.HasContent())
                {
                    //exact origin name
                    try
                    {
                        // The pattern requires Hinweis to follow "=:" somewhere inside OriginName.
                        selectAction.Where(Columns.OriginName, "LIKE", $"%=:{vakoArtikel.Hinweis}%");
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                        return null;
                    }

                    // Exactly one hit is accepted; with none or several, the word conditions are
                    // added to the same query, so the next execution requires both the whole text
                    // and every word.
                    list = selectAction.Execute();

                    if (list.Count == 1)
                        return list[0];

                    //origin names by words
                    try
                    {
                        // Words are split on comma, semicolon, hyphen and space; the first
                        // condition opens a parenthesis and the last one closes it. Example:
                        // Hinweis "Red XL" adds AND (OriginName LIKE '%=:Red%' AND OriginName LIKE
                        // '%=:XL%').
                        var words = vakoArtikel.Hinweis.Split(new[] {",", ";", "-", " "},
                            StringSplitOptions.RemoveEmptyEntries);
                        var i = 0;
                        foreach (var word in words)
                        {
                            if (word.HasContent())
                                selectAction.Where(i == 0 ? "AND (" : "AND", Columns.OriginName, "LIKE",
                                    $"%=:{word}%", i < words.Length - 1 ? string.Empty : ")");
                            i++;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                        return null;
                    }
                }

                list = selectAction.Execute();

                if (list.Count == 1)
                    return list[0];

                // No hit at all: a fresh query without the "=:" anchor matches each word anywhere
                // in OriginName and takes the first row.
                if (list.Count == 0)
                {
                    selectAction = unicorn.Select<UVariant>()
                        .WithoutCache()
                        .Where(Columns.Playground, shopSettings.UsePlayground)
                        .Where(Columns.SubSubWawiArtId, -1)
                        .Where(Columns.ShopId, shop.Id)
                        .Where(Columns.Type, CsVakoArtikel);
                    if (vakoArtikel.Parent != null && vakoArtikel.Parent.WawiId > 0)
                        selectAction.Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId);

                    if (vakoArtikel.Hinweis.HasContent())
                    {
                        try
                        {
                            var words = vakoArtikel.Hinweis.Split(new[] {",", ";", "-", " "},
                                StringSplitOptions.RemoveEmptyEntries);
                            var i = 0;
                            foreach (var word in words)
                            {
                                if (word.HasContent())
                                    selectAction.Where(i == 0 ? "AND (" : "AND", Columns.OriginName, "LIKE",
                                        $"%{word}%", i < words.Length - 1 ? string.Empty : ")");
                                i++;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                            return null;
                        }
                    }

                    if (status != null)
                        selectAction.WhereOr(Columns.Status, status);

                    return selectAction.ExecuteFirst();
                }

                // Several hits: each candidate's properties are rebuilt from OriginBoth, and count
                // drops by one for each word that equals some property value, ignoring case and
                // outer spaces; the first candidate reaching 0 is returned. Example: words "Red"
                // and "XL" against values Red, XL and Cotton reach 0 and match.
                if (vakoArtikel.Hinweis.HasContent())
                {
                    try
                    {
                        var words = vakoArtikel.Hinweis.Split(new[] {",", ";", "-", " "},
                            StringSplitOptions.RemoveEmptyEntries);
                        if (words.Length > 0)
                        {
                            var count = words.Length;

                            foreach (var uVariant in list)
                            {
                                // The counter restarts for each candidate.
                                count = words.Length;

                                var vakoArtikelNoIEnumerables = new VakoArtikel
                                {
                                    Parent = new VakoArtikel {WawiId = vakoArtikel.Parent.WawiId},
                                    Hinweis = vakoArtikel.Hinweis,
                                    Eigenschaften =
                                        new List<WertEigenschaft>(),
                                    InheritAttributeFromParent =
                                        shopSettings.InheritAttributeToParent
                                };
                                vakoArtikelNoIEnumerables.Eigenschaften.AddRange(
                                    WertEigenschaft.FromString(uVariant.OriginBoth));
                                WertEigenschaft.FromString(uVariant.OriginBoth,
                                    vakoArtikelNoIEnumerables.Eigenschaften);

                                foreach (var word in words)
                                    try
                                    {
                                        foreach (var eigenschaft in vakoArtikelNoIEnumerables.Eigenschaften)
                                            try
                                            {
                                                if (eigenschaft.Wert != null && eigenschaft.Wert.Wert.HasContent() &&
                                                    eigenschaft.Wert.Wert.ToLower().Trim()
                                                        .Equals(word.ToLower().Trim()))
                                                {
                                                    count--;
                                                    // break stops at the first matching property, so
                                                    // each word lowers the counter at most once.
                                                    break;
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Warning(e);
                                            }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e);
                                    }

                                if (count == 0) return uVariant;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return null;
        }

        /// <summary>
        /// Finds the stored row of a sub-object by parent, sub-sub id, type name and the variant's
        /// origin strings, limited to the given statuses.
        /// </summary>
        private static UVariant GetFromEigenschaftenAndWawiId(DatabaseConnector unicorn, UShop shop,
            VakoArtikel vakoArtikel, MappingObject subObject, params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                .Where(Columns.SubSubWawiArtId, subObject.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, subObject.GetType().Name)
                .Where("AND (", Columns.OriginId, vakoArtikel.Eigenschaften.ToString(Info.Id))
                .Where("Or", Columns.OriginName, "=", vakoArtikel.Eigenschaften.ToString(Info.Name), ")");

            selectAction.WhereOr(Columns.Status, status);
            return selectAction.ExecuteFirst();
        }

        /// <summary>
        /// Same as above but keyed by the sub-object's shop id instead of its WawiId.
        /// </summary>
        private static UVariant GetFromEigenschaftenAndShopId(DatabaseConnector unicorn, UShop shop,
            VakoArtikel vakoArtikel, MappingObject subObject, params StatusValue[] status)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.WawiArtId, vakoArtikel.Parent.WawiId)
                .Where(Columns.ShopArtId, subObject.ShopId)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Type, subObject.GetType().Name)
                .Where("AND (", Columns.OriginId, vakoArtikel.Eigenschaften.ToString(Info.Id))
                .Where("Or", Columns.OriginName, "=", vakoArtikel.Eigenschaften.ToString(Info.Name), ")");

            selectAction.WhereOr(Columns.Status, status);
            return selectAction.ExecuteFirst();
        }

        /// <summary>
        /// Copies shop-side state from the row found by shop article id into the VakoArtikel and
        /// reports whether a row was found. WawiId takes the sub id when positive, else the parent
        /// id; properties come from OriginBoth only when the VakoArtikel has none.
        /// </summary>
        public static bool UpdateForWawi(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            // does not execute a transaction, assume inside transaction!

            var uVariant = GetFromShopId(unicorn, shop, vakoArtikel);
            if (uVariant != null)
            {
                vakoArtikel.WawiId = uVariant.SubWawiArtId > 0 ? uVariant.SubWawiArtId : uVariant.WawiArtId;
                // The stored shop article id replaces the VakoArtikel's when that is empty or
                // prefixed, or when the stored one has no prefix.
                if (!vakoArtikel.ShopId.HasContent() || vakoArtikel.ShopId.Contains("Uni2Raw-") ||
                    !uVariant.ShopArtId.Contains("Uni2Raw-"))
                    ExceptionUtils.DoCatched(() => vakoArtikel.ShopId = uVariant.ShopArtId);

                ExceptionUtils.DoCatched(() => vakoArtikel.Status = uVariant.Status);
                ExceptionUtils.DoCatched(() => vakoArtikel.Message = uVariant.Message);
                try
                {
                    if (vakoArtikel.Eigenschaften.Count == 0)
                        vakoArtikel.Eigenschaften.AddRange(WertEigenschaft.FromString(uVariant.OriginBoth));
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the stored final price of the variant found by shop article id or, failing that,
        /// by property strings; stored values up to 0.01, including the -1 written by ReSchedule,
        /// give 0.
        /// </summary>
        public static decimal GetFinalPreis(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            var finalPreis = default(decimal);
            var variant = GetFromShopId(unicorn, shop, vakoArtikel) ??
                          GetFromEigenschaften(unicorn, shop, vakoArtikel);
            if (variant != null)
            {
                if (variant.FinalPreis > 0.01m)
                    finalPreis = variant.FinalPreis;
            }

            return finalPreis;
        }

        /// <summary>
        /// Only a row with Status Uploaded is accepted here, while UpdateFromShopIdAndParent below
        /// accepts any status.
        /// </summary>
        public static bool UpdateFromShopId(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            // does not execute a transaction, assume inside transaction!

            return Update(GetFromShopId(unicorn, shop, vakoArtikel, StatusValue.Uploaded), vakoArtikel);
        }

        public static bool UpdateFromShopIdAndParent(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            // does not execute a transaction, assume inside transaction!

            return Update(GetFromShopId(unicorn, shop, vakoArtikel), vakoArtikel);
        }

        public static bool UpdateFromEigenschaften(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            // does not execute a transaction, assume inside transaction!

            return Update(GetFromEigenschaften(unicorn, shop, vakoArtikel), vakoArtikel);
        }

        public static bool UpdateFromEigenschaftsWerte(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            // does not execute a transaction, assume inside transaction!

            return Update(GetFromEigenschaftsWerte(unicorn, shop, vakoArtikel), vakoArtikel);
        }

        /// <summary>
        /// Copies a row into a VakoArtikel and returns false for a null row. Parent and sub ids,
        /// Status and Message always come from the row; shop sku, sub id and sub sku only fill
        /// empty fields; properties come from OriginBoth only when the list is empty.
        /// </summary>
        public static bool Update(UVariant uVariant, VakoArtikel vakoArtikel)
        {
            // does not execute a transaction, assume inside transaction!

            if (uVariant == null) return false;
            if (vakoArtikel.Parent == null) vakoArtikel.Parent = new Artikel();
            vakoArtikel.Parent.WawiId = uVariant.WawiArtId;
            vakoArtikel.WawiId = uVariant.SubWawiArtId;

            // A stored id replaces a VakoArtikel id that has content without the prefix only when
            // the stored one has content and no prefix. Example: incoming "A1" with stored null
            // keeps "A1"; incoming "Uni2Raw-A1" with stored null becomes null.
            if (!vakoArtikel.ShopId.HasContent() || vakoArtikel.ShopId.Contains("Uni2Raw-") ||
                (uVariant.ShopArtId.HasContent() && !uVariant.ShopArtId.Contains("Uni2Raw-"))) 
                vakoArtikel.ShopId = uVariant.ShopArtId;

            if (!vakoArtikel.ShopSku.HasContent())
                vakoArtikel.ShopSku = uVariant.ShopSku;

            if (!vakoArtikel.ShopSubId.HasContent())
                vakoArtikel.ShopSubId = uVariant.ShopSubId;

            if (!vakoArtikel.ShopSubSku.HasContent())
                vakoArtikel.ShopSubSku = uVariant.ShopSubSku;

            vakoArtikel.Status = uVariant.Status;
            vakoArtikel.Message = uVariant.Message;

            if (vakoArtikel.Eigenschaften.Count == 0)
                vakoArtikel.Eigenschaften.AddRange(WertEigenschaft.FromString(uVariant.OriginBoth));

            return true;
        }

        public static bool UpdateFromEigenschaftenAndWawiId(DatabaseConnector unicorn, UShop shop,
            VakoArtikel vakoArtikel, MappingObject subObject)
        {
            // does not execute a transaction, assume inside transaction!

            return Update(
                GetFromEigenschaftenAndWawiId(unicorn, shop, vakoArtikel, subObject, StatusValue.Uploaded),
                subObject);
        }

        public static bool UpdateFromEigenschaftenAndShopId(DatabaseConnector unicorn, UShop shop,
            VakoArtikel vakoArtikel, MappingObject subObject)
        {
            // does not execute a transaction, assume inside transaction!

            return Update(
                GetFromEigenschaftenAndShopId(unicorn, shop, vakoArtikel, subObject, StatusValue.Uploaded),
                subObject);
        }

        /// <summary>
        /// Copies shop article id, status and message from a row into a sub-object; the shop id is
        /// replaced when the sub-object's is empty or prefixed, or when the stored one has no
        /// prefix.
        /// </summary>
        public static bool Update(UVariant uVariant, MappingObject subObject)
        {
            // does not execute a transaction, assume inside transaction!

            if (uVariant == null) return false;

            if (!subObject.ShopId.HasContent() || subObject.ShopId.Contains("Uni2Raw-") ||
                !uVariant.ShopArtId.Contains("Uni2Raw-"))
                subObject.ShopId = uVariant.ShopArtId;

            subObject.Status = uVariant.Status;
            subObject.Message = uVariant.Message;

            return true;
        }

        /// <summary>
        /// When the article has no positive FinalPreis, sets its Preis to the lowest positive
        /// FinalPreis among its variants. Example: variant prices 0, 12.50 and 9.90 give Preis
        /// 9.90; if no variant price is positive, Preis stays unchanged.
        /// </summary>
        public static void AssumeMinPriceFromVariant(Artikel artikel)
        {
            if (artikel.FinalPreis > 0)
                return;

            if (artikel.VakoArtikel.Count == 0)
                return;

            var minPrice = default(decimal);
            var minPriceSet = false;

            foreach (var uAVariant in artikel.VakoArtikel)
                if (uAVariant.FinalPreis > 0)
                    if (!minPriceSet || uAVariant.FinalPreis < minPrice)
                    {
                        minPriceSet = true;
                        minPrice = uAVariant.FinalPreis;
                    }

            if (minPriceSet)
                artikel.Preis = minPrice;
        }

        /// <summary>
        /// Sorts one variant into new, changed or unchanged. Without a stored row it is new and
        /// gets a negative unique id when its WawiId is -1. An InProgress row is skipped. Otherwise
        /// the row is copied in; an Uploaded row goes through HasChanged, while any other status
        /// counts as new again, with a "G-" shop id when the WawiId is negative.
        /// </summary>
        public static void Filter(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            Action<VakoArtikel> onAdd, Action<VakoArtikel> onChange, Action<VakoArtikel> onRest)
        {
            var uVariant = GetFromEigenschaften(unicorn, shop, vakoArtikel);

            if (uVariant == null)
            {
                Log.Transaction("VakoArtikel {0} is new", vakoArtikel);
                if (vakoArtikel.WawiId == -1)
                    vakoArtikel.WawiId = -UEinstellungen.CreateUniqueId(unicorn);
                onAdd(vakoArtikel);
                return;
            }

            if (Equals(uVariant.Status, StatusValue.InProgress))
                return;

            Update(uVariant, vakoArtikel);

            if (Equals(uVariant.Status, StatusValue.Uploaded))
            {
                if (HasChanged(unicorn, shop, vakoArtikel, uVariant))
                    onChange(vakoArtikel);
                else
                    onRest(vakoArtikel);
            }
            else
            {
                Log.Transaction("VakoArtikel {0} is new", vakoArtikel);
                if (vakoArtikel.WawiId < 0)
                    vakoArtikel.ShopId = "G-" + UEinstellungen.CreateUniqueId(unicorn);
                onAdd(vakoArtikel);
            }
        }

        /// <summary>
        /// Reports a change and defaults to true when no stored row exists; a WawiId of -1 is
        /// replaced by a negative unique id after the check.
        /// </summary>
        public static bool HasChanged(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            var check = true;
            var uVariant = GetFromEigenschaften(unicorn, shop, vakoArtikel);
            if (uVariant != null)
            {
                Update(uVariant, vakoArtikel);
                check = HasChanged(unicorn, shop, vakoArtikel, uVariant);
            }

            if (vakoArtikel.WawiId == -1)
                vakoArtikel.WawiId = -UEinstellungen.CreateUniqueId(unicorn);

            return check;
        }

        /// <summary>
        /// Checks in order: stock differs beyond 0.0001 when StockPolicy is set, the next-check
        /// date has passed, price differs beyond 0.001, no check recorded, and finally LastChange
        /// later than LastCheck. A missing LastChange with a recorded check means unchanged.
        /// Example: LastCheck 10:00 and LastChange 10:05 give true.
        /// </summary>
        public static bool HasChanged(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel, UVariant uVariant)
        {
            if (vakoArtikel.StockPolicy && !MathUtils.IsApproximatelyEqual(vakoArtikel.Lagerbestand, uVariant.Bestand, 0.0001m))
                return true;
            if (uVariant.LatestNextCheck != null && uVariant.LatestNextCheck <= DateTime.Now)
                return true;
            if (!MathUtils.IsApproximatelyEqual(vakoArtikel.FinalPreis, uVariant.FinalPreis, .001m))
                return true;

            if (uVariant.LastCheck == null) return true;
            if (vakoArtikel.LastChange == null) return false;

            return uVariant.LastCheck.Value < vakoArtikel.LastChange.Value;
        }

        /// <summary>
        /// For each stored variant row of the article, builds a VakoArtikel and calls onDelete when
        /// the caller's list does not contain it; the test uses VakoArtikel's own equality.
        /// </summary>
        public static void FilterDeleted(DatabaseConnector unicorn, UShop shop, Artikel artikel,
            List<VakoArtikel> vakoArtikelList, Action<VakoArtikel> onDelete)
        {
            ForAll(unicorn, shop, artikel, uVariant =>
            {
                var vakoArtikel = new VakoArtikel(artikel);
                Update(uVariant, vakoArtikel);
                if (!vakoArtikelList.Contains(vakoArtikel))
                {
                    onDelete(vakoArtikel);
                    Log.Transaction("VakoArtikel {0} no longer exists", vakoArtikel, artikel);
                }
            });
        }

        /// <summary>
        /// Builds VakoArtikel objects for every row under the article, of any type, keeping those
        /// whose parent UArtikel.UpdateFromWawiId could load.
        /// </summary>
        public static List<VakoArtikel> GetSpecific(DatabaseConnector unicorn, UShop shop, Artikel customArtikel)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            var list = new List<VakoArtikel>();
            foreach (var uVariant in unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiArtId, customArtikel.WawiId)
                .Execute())
            {
                var vakoArtikel = new VakoArtikel(new Artikel { WawiId = uVariant.WawiArtId });
                if (UArtikel.UpdateFromWawiId(unicorn, shop, vakoArtikel.Parent) && Update(uVariant, vakoArtikel))
                    list.Add(vakoArtikel);
            }

            return list;
        }

        /// <summary>
        /// Collects scheduled work. Suppressed rows are skipped unless a quick modification is
        /// requested, and a split limits the parent ids by remainder. Each row becomes a
        /// VakoArtikel whose parent is loaded through UArtikel; rows whose parent cannot be loaded
        /// are left out.
        /// </summary>
        public static List<VakoArtikel> GetAll(DatabaseConnector unicorn, UShop shop, ModuloSplit split,
            params ActionValue[] action)
        {
            var shopSettings = ShopSettings.Load(unicorn, shop);
            // Del and Inactive are always requested together, so asking for either one returns
            // rows of both; e.g. [Del] becomes [Del, Inactive].
            if (action.Contains(ActionValue.Del) && !action.Contains(ActionValue.Inactive))
            {
                var actionList = action.ToList();
                actionList.Add(ActionValue.Inactive);
                action = actionList.ToArray();
            }

            if (action.Contains(ActionValue.Inactive) && !action.Contains(ActionValue.Del))
            {
                var actionList = action.ToList();
                actionList.Add(ActionValue.Del);
                action = actionList.ToArray();
            }

            var list = new List<VakoArtikel>();
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.Playground, shopSettings.UsePlayground)
                .Where(Columns.ShopId, shop.Id)
                .WhereOr(Columns.Action, action)
                .Where(Columns.Status, StatusValue.Scheduled);
            // A request that includes ModQuick or ModQuickPrio ignores SuppressUntil for every
            // action in that call.
            if (!action.Contains(ActionValue.ModQuick) && !action.Contains(ActionValue.ModQuickPrio))
                selectAction.WhereRaw("AND (", Columns.SuppressUntil, "IS NULL")
                    .WhereRaw("OR", Columns.SuppressUntil, "<= GETDATE())");
            // Example: Modulo 4 and Id 1 keep parent ids 1, 5, 9 and so on.
            if (split != null)
                selectAction.Where(Columns.WawiArtId, $"% {split.Modulo} =", split.Id);

            foreach (var uVariant in selectAction.Execute())
            {
                var vakoArtikel = new VakoArtikel(new Artikel {WawiId = uVariant.WawiArtId});
                if (UArtikel.UpdateFromWawiId(unicorn, shop, vakoArtikel.Parent) && Update(uVariant, vakoArtikel))
                    list.Add(vakoArtikel);
            }

            return list;
        }


        /// <summary>
        /// No WithoutCache here, so GetAllCached can be served from the connector's cache; no
        /// playground or type filter applies.
        /// </summary>
        private static List<UVariant> GetAllByWawiId(DatabaseConnector unicorn, long shopId, long artikelWawiId)
        {
            var selectAction = unicorn.Select<UVariant>()
                .Where(Columns.WawiArtId, artikelWawiId)
                .Where(Columns.ShopId, shopId);

            return selectAction.Execute();
        }

        /// <summary>
        /// Cached form of GetAll: a null connector or article throws ArgumentNullException, and
        /// every row under the article becomes a VakoArtikel with this article as parent.
        /// </summary>
        public static List<VakoArtikel> GetAllCached(DatabaseConnector unicorn, long shopId, Artikel artikel)
        {
            if (unicorn == null) throw new ArgumentNullException(nameof(unicorn));
            if (artikel == null) throw new ArgumentNullException(nameof(artikel));

            var list = new List<VakoArtikel>();
            var uVariants = GetAllByWawiId(unicorn, shopId, artikel.WawiId);
            foreach (var uVariant in uVariants)
            {
                var vakoArtikel = new VakoArtikel(artikel);
                if (Update(uVariant, vakoArtikel))
                    list.Add(vakoArtikel);
            }

            return list;
        }

        /// <summary>
        /// Uncached read of all rows under the article in the shop, of every type and playground
        /// state.
        /// </summary>
        public static List<VakoArtikel> GetAll(DatabaseConnector unicorn, long shopId, Artikel artikel)
        {
            var list = new List<VakoArtikel>();
            var selectAction = unicorn.Select<UVariant>()
                .WithoutCache()
                .Where(Columns.WawiArtId, artikel.WawiId)
                .Where(Columns.ShopId, shopId);

            foreach (var uVariant in selectAction.Execute())
            {
                var vakoArtikel = new VakoArtikel(artikel);
                if (Update(uVariant, vakoArtikel))
                    list.Add(vakoArtikel);
            }

            return list;
        }

        /// <summary>
        /// Calls onAdd unless a stored row for the sub-object exists with Status InProgress or
        /// Uploaded; a row in any other status counts as new again.
        /// </summary>
        public static void Filter<T>(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel, T t,
            Action<T> onAdd) where T : MappingObject
        {
            var uVariant = GetFromEigenschaftenAndWawiId(unicorn, shop, vakoArtikel, t);

            if (uVariant != null)
            {
                if (Equals(uVariant.Status, StatusValue.InProgress))
                    return;

                if (Equals(uVariant.Status, StatusValue.Uploaded))
                    return;
            }

            Log.Transaction("{0} {1} is new", t.GetType().Name, t);
            onAdd(t);
        }

        /// <summary>
        /// Like the overload above, but an existing row that is not InProgress goes through the
        /// changed predicate; on a change, the stored shop id, status and message are copied into
        /// the sub-object before onChange runs.
        /// </summary>
        public static void Filter<T>(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel, T t,
            Action<T> onAdd, Func<UVariant, T, bool> changed, Action<T> onChange) where T : MappingObject
        {
            var uVariant = GetFromEigenschaftenAndWawiId(unicorn, shop, vakoArtikel, t);

            if (uVariant == null)
            {
                Log.Transaction("{0} {1} is new", t.GetType().Name, t);
                onAdd(t);
                return;
            }

            if (Equals(uVariant.Status, StatusValue.InProgress))
                return;

            if (changed(uVariant, t))
            {
                Log.Transaction("{0} {1} has changed", t.GetType().Name, t);
                Update(uVariant, t);
                onChange(t);
            }
        }

        /// <summary>
        /// Reports the sub-object rows of type T under this variant whose rebuilt object is not in
        /// tList, by T's equality.
        /// </summary>
        public static void FilterDeleted<T>(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel, List<T> tList,
            Action<T> onDelete) where T : MappingObject, new()
        {
            ForAll<T>(unicorn, shop, vakoArtikel, uVariant =>
            {
                var t = uVariant.ToSubArtikel<T>();
                if (!tList.Contains(t))
                {
                    Log.Transaction("{0} {1} no longer linked to {2}", t.GetType().Name, t, vakoArtikel);
                    onDelete(t);
                }
            });
        }

        /// <summary>
        /// An image counts as changed when the row has no check time or was checked before the
        /// image's LastChange.
        /// </summary>
        public static void Filter(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            ArtikelBild artikelBild,
            Action<ArtikelBild> onAdd, Action<ArtikelBild> onChange)
        {
            Filter(unicorn, shop, vakoArtikel, artikelBild, onAdd,
                (uVariant, bild) => uVariant.LastCheck == null || uVariant.LastCheck < bild.LastChange, onChange);
        }

        /// <summary>
        /// Clears SuppressUntil for a given row. The row is looked up again through a VakoArtikel
        /// rebuilt from it, so the write goes to whatever row GetOrCreate finds for those ids and
        /// properties.
        /// </summary>
        public static void RemoveSuppress(DatabaseConnector unicorn, UVariant uVariant, UShop shop)
        {
            if (uVariant == null)
                return;

            var vakoArtikel = uVariant.ToVakoArtikel(new Artikel { WawiId = uVariant.WawiArtId });
            try
            {
                Update(unicorn, shop, vakoArtikel, uV => { uV.SuppressUntil = null; });
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Reschedules one row with the given action. Add first deletes the shop mapping, and Mod
        /// on a row that is not uploaded becomes Add; any other action is written only for uploaded
        /// rows. The write clears message, suppression and error count and records the reason.
        /// </summary>
        public static void ReSchedule(DatabaseConnector unicorn, UVariant uVariant, UShop shop, ActionValue action, string reason)
        {
            if (uVariant == null)
                return;

            var vakoArtikel = uVariant.ToVakoArtikel(new Artikel { WawiId = uVariant.WawiArtId });

            if (action == ActionValue.Add)
                UMapping.DeleteMapping(unicorn, shop, vakoArtikel);

            if (action == ActionValue.Mod && !uVariant.IsUploaded())
                action = ActionValue.Add;

            if (action == ActionValue.Add || uVariant.IsUploaded())
                Update(unicorn, shop, vakoArtikel, uV =>
                {
                    uV.Action = action;
                    uV.Status = StatusValue.Scheduled;
                    uV.Message = null;
                    uV.SuppressUntil = null;
                    uV.ErrorCount = 0;
                    // LastCheck is set to a fixed parsed timestamp instead of now, and HasChanged
                    // and the image Filter compare later changes against that value.
                    uV.LastCheck = DateTime.Parse("1988/07/07 17:48:00");
                    uV.ScheduledReason = reason;
                });
        }

        /// <summary>
        /// Reschedules every stored row of the article, using GetOrCreate to decide per row whether
        /// it counts as uploaded.
        /// </summary>
        public static void ReSchedule(DatabaseConnector unicorn, Artikel artikel, UShop shop, ActionValue action, string reason)
        {
            var listVakoArtikel = GetAll(unicorn, shop.Id, artikel);
            foreach (var vakoArtikel in listVakoArtikel)
            {
                var uVariant = GetOrCreate(unicorn, shop, vakoArtikel);

                if (action == ActionValue.Mod && !uVariant.IsUploaded())
                    action = ActionValue.Add;

                if (action == ActionValue.Add || uVariant.IsUploaded())
                {
                    // Copied into a local before the lambda captures it.
                    var action1 = action;
                    Update(unicorn, shop, vakoArtikel, uA =>
                    {
                        uA.Action = action1;
                        uA.Status = StatusValue.Scheduled;
                        uA.Message = null;
                        uA.SuppressUntil = null;
                        uA.ErrorCount = 0;
                        // FinalPreis and Bestand are set to -1, so HasChanged's price comparison
                        // differs for any non-negative price and GetFinalPreis reports 0.
                        uA.FinalPreis = -1;
                        uA.Bestand = -1;
                        uA.ScheduledReason = reason;
                    });
                }
            }
        }

        /// <summary>
        /// For an unsaved row built by GetOrCreate, the empty SuppressUntil gives false.
        /// </summary>
        public static bool IsSuppressed(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel)
        {
            var uVariant = GetOrCreate(unicorn, shop, vakoArtikel);
            return uVariant.SuppressUntil != null && uVariant.SuppressUntil > DateTime.Now;
        }

        /// <summary>
        /// Tells whether a requested action is already satisfied: Del and Inactive are done when
        /// the variant is not uploaded, Add when it is; the modification actions always give true
        /// and any other action false.
        /// </summary>
        public static bool ActionNotNeededAnymore(DatabaseConnector unicorn, UShop shop, VakoArtikel vakoArtikel,
            ActionValue action)
        {
            var uVariant = GetOrCreate(unicorn, shop, vakoArtikel, false);
            if (uVariant == null)
                return false;

            switch (action)
            {
                case ActionValue.Del:
                case ActionValue.Inactive:
                    return !IsUploaded(uVariant);
                case ActionValue.Mod:
                case ActionValue.ModQuick:
                case ActionValue.ModQuickPrio:
                    return true;
                case ActionValue.Add:
                    return IsUploaded(uVariant);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Removes duplicate rows that agree on playground flag, shop, type, parent, sub and
        /// sub-sub ids and OriginId. The raw query returns every member of such groups; they are
        /// bucketed by shop, parent and sub id, and in each bucket one target row is kept. Any
        /// failure is logged and ends the run.
        /// </summary>
        public static void DeleteDuplicateEntries(DatabaseConnector unicorn)
        {
            try
            {
                var uVariants = unicorn.Select<UVariant>()
                    .WithoutCache()
                    .Raw("select a.* from " +
                                                                 "tVariant a " +
                                                                 "join (" +
                                                                 "select bPlayground, kShopId, cType, kWawiArtId, kSubWawiArtId, kSubSubWawiArtId, cOriginId from tVariant group by bPlayground, kShopId, cType, kWawiArtId, kSubWawiArtId, kSubSubWawiArtId, cOriginId having count(*) > 1 " +
                                                                 ") b " +
                                                                 "on a.bPlayground = b.bPlayground " +
                                                                 " and a.kShopId = b.kShopId " +
                                                                 " and a.cType = b.cType " +
                                                                 " and a.kWawiArtId = b.kWawiArtId " +
                                                                 " and a.kSubWawiArtId = b.kSubWawiArtId " +
                                                                 " and a.kSubSubWawiArtId = b.kSubSubWawiArtId" +
                                                                 " and a.cOriginId = b.cOriginId")
                    .Execute();

                var uVariantsPerShop = new Dictionary<long, List<UVariant>>();
                foreach (var uVariant in uVariants)
                {
                    if (!uVariantsPerShop.ContainsKey(uVariant.ShopId))
                        uVariantsPerShop.Add(uVariant.ShopId, new List<UVariant>());
                    uVariantsPerShop[uVariant.ShopId].Add(uVariant);
                }

                if (uVariants.Count == 0)
                    return;

                foreach (var shopUVariants in uVariantsPerShop)
                {
                    var shopId = shopUVariants.Key;

                    var uVariantsPerParent = new Dictionary<long, List<UVariant>>();
                    foreach (var uVariant in shopUVariants.Value)
                    {
                        if (!uVariantsPerParent.ContainsKey(uVariant.WawiArtId))
                            uVariantsPerParent.Add(uVariant.WawiArtId, new List<UVariant>());
                        uVariantsPerParent[uVariant.WawiArtId].Add(uVariant);
                    }

                    if (uVariantsPerParent.Count == 0)
                        continue;

                    foreach (var parentUVariants in uVariantsPerParent)
                    {
                        var parentWawiArtId = parentUVariants.Key;

                        var uVariantsPerSub = new Dictionary<long, List<UVariant>>();
                        foreach (var uVariant in parentUVariants.Value)
                        {
                            if (!uVariantsPerSub.ContainsKey(uVariant.SubWawiArtId))
                                uVariantsPerSub.Add(uVariant.SubWawiArtId, new List<UVariant>());
                            uVariantsPerSub[uVariant.SubWawiArtId].Add(uVariant);
                        }

                        if (uVariantsPerSub.Count == 0)
                            continue;

                        foreach (var subUVariants in uVariantsPerSub)
                        {
                            var subWawiArtId = subUVariants.Key;

                            var uploaded = new List<UVariant>();
                            var notUploaded = new List<UVariant>();

                            foreach (var uVariant in subUVariants.Value)
                            {
                                if (uVariant.IsUploaded())
                                    uploaded.Add(uVariant);
                                else notUploaded.Add(uVariant);
                            }

                            UVariant target = null;
                            // The kept row is the highest Id among uploaded rows, or among the
                            // others when none is uploaded. Example: rows 10 and 15 uploaded with
                            // 12 not gives 15; rows 10 and 12, both not uploaded, give 12.
                            switch (uploaded.Count)
                            {
                                case 0:
                                    if (notUploaded.Count > 0)
                                        target = notUploaded.OrderByDescending(item => item.Id).First();
                                    break;
                                case 1:
                                    target = uploaded[0];
                                    break;
                                default:
                                    target = uploaded.OrderByDescending(item => item.Id).First();
                                    break;
                            }

                            // The delete removes only the other rows of the target's duplicate
                            // group, that is with the same playground flag, type, sub-sub id and
                            // origin id.
                            if (target != null)
                                unicorn.Delete<UVariant>()
                                    .Where(Columns.ShopId, shopId).Where(Columns.WawiArtId, parentWawiArtId)
                                    .Where(Columns.SubWawiArtId, subWawiArtId).Where(Columns.ID, "!=", target.Id)
                                    .Where(Columns.Playground, target[(int)Columns.Playground]).Where(Columns.Type, target[(int)Columns.Type])
                                    .Where(Columns.SubSubWawiArtId, target[(int)Columns.SubSubWawiArtId]).Where(Columns.OriginId, target[(int)Columns.OriginId])
                                    .Execute();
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
        /// Flag names are stored as text in the Flags column and searched by name in WithFlag, so
        /// renaming a member cuts existing rows off from it.
        /// </summary>
        public enum Flag
        {
            UploadEan,
            EanUploaded,
            UploadReport,
            ReportUploaded,
            // The Hitmeister connector (016) marks a variant whose EAN is missing.
            EAN_MISSING
        }
    }
}
