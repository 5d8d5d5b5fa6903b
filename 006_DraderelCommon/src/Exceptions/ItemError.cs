/*
 * Defines a catalogue of marketplace error descriptors. Each static readonly field in the nested
 * category classes is one shared ItemError instance with a numeric code, a short message key and
 * an ErrorValue type, and optionally a German user-facing description, a help Link and up to two
 * parameters. Every constructor called with lookup true records its instance in two static
 * dictionaries, one keyed by code and one by message, so GetFromId and GetFromMessage can later
 * map a raw code or message back to the shared instance. Those dictionaries fill only as each
 * nested class's static fields are initialized, and a later registration under an existing key
 * replaces the earlier one. ToString renders an instance for logs, ClearDuplicates collapses
 * repeated code and message pairs in a list, TryGetUnknownError maps two known free-text messages
 * to catalogue entries, and HandleShopError turns quota, blocking and rights codes into a
 * suppression time saved in the shop's settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Common.Exceptions
{
    /// <summary>
    /// Base type for every entry. The nested classes below add only private forwarding constructors
    /// and static readonly instances, grouped by the leading digits of the code: 11 to 17 under
    /// Artikel, 21 Kategorien, 31 Bestellungen, 41 Versandklassen, 59 Sonstiges with 51 to 53
    /// nested under it, 61 Logistican, 71 Zahlungsarten and 81 Translation. Catalogue instances are
    /// shared by reference through those fields. The settable ErrorType and AdditionalInformation
    /// therefore act as state seen by every holder of the same instance, and a change to either one
    /// reaches all later readers of that field.
    /// </summary>
    public class ItemError
    {
        /// <summary>
        /// Maps a code to the most recently registered instance with that code. Constructors write
        /// through the indexer, so a second instance with a code already in use replaces the first
        /// instead of throwing. The dictionary is created by ItemError's own static initializer,
        /// which has run before any nested class's field initializer can call a base constructor
        /// that writes here. Entries appear only once the nested class that declares them has had
        /// its static fields initialized, so a lookup for a code in a category whose fields have
        /// not been initialized yet finds nothing.
        /// </summary>
        private static readonly Dictionary<int, ItemError> Errors = new Dictionary<int, ItemError>();
        /// <summary>
        /// Maps a Message string to its instance through the default ordinal, case-sensitive string
        /// comparer. As with Errors, a repeated key is overwritten. The message
        /// "ProductCreationError" is used by both Allgemeines.ProductCreationError (11064) and
        /// Sonstiges.CdiProductCreationError (59015), so this dictionary holds whichever of the two
        /// was initialized last. The code-only constructor never writes here, and a null message
        /// passed with lookup true makes the dictionary indexer throw ArgumentNullException.
        /// </summary>
        private static readonly Dictionary<string, ItemError> ErrorsMessage = new Dictionary<string, ItemError>();

        /// <summary>
        /// Placeholders that ToString prints when Message or Description has nothing to show. They
        /// are output text only and are never stored in an instance.
        /// </summary>
        private const string NO_ERROR_NAME        = "[unknown error name]";
        private const string NO_ERROR_DESCRIPTION = "[no error details currently available]";
        /// <summary>
        /// Declared dynamic but only ever assigned from string constructor parameters, so it holds
        /// either null or a string. Description converts it back to string at run time.
        /// Constructors without a description parameter leave it null, and ToString then prints
        /// NO_ERROR_DESCRIPTION in its place.
        /// </summary>
        private readonly dynamic description;

        /// <summary>
        /// Removes repeats from a list, keeping the first occurrence of each Code and Message pair
        /// in the original order. Duplicate detection uses only those two members, not Equals, so
        /// entries that differ only in Param1, Param2, Description or AdditionalInformation count
        /// as duplicates. Example: [11001 ArticleNotFound, 11001 ArticleNotFound with Param1 set,
        /// 11002 ArtNoIsNotUnique] yields the first and third entries. The nested try blocks keep
        /// the method from throwing. A null input makes both inner blocks fail, and the still-empty
        /// result list is returned.
        /// </summary>
        public static List<ItemError> ClearDuplicates(List<ItemError> errors)
        {
            try
            {
                // Result list built in input order. It is returned even when the scan below stops
                // part-way.
                List<ItemError> itemErrors = new List<ItemError>();
                try
                {
                    foreach (ItemError error in errors)
                    {
                        // Scans the entries kept so far for each input entry, so the cost grows
                        // with the square of the list length. Message.Equals is called on the kept
                        // entry. If that Message is null, or a null element was kept and is then
                        // read, the exception ends the loop, and only the entries kept up to that
                        // point survive.
                        if (!itemErrors.Any(ce => ce.Code == error.Code && ce.Message.Equals(error.Message)))
                            itemErrors.Add(error);
                    }
                }
                catch (Exception e)
                {
                }

                try
                {
                    // Fallback for a scan that failed before keeping anything. If the input had
                    // entries but the result is still empty, every input entry is returned
                    // unfiltered so that no error is lost. A failure after at least one entry was
                    // kept does not trigger this, and the partial result stands. An empty input
                    // returns an empty list.
                    if (itemErrors.Count == 0 && errors.Count > 0)
                        itemErrors.AddRange(errors);
                }
                catch (Exception e)
                {
                }

                return itemErrors;
            }
            catch (Exception e)
            {
            }

            // Reached only when something outside the inner blocks throws. The caller then gets
            // its own list back unchanged.
            return errors;
        }

        /// <summary>
        /// Numeric identifier. Catalogue entries use five-digit codes whose leading digits name the
        /// category, and the entries ending in 999 are each category's catch-all. Ad-hoc instances
        /// from the message and exception constructors use -1.
        /// </summary>
        public int Code { get; }

        public string Message { get; }

        /// <summary>
        /// Settable after construction. Constructors without an ErrorValue parameter use
        /// MarketplaceError, while entries written as assertions pass MarketplaceAssert. ToString
        /// prints this value, and Equals, GetHashCode and ClearDuplicates ignore it.
        /// </summary>
        public ErrorValue ErrorType { get; set; }

        /// <summary>
        /// Records whether the constructor registered this instance in the lookup dictionaries.
        /// Instances built with false, such as the fallback that GetFromId passes, stay reachable
        /// only through the reference that created them.
        /// </summary>
        public bool LookUp { get; }

        /// <summary>
        /// Free-form payloads set only by the two description-and-parameter constructors, and null
        /// otherwise. They take part in Equals and GetHashCode and are appended to the ToString
        /// output. There their own ToString runs inside a try block, because the call is bound at
        /// run time.
        /// </summary>
        public dynamic Param1 { get; }

        public dynamic Param2 { get; }

        /// <summary>
        /// Converts the dynamic backing field to string at run time. The result is null when no
        /// description was given.
        /// </summary>
        public string Description => description;

        /// <summary>
        /// Optional help link, set only by constructors that take a Link parameter and null
        /// otherwise. Neither ToString nor Equals reads it.
        /// </summary>
        public Link Link { get; }

        /// <summary>
        /// Free text appended to the ToString output under a separator line when it has content.
        /// Catalogue entries are shared, so writing this on a static instance changes the text for
        /// every later ToString of that instance.
        /// </summary>
        public string AdditionalInformation { get; set; }

        #region Base

        /// <summary>
        /// Wraps an exception as an ad-hoc error with code -1 and the exception's Message. With the
        /// default lookup true, the instance is stored under -1 and under that message, replacing
        /// the previous -1 entry. A null exception throws while the chained constructor's arguments
        /// are evaluated.
        /// </summary>
        public ItemError(Exception exception, bool lookup = true)
          : this(-1, exception.Message, lookup) { ErrorType = ErrorValue.MarketplaceError; }

        /// <summary>
        /// Ad-hoc error from a plain message, with the same -1 registration as the exception
        /// constructor. Its type ends up as MarketplaceError.
        /// </summary>
        public ItemError(string message, bool lookup = true)
          : this(-1, message, lookup) { ErrorType = ErrorValue.MarketplaceError; }

        /// <summary>
        /// Ad-hoc error with a type chosen by the caller. It chains to the typed constructor, so
        /// with lookup true it registers under -1 and under the message.
        /// </summary>
        public ItemError(string message, ErrorValue type, bool lookup = true)
          : this(-1, message, type, lookup) { }

        /// <summary>
        /// Code-only constructor. Message becomes the literal "unknown", and registration, when
        /// requested, goes into Errors only. GetFromId and GetFromMessage build their fallback
        /// argument with this constructor and lookup false, so that fallback never enters either
        /// dictionary.
        /// </summary>
        public ItemError(int code, bool lookup = true)
        {
            Code = code;
            Message = "unknown";
            ErrorType = ErrorValue.MarketplaceError;
            LookUp = lookup;

            if (lookup)
                Errors[code] = this;
        }

        /// <summary>
        /// Untyped base form used by the (code, message) constructors of the classes derived
        /// directly from ItemError: the type is MarketplaceError, with no description and no link.
        /// Entries built through it, such as Kategorien.ParentCategoryNotSupported, print
        /// NO_ERROR_DESCRIPTION in ToString.
        /// </summary>
        public ItemError(int code, string message, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = ErrorValue.MarketplaceError;

            LookUp = lookup;
            // Fields are assigned before this check, so any instance placed in the dictionaries
            // already has its code, message, type and LookUp flag set.
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Typed form. Artikel's (code, message) and (code, message, type) constructors both end
        /// here, the first passing MarketplaceError explicitly. Entries such as
        /// Allgemeines.ArticleWasSuppressed reach it with lookup false.
        /// </summary>
        public ItemError(int code, string message, ErrorValue type, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = type;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Description form with a fixed MarketplaceError type. Classes derived directly from
        /// ItemError, and Sonstiges' nested classes through Sonstiges, reach it for entries that
        /// have a message and a German description. One example is
        /// Kategorien.CategoriesNotSupported (21001).
        /// </summary>
        public ItemError(int code, string message, string description, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = ErrorValue.MarketplaceError;
            this.description = description;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Link form with a fixed MarketplaceError type and no description, reached from a direct
        /// subclass's (code, message, Link) constructor.
        /// </summary>
        public ItemError(int code, string message, Link link, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = ErrorValue.MarketplaceError;
            Link = link;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Type-and-link form. Artikel's (code, message, Link) constructor uses it with
        /// MarketplaceError, and its typed Link constructor passes its own type.
        /// </summary>
        public ItemError(int code, string message, ErrorValue type, Link link, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = type;
            Link = link;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Description-and-link form for the direct subclasses. Kategorien.CategoryIdInvalid
        /// (21004) and Authentifizierung.ApiKeyMissing (51001) are built through it, with type
        /// MarketplaceError.
        /// </summary>
        public ItemError(int code, string message, string description, Link link, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = ErrorValue.MarketplaceError;
            this.description = description;
            Link = link;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Type-and-description form. Artikel's (code, message, description) constructor lands here
        /// with MarketplaceError, and so do the typed description entries of the direct subclasses,
        /// such as Bestellungen.OrderStateInvalid (31003).
        /// </summary>
        public ItemError(int code, string message, ErrorValue type, string description, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = type;
            this.description = description;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Fullest form without parameters. Allgemeines.IsbnNotValid (11003) traces as
        /// Allgemeines(code, message, description, link), then Artikel(code, message, description,
        /// link), then this constructor with MarketplaceError inserted as the type.
        /// </summary>
        public ItemError(int code, string message, ErrorValue type, string description, Link link, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = type;
            this.description = description;
            Link = link;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// One-parameter form. None of the nested classes' constructors forward here, so catalogue
        /// entries never carry Param1.
        /// </summary>
        public ItemError(int code, string message, string description, object param1, bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = ErrorValue.MarketplaceError;
            this.description = description;
            Param1 = param1;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        /// <summary>
        /// Two-parameter form. Like the one-parameter form, it is not reached from any nested
        /// class, so only instances built directly with it carry both Param1 and Param2.
        /// </summary>
        public ItemError(int code, string message, string description, object param1, object param2,
          bool lookup = true)
        {
            Code = code;
            Message = message;
            ErrorType = ErrorValue.MarketplaceError;
            this.description = description;
            Param1 = param1;
            Param2 = param2;

            LookUp = lookup;
            if (lookup)
            {
                Errors[code] = this;
                ErrorsMessage[message] = this;
            }
        }

        #endregion

        #region To

        /// <summary>
        /// Wraps this instance in a new single-element list for APIs that take a
        /// List&lt;ItemError&gt;. Each call returns a fresh list, so adding to it does not affect
        /// any other caller.
        /// </summary>
        public List<ItemError> ToList()
        {
            return new List<ItemError> {this};
        }

        /// <summary>
        /// Builds a log line: a header of Message, then Code and ErrorType in parentheses, a colon
        /// and the description. It then appends AdditionalInformation, Param1 and Param2 as
        /// separate blocks, each introduced by CRLF, five equals signs and another CRLF. A block
        /// whose text has no content is left out. For Preise.PriceNotFound, the header is built
        /// from Message "PriceNotFound", Code 13001 and ErrorType MarketplaceError, and the
        /// description slot uses the placeholder because that entry has no description.
        /// </summary>
        public override string ToString()
        {
            // A null Description short-circuits the conditional call and falls through ?? to the
            // placeholder. A non-null description goes through WithFallback with the same
            // placeholder.
            string errorDescription = Description?.WithFallback(NO_ERROR_DESCRIPTION) ?? NO_ERROR_DESCRIPTION;

            // The German descriptions use <br> or <br /> as line breaks, and this step passes the
            // text to HtmlUtils.ReplaceBr with an empty string and a space as arguments. The call
            // runs inside TryUtils.DoCatched, and errorDescription keeps its earlier value unless
            // the assignment in the lambda completes.
            TryUtils.DoCatched(() =>
            {
                // String.Replace makes a single left-to-right pass. Two spaces become one, three
                // become two and four become two, so longer runs are shortened but not fully
                // collapsed.
                errorDescription = HtmlUtils.ReplaceBr(errorDescription, string.Empty, " ").Replace("  ", " ");
            });

            // Message and Code are always present in the header. ErrorType is printed through its
            // own ToString.
            string res = $"{Message.WithFallback(NO_ERROR_NAME)} ({Code}, Type: {ErrorType}): {errorDescription}";

            // HasContent is the same check used for all three optional blocks.
            // AdditionalInformation is appended before the parameters, so the blocks always appear
            // in the order information, Param1, Param2.
            if (AdditionalInformation.HasContent())
                res += "\r\n=====\r\n" + AdditionalInformation;

            // Param1 is dynamic, so its ToString is bound at run time. The empty catch keeps a
            // failing conversion from breaking the whole log line, and the Param1 block is simply
            // omitted.
            if (Param1                                             != null)
                try
                {
                    string p1 = Param1.ToString();
                    if (p1.HasContent())
                        res += "\r\n=====\r\nParam1: " + p1;
                }
                catch (Exception e) { }

            // Param2 gets the same treatment and is appended after any Param1 block.
            if (Param2 != null)
                try
                {
                    string p2 = Param2.ToString();
                    if (p2.HasContent())
                        res += "\r\n=====\r\nParam2: " + p2;
                }
                catch (Exception e) { }

            return res;
        }

        #endregion

        #region Equals

        /// <summary>
        /// Equality by Code, Message, Param1 and Param2. Description, Link, ErrorType, LookUp and
        /// AdditionalInformation are ignored. Any object that is not an ItemError, null included,
        /// compares unequal. The nested classes inherit this override, so a Kategorien instance and
        /// a plain ItemError with the same four values compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ItemError custom = obj as ItemError;

            if (custom == null)
                return false;

            if (Code != custom.Code)
                return false;

            // String inequality compares the contents ordinally, not the references.
            if (Message != custom.Message)
                return false;

            // Param1 and Param2 are dynamic, so these operators are resolved at run time from the
            // actual types. Numbers and strings compare by value, other reference types without
            // their own operator compare by identity, and two nulls compare equal.
            if (Param1 != custom.Param1)
                return false;

            if (Param2 != custom.Param2)
                return false;

            return true;
        }

        /// <summary>
        /// Combines the same four members that Equals compares, so equal instances feed identical
        /// inputs into the hash. Leaving out Description and the other ignored members keeps the
        /// two methods consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Of(Code).And(Message).And(Param1).And(Param2);
        }

        #endregion

        #region Read Database

        /// <summary>
        /// Reads Errors through the Get utility, passing as second argument a new unregistered
        /// instance with code -1 and message "unknown". C# evaluates arguments before the call, so
        /// that instance is built on every lookup. Entries declared with lookup false, and entries
        /// whose class has not been initialized, are not in Errors and cannot be returned. A lookup
        /// of -1 sees whichever ad-hoc error was registered last under that code.
        /// </summary>
        public static ItemError GetFromId(int code)
        {
            return Errors.Get(code, new ItemError(-1, false));
        }

        /// <summary>
        /// Message-keyed counterpart of GetFromId, with the same fresh, unregistered -1 argument.
        /// Keys match exactly and case-sensitively, so a message with different casing or extra
        /// words does not match. TryGetUnknownError handles two such cases by substring.
        /// </summary>
        public static ItemError GetFromMessage(string message)
        {
            return ErrorsMessage.Get(message, new ItemError(-1, false));
        }

        /// <summary>
        /// Recognizes two known free-text failure messages by substring and maps each one to a
        /// catalogue entry. Any other text yields null, so callers can fall back to their own
        /// error. Contains is ordinal and case-sensitive, so the texts must appear exactly as
        /// written.
        /// </summary>
        public static ItemError TryGetUnknownError(string message)
        {
            // Guard placed before Contains, because calling the instance method on a null message
            // would throw.
            if (message.IsNullOrEmpty())
                return null;

            // Reading this field initializes Allgemeines if that has not happened yet, which
            // registers all of its lookup entries as a side effect.
            if (message.Contains("Konfigartikel not supported"))
                return Artikel.Allgemeines.KonfigArticleNotSupported;

            // Maps the variant-count mismatch text to code 15020 in Varianten, which also carries
            // a dedicated help link.
            if (message.Contains("Eigenschaften count must be equals to EigenschaftWerte count"))
                return Artikel.Varianten.VariantCountWasDifferentFromVariantValueCount;

            // Texts that match neither pattern give null, not a fallback instance, unlike
            // GetFromId and GetFromMessage.
            return null;
        }

        #endregion

        /// <summary>
        /// Stores a suppression time for a shop after quota, blocking and rights errors by writing
        /// it into the shop's ShopSettings. The code picks the wait: the next local midnight for
        /// daily limits, the next Monday for the weekly limit, the date from
        /// DateTimeUtils.NextMonth for the monthly limit, and three hours for the other listed
        /// codes. Any other code does nothing. Every exception, including those from loading or
        /// saving settings, is caught and logged as a warning, so this method does not throw to its
        /// caller.
        /// </summary>
        public static void HandleShopError(DatabaseConnector unicorn, UShop uShop, long errorCode)
        {
            try
            {
                // A missing connection, a missing shop or a non-positive code ends the method
                // silently, with no log entry and no write.
                if (unicorn             == null)
                    return;

                if (uShop               == null)
                    return;

                if (errorCode <= 0)
                    return;

                // Stays null for every code the switch does not list, which skips both the log
                // entry and the settings write.
                DateTime? waitUntil = null;

                // Codes are matched as literal numbers rather than through the catalogue fields,
                // so renumbering a catalogue entry does not change this mapping. Codes not listed,
                // such as 52025 QuarterHourApiLimitReached or 52014 DailyCSVLimitReached, produce
                // no suppression.
                switch (errorCode)
                {
                    // 51003 ApiKeyExhaustedToday, 51015 TokenExhaustedToday and 52002
                    // DailyApiLimitReached. DateTime.Today is the local midnight that began today,
                    // so adding one day gives the coming midnight. Example: an error at 14:30
                    // yields a resume time of 00:00 on the following day, and so does an error at
                    // 23:59.
                    case 51003:
                    case 51015:
                    case 52002:
                        waitUntil = DateTime.Today.AddDays(1);
                        break;

                    // Days until the next Monday, in the range 0 to 6. Adding 7 before the modulo
                    // keeps the result non-negative. For example, on a Wednesday: (1 - 3 + 7) % 7
                    // = 5, so the shop resumes at 00:00 on the following Monday. On a Monday the
                    // result is 0, which is replaced by 7 so the shop resumes on the next Monday.
                    case 52003:
                        int daysUntilMonday = ((int) DayOfWeek.Monday - (int) DateTime.Now.DayOfWeek + 7) % 7;
                        if (daysUntilMonday == 0)
                            daysUntilMonday = 7;
                        waitUntil = DateTime.Today.AddDays(daysUntilMonday);
                        break;

                    // 52004 MonthlyApiLimitReached. The resume date comes from
                    // DateTimeUtils.NextMonth applied to today's midnight rather than to the
                    // current time.
                    case 52004:
                        waitUntil = DateTimeUtils.NextMonth(DateTime.Today);
                        break;

                    // Codes that wait a fixed three hours from the current local time: 51004
                    // ApiKeyExhaustedGeneral, 51006 ApiKeyIsBlocked, 51016 TokenExhaustedGeneral,
                    // 51018 TokenIsBlocked, 51020 MerchantIsBlocked, 51021 MerchantHasntRights,
                    // 51023 ShopIsBlocked, 52001 ApiLimitReached, 52007 ApiMethodHasntRights,
                    // 52017 CreditLimitExceedet, 52018 LocalDateTimeWrong and 59021 QuotaError.
                    // Example: an error at 09:15 sets the resume time to 12:15 the same day.
                    case 51004:
                    case 51006:
                    case 51016:
                    case 51018:
                    case 51020:
                    case 51021:
                    case 51023:
                    case 52001:
                    case 52007:
                    case 52017:
                    case 52018:
                    case 59021:
                        waitUntil = DateTime.Now.AddHours(3);
                        break;
                }

                if (waitUntil.HasValue)
                {
                    // The warning is logged before the settings are touched, so it appears even if
                    // loading or saving then fails. The time is written day first, then month,
                    // year, hours, minutes and seconds.
                    Log.Warning($"Suppress shop ({uShop}) till {waitUntil.Value:dd.MM.yyyy HH:mm:ss} because of error #{errorCode}", uShop);

                    // Loads the current settings, overwrites only ShopSuppressUntil and saves the
                    // whole object back with "ItemError" as the source name. Each call replaces
                    // the stored time rather than keeping the later of the two. A three-hour code
                    // arriving after a daily-limit code therefore shortens the wait to three
                    // hours.
                    ShopSettings config = ShopSettings.Load(unicorn, uShop);
                    config.ShopSuppressUntil = waitUntil.Value;
                    SettingsConnector.SaveSettings(unicorn, "ItemError", uShop, config);
                }
            }
            catch (Exception e)
            {
                // Warning-level log of the caught exception, after which the method returns
                // normally.
                Log.Warning(e);
            }
        }

        #region Artikel

        /// <summary>
        /// Article categories, codes 11xxx to 17xxx. Its private constructors forward to the typed
        /// ItemError constructors and fill in MarketplaceError wherever no type is given, so every
        /// article entry passes through a constructor that sets ErrorType explicitly. The
        /// constructors are private, so only Artikel and the classes nested in it can call them.
        /// New article entries therefore have to be declared inside one of those classes.
        /// </summary>
        public class Artikel : ItemError
        {
            /// <summary>
            /// Message-only entries such as Preise.PriceNotFound pass through here to the (code,
            /// message, type, lookup) base constructor.
            /// </summary>
            private Artikel(int code, string message, bool lookup = true)
              : base(code, message, ErrorValue.MarketplaceError, lookup) { }

            private Artikel(int code, string message, string description, bool lookup = true)
              : base(code, message, ErrorValue.MarketplaceError, description, lookup) { }

            /// <summary>
            /// Link-only entries reach the type-and-link base form with MarketplaceError, so they
            /// carry no description.
            /// </summary>
            private Artikel(int code, string message, Link link, bool lookup = true)
              : base(code, message, ErrorValue.MarketplaceError, link, lookup) { }

            private Artikel(int code, string message, ErrorValue type, bool lookup = true)
              : base(code, message, type, lookup) { }

            private Artikel(int code, string message, string description, Link link, bool lookup = true)
              : base(code, message, ErrorValue.MarketplaceError, description, link, lookup) { }

            private Artikel(int code, string message, ErrorValue type, string description, bool lookup = true)
              : base(code, message, type, description, lookup) { }

            private Artikel(int code, string message, ErrorValue type, Link link, bool lookup = true)
              : base(code, message, type, link, lookup) { }

            private Artikel(int code, string message, ErrorValue type, string description, Link link,
              bool   lookup = true)
              : base(code, message, type, description, link, lookup) { }

            #region Allgemeines

            /// <summary>
            /// General article errors, codes 11001 to 11090 plus the catch-all 11999. Each
            /// constructor forwards unchanged to the Artikel constructor with the same signature.
            /// C# overload resolution on the argument types picks which one runs: a string after
            /// the message is taken as the description, a Link as the link, an ErrorValue as the
            /// type and a trailing bool as lookup.
            /// </summary>
            public class Allgemeines : Artikel
            {
                private Allgemeines(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Allgemeines(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Allgemeines(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Allgemeines(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Allgemeines(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Allgemeines(int code, string message, ErrorValue type, string description, bool lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Allgemeines(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                /// <summary>
                /// ArticleNotFound (11001) uses the (code, message, type, description) form. Its
                /// text asks the user to add the article again, because the listing was probably
                /// removed outside this program.
                /// </summary>
                public static readonly Allgemeines ArticleNotFound = new Allgemeines(11001,
                  "ArticleNotFound", ErrorValue.MarketplaceError, "Der Artikel wurde nicht auf dem Marktplatz gefunden. unicorn 2 geht davon aus, dass der Artikel immernoch auf dem Marktplatz gelistet ist, aber er wurde vermutlich von extern gelöscht. Bitte öffnen Sie den jeweiligen Artikel in der unicorn 2 Konfigurationsoberfläche und klicken Sie auf den Button \"Neu hinzufügen\"");

                public static readonly Allgemeines ArtNoIsNotUnique = new Allgemeines(11002, "ArtNoIsNotUnique",
                  ErrorValue.MarketplaceError,
                  "Die Artikelnummer ist nicht eindeutig. Bitte achten Sie darauf, keine Artikelnummer doppelt zu vergeben, auch nicht zwischen Artikel und Varianten.");

                /// <summary>
                /// IsbnNotValid and EanNotValid pair a one-line description with a Links entry.
                /// Overload resolution picks the (code, message, description, Link) constructor,
                /// which supplies MarketplaceError.
                /// </summary>
                public static readonly Allgemeines IsbnNotValid = new Allgemeines(11003, "IsbnNotValid",
                  "Die ISBN ist nicht gültig.", Links.IsbnTest);

                public static readonly Allgemeines EanNotValid = new Allgemeines(11004, "EanNotValid",
                  "Die EAN ist nicht gültig.", Links.EanTest);

                public static readonly Allgemeines ShippingGroupNotFound = new Allgemeines(11005,
                  "ShippingGroupNotFound", ErrorValue.MarketplaceError,
                  "Dem Artikel wurde keine gültige Versandgruppe zugeordnet. Prüfen Sie als erstes, ob Versandgruppen global in unicorn 2 für diesen Shop vergeben wurde. Ebenso prüfen Sie bitte die Versandeinstellungen im Marktplatz.");

                /// <summary>
                /// Three arguments of types int, string and string resolve to the (code, message,
                /// description) constructor, so the type defaults to MarketplaceError through
                /// Artikel.
                /// </summary>
                public static readonly Allgemeines PortalCategoryNotFound = new Allgemeines(11006,
                  "PortalCategoryNotFound",
                  "Dem Artikel wurde keine Portalkategorie zugewiesen. Bitte prüfen Sie, ob für ausnahmslos alle Kategorien, zu denen dieser Artikel zugeordnet wurde, eine Portalkategoriezuordnung in der unicorn 2 Konfigurationsoberfläche gesetzt wurde.");

                public static readonly Allgemeines ShopCategoryNotFound = new Allgemeines(11007,
                  "ShopCategoryNotFound", ErrorValue.MarketplaceError,
                  "Der Artikel hat keine gültige, bzw. aktive Shopkategorie. Bitte stellen Sie sicher, dass mindestens eine Kategorie, zu denen dieser Artikel zugeordnet wurde, für den Marktplatz aktiviert / zugeordnet wurde (in der unicorn 2 Konfigurationsoberfläche).");

                /// <summary>
                /// The field name spells "Availbility" and the Message string uses the same
                /// spelling. GetFromMessage must be called with that exact text to find this entry.
                /// </summary>
                public static readonly Allgemeines AvailbilityMustBeGreater0 = new Allgemeines(
                  11008, "AvailbilityMustBeGreater0",
                  "Der Artikel hat keinen Lagerbestand und es wurde kein Fake-Lagerbestand eingerichtet.");

                public static readonly Allgemeines ArticleNotSellable = new Allgemeines(11009,
                  "ArticleNotSellable", "Der Artikel ist als unverkäuflich gekennzeichnet.");

                public static readonly Allgemeines ParameterNotValidForProductsWithVariants = new Allgemeines(
                  11010,
                  "ParameterNotValidForProductsWithVariants",
                  "Eine der übergebenen Werte war für einen Artikel mit Varianten laut API nicht erlaubt.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Allgemeines ParamterNotValid = new Allgemeines(11011,
                  "ParamterNotValid",
                  "Eine der übergebenen Werte war laut API nicht erlaubt.<br>Bitte prüfen Sie das weitere Log.",
                  new Link("http://helpdesk.example/ticketerstellen", ""));

                public static readonly Allgemeines PortalCategoryInvalid = new Allgemeines(11012,
                  "PortalCategoryInvalid",
                  "Die für diesen Artikel ausgesuchte Portalkategorie ist nicht mehr gültig. Dies kann von Zeit zu Zeit vorkommen, da die Marktplätze Ihre Portalkategorien regelmäßg aktualisieren und manche wegfallen / ersetzt werden.<br>Bitte überprüfen Sie die auch die Portalkategorien der Kategorien (und Oberkategorien) des betroffenen Artikels auf Aktualität.");

                public static readonly Allgemeines PortalCategoryMustBeEndpoint = new Allgemeines(
                  11013, "PortalCategoryMustBeEndpoint",
                  "Die ausgesuchte Portalkategorie war kein Endpunkt, d.h. eine Portakategorie die selbst noch Unterkategorien hatte wurde in der unicorn 2 Konfigurationsoberfläche ausgesucht. Der Marktplatz erlaubt jedoch via API nur Endpunkte als Portalkategorien.<br>Bitte überprüfen Sie die Portalkategorie des Artikels und seiner zugeordneten Kategorien (und Oberkategorien) und wählen Sie jeweils Endpunkt-Portalkategorien aus.");

                public static readonly Allgemeines ArticleHasNoStock = new Allgemeines(11014,
                  "ArticleHasNoStock",
                  "Der Artikel hat keinen Lagerbestand und es wurde kein Fallback-Lagerbestand in der unicorn 2 Konfigurationsoberfläche ausgewählt.<br>Der Marktplatz unterstützt jedoch nur Artikel mit Lagerbestand.<br>Sie können für solche Artikel in der unicorn 2 Konfigurationsoberfläche einen Fallback-Lagerbestand auswählen.",
                  Links.FallbackLagerbestand);

                public static readonly Allgemeines ShopIdNotFound = new Allgemeines(11015,
                  "ShopIdNotFound",
                  "Der Artikel wurde versucht mit einer ID zu updaten, die dem Marktplatz nicht bekannt ist. Dies passiert in der Regel, wenn der Artikel von extern auf dem Marktplatz entferntn oder verändert wurde (durch beispielsweise manuelle Änderungen des Händlers auf dem Marktplatz oder durch Drittprogramme (ggf. auch durch den Marktplatz selbst)).<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Allgemeines PortalCategoryCantChanged = new Allgemeines(11016,
                  "PortalCategoryCantChanged",
                  "Der Marktplatz erlaubt keine nachträglichen Änderungen der Portalkategorie.");

                /// <summary>
                /// EanIsMissing (11017) and ArticleHasNoEan (11022) carry the same description but
                /// different codes and messages, so they register as separate entries. Only
                /// ArticleHasNoEan has a link.
                /// </summary>
                public static readonly Allgemeines EanIsMissing = new Allgemeines(11017, "EanIsMissing",
                  "Der Artikel hat keine (gültige) EAN, der Marktplatz kann jedoch nur Artikel mit gültiger EAN per API verarbeiten.");

                public static readonly Allgemeines ShippingGroupIsMissing = new Allgemeines(11018,
                  "ShippingGroupIsMissing",
                  "Dem Artikel wurde keine Versandklassen / Versandkosten zugeordnet. Bitte überprüfen Sie, ob in der unicorn 2 Konfigurationsoberfläche die Versandeinstellungen zu diesem Marktplatz getroffen wurden (ebenso im Marktplatz selbst! - es ist zwingend nötig an beiden Orten die Einstellungen bzgl. dem Versand zu treffen) und tragen Sie diese ggf. nach.");

                public static readonly Allgemeines UskIsMissing = new Allgemeines(11019, "UskIsMissing",
                  "Es konnte keine Angabe zur FSK, bzw. USK für diesen Artikel gefunden werden, der Marktplatz verlangt jedoch entsprechende Angaben. Bitte tragen Sie ein Attribut für diesen Artikel mit dem Titel FSK oder USK (jenachdem) und dem entsprechenden Wert in der Wawi ein.");

                public static readonly Allgemeines AtLeastOneShopCategoryIsNeeded = new Allgemeines(11020, "AtLeastOneShopCategoryIsNeeded",
                  "Dieser Artikel hat keine aktiven Shopkategorien, da diese entweder alle in der unicorn 2 Konfigurationsoberfläche deaktiviert wurden oder per Wurzelkategorie ausgeschlossen wurden.<br>Alternativ kann es auch sein, dass alle eigentlich aktiven Shopkategorien des Artikels auf Grund von Fehlern nicht angelegt werden konnten.");

                /// <summary>
                /// EanNotUnique is typed MarketplaceAssert, unlike the untyped entries around it,
                /// and ToString shows that type in the header.
                /// </summary>
                public static readonly Allgemeines EanNotUnique = new Allgemeines(11021, "EanNotUnique",
                  ErrorValue.MarketplaceAssert,
                  "Es existiert mehr als ein Artikel (bzw. Variante!) mit der gleichen EAN. Der Marktplatz erlaubt jedoch nur eindeutige (auch zwischen Artikeln und Varianten, bzw. Variationskombinationen) EANs");

                public static readonly Allgemeines ArticleHasNoEan = new Allgemeines(11022,
                  "ArticleHasNoEan",
                  "Der Artikel hat keine (gültige) EAN, der Marktplatz kann jedoch nur Artikel mit gültiger EAN per API verarbeiten.",
                  Links.Gs1EanTest);

                /// <summary>
                /// ArticleWasSuppressed (11026) has no description and uses lookup false. It is
                /// never put into Errors or ErrorsMessage, so GetFromId(11026) cannot return it,
                /// and its ToString prints the description placeholder. Codes 11023 to 11025 are
                /// not used by any field in this class.
                /// </summary>
                public static readonly Allgemeines ArticleWasSuppressed = new Allgemeines(11026, "ArticleWasSuppressed", ErrorValue.MarketplaceError, false);

                public static readonly Allgemeines LieferzeitInvalid = new Allgemeines(11027,
                  "LieferzeitInvalid",
                  "Die Lieferzeit für diesen Artikel hat einen ungültigen Wert. Bitte überprüfen Sie die Lieferzeiteinstellungen in der unicorn 2 Konfigurationsoberfläche und korrigieren Sie diese wenn nötig. (bzw. weisen Sie fehlende Lieferzeitzuordnungen zu).",
                  Links.Lieferzeit);

                public static readonly Allgemeines ArticleIsLocked = new Allgemeines(11028,
                  "ArticleIsLocked",
                  "Der Artikel kann derzeit nicht geupdatet / gelöscht werden, da er noch unverarbeitete Bestellungen im Marktplatz hat, bzw. Bestellungen innerhalb des letzten Monats hatte. Der Marktplatz erlaubt derzeit eine Überarbeitung für diesen Artikel nicht.");

                public static readonly Allgemeines ArticleProductDataInvalid = new Allgemeines(11029,
                  "ArticleProductDataInvalid",
                  "Es wurde ein Fehler in den Produktdaten des Artikels gefunden. Bitte wenden Sie sich mit dem betreffenden Artikel an den Marktplatz um weitere Informationen über den Fehler innerhalb der Produktdaten zu erhalten und etwaige Lösugnen zu erfahren.");

                public static readonly Allgemeines ShopIdIsMissing = new Allgemeines(11030,
                  "ShopIdIsMissing", ErrorValue.MarketplaceError,
                  "Es wurde keine ID für den Artikel im Marktplatz übergeben.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Allgemeines ArticleLimitReached = new Allgemeines(11031,
                  "ArticleLimitReached",
                  "Die maximale Anzahl an (gleichzeitigen) Artikeln, bzw. Artikelanlegungen (diesen Monat) wurde erreicht. Der Marktplatz erlaubt derzeit keine Neuanlegungen für Ihren Shop. Bitte wenden Sie sich zur Klärung / ggf. Freischaltung an den Marktplatz.");

                /// <summary>
                /// ArticleHasNoName is another MarketplaceAssert entry with a description, built
                /// through the type-and-description form.
                /// </summary>
                public static readonly Allgemeines ArticleHasNoName =
                  new Allgemeines(11041, "ArticleHasNoName", ErrorValue.MarketplaceAssert,
                    "Der Artikel hat keinen Namen / Titel, es wird jedoch zwingend eine Name für die Anlegung via API benötigt.");

                public static readonly Allgemeines ArticleHasNoDescription = new Allgemeines(11042,
                  "ArticleHasNoDescription",
                  "Der Artikel hat keine Beschreibung (bzw. diese ist nicht lang genug), es wird jedoch zwingend eine Beschreibung mit entsprechender Länge (mind. 100 Zeichen) für die Anlegung via API benötigt.");

                public static readonly Allgemeines ArticleHasNoPrice = new Allgemeines(11043, "ArticleHasNoPrice",
                  "Der Artikel hat keinen (gültigen) Preis, es wird jedoch zwingend ein gültiger (i.d.R. > 0,00 EUR) Preis für die Anlegung via API benötigt.");

                public static readonly Allgemeines ArticleHasNoPortalKat = new Allgemeines(11044, "ArticleHasNoPortalKat",
                  "Der Artikel hat keine (aktive) Portalkategorie zugeordnet. Bitte ordnen Sie ausnahmslos allen (!!!) Oberkategorien eine Portalkategorie zu, auch solchen die deaktiviert wurden oder aber außerhalb der Wurzelkategorie liegen.",
                  Links.PortalKategirienMappen);

                public static readonly Allgemeines ArticleHasToManyKats = new Allgemeines(11045,
                  "ArticleHasToManyKats",
                  "Der Artikel liegt in einer Kategorie, die zu viele Unterkategorien hat (oder es gibt zu viele Oberkategorie). Bitte erfragen Sie beim Marktplatz, wie hoch das Limit an Ober-, bzw. Unterkategorien jeweils ist und passen Sie ggf. Ihren Kategoriebaum in der Wawi dementsprechend an.");

                public static readonly Allgemeines ArticleIsBlacklisted = new Allgemeines(11046,
                  "ArticleIsBlacklisted",
                  "Der Marktplatz erlaubt die Listung dieses Artikels nicht, da er global vom Marktplatz ausgeschlossen wurde oder gegen die Regeln verstößt.");

                public static readonly Allgemeines StockPolicyNotAllowed = new Allgemeines(11047, "StockPolicyNotAllowed",
                  "In den Einstellungen von unicorn 2 wurde zu diesem Shop festgelegt, dass nur Artikel ohne Bestandsverwaltung angelegt werden dürfen. Dieser Artikel hat jedoch eine Bestandsverwaltung. Sie können die Einstellung in der unicorn 2 Konfigurationsoberfläche ändern.",
                  Links.StockPolicyNotAllowed);

                /// <summary>
                /// KonfigArticleNotSupported (11048) is also the entry that TryGetUnknownError
                /// returns for messages containing the configurator-article text.
                /// </summary>
                public static readonly Allgemeines KonfigArticleNotSupported = new Allgemeines(11048,
                  "KonfigArticleNotSupported", "Der Marktplatz unterstützt keine Konfiguratorartikel.");

                public static readonly Allgemeines ArticleHasNoManufacturer = new Allgemeines(11049,
                  "ArticleHasNoManufacturer",
                  "Der Artikel hat keinen Hersteller, der Marktplatz kann jedoch nur Artikel mit Hersteller via API anlegen. Bitte fügen Sie in der Wawi einen Hersteller zum Artikel hinzu.");

                public static readonly Allgemeines ShopIdIsInvalid = new Allgemeines(11050, "ShopIdIsInvalid",
                  "Der Artikel wurde versucht mit einer ID zu updaten, die nicht den Marktplatz-Konventionen entspricht und daher nicht valide sein kann.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Allgemeines WeightIsMissing = new Allgemeines(11051, "WeightIsMissing",
                  "Der Artikel hat kein angegebenes Gewicht, der Marktplatz benötigt jedoch für diesen Artikel ein Gewicht.<br>Bitte vergeben Sie ein Gewicht für diesen Artikel (und evtl. sein Varianten / Variationskombinationen) in der Wawi.");

                public static readonly Allgemeines IsbnIsMissing = new Allgemeines(11052, "IsbnIsMissing",
                  "Der Artikel hat keine (gültige) ISBN, der Marktplatz kann jedoch nur Artikel mit gültiger ISBN per API verarbeiten.");

                public static readonly Allgemeines ArtNoTooLong = new Allgemeines(11053, "ArtNoTooLong",
                  "Die Artikelnummer ist zu lang. Bitte verkürzen Sie die Artikelnummer des Artikels in der Wawi (wie lang diese maximal sein darf erfahren Sie vom Händlerservice des Marktplatzes).");

                public static readonly Allgemeines ShippingGroupInvalid = new Allgemeines(11054, "ShippingGroupInvalid",
                  ErrorValue.MarketplaceError,
                  "Dem Artikel wurde keine gültige Versandgruppe zugeordnet. Prüfen Sie als erstes, ob Versandgruppen global in unicorn 2 für diesen Shop vergeben wurde. Ebenso prüfen Sie bitte die Versandeinstellungen im Marktplatz.");

                public static readonly Allgemeines ArticleHasNoTaric = new Allgemeines(11055, "ArticleHasNoTaric",
                  "Der Artikel hat keine eingetragene TARIC Nummer, es wird jedoch zwingend eine gültige TARIC Nummer für die Anlegung via API benötigt.");

                public static readonly Allgemeines ArticleHasNoWeight = new Allgemeines(11056, "ArticleHasNoWeight",
                  "Der Artikel hat kein (gültiges) Gewicht, es wird jedoch zwingend ein gültiges (i.d.R. > 0,00 KG) Gewicht für die Anlegung via API benötigt.");

                public static readonly Allgemeines ArticleHasNoManufacturerCountry = new Allgemeines(11057,
                  "ArticleHasNoManufacturerCountry",
                  "Der Artikel hat kein eingetragenes Herstellungsland (in der Wawi: Herkunftsland), es wird jedoch zwingend ein Herstellungsland für die Anlegung via API benötigt.");

                public static readonly Allgemeines PortalCategoryNotAllowed = new Allgemeines(11058,
                  "PortalCategoryNotAllowed",
                  "Die ausgesuchte Portalkategorie hat Beschränkungen und ist für Sie nicht freigegeben.<br>Bitte wenden Sie sich an den Marktplatz für nähere Informationen.");

                public static readonly Allgemeines ArticleHasNoShortDescription = new Allgemeines(11059,
                  "ArticleHasNoShortDescription",
                  "Der Artikel hat keine Kurzbeschreibung (bzw. diese ist nicht lang genug), es wird jedoch zwingend eine Kurzbeschreibung mit entsprechender Länge (mind. 100 Zeichen) für die Anlegung via API benötigt.");

                /// <summary>
                /// ArticleNotActiveForThisShop (11060) passes only a message and false. It reaches
                /// the typed base constructor without registering and has neither description nor
                /// link.
                /// </summary>
                public static readonly Allgemeines ArticleNotActiveForThisShop =
                  new Allgemeines(11060, "ArticleNotActiveForThisShop", false);

                public static readonly Allgemeines ArticleHasNotAllowedIngredient =
                  new Allgemeines(11061, "ArticleHasNotAllowedIngredient", ErrorValue.MarketplaceAssert,
                    "Der Artikel hat Inhaltsstoffe, die der Marktplatz nicht erlaubt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um die Liste der nicht erlaubten Inhaltsstoffe zu erhalten.<br>Bitte deaktivieren Sie alle Artikel für den Marktplatz, die die nicht erlaubten Inhaltsstoffe beinhalten.");

                public static readonly Allgemeines ArticleHasNoSupportedLanguageName = new Allgemeines(11062,
                  "ArticleHasNoSupportedLanguageName",
                  "Der Artikel hat keine Bezeichnung (bzw. diese ist nicht lang genug) in einer erlaubten Sprache, es wird jedoch zwingend eine Bezeichnung mit entsprechender Länge (mind. 100 Zeichen) in einer erlaubten Sprache für die Anlegung via API benötigt.");

                public static readonly Allgemeines ArticleNotAllowedOnMarketplace = new Allgemeines(11063,
                  "ArticleNotAllowedOnMarketplace", ErrorValue.MarketplaceAssert,
                  "Der Artikel ist auf dem Marktplatz nicht erlaubt. Für weitere Informationen können Sie sich an den Händlerservice des Marktplatzes wenden.");

                /// <summary>
                /// ProductCreationError (11064) shares its Message with
                /// Sonstiges.CdiProductCreationError (59015). Both register under the same
                /// ErrorsMessage key, so GetFromMessage("ProductCreationError") returns whichever
                /// class was initialized later. Their codes differ, so GetFromId can tell them
                /// apart.
                /// </summary>
                public static readonly Allgemeines ProductCreationError = new Allgemeines(11064, "ProductCreationError",
                  ErrorValue.MarketplaceError, "Es gab einen Fehler bei der Produkterstellung.");

                public static readonly Allgemeines ProductUpdateError = new Allgemeines(11065, "ProductUpdateError",
                  ErrorValue.MarketplaceError, "Es gab einen Fehler beim Update eines Produktes.");

                public static readonly Allgemeines PriceDifferenceTooHigh = new Allgemeines(11066,
                  "PriceDifferenceTooHigh", ErrorValue.MarketplaceError,
                  "Es gab einen Fehler beim Update eines Produktes: Die Preisdifferenz war zu groß. Informieren Sie sich zu diesem Thema in den Richtlinien des jeweiligen Marktplatzes.");

                public static readonly Allgemeines ArticleDoesNotExist = new Allgemeines(11067,
                  "ArticleDoesNotExist", ErrorValue.MarketplaceError,
                  "Das Angebot existiert (noch) nicht auf dem Marktplatz. Bitte laden Sie zuerst die Artikeldaten hoch, bevor Sie sie aktualisieren.");

                public static readonly Allgemeines ProductDoesNotExist = new Allgemeines(11068,
                  "ProductDoesNotExist", ErrorValue.MarketplaceError,
                  "Das Produkt existiert (noch) nicht auf dem Marktplatz. Bitte laden Sie zuerst die Produktdaten hoch und erstellen Sie ein Angebot, bevor Sie sie aktualisieren.");

                public static readonly Allgemeines ArticleHasNoMPN = new Allgemeines(11069, "ArticleHasNoMPN",
                  "Der Artikel hat keine Hersteller Artikelnummer (HAN bzw MPN).<br>Der Marktplatz benötigt jedoch zwingend eine Hersteller Artikelnummer je Artikel.");

                public static readonly Allgemeines ArticleNotActiveInAnyShop =
                  new Allgemeines(11070, "ArticleNotActiveInAnyShop", "Der Artikel ist nicht online in irgend einem Ihrer Shops,<br>oder Sie haben keinen Shop.<br><br>Der Marktplatz unterstütz derzeit nur Artikel, die in mind. einem Shop aktiv sind.<br>Aktuell unterstützt unicorn nur JTL-Shops.");

                public static readonly Allgemeines ArticleConditionNotSupported =
                  new Allgemeines(11071, "ArticleConditionNotSupported", "Der Artikel hat einen Zustand,<br>der vom Marktplatz nicht unterstützt wird.<br><br>Der Marktplatz unterstütz in der Regel nur neue Artikel,<br>für nähere Informationen wenden Sie sich<br>an Ihren Account Manager beim Marktplatz.");

                /// <summary>
                /// ArticleActiveForThisShop (11072) is built like ArticleNotActiveForThisShop:
                /// message only, unregistered.
                /// </summary>
                public static readonly Allgemeines ArticleActiveForThisShop =
                  new Allgemeines(11072, "ArticleActiveForThisShop", false);

                /// <summary>
                /// BrandIsMissing uses the full (code, message, type, description, Link, lookup)
                /// signature with lookup false, so this field is the only way to reach it.
                /// </summary>
                public static readonly Allgemeines BrandIsMissing = new Allgemeines(11073, "BrandIsMissing",
                  ErrorValue.MarketplaceAssert,
                  "Das Attribut \"Brand\" fehlt für diesen Artikel.<br>Entweder wurde es in Wawi nicht vom Händler angelegt, nicht befüllt oder mit einem vom Marktplatz nicht erlaubten Wert befüllt.<br><br>Bitte prüfen Sie, dass das Attribut in Wawi existiert,<br>im Artikel einen Wert zugewiesen bekommen hat und der Wert einem der vom Marktplatz erlaubten Werten entspricht.<br>Bitte denken Sie auch daran, dass das Attribut in Wawi für den Marktplatz Shop von Ihnen aktiviert werden muss.<br><br>Für eine Liste der vom Marktplatz erlaubten Werte wenden Sie sich an den Account Manager des Marktplatzes.",
                  Links.AttributAnlegen,
                  false);

                /// <summary>
                /// BulletPointsAreMissing follows the same pattern as BrandIsMissing:
                /// MarketplaceAssert type, the AttributAnlegen link, unregistered.
                /// </summary>
                public static readonly Allgemeines BulletPointsAreMissing = new Allgemeines(11074,
                  "BulletPointsAreMissing", ErrorValue.MarketplaceAssert,
                  "Das Attribut \"BulletPoints\" fehlt für diesen Artikel.<br>Entweder wurde es in Wawi nicht vom Händler angelegt, nicht befüllt oder mit vom Marktplatz nicht erlaubten Werten befüllt.<br><br>Bitte prüfen Sie, dass das Attribut in Wawi existiert,<br>im Artikel einen Wert zugewiesen bekommen hat und der Wert einem der vom Marktplatz erlaubten Werten entspricht.<br>Bitte denken Sie auch daran, dass das Attribut in Wawi für den Marktplatz Shop von Ihnen aktiviert werden muss.<br><br>Für eine Liste der vom Marktplatz erlaubten Werte wenden Sie sich an den Account Manager des Marktplatzes.",
                  Links.AttributAnlegen,
                  false);

                /// <summary>
                /// ValueNotUnique through ValueIsntEditable (11075 to 11081) each pass a
                /// description and false. They resolve to the (code, message, description, lookup)
                /// constructor, and none of them is registered.
                /// </summary>
                public static readonly Allgemeines ValueNotUnique = new Allgemeines(11075, "ValueNotUnique",
                  "Ein übergebener Wert ist nicht eindeutig, der aber hätte eindeutig sein müssen.<br>Der Händlersupport des Marktplatzes kann Ihnen helfen, die eindeutigen Werte zu bestimmen und das Problem zu lösen.",
                  false);

                public static readonly Allgemeines ValueNotValid = new Allgemeines(11076, "ValueNotValid",
                  "Ein übergebener Wert ist nicht valide (entspricht nicht dem vom Marktplatz gewünschten Format oder ist nicht in der Liste der erlaubten Werte vom Marktplatz enthalten).<br>Der Händlersupport des Marktplatzes kann Ihnen helfen, das Problem zu lösen.",
                  false);

                public static readonly Allgemeines BrandNotValid = new Allgemeines(11077, "BrandNotValid",
                  "Die übermittelte Marke ist nicht gültig.<br>Entweder ist die Marke dem Marktplatz noch unbekannt, oder sie ist dort nicht erlaubt<br>Für eine Liste der vom Marktplatz erlaubten Marken oder wenn Sie eine Marke dieser Liste hinzufügen möchten wenden Sie sich an den Account Manager des Marktplatzes.",
                  false);

                public static readonly Allgemeines TooMuchBulletPoints = new Allgemeines(11078, "TooMuchBulletPoints",
                  "Es wurden zu viele Bullet Points übergeben.<br>Bitte übermitteln Sie nur so viele Bullet Points, wie der Marktplatz erlaubt.<br>Wie viele der Marktplatz erlaubt, erfahren Sie beim Händlersupport des Marktplatzes.",
                  false);

                public static readonly Allgemeines ValueTooLong = new Allgemeines(11079, "ValueTooLong",
                  "Einer der übergebenen Werte war zu lang.<br>Die Maximallänge die der Marktplatz je Wert erlaubt erhalten Sie auf Nachfrage vom Händlerservice beim Markptlatz.",
                  false);

                public static readonly Allgemeines ValueTooShort = new Allgemeines(11080, "ValueTooShort",
                  "Einer der übergebenen Werte war zu kurz.<br>Die Minimallänge die der Marktplatz je Wert voraussetzt erhalten Sie auf Nachfrage vom Händlerservice beim Markptlatz.",
                  false);

                public static readonly Allgemeines ValueIsntEditable = new Allgemeines(11081, "ValueIsntEditable",
                  "Einer der übergebenen Werte hat sich geändert, der Wert ist jedoch im Markptlatz nicht mehr änderbar.",
                  false);

                /// <summary>
                /// ProductDataSheetIsMissing, EEFIsMissing and EEFIsInvalid (11082 to 11084)
                /// combine a description, the AttributAnlegen link and lookup false. They resolve
                /// to the (code, message, description, Link, lookup) constructor with
                /// MarketplaceError.
                /// </summary>
                public static readonly Allgemeines ProductDataSheetIsMissing = new Allgemeines(11082,
                  "ProductDataSheetIsMissing",
                  "Das Produktdatenblatt fehlt für diesen Artikel.<br>Entweder wurde es in Wawi nicht vom Händler angelegt, nicht befüllt oder mit einem vom Marktplatz nicht erlaubten Wert befüllt.<br><br>Bitte prüfen Sie, dass das Attribut in Wawi existiert,<br>im Artikel einen Wert zugewiesen bekommen hat und der Wert einem der vom Marktplatz erlaubten Werten entspricht.<br>Bitte denken Sie auch daran, dass das Attribut in Wawi für den Marktplatz Shop von Ihnen aktiviert werden muss.<br><br>Für eine Liste der vom Marktplatz erlaubten Werte wenden Sie sich an den Account Manager des Marktplatzes.",
                  Links.AttributAnlegen,
                  false);

                public static readonly Allgemeines EEFIsMissing = new Allgemeines(11083, "EEFIsMissing",
                  "Das Energieeffizienzlabel (bzw. die Energieeffizienzklasse oder andere Angaben hinsichtlich der Energieeffizienz) fehlt für diesen Artikel.<br>Entweder wurde es in Wawi nicht vom Händler angelegt, nicht befüllt oder mit einem vom Marktplatz nicht erlaubten Wert befüllt.<br><br>Bitte prüfen Sie, dass das Attribut in Wawi existiert,<br>im Artikel einen Wert zugewiesen bekommen hat und der Wert einem der vom Marktplatz erlaubten Werten entspricht.<br>Bitte denken Sie auch daran, dass das Attribut in Wawi für den Marktplatz Shop von Ihnen aktiviert werden muss.<br><br>Für eine Liste der vom Marktplatz erlaubten Werte wenden Sie sich an den Account Manager des Marktplatzes.",
                  Links.AttributAnlegen,
                  false);

                public static readonly Allgemeines EEFIsInvalid = new Allgemeines(11084, "EEFIsInvalid",
                  "Ein Wert zur Energieeffizienzklasse, dem Energieeffizienzlabel oder anderen Angaben hinsichtlich der Energieeffizienz hat einen ungültigen (oder fehlenden) Wert.<br>Entweder wurde er in Wawi nicht vom Händler angelegt, nicht befüllt oder mit einem vom Marktplatz nicht erlaubten Wert befüllt.<br><br>Bitte prüfen Sie, dass das Attribut in Wawi existiert,<br>im Artikel einen Wert zugewiesen bekommen hat und der Wert einem der vom Marktplatz erlaubten Werten entspricht.<br>Bitte denken Sie auch daran, dass das Attribut in Wawi für den Marktplatz Shop von Ihnen aktiviert werden muss.<br><br>Für eine Liste der vom Marktplatz erlaubten Werte wenden Sie sich an den Account Manager des Marktplatzes.",
                  Links.AttributAnlegen,
                  false);

                /// <summary>
                /// ProductUnterPlagiarismSuspect is unregistered, while the two entries after it,
                /// 11086 and 11087, use the default lookup and are registered.
                /// </summary>
                public static readonly Allgemeines ProductUnterPlagiarismSuspect = new Allgemeines(11085,
                  "ProductUnterPlagiarismSuspect",
                  "Das Produkt steht unter Plagiatsverdacht.<br>Bitte liefern Sie dem Marktplatz alle weiteren nötigen Informationen um den Verdacht zweifelsfrei widerlegen zu können.<br>Nähere Informationen hierzu kann Ihnen ausschließlich der Account Manager, bzw. Händlerservice des Marktplatzes geben.",
                  false);

                public static readonly Allgemeines ProductHasNotAllowedInformation = new Allgemeines(11086,
                  "ProductHasNotAllowedInformation",
                  "Das Product wurde mit Informationen übergeben, die der Marktplatz nicht erlaubt.<br>Dies sind in der Regel Güte- und/oder Testsiegel (wie z.B. TÜV, CE, GS), Zertifizierungen oder auch (rechtlich) geschützte (Markenbegriffe) die entweder gegen das Recht zur Anzeige verstoßen, nicht den Marktplatz Regeln entsprechen oder der Marktplatz keien Rechte zur Darstellung hat.<br>Bitte fragen Sie beim Händlerservice des Marktplatzes an, welche Informationen nicht erlaubt sind und entfernen Sie diese aus dem Artikel, bzw. geben Sie diese nicht für die Übertragung mit unicorn zum Marktplatz frei.");

                public static readonly Allgemeines ProductHasProtectedTerms = new Allgemeines(11087,
                  "ProductHasProtectedTerms",
                  "Das Product wurde mit rechtlich geschützten Begriffen übergeben.<br>Bitte liefern Sie dem Marktplatz, bzw. Ihrem Account Manager beim Marktplatz oder dem Händlerservice des Marktplatzes, die nötigen Zertifizierungen und Nachweise, dass Sie, als auch der Marktplatz die rechtlich geschützen Begriffe nutzen dürfen.");

                /// <summary>
                /// ProductDataNotFoundOrActivatedYet is unregistered like the value errors above.
                /// </summary>
                public static readonly Allgemeines ProductDataNotFoundOrActivatedYet = new Allgemeines(11088,
                  "ProductDataNotFoundOrActivatedYet",
                  "Die Produktdaten für diesen Artikel sind noch nicht zum Marktplatz übertragen worden oder der Marktplatz hat diese (noch) nicht akzeptiert.", false);

                /// <summary>
                /// MarketplaceInternalIdIsMissing is typed MarketplaceAssert and registered. Its
                /// text gives one marketplace's name for that internal ID as an example.
                /// </summary>
                public static readonly Allgemeines MarketplaceInternalIdIsMissing = new Allgemeines(11089,
                  "MarketplaceInternalIdIsMissing",
                  ErrorValue.MarketplaceAssert,
                  "Das Produkt hat auf dem Marktplatz (noch) keine interne ID.<br>Die Bezeichnung für diese ID ist je nach Marktplatz unterschiedlich,<br>bei OTTO Market z.B. heißt diese \"MOIN\" und muss bei jedem Produktdatenrequest angegeben werden.");

                public static readonly Allgemeines DeliveryTimeTooLong = new Allgemeines(11090, "DeliveryTimeTooLong",
                  ErrorValue.MarketplaceAssert,
                  "Die Lieferzeit für diesen Artikel ist zu lang.<br>Der Marktplatz erlaubt nur Artikel mit kürzeren Lieferzeiten.<br>Für mehr Informationen wenden Sie sich an den Händleransprechpartner des Marktplatzes.");

                /// <summary>
                /// Catch-all for the 11xxx range. It is registered and typed MarketplaceError but
                /// has no description, so ToString shows the placeholder.
                /// </summary>
                public static readonly Allgemeines UnknownArticleAllgemeines = new Allgemeines(11999, "UnknownArticleAllgemeines",
                  ErrorValue.MarketplaceError);
            }

            #endregion

            #region Beschreibungen

            /// <summary>
            /// Description-text errors, codes 12001 to 12011 plus the catch-all 12999. The
            /// forwarding constructors mirror those of Allgemeines.
            /// </summary>
            public class Beschreibungen : Artikel
            {
                private Beschreibungen(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Beschreibungen(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Beschreibungen(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Beschreibungen(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Beschreibungen(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Beschreibungen(int code, string message, ErrorValue type, string description,
                  bool    lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Beschreibungen(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                public static readonly Beschreibungen DescriptionNotFound = new Beschreibungen(12001,
                  "DescriptionNotFound",
                  "Der Artikel hat keine Beschreibung, es wird jedoch zwingend eine Beschreibung für die Anlegung via API benötigt. Bitte legen Sie eine Beschreibung für den Artikel in der Wawi an.");

                public static readonly Beschreibungen DescriptionTooSmall = new Beschreibungen(12002,
                  "DescriptionTooSmall",
                  "Die Beschreibung ist zu kurz. Bitte verlängern Sie die Beschreibung des Artikels in der Wawi (wie lang diese mindestens sein muss erfahren Sie vom Händlerservice des Marktplatzes).");

                public static readonly Beschreibungen DescriptionTooLong = new Beschreibungen(12003, "DescriptionTooLong",
                  "Die Beschreibung ist zu lang. Bitte verkürzen Sie die Beschreibung des Artikels in der Wawi (wie lang diese maximal sein darf erfahren Sie vom Händlerservice des Marktplatzes).");

                /// <summary>
                /// DescriptionNotSupportsHtml and ShortDescriptionNotSupportsHtml share
                /// Links.StringNotSupportsHtml. ToString does not print the link, because it prints
                /// only the message, code, type, description and extras.
                /// </summary>
                public static readonly Beschreibungen DescriptionNotSupportsHtml = new Beschreibungen(12004,
                  "DescriptionNotSupportsHtml",
                  "Die Beschreibung enthält HTML, der Marktplatz akzeptiert jedoch kein HTML in der Artikelbeschreibung.<br>Sie können entsprechende HTML - Elemente automatisch von unicorn 2 ausfiltern lassen, die Einstellung hierzu finden Sie in den erweiterten Shopeinstellungen von unicorn 2.",
                  Links.StringNotSupportsHtml);

                public static readonly Beschreibungen DescriptionNotSupportsCss = new Beschreibungen(12005,
                  "DescriptionNotSupportsCss",
                  "Die Beschreibung enthält CSS, der Marktplatz akzeptiert jedoch kein CSS in der Artikelbeschreibung.<br>Bitte entfernen Sie die CSS-Elemente aus der Beschreibung in der Wawi.");

                public static readonly Beschreibungen DescriptionNotSupportsJs = new Beschreibungen(12006,
                  "DescriptionNotSupportsJs",
                  "Die Beschreibung enthält JavaScript, der Marktplatz akzeptiert jedoch kein JavaScript in der Artikelbeschreibung.<br>Bitte entfernen Sie die JavaScript-Elemente aus der Beschreibung in der Wawi.");

                public static readonly Beschreibungen DescriptionNotSupportsFrames = new Beschreibungen(12007,
                  "DescriptionNotSupportsFrames",
                  "Die Beschreibung enthält HTML - Frames, der Marktplatz akzeptiert jedoch keine Frames in der Artikelbeschreibung.<br>Bitte entfernen Sie die Frames aus der Beschreibung in der Wawi.");

                public static readonly Beschreibungen ShortDescriptionTooLong = new Beschreibungen(12008,
                  "ShortDescriptionTooLong",
                  "Die Kurzbeschreibung ist zu lang. Bitte verkürzen Sie die Beschreibung des Artikels in der Wawi (wie lang diese maximal sein darf erfahren Sie vom Händlerservice des Marktplatzes).");

                public static readonly Beschreibungen ShortDescriptionNotSupportsHtml = new Beschreibungen(12009,
                  "ShortDescriptionNotSupportsHtml",
                  "Die Kurzbeschreibung enthält HTML, der Marktplatz akzeptiert jedoch kein HTML in der Artikelkurzbeschreibung.<br>Sie können entsprechende HTML - Elemente automatisch von unicorn 2 ausfiltern lassen, die Einstellung hierzu finden Sie in den erweiterten Shopeinstellungen von unicorn 2.",
                  Links.StringNotSupportsHtml);

                public static readonly Beschreibungen ArticleHasNoSupportedLanguageDescription = new Beschreibungen(12010,
                  "ArticleHasNoSupportedLanguageDescription",
                  "Der Artikel hat keine Beschreibung (bzw. diese ist nicht lang genug) in einer erlaubten Sprache, es wird jedoch zwingend eine Beschreibung mit entsprechender Länge (mind. 100 Zeichen) in einer erlaubten Sprache für die Anlegung via API benötigt.");

                public static readonly Beschreibungen ArticleHasNoSupportedLanguageShortDescription = new Beschreibungen(
                  12011,
                  "ArticleHasNoSupportedLanguageShortDescription",
                  "Der Artikel hat keine Kurzbeschreibung (bzw. diese ist nicht lang genug) in einer erlaubten Sprache, es wird jedoch zwingend eine Kurzbeschreibung mit entsprechender Länge (mind. 100 Zeichen) in einer erlaubten Sprache für die Anlegung via API benötigt.");

                /// <summary>
                /// Catch-all for 12xxx, built from code and message only, so its ErrorType is
                /// MarketplaceError by way of Artikel.
                /// </summary>
                public static readonly Beschreibungen UnknownDescriptionBeschreibungen =
                  new Beschreibungen(12999, "UnknownDescriptionBeschreibungen");
            }

            #endregion

            #region Preise

            /// <summary>
            /// Price errors, codes 13001 to 13026 plus the catch-all 13999.
            /// </summary>
            public class Preise : Artikel
            {
                private Preise(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Preise(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Preise(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Preise(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Preise(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Preise(int code, string message, ErrorValue type, string description, bool lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Preise(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                /// <summary>
                /// PriceNotFound (13001) is unregistered and has no description.
                /// </summary>
                public static readonly Preise PriceNotFound = new Preise(13001, "PriceNotFound", false);

                public static readonly Preise ArticleNotSupportsPrice = new Preise(13002, "ArticleNotSupportsPrice",
                  "Dieser Artikel unterstützt keinen Preis.");

                public static readonly Preise PriceMustBeGreater0 = new Preise(13003, "PriceMustBeGreater0",
                  "Der Artikelpreis (ggf. Sonderpreise und/oder Kategorie-, bzw. Kundengruppenrabatte beachten) muss größer 0,00 EUR sein.<br>Bitte vergeben Sie einen höheren Preis in der Wawi.");

                public static readonly Preise CurrencyNotFound = new Preise(13004, "CurrencyNotFound",
                  "Es wurde keine (gültige) Währung übergeben.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Preise CurrencyNotAllowed = new Preise(13005, "CurrencyNotAllowed",
                  "Mindestens eine der übergebenen Währungen wird von diesem Marktplatz nicht unterstützt.<br>Bitte wenden Sie sich an den Händlersupport des Marktplatzes und erfragen Sie die unterstützen Währungen, danach entfernen Sie bitte nicht unterstützte Währungen im Artikel in der Wawi.");

                public static readonly Preise CurrencyInvalid = new Preise(13006, "CurrencyInvalid",
                  "Es wurde eine ungültige Währung übergeben.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Preise ArticleNotSupportsPriceReduced = new Preise(13007,
                  "ArticleNotSupportsPriceReduced",
                  "Der Artikel hat einen Sonderpreis, der Marktplatz unterstütz für diesen Artikel jedoch keine Sonderpreise.");

                public static readonly Preise ReducedPriceMustBeSmallerNormalPrice = new Preise(13008,
                  "ReducedPriceMustBeSmallerNormalPrice",
                  "Der Sonderpreis ist höher, als der reguläre Artikelpreis.<br>Dies ist auf diesem Marktplatz nicht erlaubt, bitte setzen Sie den Sonderpreis des Artikels unter den regulären Preis oder entfernen Sie den Sonderpreis in der Wawi.");

                public static readonly Preise ReducedPriceMustBeGreater0 = new Preise(13009,
                  "ReducedPriceMustBeGreater0",
                  "Der Sonderpreis muss größer 0,00 EUR sein.<br>Bitte vergeben Sie einen höheren Sonderpreis in der Wawi.");

                /// <summary>
                /// ReducedPriceMustBeSmaller10000, UvpMustBeSmaller10000 and
                /// PriceMustBeSmaller10000 state a ceiling of 9,999.99 EUR in their text. Nothing
                /// in this class compares an amount.
                /// </summary>
                public static readonly Preise ReducedPriceMustBeSmaller10000 = new Preise(13010,
                  "ReducedPriceMustBeSmaller10000",
                  "Der Sonderpreis darf auf diesem Marktplatz höchstens 9.999,99 EUR betragen.");

                public static readonly Preise ArticleNotSupportsUvp = new Preise(13011, "ArticleNotSupportsUvp",
                  "Der Marktplatz unterstütz keinen UVP.");

                public static readonly Preise UvpMustBeGreaterNormalPrice = new Preise(13012,
                  "UvpMustBeGreaterNormalPrice",
                  "Der UVP muss größer als der reguläre Preis sein. Bitte erhöhen Sie den UVP, bzw. entfernen Sie den UVP in der Wawi.");

                public static readonly Preise UvpMustBeGreater0 = new Preise(13013, "UvpMustBeGreater0",
                  "Der UVP muss größer 0,00 EUR sein.<br>Bitte vergeben Sie einen höheren UVP in der Wawi oder entfernen Sie den UVP.");

                public static readonly Preise UvpMustBeSmaller10000 = new Preise(13014, "UvpMustBeSmaller10000",
                  "Der UVP darf auf diesem Marktplatz höchstens 9.999,99 EUR betragen.");

                public static readonly Preise InvalidBasepriceUnit = new Preise(13015, "InvalidBasepriceUnit",
                  "Die Grundpreiseinheit ist nicht korrekt.<br>Bitte vergeben Sie nur solche Grundpreiseinheiten, die gesetzlich zwingend nötig (!) sind und keine freiwilligen, zusätzlichen Grundpreise.",
                  Links.InvalidBasepriceUnit);

                public static readonly Preise InvalidBasepriceVolume = new Preise(13016, "InvalidBasepriceVolume",
                  "Der Grundpreiswert (also das Volumen) ist nicht gültig für diesen Marktplatz.<br>Bitte notieren Sie sich den entsprechenden Wert, sowie die Grundpreiseinheit und erfahren Sie beim Händlersupport des jeweiligen Marktplatzes, wie der Wert richtigerweise aussehen sollte.<br>Passen Sie danach Ihre Grundpreisangaben zum Artikel in der Wawi entsprechend an.");

                public static readonly Preise ArticleNotSupportsBaseprice = new Preise(13017,
                  "ArticleNotSupportsBaseprice",
                  "Für diesen Artikel sind keine Grundpreise erlaubt.");

                public static readonly Preise TaxError = new Preise(13018, "TaxError",
                  "Der Steuersatz ist für diesen Artikel nicht korrekt.<br>Bitte überprüfen Sie den Steuersatz des Artikels und wenden Sie sich an den Händlersupport des Marktplatzes zur Klärung. Ggf. ist Ihre Händleraccount nicht für diesen Steuersatz freigeschaltet (ggf. weil abweichende Landesangaben in Händler-Impressum).");

                public static readonly Preise BasepriceUnitIsMissing = new Preise(13019, "BasepriceUnitIsMissing",
                  "Die Grundpreiseinheit, bzw. der Grundpreis fehlt für diesen Artikel. Der Marktplatz erwartet jedoch zwingend entsprechende Angaben für diesen Artikel.<br>Bitte tragen Sie die fehlenden Angaben in der Wawi nach (bzw. korrigieren Sie falsche Angaben).");

                public static readonly Preise PriceTooHigh = new Preise(13020, "PriceTooHigh",
                  "Der Preis ist zu hoch. Ein so hoher Artikelpreis ist auf diesem Marktplatz nicht zugelassen.<br>Bitte erkundigen Sie sich beim Marktplatz über das derzeitige Limit.");

                public static readonly Preise PriceTooLow = new Preise(13021, "PriceTooLow",
                  "Der Preis ist zu gering. Ein so geringer Artikelpreis ist auf diesem Marktplatz nicht zugelassen.<br>Bitte erkundigen Sie sich beim Marktplatz über das derzeitige Limit.");

                public static readonly Preise PriceMustBeSmaller10000 = new Preise(13022, "PriceMustBeSmaller10000",
                  "Der Artikelpreis darf auf diesem Marktplatz höchstens 9.999,99 EUR betragen.");

                public static readonly Preise InvalidBasePrice = new Preise(13023, "InvalidBasePrice",
                  "Der Grundpreis ist ungültig, entweder fehlen Angaben (Einheit, Inhalt, Referenzmenge) oder es wurden falschen Angaben (zB falsche Einheiten, die nicht grundpreispflichtig sind) angegeben.");

                public static readonly Preise ReducedPriceMustHaveStartAndEndDate = new Preise(13024,
                  "ReducedPriceMustHaveStartAndEndDate",
                  "Wenn Sie einen Sonderpreis angeben möchten, verlangt der Marktplatz von Ihnen zwingend (!) ein Start- sowie ein Enddatum für den Sonderpreis.");

                public static readonly Preise ReducedPriceEndDateBeforeStartDate = new Preise(13025,
                  "ReducedPriceEndDateBeforeStartDate",
                  "Das Enddatum für den Sonderpreis liegt vor dem Startdatum. Das ist so nicht gültig. Das Enddatum muss zwingend NACH dem Startdatum liegen.");

                /// <summary>
                /// PriceTooBigReduction names a drop to 50 percent or less of the previous price as
                /// the usual rejection threshold. Example: a price of 20.00 lowered to 10.00 or
                /// below is such a drop.
                /// </summary>
                public static readonly Preise PriceTooBigReduction = new Preise(13026, "PriceTooBigReduction",
                  "Der neue Preis ist (im Vergleich zum vorherigen Preis) zu gering. Preise die 50% oder weniger als der vorherige Preis des gleichen Angebotes sind, werden von vielen Marktplätzen abgelehnt.<br>Bitt erkundigen Sie sich beim Marktplatz für weitere Informationen.");

                /// <summary>
                /// Catch-all for 13xxx, typed MarketplaceError and without a description.
                /// </summary>
                public static readonly Preise UnknownPricePreise =
                  new Preise(13999, "UnknownPricePreise", ErrorValue.MarketplaceError);
            }

            #endregion

            #region Bild

            /// <summary>
            /// Picture errors, codes 14001 to 14030 plus the catch-all 14999. Codes 14025 to 14027
            /// are not used by any field here.
            /// </summary>
            public class Bilder : Artikel
            {
                private Bilder(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Bilder(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Bilder(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Bilder(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Bilder(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Bilder(int code, string message, ErrorValue type, string description, bool lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Bilder(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                public static readonly Bilder ArticleDoesntSupportPictures = new Bilder(14001,
                  "ArticleDoesntSupportPictures",
                  "Der Artikel unterstützt keine Bilder im Marktplatz.<br>Bitte entfernen Sie des Artikels.<br>Für weitere Informationen wenden Sie sich an den Händlerservice des Marktplatzes mit Informationen zum betroffenen Artikel.");

                public static readonly Bilder PictureNotFound = new Bilder(14002, "PictureNotFound",
                  "Das von unicorn 2 angeforderte Bild wurde nicht zum Artikel gefunden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Bilder NoPictureBytesAllowed = new Bilder(14003, "NoPictureBytesAllowed",
                  "Dieser Marktplatz unterstützt keine lokalen Bilder, sonder nur solche die vorher hochgeladen wurden und in der Wawi als Mediendatei mit URL hinterlegt sind.<br>Bitte entfernen Sie alle lokalen Bilder aus dem Artikel und laden diese manuell hoch und legen diese danach als Mediendatei mit URL Angabe in der Wawi an.");

                public static readonly Bilder NoPictureUrlAllowed = new Bilder(14004, "NoPictureUrlAllowed",
                  "Dieser Marktplatz unterstütz keine Bilder die via URL geladen werden müssen (Mediendateien), sondern nur lokale Bilder, die direkt zum Marktplatz gesendet werden.<br>Bitte entfernen Sie alle Mediendateien-Bilder und laden diese manuell herunter. Danach fügen Sie diese als reguläre Bilder im Artikel in der Wawi ein.");

                public static readonly Bilder ReplacingPictureNotFound = new Bilder(14005, "ReplacingPictureNotFound",
                  "Ein zu ersetzendes Bild wurde nicht im Artikel gefunden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                /// <summary>
                /// Max3PicturesAllowed to Max10PicturesAllowed (14006 to 14009) carry the limit
                /// only in their name and text and are unregistered.
                /// </summary>
                public static readonly Bilder Max3PicturesAllowed = new Bilder(14006, "Max3PicturesAllowed",
                  "Der Marktplatz unterstützt maximal 3 Bilder je Artikel. Bitte entfernen Sie weitere Bilder im Artikel in der Wawi.", false);

                public static readonly Bilder Max5PicturesAllowed = new Bilder(14007, "Max5PicturesAllowed",
                  "Der Marktplatz unterstützt maximal 5 Bilder je Artikel. Bitte entfernen Sie weitere Bilder im Artikel in der Wawi.", false);

                public static readonly Bilder Max8PicturesAllowed = new Bilder(14008, "Max8PicturesAllowed",
                  "Der Marktplatz unterstützt maximal 8 Bilder je Artikel. Bitte entfernen Sie weitere Bilder im Artikel in der Wawi.", false);

                public static readonly Bilder Max10PicturesAllowed = new Bilder(14009, "Max10PicturesAllowed",
                  "Der Marktplatz unterstützt maximal 10 Bilder je Artikel. Bitte entfernen Sie weitere Bilder im Artikel in der Wawi.", false);

                public static readonly Bilder PictureCouldntBeLoadetFromUrl = new Bilder(14010,
                  "PictureCouldntBeLoadetFromUrl",
                  "Der Marktplatz konnte ein Bild des Artikels nicht von der URL herunterladen. Bei Mediendateien prüfen Sie bitte, ob alle hinterlegten Mediendateien noch erreichbar sind und entfernen ggf. verwaiste Inhalte.<br>Sollte der Artikel keine hinterlegten Mediendateien haben, wird ggf. gerade einer der unicorn 2 Storage Server für Bilder überarbeitet. Dieser wird danach automatisch wieder online gehen und der Artikel danach selbstständig geupdatet - Sie müssen in diesem Fall nichts weiter tun.");

                /// <summary>
                /// The seven PictureFormatNotAllowed entries (14011 to 14017) differ only in the
                /// format named in message and text, and each one points to Links.FixPicture.
                /// </summary>
                public static readonly Bilder PictureFormatNotAllowedJpg = new Bilder(14011,
                  "PictureFormatNotAllowedJpg",
                  "Dieser Marktplatz unterstütz keine Bilder mit dem Format JPG.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                  Links.FixPicture);

                public static readonly Bilder PictureFormatNotAllowedPng = new Bilder(14012,
                  "PictureFormatNotAllowedPng",
                  "Dieser Marktplatz unterstütz keine Bilder mit dem Format PNG.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                  Links.FixPicture);

                public static readonly Bilder PictureFormatNotAllowedBmp = new Bilder(14013,
                  "PictureFormatNotAllowedBmp",
                  "Dieser Marktplatz unterstütz keine Bilder mit dem Format BMP.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                  Links.FixPicture);

                public static readonly Bilder PictureFormatNotAllowedTif = new Bilder(14014,
                  "PictureFormatNotAllowedTif",
                  "Dieser Marktplatz unterstütz keine Bilder mit dem Format TIF.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                  Links.FixPicture);

                public static readonly Bilder PictureFormatNotAllowedGif = new Bilder(14015,
                  "PictureFormatNotAllowedGif",
                  "Dieser Marktplatz unterstütz keine Bilder mit dem Format GIF.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                  Links.FixPicture);

                public static readonly Bilder PictureFormatNotAllowedIco = new Bilder(14016,
                  "PictureFormatNotAllowedIco",
                  "Dieser Marktplatz unterstütz keine Bilder mit dem Format ICO.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                  Links.FixPicture);

                public static readonly Bilder PictureFormatNotAllowedUnknown = new Bilder(14017,
                  "PictureFormatNotAllowedUnknown",
                  "Der Artikel hat Bilder mit einem unbekannten Format, welches der Marktplatz nicht unterstützt.<br> Bitte entfernen Sie entsprechende Bilder in der Wawi, konvertieren diese manuell in ein vom Marktplatz unterstütztes Format (diese erfahren Sie vom Händlerservice des Marktplatzes) und fügen Sie diese wieder hinzu.",
                  Links.FixPicture);

                public static readonly Bilder PictureCouldntBeStored = new Bilder(14018, "PictureCouldntBeStored",
                  "Der Artikel hat Bilder die nicht hochgeladen werden konnten.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Bilder ArticleAlreadyGotPicture = new Bilder(14019,
                  "ArticleAlreadyGotPicture",
                  "Der Artikel (oder seine Varianten) hat doppelte Bilder. Bitte entfernen Sie die Dubletten in der Wawi.", false);

                public static readonly Bilder ArticleMustHaveAtLeastOnePicture = new Bilder(14020,
                  "ArticleMustHaveAtLeastOnePicture",
                  "Der Artikel hat keine Bilder, der Marktplatz erlaubt jedoch nur Artikel mit mindestens einem Bild.<br>Bitte fügen Sie mindestens ein Bild zum Artikel in der Wawi hinzu.<br>Ggf. kann dieses Bild und DummyImage oder Ihr Firmenlogo sein, bitte sprechen Sie dies vorher (!) mit dem Händlerservice des Marktplatzes ab.");

                public static readonly Bilder GotNoPictureUrlOrBytes = new Bilder(14021, "GotNoPictureUrlOrBytes",
                  "Mindestens ein Bild konnte nicht von der URL (Mediendatei oder unicorn 2 Storage Server) heruntergeladen werden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Bilder ArticleNotVisibleWithoutPictures = new Bilder(14022,
                  "ArticleNotVisibleWithoutPictures",
                  "Der Artikel kann nicht kaufbar, bzw. sichtbar geschaltet werden, wenn er keine Bilder besitzt.<br>Bitte fügen Sie mindestens ein Bild zum Artikel in der Wawi hinzu.<br>Ggf. kann dieses Bild und DummyImage oder Ihr Firmenlogo sein, bitte sprechen Sie dies vorher (!) mit dem Händlerservice des Marktplatzes ab.");

                /// <summary>
                /// PictureDatasizeIsToBig (14023) is about file size, while PictureSizeIsToBig
                /// (14028) is about resolution. The two are separate codes with separate texts.
                /// </summary>
                public static readonly Bilder PictureDatasizeIsToBig = new Bilder(14023,
                  "PictureDatasizeIsToBig",
                  "Mindestens ein Bild des Artikels ist zu groß (Dateigröße). Bitte löschen Sie das Bild im Artikel in der Wawi, verkleinern es danach manuell und importieren das verkleinerte Bild wieder zum Artikel in der Wawi.",
                  Links.FixPicture);

                /// <summary>
                /// PictureAlreadyUploaded is informational and unregistered. Its text tells the
                /// user that nothing needs to be done.
                /// </summary>
                public static readonly Bilder PictureAlreadyUploaded = new Bilder(14024,
                  "PictureAlreadyUploaded", "Das Bild ist bereits hochgeladen, es muss nichts weiter getan werden.", false);

                public static readonly Bilder
                  PictureSizeIsToBig = new Bilder(14028, "PictureSizeIsToBig",
                    "Mindestens ein Bild des Artikels ist zu groß (Auflösung). Die meisten Marktplätze arbeiten mit einer maximalen Auflösungsgröße für Bilder von 1024 x 1024 Pixeln. Bitte löschen Sie das Bild im Artikel in der Wawi, verkleinern es danach manuell und importieren das verkleinerte Bild wieder zum Artikel in der Wawi.",
                    Links.FixPicture);

                public static readonly Bilder TooMuchPictures = new Bilder(14029,
                  "TooMuchPictures",
                  "Sie haben probiert mehr Bilder für diesen Artikel hochzuladen, als der Marktplatz erlaubt. Bitte informieren Sie sich beim Marktplatz, wieviel Bilder maximal im Artikel per API erlaubt sind und entfernen Sie weitere Bilder im Artikel in der Wawi.");

                public static readonly Bilder PictureDeletionNotAllowed = new Bilder(14030, "PictureDeletionNotAllowed",
                  "Dieser Marktplatz erlaubt keine Löschung von Bildern via API");

                /// <summary>
                /// Catch-all for 14xxx, typed MarketplaceError and without a description.
                /// </summary>
                public static readonly Bilder UnknownPictureBilder =
                  new Bilder(14999, "UnknownPictureBilder", ErrorValue.MarketplaceError);
            }

            #endregion

            #region Variante

            /// <summary>
            /// Variant errors, codes 15001 to 15026 plus the catch-all 15999.
            /// </summary>
            public class Varianten : Artikel
            {
                private Varianten(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Varianten(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Varianten(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Varianten(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Varianten(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Varianten(int code, string message, ErrorValue type, string description, bool lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Varianten(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                /// <summary>
                /// ArticleHasNoVariants, like VariantValueMissing further down, is an unregistered
                /// message-only entry.
                /// </summary>
                public static readonly Varianten ArticleHasNoVariants = new Varianten(15001, "ArticleHasNoVariants", false);

                public static readonly Varianten ArticleDoesntSupportVariants = new Varianten(15002,
                  "ArticleDoesntSupportVariants", "Dieser Artikel unterstützt keine Varianten laut Marktplatz.");

                public static readonly Varianten ArticleDoesntSupportsMultiVariants = new Varianten(15003,
                  "ArticleDoesntSupportsMultiVariants",
                  "Der Artikel unterstützt keine mehrdimensionalen Varianten, also Varianten mit mehr als einer Eigenschaft (z.B. Größe und Farbe).<br>Bitte wenden Sie sich an den Händlersupport des Marktplatzes um weitere Informationen oder ggf. eine Freischaltung hierzu zu erhalten.");

                public static readonly Varianten Max3VariantPropertiesAllowed = new Varianten(15004, "Max3VariantPropertiesAllowed",
                  "Es sind maximal 3 Variantendefinitionen (z.B. Farbe) erlaubt.");

                public static readonly Varianten Max5VariantPropertiesAllowed = new Varianten(15005, "Max5VariantPropertiesAllowed",
                  "Es sind maximal 5 Variantendefinitionen (z.B. Farbe) erlaubt.");

                public static readonly Varianten Max8VariantPropertiesAllowed = new Varianten(15006, "Max8VariantPropertiesAllowed",
                  "Es sind maximal 8 Variantendefinitionen (z.B. Farbe) erlaubt.");

                public static readonly Varianten Max10VariantPropertiesAllowed = new Varianten(15007, "Max10VariantPropertiesAllowed",
                  "Es sind maximal 10 Variantendefinitionen (z.B. Farbe) erlaubt.");

                public static readonly Varianten ParentNotFound = new Varianten(15008, "ParentNotFound",
                  "Der Vaterartikel wurde nicht gefunden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Varianten VariantNotFound = new Varianten(15009, "VariantNotFound",
                  ErrorValue.MarketplaceError,
                  "Die zu updatenden Variante wurde nicht gefunden.<br>Der Artikel muss nun manuell im Marktplatz, sowie danach in der unicorn 2 Datenbank gelöscht und dann von unicorn 2 erneut angelegt werden.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Varianten VariantNoIsNotUnique = new Varianten(15010, "VariantNoIsNotUnique",
                  ErrorValue.MarketplaceError,
                  "Die Variantenartikelnummer ist nicht eindeutig. Der Marktplatz verlangt jedoch eindeutige Artikelnummern, auch zwischen Artikeln und Varianten.<br>Bitte ändern Sie die Varianten-Artikelnummern in der Wawi ab, sodass alle (Varianten-)Artikelnummern eindeutig sind.");

                public static readonly Varianten VariantPropertyAlreadyInserted = new Varianten(15011,
                  "VariantPropertyAlreadyInserted",
                  "Die Variantendefinitionen (z.B. Farbe) zu diesem Artikel wurden bereits angelegt.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Varianten VariantValueAlreadyInserted = new Varianten(15012,
                  "VariantValueAlreadyInserted",
                  "Eine Variante mit den gleichen Werten (z.B. grün) wurde bereits in Ihrem Sortiment auf dem Marktplatz angelegt.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Varianten VariantPropertyMissing = new Varianten(15013, "VariantPropertyMissing",
                  "Eine benötigte Variantendefinition (z.B. Farbe) fehlt.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Varianten VariantValueMissing = new Varianten(15014, "VariantValueMissing", false);

                /// <summary>
                /// ArticleHasToMuchEigenschaften passes true explicitly, which is the default. Its
                /// text counts combined variant values as the product of the value counts per
                /// definition. Example: 5 colours times 4 sizes times 3 materials gives 60,
                /// measured against the stated maximum of 10,000.
                /// </summary>
                public static readonly Varianten ArticleHasToMuchEigenschaften = new Varianten(15015,
                  "ArticleHasToMuchEigenschaften",
                  "Der Artikel hat zu viele (kombinierte) Variantenwerte (z.B. grün). unicorn 2 unterstützt maximal 10.000 Variantenwerte, manche Marktplätze erlauben jedoch weitaus weniger Variantenwerte (z.B: max. 2000, wobei jede Eigenschaft max. 80 Werte haben darf).<br>Einge genaue Information, wieviel Variantenwerte der Marktplatz unterstützt, erhalten Sie vom Händlerservice des Marktplatzes.<br>Die Anzahl der kombinierten Variantenwerte errechnet sich aus der Summe der Werte der ersten Variantendefinition (z.B. Farbe) multipliziert mit der Summe der zweiten Variantendefinition (z.B. Größe) multipliziert mit der Summe der dritten Variantendefinition (z.B. Material) und so weiter.",
                  true);

                public static readonly Varianten PropertyNotAllowedOnArticleWithVariants = new Varianten(
                  15016, "PropertyNotAllowedOnArticleWithVariants",
                  "Es wurde eine Eigenschaft des Artikel per API übergeben, die für Artikel mit Varianten nicht zulässig ist.<br>Bitte eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                public static readonly Varianten PropertyChangeNotAllowed = new Varianten(15017,
                  "PropertyChangeNotAllowed",
                  "Eine nachträgliche Veränderung der Variantendefinitionen per API wird vom Marktplatz nicht unterstützt.");

                public static readonly Varianten VariantShopIdMissing = new Varianten(15018, "VariantShopIdMissing",
                  ErrorValue.MarketplaceError,
                  "Die ID der Varianten im Marktplatz wurde nicht übermittelt.<br>Bitte lassen Sie dies Ihren Servicepartner erledigen, alternativ eröffnen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter.",
                  Links.TicketErstellen);

                /// <summary>
                /// VariantWasSuppressed uses the typed form with false, like
                /// Allgemeines.ArticleWasSuppressed.
                /// </summary>
                public static readonly Varianten VariantWasSuppressed =
                  new Varianten(15019, "VariantWasSuppressed", ErrorValue.MarketplaceError, false);

                /// <summary>
                /// VariantCountWasDifferentFromVariantValueCount (15020) is what TryGetUnknownError
                /// returns for the Eigenschaften and EigenschaftWerte count text. It has its own
                /// Links entry.
                /// </summary>
                public static readonly Varianten VariantCountWasDifferentFromVariantValueCount = new Varianten(15020, "VariantCountWasDifferentFromVariantValueCount",
                  "Die Anzahl der Eigenschaftswerte unterscheidet sich von der summierten Anzahl der für die Variantendefinitionen zu erwartenden Werte.<br />Dies kann durch einen Fehler in der Datenbank auftreten oder durch Variationskombinationen, deren Kinder selbst noch einmal eigenständige Varianten (z.B. Freitexte) haben.<br />Variationskombinationen mit eigenständigen Varianten werden von unicorn 2 derzeit nicht unterstützt.",
                  Links.VariantCountWasDifferentFromVariantValueCount);

                public static readonly Varianten ArticleHasSameVariants = new Varianten(15021, "ArticleHasSameVariants",
                  "Der Artikel hat mehrere gleiche Varianten.<br />Dies kann beispielsweise durch Freitexte geschehen, wenn der Marktplatz keine Freitext-Varianten unterstützt.<br />Ob der Marktplatz Freitext-Varianten oder Freitext-Variationskombinationen unterstützt, erfahren Sie vom Händlerservice des Marktplatzes.");

                public static readonly Varianten VariantDeletionNotAllowed =
                  new Varianten(15022, "VariantDeletionNotAllowed",
                    "Das Löschen einer einzelnen Variante aus dem Artikel wird vom Marktplatz nicht unterstützt.<br>Bitte löschen Sie den kompletten Artikel im Marktplatz und lassen Sie diesen via unicorn 2 Oberfläche (Artikelsuche -> Artikeldetails)<br>erneut anlegen.");

                /// <summary>
                /// VariantNotAllowedAsSingleArticle is informational and unregistered. Its text
                /// says the variants are created inside the parent article instead.
                /// </summary>
                public static readonly Varianten VariantNotAllowedAsSingleArticle = new Varianten(15023,
                  "VariantNotAllowedAsSingleArticle",
                  "Dieser Marktplatz erlaubt Varianten nicht als einzelne Artikel. unicorn legt die Varianten daher normal innerhalb des Vaterartikels an. Es ist NICHTS weiter zu beachten / zu tun.", false);

                /// <summary>
                /// VariantParentNotAllowed and VariantChildWithourParentNotAllowed are
                /// MarketplaceAssert entries for two opposite marketplace rules: one forbids parent
                /// articles, the other forbids children without a parent.
                /// </summary>
                public static readonly Varianten VariantParentNotAllowed = new Varianten(15024, "VariantParentNotAllowed",
                  ErrorValue.MarketplaceAssert,
                  "Dieser Marktplatz erlaubt keine Vaterartikel.<br /> Bitte entfernen Sie den Webshop-Aktiv-Haken für den Vaterartikel in der JTL-Wawi,<br /> sodass nur die hochzuladenden Variationskombinationen den Webshop-Aktiv-Haken gesetzt haben.");

                /// <summary>
                /// VariantNotActiveForThisShop mirrors Allgemeines.ArticleNotActiveForThisShop:
                /// message only, unregistered.
                /// </summary>
                public static readonly Varianten VariantNotActiveForThisShop =
                  new Varianten(15025, "VariantNotActiveForThisShop", false);

                public static readonly Varianten VariantChildWithourParentNotAllowed = new Varianten(15026,
                  "VariantChildWithourParentNotAllowed", ErrorValue.MarketplaceAssert,
                  "Dieser Marktplatz erlaubt keine Kindartikel ohne Vater.<br /> Bitte setzen Sie den Webshop-Aktiv-Haken für den Vaterartikel in der JTL-Wawi,<br /> sodass sowohl Kindartikel, als auch Vaterartikel den Webshophaken gesetzt haben.");

                /// <summary>
                /// Catch-all for 15xxx, typed MarketplaceError and without a description.
                /// </summary>
                public static readonly Varianten UnknownVariantVarianten =
                  new Varianten(15999, "UnknownVariantVarianten", ErrorValue.MarketplaceError);
            }

            #endregion

            #region Attribut

            /// <summary>
            /// Attribute, Merkmal and cross-selling errors, codes 16001 to 16021 plus the catch-all
            /// 16999.
            /// </summary>
            public class Attribute : Artikel
            {
                private Attribute(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Attribute(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Attribute(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Attribute(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Attribute(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Attribute(int code, string message, ErrorValue type, string description, bool lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Attribute(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                public static readonly Attribute ArticleDoesntSupportAttribute = new Attribute(16001,
                  "ArticleDoesntSupportAttribute", "Der Artikel unterstützt keine Attribute.");

                public static readonly Attribute AttributePropertyMissing = new Attribute(16002,
                  "AttributePropertyMissing", "Ein Attributtitel fehlt.");

                public static readonly Attribute AttributeValueMissing =
                  new Attribute(16003, "AttributeValueMissing", "Ein Attributwert fehlt.");

                public static readonly Attribute AttributeAlreadyInserted = new Attribute(16004,
                  "AttributeAlreadyInserted",
                  "Das Attribut wurde bereits angelegt. Bitte entfernen Sie ggf. doppelte Attribue im Artikel.");

                public static readonly Attribute InvalidAttributeProperty = new Attribute(16005,
                  "InvalidAttributeProperty",
                  "Ein Attributtitel des Artikels ist ungültig.");

                public static readonly Attribute InvalidAttributeValue = new Attribute(16006,
                  "InvalidAttributeValue",
                  "Ein Attributwert des Artikels ist ungültig.");

                public static readonly Attribute ArticleDoesntSupportMerkmale = new Attribute(16007,
                  "ArticleDoesntSupportMerkmale", "Der Artikel unterstützt keine Merkmale.");

                public static readonly Attribute MerkmalPropertyMissing =
                  new Attribute(16008, "MerkmalPropertyMissing", "Ein Merkmaltitel fehlt.");

                public static readonly Attribute MerkmalValueMissing =
                  new Attribute(16009, "MerkmalValueMissing", "Ein Merkmalwert fehlt.");

                public static readonly Attribute MerkmalAlreadyInserted = new Attribute(16010, "MerkmalAlreadyInserted",
                  "Das Merkmal wurde bereits angelegt. Bitte entfernen Sie ggf. doppelte Merkmale im Artikel.");

                public static readonly Attribute InvalidMerkmalProperty = new Attribute(16011,
                  "InvalidMerkmalProperty",
                  "Ein Merkmaltitel des Artikels ist ungültig.");

                public static readonly Attribute InvalidMerkmalValue = new Attribute(16012, "InvalidMerkmalValue",
                  "Ein Merkmalwert des Artikels ist ungültig.");

                /// <summary>
                /// ArticleDoesntSupportCrossSelling has only a code and message, so its ToString
                /// description is the placeholder.
                /// </summary>
                public static readonly Attribute ArticleDoesntSupportCrossSelling =
                  new Attribute(16013, "ArticleDoesntSupportCrossSelling");

                public static readonly Attribute CrossSellingAndArticleMustBeDifferent = new Attribute(16014,
                  "CrossSellingAndArticleMustBeDifferent", "Der Artikel unterstützt keine Cross-Sellings.");

                /// <summary>
                /// CrossSellingIdMissing is unregistered. AttributeNotFound, CrossSellingIdNotFound
                /// and AttributeIdMissing below are registered and typed but carry no description.
                /// </summary>
                public static readonly Attribute CrossSellingIdMissing = new Attribute(16015, "CrossSellingIdMissing", false);

                public static readonly Attribute AttributePropertyOrValueMissing = new Attribute(16016,
                  "AttributePropertyOrValueMissing", "Ein Attributtitel oder -wert fehlt.");

                public static readonly Attribute AttributeNotFound =
                  new Attribute(16017, "AttributeNotFound", ErrorValue.MarketplaceError);

                public static readonly Attribute CrossSellingIdNotFound =
                  new Attribute(16018, "CrossSellingIdNotFound", ErrorValue.MarketplaceError);

                public static readonly Attribute AttributeIdMissing = new Attribute(16019, "AttributeIdMissing",
                  ErrorValue.MarketplaceError);

                public static readonly Attribute MandatoryAttributeIsMissing = new Attribute(16020,
                  "MandatoryAttributeIsMissing",
                  "Ein Pflichtattrbut für diesen Artikel fehlt.<br>Ohne die Angebe jegliche Pflichtattribute, kann der Artikel nicht angelegt werden.<br><br>Wenden Sie sich an den Händlersupport vom Marktplatz und fragen Sie nach einer vollständigen Liste der Pflichtattribute für diesen Artikel (vorallem in dieser Kategorie des Artikels!).");

                public static readonly Attribute AttributDoesntSupportMultiValue = new Attribute(16021,
                  "AttributDoesntSupportMultiValue",
                  "Das Attribut unterstützt nur eine einzigen Wert, es wurden aber mehrere Werte angegeben.");

                /// <summary>
                /// Catch-all for 16xxx, typed MarketplaceError and without a description.
                /// </summary>
                public static readonly Attribute UnknownAttributeAttribute =
                  new Attribute(16999, "UnknownAttributeAttribute", ErrorValue.MarketplaceError);
            }

            #endregion

            #region ArtikelKategorien

            /// <summary>
            /// Errors in linking articles to shop categories, codes 17001 to 17006 plus the
            /// catch-all 17999.
            /// </summary>
            public class ArtikelKategorien : Artikel
            {
                private ArtikelKategorien(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private ArtikelKategorien(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private ArtikelKategorien(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private ArtikelKategorien(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private ArtikelKategorien(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private ArtikelKategorien(int code, string message, ErrorValue type, string description,
                  bool   lookup = true)
                  : base(code, message, type, description, lookup) { }

                private ArtikelKategorien(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                public static readonly ArtikelKategorien
                  ArticleDoesntSupportShopCategories = new ArtikelKategorien(17001,
                    "ArticleDoesntSupportShopCategories",
                    "Der Artikel unterstützt keine Shopkategorien auf diesem Marktplatz.");

                /// <summary>
                /// ShopCategoryIdMissing and ArticleIdMissing are unregistered message-only
                /// entries.
                /// </summary>
                public static readonly ArtikelKategorien ShopCategoryIdMissing =
                  new ArtikelKategorien(17002, "ShopCategoryIdMissing", false);

                public static readonly ArtikelKategorien ArticleIdMissing = new ArtikelKategorien(17003,
                  "ArticleIdMissing", false);

                public static readonly ArtikelKategorien ShopCategoryIdNotValid = new ArtikelKategorien(17004,
                  "ShopCategoryIdNotValid",
                  "Die übergebene ID der Kategorie scheint ungültig zu sein.<br>Bitte lassen Sie Ihren ServicePartner alle ShopKategorien des Artikels im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter",
                  Links.TicketErstellen);

                public static readonly ArtikelKategorien ArticleIdNotValid = new ArtikelKategorien(17005,
                  "ArticleIdNotValid",
                  "Die übergebene ID des Artikels scheint ungültig zu sein.<br>Bitte lassen Sie Ihren ServicePartner den Artikel im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter",
                  Links.TicketErstellen);

                /// <summary>
                /// ArticleCategoryAlreadyLinked is informational. Its text says no further action
                /// is needed.
                /// </summary>
                public static readonly ArtikelKategorien ArticleCategoryAlreadyLinked = new ArtikelKategorien(17006,
                  "ArticleCategoryAlreadyLinked",
                  "Der Artikel wurde bereits der Kategorie zugeordnet. Es ist kein weiteres Eingreifen nötig.");

                /// <summary>
                /// Catch-all for 17xxx, typed MarketplaceError.
                /// </summary>
                public static readonly ArtikelKategorien UnknownArticleCategoryKategorien =
                  new ArtikelKategorien(17999, "UnknownArticleCategoryKategorien", ErrorValue.MarketplaceError);
            }

            #endregion
        }

        #endregion

        #region Kategorien

        /// <summary>
        /// Shop category errors, codes 21001 to 21020 plus the catch-all 21999. As a direct
        /// subclass of ItemError, its constructors forward to the untyped base constructors, which
        /// set MarketplaceError themselves.
        /// </summary>
        public class Kategorien : ItemError
        {
            private Kategorien(int code, string message, bool lookup = true)
              : base(code, message, lookup) { }

            private Kategorien(int code, string message, string description, bool lookup = true)
              : base(code, message, description, lookup) { }

            private Kategorien(int code, string message, ErrorValue type, bool lookup = true)
              : base(code, message, type, lookup) { }

            private Kategorien(int code, string message, Link link, bool lookup = true)
              : base(code, message, link, lookup) { }

            private Kategorien(int code, string message, string description, Link link, bool lookup = true)
              : base(code, message, description, link, lookup) { }

            private Kategorien(int code, string message, ErrorValue type, string description, bool lookup = true)
              : base(code, message, type, description, lookup) { }

            private Kategorien(int code, string message, ErrorValue type, string description, Link link,
              bool   lookup = true)
              : base(code, message, type, description, link, lookup) { }

            public static readonly Kategorien CategoriesNotSupported = new Kategorien(21001,
              "CategoriesNotSupported", "Der Marktplatz unterstütz keine eigenen Shopkategorien.");

            public static readonly Kategorien CategoryNameInvalid = new Kategorien(21002, "CategoryNameInvalid",
              "Der Name der Kategorie ist ungültig. Bitte prüfen Sie den Namen auf unübliche Zeichen oder eine ungewöhnliche Länge (zu kurz / zu lang).<br>Nähere Informationen zu etwaigen Restriktionen erhalten Sie vom Händlerservice des Marktplatzes.");

            public static readonly Kategorien CategoryNameIsMissing = new Kategorien(21003, "CategoryNameIsMissing",
              "Es wurde kein Kategoriename übergeben. Bitte vergeben Sie etwaigen Kategorien ohne Namen (oder welchen, deren Namen nur aus Leerzeichen oder Sonderzeichen bestehen (oder HTML beinhalten)) einen Namen.");

            public static readonly Kategorien CategoryIdInvalid = new Kategorien(21004, "CategoryIdInvalid",
              "Die übergebene ID der Kategorie scheint ungültig zu sein.<br>Bitte lassen Sie Ihren ServicePartner die Shopkategorie im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter",
              Links.TicketErstellen);

            /// <summary>
            /// CategoryIdIsMissing resolves to (code, message, lookup) and is unregistered.
            /// </summary>
            public static readonly Kategorien CategoryIdIsMissing = new Kategorien(21005, "CategoryIdIsMissing", false);

            public static readonly Kategorien CategoryAlreadyExists = new Kategorien(21006, "CategoryAlreadyExists",
              ErrorValue.MarketplaceError,
              "Eine Kategorie mit dem gleichen Namen existiert bereits.<br>Ggf. hat unicorn Sonderzeichen entfernt (z.B. HTML) oder zu lange Kategorienamen gekürzt, sodass jetzt 2 oder mehr Kategorien den gleichen Namen erhalten haben.<br>Bitte bennen Sie solche möglichen Kategorien in der Wawi um.");

            public static readonly Kategorien CategoryDescriptionNotAllowed = new Kategorien(21007,
              "CategoryDescriptionNotAllowed",
              "Der Marktplatz erlaubt keine Kategoriebeschreibungen. Bitte entfernen Sie diese in der Wawi.");

            public static readonly Kategorien CategoryDescriptionInvalid = new Kategorien(21008,
              "CategoryDescriptionInvalid",
              "Die Kategoriebeschreibung ist ungültig oder enthält ungültige Zeichen.");

            public static readonly Kategorien CategoryDescriptionIsMissing = new Kategorien(21009,
              "CategoryDescriptionIsMissing",
              "Die Kategoriebeschreibung fehlt. Der Marktplatz benötigt jedoch zwingend eine Kategoriebeschreibung.");

            public static readonly Kategorien ParentCategoryNotSupported = new Kategorien(21010,
              "ParentCategoryNotSupported");

            /// <summary>
            /// ParentCatgoryNotFound (21011) and ParentCategoryIsMissing (21013) share description
            /// and link but keep separate codes and messages.
            /// </summary>
            public static readonly Kategorien ParentCatgoryNotFound = new Kategorien(21011, "ParentCatgoryNotFound",
              "Die Oberkategorie der Kategorie wurde nicht gefunden oder fehlt.<br>Bitte lassen Sie Ihren ServicePartner die Shopkategorie im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter",
              Links.TicketErstellen);

            public static readonly Kategorien ParentCategoryInvalid = new Kategorien(21012, "ParentCategoryInvalid",
              "Die Oberkategorie scheint ungültig zu sein.");

            public static readonly Kategorien ParentCategoryIsMissing = new Kategorien(21013,
              "ParentCategoryIsMissing",
              "Die Oberkategorie der Kategorie wurde nicht gefunden oder fehlt.<br>Bitte lassen Sie Ihren ServicePartner die Shopkategorie im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter",
              Links.TicketErstellen);

            public static readonly Kategorien MaxNestingLevelRechead = new Kategorien(21014, "MaxNestingLevelRechead",
              "Die maximale Anzahl an Unterkategorien oder parallelen Kategorien, bzw. die maximale Tiefe des Kategoriebaums wurde für diesen Marktplatz erreicht.<br>Für weitere Informationen wenden Sie sich an den Händlerservice des Marktplatzes.");

            public static readonly Kategorien CategoryNotFound = new Kategorien(21015, "CategoryNotFound",
              "Die Kategorie konnte nicht gefunden werden.<br>Bitte lassen Sie Ihren ServicePartner die Shopkategorie im Marktplatz und anschließen in der unicorn 2 Datenbank entfernen und neu anlegen, alternativ erstellen Sie hierzu ein Ticket in unserem Kundencenter unter helpdesk.example/kdcenter",
              Links.TicketErstellen);

            /// <summary>
            /// CategoryNoIsNotUnique, CategoryWasSuppressed and CategoryTryLaterAgain use (code,
            /// message, type, lookup) with false. They are typed, unregistered and without a
            /// description.
            /// </summary>
            public static readonly Kategorien CategoryNoIsNotUnique = new Kategorien(21016, "CategoryNoIsNotUnique",
              ErrorValue.MarketplaceError, false);

            public static readonly Kategorien CategoryWasSuppressed = new Kategorien(21017, "CategoryWasSuppressed",
              ErrorValue.MarketplaceError, false);

            /// <summary>
            /// Only30SubcategoriesAllowed states the limit of 30 in its text only.
            /// </summary>
            public static readonly Kategorien Only30SubcategoriesAllowed = new Kategorien(21018,
              "Only30SubcategoriesAllowed", ErrorValue.MarketplaceError,
              "Der Marktplatz unterstütz maximal 30 parallele Kategorien auf einem Level / einer Ebene, bzw. maximal 30 Unterkategorien einer Kategorie.<br>Bitte stellen Sie Ihren Kategoriebaum entsprechend um, bzw. legen einen eigenen Kategoriebaum für diesen Marktplatz an, den Sie danach in unicorn 2 als Wurzelkategorie kennzeichnen können.");

            public static readonly Kategorien CategoryMustBeEmpty = new Kategorien(21019, "CategoryMustBeEmpty",
              ErrorValue.MarketplaceError,
              "Die Shopkategorie kann nicht gelöscht werden, da sie nicht leer ist.<br>Bitte löschen Sie alle Artikelverknüpfungen (bzw. Artikel) der Kategorie im Marktplatz von Hand.");

            public static readonly Kategorien CategoryTryLaterAgain = new Kategorien(21020, "CategoryTryLaterAgain",
              ErrorValue.MarketplaceError, false);

            /// <summary>
            /// Catch-all for 21xxx, typed MarketplaceError.
            /// </summary>
            public static readonly Kategorien UnknownCategoryKategorien =
              new Kategorien(21999, "UnknownCategoryKategorien", ErrorValue.MarketplaceError);
        }

        #endregion

        #region Bestellungen

        /// <summary>
        /// Order errors, codes 31001 to 31034. Unlike the other categories, this class declares no
        /// catch-all entry ending in 999.
        /// </summary>
        public class Bestellungen : ItemError
        {
            private Bestellungen(int code, string message, bool lookup = true)
              : base(code, message, lookup) { }

            private Bestellungen(int code, string message, string description, bool lookup = true)
              : base(code, message, description, lookup) { }

            private Bestellungen(int code, string message, ErrorValue type, bool lookup = true)
              : base(code, message, type, lookup) { }

            private Bestellungen(int code, string message, Link link, bool lookup = true)
              : base(code, message, link, lookup) { }

            private Bestellungen(int code, string message, string description, Link link, bool lookup = true)
              : base(code, message, description, link, lookup) { }

            private Bestellungen(int code, string message, ErrorValue type, string description, bool lookup = true)
              : base(code, message, type, description, lookup) { }

            private Bestellungen(int code, string message, ErrorValue type, string description, Link link,
              bool   lookup = true)
              : base(code, message, type, description, link, lookup) { }

            public static readonly Bestellungen OrderNotSupported = new Bestellungen(31001, "OrderNotSupported",
              "Es werden derzeit keine Bestellungen unterstützt.");

            public static readonly Bestellungen OrderStateNotSupported = new Bestellungen(31002,
              "OrderStateNotSupported", "Der Bestellstatus wird nicht unterstützt.");

            /// <summary>
            /// OrderStateInvalid uses the typed description form. Most other order entries rely on
            /// the untyped description form, whose type is also MarketplaceError.
            /// </summary>
            public static readonly Bestellungen OrderStateInvalid =
              new Bestellungen(31003, "OrderStateInvalid", ErrorValue.MarketplaceError, "Der Bestellstatus ist ungültig.");

            public static readonly Bestellungen OrderStateIsMissing = new Bestellungen(31004, "OrderStateIsMissing",
              "Es wurde keine Bestellstatus übermittelt.");

            public static readonly Bestellungen OrderIdInvalid = new Bestellungen(31005, "OrderIdInvalid",
              "Die übermittelte Bestellnummer ist ungültig. Bitte updaten Sie die Bestellung von Hand im Marktplatz.");

            public static readonly Bestellungen OrderIdIsMissing = new Bestellungen(31006, "OrderIdIsMissing",
              "Es wurde keine Bestellnummer übermittelt. Bitte updaten Sie die Bestellung von Hand im Marktplatz.");

            public static readonly Bestellungen OrderNotFound = new Bestellungen(31007, "OrderNotFound",
              "Die Bestellung wurde nicht gefunden. Bitte updaten Sie die Bestellung von Hand im Marktplatz.");

            public static readonly Bestellungen OrderIsntEditable = new Bestellungen(31008, "OrderIsntEditable",
              ErrorValue.MarketplaceError, "Die Bestellung (und ihr Status) ist nicht mehr veränderbar.");

            public static readonly Bestellungen OrderAlreadySent = new Bestellungen(31009, "OrderAlreadySent",
              "Die Bestellung wurde bereits auf versendet gesetzt.");

            public static readonly Bestellungen OrderAlreadyCancelled = new Bestellungen(31010, "OrderAlreadyCancelled",
              "Die Bestellung wurde bereits storniert.");

            public static readonly Bestellungen TrackingNotSupported = new Bestellungen(31011, "TrackingNotSupported",
              "Die Übermittlung der TrackingInformationen wird derzeit (bzw. bei diesem Logistiker) nicht unterstützt.");

            public static readonly Bestellungen TrackingInvalid = new Bestellungen(31012, "TrackingInvalid",
              "Die Trackinginformationen (Logistiker / TrackingNr / TrackingURL / Anzahl der Pakete) sind (teilweise) ungültig, bzw. werden (teilweise) so nicht vom Marktplatz akzeptiert.");

            public static readonly Bestellungen TrackingIsMissing = new Bestellungen(31013, "TrackingIsMissing",
              "Es wurden keine Trackinginformationen übermittelt, der Marktplatz benötigt diese jedoch.");

            public static readonly Bestellungen PartialSendingNotSupported = new Bestellungen(31014,
              "PartialSendingNotSupported", "Der Marktplatz / Shop / Logistiker unterstützt keine Teillieferungen.");

            public static readonly Bestellungen ArticleIsDownload = new Bestellungen(31015, "ArticleIsDownload",
              "Ein Versand ist für diesen Artikel oder einen Artikel der Bestellung nicht möglich, da es sich um einen Downloadartikel handelt (bzw. dieser als solcher gekennzeichnet ist).");

            public static readonly Bestellungen OrderCancelIsToEarly = new Bestellungen(31016, "OrderCancelIsToEarly",
              ErrorValue.MarketplaceError,
              "Die Bestellung kann jetzt noch nicht storniert werden, da eine entsprechende Frist noch nicht abgelaufen ist.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um die Frist zu erfahren und ggf. eine Stornierung dort zu erwirken.");

            public static readonly Bestellungen ReturnNotPossibleBecauseOrderNotSent = new Bestellungen(31017,
              "ReturnNotPossibleBecauseOrderNotSent", ErrorValue.MarketplaceError,
              "Eine Retoure kann nicht übermittelt werden, da die Bestellung noch nicht versendet wurde, bzw. noch nicht als versendet im Marktplatz gekennzeichnet wurde.<br>Bitte setzten Sie die Bestellung manuell auf Versendet im Marktplatz und anschließend auf Retourniert.");

            public static readonly Bestellungen OrderStateAlreadySet = new Bestellungen(31018, "OrderStateAlreadySet",
              "Die Bestellung hat bereits diesen Status (bezahlt / teilversendet / versendet / retourniert / storniert).");

            public static readonly Bestellungen ProductNotfound = new Bestellungen(31019, "ProductNotfound",
              "Mindestens eines der Produkte der Bestellung konnte nicht mehr gefunden werden. Bitte ändern Sie den gewünschten Status der Bestellung von Hand im Marktplatz.");

            public static readonly Bestellungen OrderAlreadyPaid = new Bestellungen(31020, "OrderAlreadyPaid",
              "Die Bestellung wurde bereits als bezahlt gekennzeichnet.");

            public static readonly Bestellungen ProductAlreadySent = new Bestellungen(31021, "ProductAlreadySent",
              "Die Bestellung wurde bereist als versendet gekennzeichnet.");

            public static readonly Bestellungen OrderSentIsToEarly = new Bestellungen(31022, "OrderSentIsToEarly",
              ErrorValue.MarketplaceError,
              "Die Bestellung kann jetzt noch nicht versendet werden, da eine entsprechende Frist noch nicht abgelaufen ist.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um die Frist zu erfahren und ggf. eine Versandkennzeichnung dort zu erwirken.");

            public static readonly Bestellungen SentNotPossibleBecauseOrderCancelled = new Bestellungen(31023,
              "SentNotPossibleBecauseOrderCancelled",
              "Die Bestellung kann nicht versendet werden, da sie bereits storniert wurde.");

            /// <summary>
            /// LieferscheinIsMissing and PaketIsMissing pass false and are therefore unregistered.
            /// </summary>
            public static readonly Bestellungen LieferscheinIsMissing = new Bestellungen(31024,
              "LieferscheinIsMissing",
              "Die Bestellung hat keinen Lieferschein und kann nicht als 'versendet' gesetzt werden.", false);

            public static readonly Bestellungen PaketIsMissing = new Bestellungen(31025, "PaketIsMissing",
              "Der Lieferschein hat keine Pakete und kann daher nicht als 'versendet' gesetzt werden.", false);

            public static readonly Bestellungen InvoiceAlreadyUploadet = new Bestellungen(31026, "InvoiceAlreadyUploadet",
              "Die Rechnung zu dieser Bestellung wurde bereits hochgeladen.");

            public static readonly Bestellungen RefundAlreadyUploadet = new Bestellungen(31027, "RefundAlreadyUploadet",
              "Die Gutschrift zu dieser Bestellung wurde bereits hochgeladen.");

            public static readonly Bestellungen OrderLineIdIsMissing = new Bestellungen(31028, "OrderLineIdIsMissing",
              "Es wurde keine Artikel-Id zur Bestellung übermittelt. Bitte updaten Sie die Bestellung von Hand im Marktplatz.");

            public static readonly Bestellungen PaymentOptionNotAllowed = new Bestellungen(31029,
              "PaymentOptionNotAllowed",
              "Diese Zahlungsart wird nicht (für Refunds) unterstützt.");

            public static readonly Bestellungen CarrierIsNotAllowed = new Bestellungen(31030, "CarrierIsNotAllowed",
              "Der Logistiker ist für diesen Marktplatz nicht erlaubt.");

            public static readonly Bestellungen CarrierIsNotAllowedForThisCountry = new Bestellungen(31031,
              "CarrierIsNotAllowedForThisCountry",
              "Der Logistiker ist für dieses Lieferland nicht erlaubt.");

            public static readonly Bestellungen ReturnTrackingIsMissing = new Bestellungen(31032,
              "ReturnTrackingIsMissing",
              "Es wurden keine Retouren-Tracking-Information übermittelt, der Marktplatz benötigt diese jedoch.");

            public static readonly Bestellungen TrackingNoAndReturnTrackingNoMustDiffer = new Bestellungen(31033,
              "TrackingNoAndReturnTrackingNoMustDiffer",
              "Die Trackingnummer und die Retouren-Trackingnummer müssen sich unterscheiden.");

            /// <summary>
            /// Last order entry. Its text parallels TrackingInvalid (31012) but for return
            /// tracking.
            /// </summary>
            public static readonly Bestellungen ReturnTrackingInvalid = new Bestellungen(31034, "ReturnTrackingInvalid",
              "Die Retouren-Trackinginformationen (Logistiker / TrackingNr / TrackingURL / Anzahl der Pakete) sind (teilweise) ungültig, bzw. werden (teilweise) so nicht vom Marktplatz akzeptiert.");
        }

        #endregion

        #region Versandklassen

        /// <summary>
        /// Shipping class errors, codes 41001 to 41003 plus the catch-all 41999.
        /// </summary>
        public class Versandklassen : ItemError
        {
            private Versandklassen(int code, string message, bool lookup = true)
              : base(code, message, lookup) { }

            private Versandklassen(int code, string message, string description, bool lookup = true)
              : base(code, message, description, lookup) { }

            private Versandklassen(int code, string message, ErrorValue type, bool lookup = true)
              : base(code, message, type, lookup) { }

            private Versandklassen(int code, string message, Link link, bool lookup = true)
              : base(code, message, link, lookup) { }

            private Versandklassen(int code, string message, string description, Link link, bool lookup = true)
              : base(code, message, description, link, lookup) { }

            private Versandklassen(int code, string message, ErrorValue type, string description, bool lookup = true)
              : base(code, message, type, description, lookup) { }

            private Versandklassen(int code, string message, ErrorValue type, string description, Link link,
              bool   lookup = true)
              : base(code, message, type, description, link, lookup) { }

            public static readonly Versandklassen ShippingClassNotSupported = new Versandklassen(41001,
              "ShippingClassNotSupported", "Die Versandklasse wird nicht unterstützt.");

            public static readonly Versandklassen ShippingClassNotFound =
              new Versandklassen(41002, "ShippingClassNotFound", "Die Versandklasse wurde nicht gefunden.");

            public static readonly Versandklassen ShippingClassForFsk18NotFound = new Versandklassen(41003,
              "ShippingClassForFsk18NotFound",
              "Dieser Artikel benötigt einen Versandklasse für den Spezialversand ab 18 (mit Identitätsprüfung).<br>Bitte öffnen Sie die unicorn 2 Konfigurationsoberfläche, suchen Sie den betreffenden Artikel für den Shop raus und öffnen Sie die Artikeldetails per Doppelklick. Hier können Sie gesonderte (in dem Fall Spezialversand ab 18) Versandklassen und -kosten für einzelne Artikel hinterlegen (alternativ geht dies auch per Funktionsattribut).");

            /// <summary>
            /// Catch-all for 41xxx, typed MarketplaceError.
            /// </summary>
            public static readonly Versandklassen UnknownShippingClassError =
              new Versandklassen(41999, "UnknownShippingClassError", ErrorValue.MarketplaceError);
        }

        #endregion

        #region Sonstiges

        /// <summary>
        /// Miscellaneous errors 59001 to 59024, 59101 to 59103, 59998 and 59999. This class is also
        /// the base of the nested Authentifizierung (51xxx), Kommunikation (52xxx) and Format
        /// (53xxx) classes. Its constructors are private, yet those nested classes can call them,
        /// because nested types may use the private members of their containing type.
        /// </summary>
        public class Sonstiges : ItemError
        {
            private Sonstiges(int code, string message, bool lookup = true)
              : base(code, message, lookup) { }

            private Sonstiges(int code, string message, string description, bool lookup = true)
              : base(code, message, description, lookup) { }

            private Sonstiges(int code, string message, ErrorValue type, bool lookup = true)
              : base(code, message, type, lookup) { }

            private Sonstiges(int code, string message, Link link, bool lookup = true)
              : base(code, message, link, lookup) { }

            private Sonstiges(int code, string message, string description, Link link, bool lookup = true)
              : base(code, message, description, link, lookup) { }

            private Sonstiges(int code, string message, ErrorValue type, string description, bool lookup = true)
              : base(code, message, type, description, lookup) { }

            private Sonstiges(int code, string message, ErrorValue type, string description, Link link,
              bool   lookup = true)
              : base(code, message, type, description, link, lookup) { }

            /// <summary>
            /// InternalSonstiges, UnknownWarning and UnknownSonstiges are registered with only a
            /// code and message.
            /// </summary>
            public static readonly Sonstiges InternalSonstiges = new Sonstiges(59001, "InternalSonstiges");

            public static readonly Sonstiges UnknownWarning = new Sonstiges(59002, "UnknownWarning");

            public static readonly Sonstiges UnknownSonstiges = new Sonstiges(59003, "UnknownSonstiges");

            public static readonly Sonstiges NeedleMissing = new Sonstiges(59004, "NeedleMissing",
              "Es wurde kein Suchbegriff übergeben.");

            public static readonly Sonstiges OrderMissing = new Sonstiges(59005, "OrderMissing",
              "Es wurde keine Bestellung übergeben.");

            public static readonly Sonstiges SearchFieldIsInvalid = new Sonstiges(59006, "SearchFieldIsInvalid",
              "Die Eigenschaft nach der gesucht werden soll, ist hier ungültig.");

            public static readonly Sonstiges OrderIsInvalid =
              new Sonstiges(59007, "OrderIsInvalid", "Die Bestellung ist nicht gültig.");

            public static readonly Sonstiges NeedleIsInvalid =
              new Sonstiges(59008, "NeedleIsInvalid", "Der Suchbegriff ist nicht gültig.");

            public static readonly Sonstiges ErrorOnAsserting = new Sonstiges(59009, "ErrorOnAsserting",
              "Es gab einen Fehler beim Asserting (aussortieren von Artikeln / Regeln durch fest definierte Regeln, z.B. vom Marktplatz)");

            public static readonly Sonstiges WawiVersionTooOld =
              new Sonstiges(59010, "WawiVersionTooOld", "Die Version der angebundenen Wawi ist zu alt.");

            public static readonly Sonstiges WawiVersionTooNew =
              new Sonstiges(59011, "WawiVersionTooNew", "Die Version der angebundenen Wawi ist zu neu.");

            public static readonly Sonstiges CouldNotGenerateRequest = new Sonstiges(59012, "CouldNotGenerateRequest", false);

            /// <summary>
            /// WaitingForProductActivation uses (code, message, type, description, lookup) with
            /// false. The waiting entries 59013, 59014, 59017, 59018 and 59020 are all
            /// unregistered.
            /// </summary>
            public static readonly Sonstiges WaitingForProductActivation = new Sonstiges(59013,
              "WaitingForProductActivation", ErrorValue.MarketplaceError,
              "Das Produkt wurde vom Marktplatz noch nicht aktiviert", false);

            public static readonly Sonstiges WaitingForOfferDeletion = new Sonstiges(59014,
              "WaitingForOfferDeletion",
              "Das Angebot wurde vom Marktplatz noch nicht deaktiviert", false);

            /// <summary>
            /// CdiProductCreationError and CdiOfferCreationError have Message values,
            /// ProductCreationError and OfferCreationError, that differ from their field names.
            /// GetFromMessage keys on the Message, so the first one shares its key with
            /// Allgemeines.ProductCreationError.
            /// </summary>
            public static readonly Sonstiges CdiProductCreationError = new Sonstiges(59015,
              "ProductCreationError", ErrorValue.MarketplaceError,
              "Das Produkt konnte vom Marktplatz nicht erstellt werden. Weitere Informationen finden Sie im Händler-Backend unter 'Reports' -> 'All the reports' Report type: 'New products integration'",
              Links.CdiscountCreationError);

            public static readonly Sonstiges CdiOfferCreationError = new Sonstiges(59016,
              "OfferCreationError", ErrorValue.MarketplaceError,
              "Das Angebot konnte nicht erstellt werden. Weitere Informationen finden Sie im Händler-Backend unter 'Reports' -> 'All the reports' Report type: 'Products integration'",
              Links.CdiscountCreationError);

            public static readonly Sonstiges WaitingForOfferActivation = new Sonstiges(59017,
              "WaitingForOfferActivation", "Das Angebot wurde vom Marktplatz noch nicht aktiviert", false);

            public static readonly Sonstiges WaitingForOfferUpdate = new Sonstiges(59018,
              "WaitingForOfferUpdate", "Das Angebot wurde vom Marktplatz noch nicht aktualisiert", false);

            public static readonly Sonstiges OfferNotFound = new Sonstiges(59019, "OfferNotFound",
              "Das Angebot konnte nicht eindeutig identifiziert werden. Bitte ordnen Sie das Angebot mit dem Artikel-Mapper-Tool manuell zu.", false);

            public static readonly Sonstiges WaitingForProductUpload = new Sonstiges(59020, "WaitingForProductUpload",
              "Der Artikel wartet auf den Produktdatenupload. Die Wartezeit kann bis zu 48 Stunden betragen.", false);

            /// <summary>
            /// QuotaError (59021) is one of the codes HandleShopError turns into a three-hour
            /// suppression. The entry itself is unregistered, but HandleShopError matches the raw
            /// number, so the missing registration does not affect it.
            /// </summary>
            public static readonly Sonstiges QuotaError = new Sonstiges(59021, "QuotaError",
              "Es sind nicht genügend Upload-Slots verfügbar. Es wurden zu viele Daten in zu kurzer Zeit übertragen. Der Abgleich wird auf einen späteren Zeitpunkt verschoben.", false);

            /// <summary>
            /// MissingActionCall uses (code, message, description, Link, lookup) with false.
            /// </summary>
            public static readonly Sonstiges MissingActionCall = new Sonstiges(59022, "MissingActionCall",
              "Die interne Methode hatte keine Rückgabewert. Bitte wenden Sie sich an den unicorn 2 Support", Links.TicketErstellen, false);

            public static readonly Sonstiges ProductActivationError = new Sonstiges(59023, "ProductActivationError",
              ErrorValue.MarketplaceError,
              "Das Produkt konnte vom Marktplatz nicht aktiviert werden. Bitte wenden Sie sich an den Marktplatzsupport.");

            /// <summary>
            /// WaitingForLastDataIntegration is registered, unlike the other waiting entries. Its
            /// text gives a wait of up to 10 minutes and a repeat after at least one hour.
            /// </summary>
            public static readonly Sonstiges WaitingForLastDataIntegration = new Sonstiges(59024,
              "WaitingForLastDataIntegration",
              "Die letzte Übermittlung der Daten von diesem Artikel wurde vom Marktplatz noch nicht eingearbeitet.<br>unicorn wartet i.d.R. bis zu 10 Minuten auf ein Resultat (die meisten Marktplätze bearbeiten diese normalerweise innerhalb von maximal 1-2 Sekunden) und bricht die Anfrage dann ab um nicht andere Abgleiche dauerhaft zu blockieren.<br>Die gleiche Anfrage beim Marktplatz wird nach frühestens einer Stunde wiederholt.<br>Sie brauchen nichts weiter zu tun.");

            /// <summary>
            /// FileNotExist, UploadNotFound and MarketplaceNotActiveAnymore (59101 to 59103) are
            /// unregistered. The last one joins two string literals with a CRLF at compile time
            /// instead of the &lt;br&gt; used elsewhere.
            /// </summary>
            public static readonly Sonstiges FileNotExist = new Sonstiges(59101, "FileNotExist",
              "Das gesuchte File existiert nicht.", false);

            public static readonly Sonstiges UploadNotFound = new Sonstiges(59102, "UploadNotFound",
              "Der gesuchte Upload wurde nicht gefunden.", false);

            public static readonly Sonstiges MarketplaceNotActiveAnymore = new Sonstiges(59103,
              "MarketplaceNotActiveAnymore", "Der Marktplatz existiert nicht mehr.\r\n"
                                             + "Entweder weil er generell nicht mehr existiert, oder aber weil er keine Anbindung mehr in unicorn 2 hat.",
              false);

            /// <summary>
            /// NotImplemented (59998) is unregistered, while Unknown (59999) is registered with
            /// only a code and message.
            /// </summary>
            public static readonly Sonstiges NotImplemented = new Sonstiges(59998, "NotImplemented",
              "Diese Funktion ist derzeit nicht möglich (nicht implementiert)", false);

            public static readonly Sonstiges Unknown = new Sonstiges(59999, "Unknown");

            #region Authentifizierung

            /// <summary>
            /// Credential and account errors, codes 51001 to 51025 plus the catch-all 51999. The
            /// constructors forward to Sonstiges, which forwards to the untyped ItemError forms.
            /// </summary>
            public class Authentifizierung : Sonstiges
            {
                private Authentifizierung(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Authentifizierung(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Authentifizierung(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Authentifizierung(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Authentifizierung(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Authentifizierung(int code, string message, ErrorValue type, string description,
                  bool   lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Authentifizierung(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                /// <summary>
                /// Each missing-credential and invalid-credential pair shares one Links entry. For
                /// example, ApiKeyMissing and ApiKeyInvalid both use Links.ApiKeyMissing.
                /// </summary>
                public static readonly Authentifizierung ApiKeyMissing = new Authentifizierung(51001,
                  "ApiKeyMissing", "Die Zugangsdaten (API Key) zum Marktplatz fehlen.<br>Bitte tragen Sie diese in der unicorn 2 Konfigurationsoberfläche ein.", Links.ApiKeyMissing);

                public static readonly Authentifizierung ApiKeyInvalid = new Authentifizierung(51002,
                  "ApiKeyInvalid", "Die Zugangsdaten (API Key) zum Marktplatz sind ungültig, bzw. nicht mehr gültig.<br>Bitte erzeugen Sie neue Zugangsdaten (API Key) und tragen Sie diese in der unicorn 2 Konfigurationsoberläche ein", Links.ApiKeyMissing);
                /// <summary>
                /// ApiKeyExhaustedToday (51003) is one of the daily-limit codes that
                /// HandleShopError suppresses until the next local midnight.
                /// </summary>
                public static readonly Authentifizierung ApiKeyExhaustedToday = new Authentifizierung(51003, "ApiKeyExhaustedToday", "Das Limit an API Anfragen ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche API Anfragen hochsetzen zu lassen.");
                /// <summary>
                /// ApiKeyExhaustedGeneral (51004) leads to a three-hour suppression in
                /// HandleShopError. The same happens for 51006, 51016, 51018, 51020, 51021 and
                /// 51023 below.
                /// </summary>
                public static readonly Authentifizierung ApiKeyExhaustedGeneral = new Authentifizierung(
                  51004, "ApiKeyExhaustedGeneral", "Das Limit für API Anfragen ist für diesen Händeraccount erschöpft.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit erneut freischalten zu lassen.");

                public static readonly Authentifizierung ApiKeyHasntRights = new Authentifizierung(51005
                  , "ApiKeyHasntRights", "Die Zugangsdaten (API Key) haben nicht die benötigten Rechte.<br>Bitte loggen Sie sich in Ihren Händleraccount im Marktplatz ein und vergeben Sie für die Zugangsdaten (API Key) alle Rechte.");

                public static readonly Authentifizierung ApiKeyIsBlocked = new Authentifizierung(51006,
                  "ApiKeyIsBlocked", "Die Zugangsdaten (API Key) wurden vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um wieder freigeschaltet zu werden.");

                public static readonly Authentifizierung UsernameMissing = new Authentifizierung(51007,
                  "UsernameMissing",
                  "Die Zugangsdaten, speziell der Benutzername, zum Marktplatz fehlen.<br>Bitte tragen Sie diese in der unicorn 2 Konfigurationsoberfläche ein.", Links.UsernameMissing);

                public static readonly Authentifizierung UsernameInvalid = new Authentifizierung(51008,
                  "UsernameInvalid",
                  "Die Zugangsdaten, speziell der Benutzername, zum Marktplatz sind ungültig, bzw. nicht mehr gültig.<br>Bitte überprüfen Sie den Benutzernamen und tragen diesen in der unicorn 2 Konfigurationsoberfläche ein.", Links.UsernameMissing);

                public static readonly Authentifizierung UserHasntRights = new Authentifizierung(51009,
                  "UserHasntRights",
                  "Die Zugangsdaten / der Benutzer haben nicht die benötigten Reche.<br>Bitte loggen Sie sich in Ihren Händleraccount im Marktplatz ein und vergeben Sie für die Zugangsdaten alle Rechte.");

                public static readonly Authentifizierung UserIsBlocked = new Authentifizierung(51010,
                  "UserIsBlocked",
                  "Die Zugangsdaten / der Benutzer wurden vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um wieder freigeschaltet zu werden.");

                public static readonly Authentifizierung PasswordMissing = new Authentifizierung(51011,
                  "PasswordMissing",
                  "Die Zugangsdaten, speziell das Passwort, zum Marktplatz fehlen.<br>Bitte tragen Sie diese in der unicorn 2 Konfigurationsoberfläche ein.", Links.PasswordMissing);

                public static readonly Authentifizierung PasswordInvalid = new Authentifizierung(51012,
                  "PasswordInvalid",
                  "Die Zugangsdaten, speziell das Passwort, zum Marktplatz sind ungültig, bzw. nicht mehr gültig.<br>Bitte überprüfen Sie das Passwort, bzw. vergeben Sie ein neues und tragen dies in der unicorn 2 Konfigurationsoberfläche ein.", Links.PasswordMissing);

                public static readonly Authentifizierung TokenMissing = new Authentifizierung(51013, "TokenMissing",
                  "Die Zugangsdaten (Token) zum Marktplatz fehlen.<br>Bitte erzeugen Sie ein neues Token und tragen dies in der unicorn 2 Konfigurationsoberfläche ein.", Links.TokenMissing);

                public static readonly Authentifizierung TokenInvalid = new Authentifizierung(51014,
                  "TokenInvalid", "Die Zugangsdaten (Token) zum Marktplatz sind ungültig, bzw. nicht mehr gültig (abgelaufenes Token).<br>Bitte loggen Sie sich in die unicorn 2 Konfigurationsoberfläche ein und erzeugen Sie ein neues Token", Links.TokenMissing);
                /// <summary>
                /// TokenExhaustedToday (51015) has the same text as ApiKeyExhaustedToday and the
                /// same next-midnight suppression.
                /// </summary>
                public static readonly Authentifizierung TokenExhaustedToday = new Authentifizierung(51015, "TokenExhaustedToday", "Das Limit an API Anfragen ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche API Anfragen hochsetzen zu lassen.");
                /// <summary>
                /// TokenExhaustedGeneral (51016) and TokenIsBlocked (51018) are both three-hour
                /// codes. TokenHasntRights (51017) between them is not listed in HandleShopError.
                /// </summary>
                public static readonly Authentifizierung TokenExhaustedGeneral = new Authentifizierung(51016,
                  "TokenExhaustedGeneral", "Das Limit für API Anfragen ist für diesen Händeraccount erschöpft.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit erneut freischalten zu lassen.");
                public static readonly Authentifizierung TokenHasntRights = new Authentifizierung(51017, "TokenHasntRights",
                  "Die Zugangsdaten (Token) haben nicht die benötigten Rechte.<br>Bitte loggen Sie sich in Ihren Händleraccount im Marktplatz ein und vergeben Sie für die Zugangsdaten (Token) alle Rechte.");
                public static readonly Authentifizierung TokenIsBlocked = new Authentifizierung(51018,
                  "TokenIsBlocked", "Die Zugangsdaten (Token) wurden vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um wieder freigeschaltet zu werden.");

                public static readonly Authentifizierung MerchantNotFound = new Authentifizierung(51019,
                  "MerchantNotFound",
                  "Der Händleraccount wurde nicht gefunden.<br>Bitte überprüfen Sie die eingegebenen Zugangsdaten in der unicorn 2 Konfigurationsoberfläche und korrigieren Sie diese ggf.. Sollten die Zugangsdaten hier stimmen, wenden Sie sich bitte an den Händlerservice des Marktplatzes."
                );

                /// <summary>
                /// MerchantIsBlocked (51020) and MerchantHasntRights (51021) are three-hour codes.
                /// MerchantNotFound (51019) above is not.
                /// </summary>
                public static readonly Authentifizierung MerchantIsBlocked = new Authentifizierung(
                  51020, "MerchantIsBlocked",
                  "Der Händleraccount wurde vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzs um wieder freigeschaltet zu werden."
                );

                public static readonly Authentifizierung MerchantHasntRights = new Authentifizierung(
                  51021, "MerchantHasntRights",
                  "Der Händleraccount hat nicht genügend Rechte.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um alle benötigten Rechte zu erhalten."
                );

                public static readonly Authentifizierung ShopNotFound = new Authentifizierung(51022,
                  "ShopNotFound",
                  "Der Händlershop wurde nicht gefunden.<br>Bitte überprüfen Sie die eingegebenen Zugangsdaten in der unicorn 2 Konfigurationsoberfläche und korrigieren Sie diese ggf. Sollten die Zugangsdaten hier jedoch stimmen, wenden Sie sich bitte an den Händlerservice des Marktplatzes."
                );

                /// <summary>
                /// ShopIsBlocked (51023) is a three-hour code, while ShopNotFound (51022) and
                /// ShopHasntRights (51024) are not.
                /// </summary>
                public static readonly Authentifizierung ShopIsBlocked = new Authentifizierung(51023,
                  "ShopIsBlocked",
                  "Der Händlershop wurde vom Marktplatz gesperrt.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzs um den Shop wieder freigeschalten zu lassen."
                );

                public static readonly Authentifizierung ShopHasntRights = new Authentifizierung(
                  51024, "ShopHasntRights",
                  "Der Händlershop hat nicht genügend Rechte.<br><br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um alle benötigten Rechte zu erhalten."
                );

                public static readonly Authentifizierung CredentialsInvalid = new Authentifizierung(51025,
                  "CredentialsInvalid",
                  "Die Zugangsdaten sind nicht gültig.<br>Bitte überprüfen Sie die Zugangsdaten in der unicorn 2 Konfigurationsoberfläche und korrigieren Sie diese ggf.. Sollten die Zugangsdaten hier jedoch stimmen, wenden Sie sich bitte an den Händlerservice des Marktplatzes."
                );

                /// <summary>
                /// Catch-all for 51xxx with only a code and message. HandleShopError does not list
                /// it, so it triggers no suppression.
                /// </summary>
                public static readonly Authentifizierung UnknownAuthentifizierungError = new Authentifizierung(
                  51999, "UnknownAuthentifizierungError");
            }

            #endregion

            #region Kommunikation

            /// <summary>
            /// API communication errors, codes 52001 to 52025 plus the catch-all 52999. In
            /// HandleShopError, 52002, 52003 and 52004 suppress by calendar, and 52001, 52007,
            /// 52017 and 52018 suppress for three hours.
            /// </summary>
            public class Kommunikation : Sonstiges
            {
                private Kommunikation(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Kommunikation(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Kommunikation(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Kommunikation(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Kommunikation(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Kommunikation(int code, string message, ErrorValue type, string description,
                  bool   lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Kommunikation(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                /// <summary>
                /// ApiLimitReached (52001) gets a three-hour suppression.
                /// </summary>
                public static readonly Kommunikation ApiLimitReached = new Kommunikation(52001,
                  "ApiLimitReached", "Das Limit für API Anfragen ist für diesen Händeraccount erschöpft.<br>Bitte wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit erneut freischalten zu lassen.");

                /// <summary>
                /// DailyApiLimitReached (52002) gets a suppression until the next local midnight.
                /// </summary>
                public static readonly Kommunikation DailyApiLimitReached = new Kommunikation(52002,
                  "DailyApiLimitReached", "Das Limit an API Anfragen ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche API Anfragen hochsetzen zu lassen.");

                /// <summary>
                /// WeeklyApiLimitReached (52003) gets a suppression until 00:00 on the next Monday,
                /// which is a full week away when the error occurs on a Monday.
                /// </summary>
                public static readonly Kommunikation WeeklyApiLimitReached = new Kommunikation(52003,
                  "WeeklyApiLimitReached", "Das Limit an API Anfragen ist für diese Woche erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab der nächsten Woche ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für wöchentliche API Anfragen hochsetzen zu lassen.");

                /// <summary>
                /// MonthlyApiLimitReached (52004) gets a suppression until the date returned by
                /// DateTimeUtils.NextMonth for today.
                /// </summary>
                public static readonly Kommunikation MonthlyApiLimitReached = new Kommunikation(52004,
                  "MonthlyApiLimitReached", "Das Limit an API Anfragen ist für diesen Monat erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Monat ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für monatliche API Anfragen hochsetzen zu lassen.");

                public static readonly Kommunikation ApiMethodNotFound = new Kommunikation(52005,
                  "ApiMethodNotFound",
                  "Die von unicorn 2 aufgerufene API Methode wurde nicht gefunden.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter.", Links.TicketErstellen);

                public static readonly Kommunikation ApiMethodNotValid = new Kommunikation(52006,
                  "ApiMethodNotValid",
                  "Die von unicorn 2 aufgerufene API Methode ist ungültig.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter.", Links.TicketErstellen);

                /// <summary>
                /// ApiMethodHasntRights (52007) gets a three-hour suppression. ApiMethodNotFound
                /// and ApiMethodNotValid above it are not listed.
                /// </summary>
                public static readonly Kommunikation ApiMethodHasntRights = new Kommunikation(52007,
                  "ApiMethodHasntRights",
                  "Die von unicorn 2 aufgerufene API Methode hat nicht genügend Rechte.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter.", Links.TicketErstellen);

                /// <summary>
                /// IpNotValid has only a code and message.
                /// </summary>
                public static readonly Kommunikation IpNotValid = new Kommunikation(52008, "IpNotValid");

                public static readonly Kommunikation ApiInternalError = new Kommunikation(52009,
                  "ApiInternalError",
                  "Die API ds Marktplatzes hatte einen internen Fehler bei der Bearbeitung der Anfrage.<br>In der Regel geschieht dies durch kurzfristige Arbeiten an der API durch den Marktplatz - diese Fehler bedürfen keiner weiterer Aktion und lösen sich von selbst.");

                public static readonly Kommunikation ParameterIsMissung = new Kommunikation(52010,
                  "ParameterIsMissung",
                  "Die von unicorn 2 aufgerufene API Methode hat nicht alle benötigten Parameter erhalten.<br>Bitte erstellen Sie in ein Ticket hierzu in unserem Kundencenter."
                  , Links.TicketErstellen);

                /// <summary>
                /// ParameterHasInvalidValue is typed MarketplaceAssert and links to the log viewer,
                /// whose output holds the offending value.
                /// </summary>
                public static readonly Kommunikation ParameterHasInvalidValue = new Kommunikation(52011
                  , "ParameterHasInvalidValue", ErrorValue.MarketplaceAssert,
                  "Ein übergebener Parameter hatte einen ungültigen Wert.<br>Bitte lassen Sie das Log im Hintergrund laufen, es enthält i.d.R. den betroffenen Wert,<br>sodass Sie diesen in Ihrer Wawi ausfinden machen können um ihn abzuändern."
                  , Links.LogViewer);

                public static readonly Kommunikation ApiAnswerResponseStateMissing = new Kommunikation(52012
                  , "ApiAnswerResponseStateMissing",
                  "Die API des Marktplatzes hat nicht oder nicht rechtzeitig geantwortet. Dies kann passieren, wenn zur Zeit sehr viele Anfragen an die API gesendet werden (von vielen Händlern) oder aber Ihre Internetanbindung zu langsam ist. Wir empfehlen mindestens eine Internetverbindungsgeschwindigkeit ab DSL 6000 (besser: ab 16.000), bzw. einen vergleichbaren Upstream, sowie einen durchschnittlichen Ping zu deutschen Internetseiten von unter 50 ms", Links.SpeedTest);

                public static readonly Kommunikation ApiAnswerInvalid = new Kommunikation(52013,
                  "ApiAnswerInvalid",
                  "Die API des Marktplatzes hat nicht oder nicht rechtzeitig geantwortet oder aber eine ungültige Antwort versendet. Dies kann passieren, wenn zur Zeit sehr viele Anfragen an die API gesendet werden (von vielen Händlern) oder an der API seitens des Marktplatzes gearbeitet wird. Ebenso kann es sein. dass Ihre Internetanbindung zu langsam ist. Wir empfehlen mindestens eine Internetverbindungsgeschwindigkeit ab DSL 6000 (besser: ab 16.000), bzw. einen vergleichbaren Upstream, sowie einen durchschnittlichen Ping zu deutschen Internetseiten von unter 50 ms"
                , Links.SpeedTest);

                public static readonly Kommunikation DailyCSVLimitReached = new Kommunikation(
                  52014, "DailyCSVLimitReached",
                  "Das Limit an CSV Uploads ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche CSV Uploads hochsetzen zu lassen.");

                /// <summary>
                /// NoProductsInRequest is unregistered. Its text says the article was skipped and
                /// will be handled later.
                /// </summary>
                public static readonly Kommunikation NoProductsInRequest = new Kommunikation(52015,
                  "NoProductsInRequest",
                  "Der zu bearbeitende Artikel wurde aufgrund einer Regel, eines Asserts, etc. temporär übersprungen.<br>unicorn bearbeitet diesen Artikel zu einem späteren Zeitpunkt,<br>es ist nichts weiter zu beachten.", false);

                /// <summary>
                /// ArtikelMaxUploadOncePerDay passes an explicit true, which is the default.
                /// HandleShopError does not list it, so it suppresses nothing.
                /// </summary>
                public static readonly Kommunikation ArtikelMaxUploadOncePerDay = new Kommunikation(52016,
                  "ArtikelMaxUploadOncePerDay",
                  "Der hochzuladene Artikel wurde in den letzten 24h bereits 1x angelegt und wieder gelöscht<br>und der Marktplatz erlaubt maximal 1 Neuanlegung pro 24h", true);

                /// <summary>
                /// CreditLimitExceedet (52017) passes an explicit true and is one of the three-hour
                /// codes.
                /// </summary>
                public static readonly Kommunikation CreditLimitExceedet = new Kommunikation(52017,
                  "CreditLimitExceedet",
                  "Ihr Guthaben zur Listung beim Marktplatz ist aufgebraucht.<br>Bitte wenden Sie sich an den Händlersupport des Marktplatzes,<br>und lassen Sie Ihr Guthaben zum weiteren Listen wieder auffüllen."
                  , true);

                /// <summary>
                /// LocalDateTimeWrong (52018) is one of the three-hour codes. Its text asks the
                /// user to correct the server's clock.
                /// </summary>
                public static readonly Kommunikation LocalDateTimeWrong = new Kommunikation(52018,
                  "LocalDateTimeWrong",
                  "Ihre Systemzeit, das heißt das Datum und/oder die Uhrzeit<br>des Servers auf dem unicorn 2 läuft sind falsch.<br>Der Marktplatz benötigt jedoch die richtige lokale Zeit mit<br>der jede Anfrage abgesendet wird um sicherzustellen, dass sich<br>niemand dazwischen befindet.<br><br>Bitte überprüfen Sie, dass ihr System die korrekte<br>Uhrzeit und Datum hat (beachten Sie ggf. Sommer- und Winterzeit in Ihrer Zeitzone).");

                /// <summary>
                /// EndpointMissingOrUnknown builds its Link inline with an empty second argument,
                /// as Allgemeines.ParamterNotValid does.
                /// </summary>
                public static readonly Kommunikation EndpointMissingOrUnknown = new Kommunikation(52019,
                  "EndpointMissingOrUnknown",
                  "Der API Endpunkt ist in unicorn unbekannt.<br>Bitte melden Sie diesen Fehler dem unicorn 2 Support."
                  , new Link("http://helpdesk.example/ticketerstellen", ""));

                /// <summary>
                /// DailyApiLimitProductsReached and DailyApiLimitOrdersReached describe daily
                /// limits but are not in HandleShopError's list, so no suppression time is written
                /// for them.
                /// </summary>
                public static readonly Kommunikation DailyApiLimitProductsReached = new Kommunikation(52020,
                  "DailyApiLimitProductsReached",
                  "Das Limit an API Anfragen für Produkte ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche API Anfragen für Produkte hochsetzen zu lassen<br>(bzw. generell das Limit an erlaubten Produkten für Ihren Händleraccount).");

                public static readonly Kommunikation DailyApiLimitOrdersReached = new Kommunikation(52021,
                  "DailyApiLimitOrdersReached",
                  "Das Limit an API Anfragen für Bestellungen ist für diesen Tag erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab dem nächsten Tag ab - Sie brauchen nichts weiter unternehmen. Ggf. wenden Sie sich an den Händlerservice des Marktplatzes um Ihr Limit für tägliche API Anfragen für Bestellungen hochsetzen zu lassen.");

                public static readonly Kommunikation ApiCallIsInvalid = new Kommunikation(52022, "ApiCallIsInvalid",
                  "Der API Call war nicht gültig.<br>Bitte wenden Sie sich an den unicorn 2 Support.");

                public static readonly Kommunikation TryAgain = new Kommunikation(52023, "TryAgain",
                  "Der API Call hatte einen Fehler, der aber automatisch behoben werden konnte.<br>unicorn 2 wird den API Call später erneut ausführen.");

                public static readonly Kommunikation WrongDataType = new Kommunikation(52024, "WrongDataType",
                  "Der übermittelte DatenTyp (zB CSV, Json, XML) ist nicht der von der API erwartete.<br>Die API kann die Anfrage daher nicht verarbeiten.");
                /// <summary>
                /// QuarterHourApiLimitReached describes a 15-minute limit. HandleShopError does not
                /// list 52025, so no suppression time is written for it.
                /// </summary>
                public static readonly Kommunikation QuarterHourApiLimitReached = new Kommunikation(52025, "QuarterHourApiLimitReached",
                  "Das Limit an API Anfragen zum Marktplatz ist für 15 Minuten erschöpft.<br>unicorn 2 gleicht diesen Shop automatisch wieder ab, nachdem 15 Minuten vergangen sind - Sie brauchen nichts weiter unternehmen. Sollte diese Nachricht öfter auftauchen wenden Sie sich bitte an den Händlerservice des Marktplatzes um Ihr Limit für API Anfragen hochsetzen zu lassen.");

                /// <summary>
                /// Catch-all for 52xxx with only a code and message.
                /// </summary>
                public static readonly Kommunikation UnknownKomunikationError =
                  new Kommunikation(52999, "UnknownKomunikationError");
            }

            #endregion

            #region Format

            /// <summary>
            /// Value-format errors, codes 53001 to 53016 plus the catch-all 53999.
            /// </summary>
            public class Format : Sonstiges
            {
                private Format(int code, string message, bool lookup = true)
                  : base(code, message, lookup) { }

                private Format(int code, string message, string description, bool lookup = true)
                  : base(code, message, description, lookup) { }

                private Format(int code, string message, ErrorValue type, bool lookup = true)
                  : base(code, message, type, lookup) { }

                private Format(int code, string message, Link link, bool lookup = true)
                  : base(code, message, link, lookup) { }

                private Format(int code, string message, string description, Link link, bool lookup = true)
                  : base(code, message, description, link, lookup) { }

                private Format(int code, string message, ErrorValue type, string description, bool lookup = true)
                  : base(code, message, type, description, lookup) { }

                private Format(int code, string message, ErrorValue type, string description, Link link,
                  bool   lookup = true)
                  : base(code, message, type, description, link, lookup) { }

                public static readonly Format InvalidFormatInt =
                  new Format(53001, "InvalidFormatInt", "Die Zahl (int) hat ein ungültiges Format.");

                public static readonly Format InvalidFormatFloat = new Format(53002, "InvalidFormatFloat",
                  "Die Kommazahl (float) hat ein ungültiges Format.");

                public static readonly Format InvalidFormatDouble = new Format(53003, "InvalidFormatDouble",
                  "Die Kommazahl (double) hat ein ungültiges Format.");

                public static readonly Format InvalidFormatDecimal = new Format(53004, "InvalidFormatDecimal",
                  "Die Kommazahl (decimal) hat ein ungültiges Format.");

                public static readonly Format InvalidFormatString = new Format(53005, "InvalidFormatString",
                  "Die Zeichenfolge (string) hat ein ungültiges Format.");

                public static readonly Format InvalidFormatChar = new Format(53006, "InvalidFormatChar",
                  "Der Buchstabe (char) hat ein ungültiges Format.");

                public static readonly Format InvalidFormatBoolean = new Format(53007, "InvalidFormatBoolean",
                  "Das Boolean hat ein ungültiges Format.");

                public static readonly Format InvalidFormatDate =
                  new Format(53008, "InvalidFormatDate", "Das Datum (date) hat ein ungültiges Format.");

                public static readonly Format InvalidFormatDateTime = new Format(53009, "InvalidFormatDateTime",
                  "Das Datum (datetime) hat ein ungültiges Format.");

                public static readonly Format InvalidFormatUrl =
                  new Format(53010, "InvalidFormatUrl", "Die URL hat ein ungültiges Format.");

                public static readonly Format InvalidFormatXml =
                  new Format(53011, "InvalidFormatXml", "Das XML hat ein ungültiges Format.");

                public static readonly Format InvalidFormatJson =
                  new Format(53012, "InvalidFormatJson", "Der JSON hat ein ungültiges Format.");

                public static readonly Format InvalidFormatSoap =
                  new Format(53013, "InvalidFormatSoap", "Der SOAP Request hat ein ungültiges Format.");

                public static readonly Format InvalidFormatSerialized = new Format(53014, "InvalidFormatSerialized",
                  "Die serialisierte Zeichenfolge (serialized) hat ein ungültiges Format.");

                /// <summary>
                /// InvalidFormat (53015) is the generic format entry. Unlike most catch-alls,
                /// UnknownFormat (53999) carries a description.
                /// </summary>
                public static readonly Format InvalidFormat =
                  new Format(53015, "InvalidFormat", "Ein übergebener Wert hat ein ungültiges Format.");

                public static readonly Format InvalidFileName = new Format(53016, "InvalidFileName",
                  "Ein übergebener Wert hat einen ungültigen (Datei) Namen.");

                public static readonly Format UnknownFormat =
                  new Format(53999, "UnknownFormat", "Ungültiges oder unbekanntes Format.");
            }

            #endregion
        }

        #endregion

        #region Logistican

        /// <summary>
        /// Shipping-label and carrier errors, codes 61001 to 61017 plus the catch-all 61999.
        /// </summary>
        public class Logistican : ItemError
        {
            private Logistican(int code, string message, bool lookup = true)
              : base(code, message, lookup) { }

            private Logistican(int code, string message, string description, bool lookup = true)
              : base(code, message, description, lookup) { }

            private Logistican(int code, string message, ErrorValue type, bool lookup = true)
              : base(code, message, type, lookup) { }

            private Logistican(int code, string message, Link link, bool lookup = true)
              : base(code, message, link, lookup) { }

            private Logistican(int code, string message, string description, Link link, bool lookup = true)
              : base(code, message, description, link, lookup) { }

            private Logistican(int code, string message, ErrorValue type, string description, bool lookup = true)
              : base(code, message, type, description, lookup) { }

            private Logistican(int code, string message, ErrorValue type, string description, Link link,
              bool   lookup = true)
              : base(code, message, type, description, link, lookup) { }

            public static readonly Logistican VersandAlreadyCancelled = new Logistican(61001,
              "VersandAlreadyCancelled",
              "Die Versandlabelerzeugung wurde bereits abgebrochen.<br>Sie können in der Übersicht das Erzeugen als Administrator erneut anstoßen.");

            public static readonly Logistican VersandAlreadyPrinted = new Logistican(61002,
              "VersandAlreadyPrinted",
              "Das Versandlabel wurde bereits gedruckt.<br>Sie können in der Übersicht den Druck als Administartor erneut anstoßen.");

            public static readonly Logistican VersandNotFound =
              new Logistican(61003, "VersandNotFound", "Es wurde keine Versandart gefunden.");

            public static readonly Logistican LogistikerNotFound =
              new Logistican(61004, "LogistikerNotFound", "Es wurde kein Logistiker gefunden.");

            public static readonly Logistican LogistikerNotSupported = new Logistican(61005,
              "LogistikerNotSupported", "Der ausgesuchte Logistiker wird derzeit nicht unterstützt.");

            public static readonly Logistican LieferscheinNotFound = new Logistican(61006,
              "LieferscheinNotFound", "Es wurde kein Lieferschein gefunden.");

            public static readonly Logistican BestellungNotFound = new Logistican(61007, "BestellungNotFound",
              "Es wurde keine Bestellung gefunden.");

            public static readonly Logistican LieferadresseNotFound = new Logistican(61008,
              "LieferadresseNotFound", "Es wurde keine Lieferadresse gefunden.");

            public static readonly Logistican LabelAlreadyInProcess = new Logistican(61009,
              "LabelAlreadyInProcess",
              "Die Versandlabererzeugung wurde bereits gestartet.<br>Sie können in der Übersicht die Erzeugng als Administrator zurücksetzen.");

            public static readonly Logistican VersandArtNotFound =
              new Logistican(61010, "VersandArtNotFound", "Die Versandart wurde nicht gefunden.");

            public static readonly Logistican LogistikerNotAllowed = new Logistican(61011, "LogistikerNotAllowed",
              "Der Logistiker ist nicht erlaubt.<br>Bitte prüfen Sie die Aktivierung des Logistikers in der unicorn 2 Konfiguartionsoberfläche.");

            public static readonly Logistican ParcelNotFound =
              new Logistican(61012, "ParcelNotFound", "Es wurden keine Pakete gefunden.");

            public static readonly Logistican WrongWorkstation = new Logistican(61013, "WrongWorkstation",
              "Die Versandlabelerzeugung für diese Sendung kann an diesem PC nicht gestartet werden.<br>Diese Warnung tritt in der Regel dann auf, wenn die Sendung mit einem WMS an einem anderem PC erzeugt wurde.");

            public static readonly Logistican NachnahmeNotSupported = new Logistican(61014, "NachnahmeNotSupported",
              "Derzeit wird keine Nachnahme unterstützt.");

            public static readonly Logistican TrackingAlreadySet = new Logistican(61015, "TrackingAlreadySet",
              "Es wurde bereits ein Tracking erzeugt / übergeben");

            public static readonly Logistican AlreadyInLogistics = new Logistican(61016, "AlreadyInLogistics",
              "Die Bestellung wurde bereits als \"in Bearbeitung\" gekennzeichnet");

            public static readonly Logistican VersandartNotAllowed = new Logistican(61017, "VersandartNotAllowed",
              "Die Versandart dieser Bestellungen wurde nicht für shipcloud in unicorn hinzugefügt.");

            /// <summary>
            /// Catch-all for 61xxx, typed MarketplaceError.
            /// </summary>
            public static readonly Logistican UnknownLogisticanError =
              new Logistican(61999, "UnknownLogisticanError", ErrorValue.MarketplaceError);
        }

        #endregion

        #region Zahlungsarten

        /// <summary>
        /// Payment method errors: one specific entry, 71001, plus the catch-all 71999.
        /// </summary>
        public class Zahlungsarten : ItemError
        {
            private Zahlungsarten(int code, string message, bool lookup = true)
              : base(code, message, lookup) { }

            private Zahlungsarten(int code, string message, string description, bool lookup = true)
              : base(code, message, description, lookup) { }

            private Zahlungsarten(int code, string message, ErrorValue type, bool lookup = true)
              : base(code, message, type, lookup) { }

            private Zahlungsarten(int code, string message, Link link, bool lookup = true)
              : base(code, message, link, lookup) { }

            private Zahlungsarten(int code, string message, string description, Link link, bool lookup = true)
              : base(code, message, description, link, lookup) { }

            private Zahlungsarten(int code, string message, ErrorValue type, string description, bool lookup = true)
              : base(code, message, type, description, lookup) { }

            private Zahlungsarten(int code, string message, ErrorValue type, string description, Link link,
              bool   lookup = true)
              : base(code, message, type, description, link, lookup) { }

            public static readonly Zahlungsarten VorkasseBankAccountIsMissing = new Zahlungsarten(71001,
              "VorkasseBankAccountIsMissing",
              "Sie bieten die Zahlungsart Vorkasse per Überweisung an, haben jedoch keine Bankdaten für Ihre Kunden hinterlegt. Die nötigen Angaben müssen im Backend des Marktplatzes hinterlegt werden.");

            /// <summary>
            /// Catch-all for 71xxx, typed MarketplaceError.
            /// </summary>
            public static readonly Zahlungsarten UnknownPaymentOptionError = new Zahlungsarten(71999,
              "UnknownPaymentOptionError", ErrorValue.MarketplaceError);
        }

        #endregion

        #region Translation

        /// <summary>
        /// Translation feature errors, codes 81001 to 81004 plus the catch-all 81999.
        /// </summary>
        public class Translation : ItemError
        {
            private Translation(int code, string message, bool lookup = true)
              : base(code, message, lookup) { }

            private Translation(int code, string message, string description, bool lookup = true)
              : base(code, message, description, lookup) { }

            private Translation(int code, string message, ErrorValue type, bool lookup = true)
              : base(code, message, type, lookup) { }

            private Translation(int code, string message, Link link, bool lookup = true)
              : base(code, message, link, lookup) { }

            private Translation(int code, string message, string description, Link link, bool lookup = true)
              : base(code, message, description, link, lookup) { }

            private Translation(int code, string message, ErrorValue type, string description, bool lookup = true)
              : base(code, message, type, description, lookup) { }

            private Translation(int code, string message, ErrorValue type, string description, Link link,
              bool   lookup = true)
              : base(code, message, type, description, link, lookup) { }

            /// <summary>
            /// NotActivated, LimitExceedet and ValidationError all link to Links.KundenCenter
            /// through the (code, message, description, Link) form.
            /// </summary>
            public static readonly Translation NotActivated = new Translation(81001, "NotActivated",
              "Die Übersetzungfunktion wurde noch nicht von Ihnen aktiviert.<br>Bitte aktivieren Sie die Funktionalität erst in Ihrem unicorn Kundencenter.",
              Links.KundenCenter);

            /// <summary>
            /// LimitExceedet joins several literals into one description at compile time, using
            /// &lt;br&gt; for line breaks.
            /// </summary>
            public static readonly Translation LimitExceedet = new Translation(81002,
              "LimitExceedet", "Sie haben das Limit an Übersetzungen / Kosten für diesen Monat erreicht.<br>"
                               + " Im nächsten Montag können wieder Texte übersetzt werden.<br>"
                               + "Wenn Sie eine Erhöhung des Limits wünschen,<br>"
                               + "wenden Sie sich an unseren Kundendienst unter support@helpdesk.example<br>"
                               + "<br>"
                               + "Eine Auflistung der bisherigen Kosten sehen Sie in Ihrem unicorn Kundencenter.",
              Links.KundenCenter);

            public static readonly Translation ValidationError = new Translation(
              81003, "ValidationError", "Übersetzungsproblem, zB Text zu kurz oder Sprache unbekannt.",
              Links.KundenCenter);

            public static readonly Translation LanguageNotSupported = new Translation(81004, "LanguageNotSupported",
              "Die Sprache wird aktuell nicht unterstützt");

            /// <summary>
            /// Catch-all for 81xxx with only a code and message, so its ToString shows the
            /// description placeholder.
            /// </summary>
            public static readonly Translation UnknownTranslationError = new Translation(81999,
              "UnknownTranslationError");
        }

        #endregion
    }
}
