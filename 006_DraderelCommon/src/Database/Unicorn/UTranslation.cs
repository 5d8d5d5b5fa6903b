/*
 * Keeps translated text in tTranslation, keyed by a hash together with a language's Iso2 code.
 * GetTranslation returns the stored text, or an empty string when input is missing, no row exists,
 * or the query fails. AddTranslation saves a row only when GetTranslation returns no text for that
 * hash and language. Each method holds its own static lock. AddTranslation calls GetTranslation
 * while holding its lock, so the two locks are always taken in the same order.
 */
using System;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents the given translations.
    /// </summary>
    [Serializable()]
    public class UTranslation : UnicornTable
    {
        public enum Columns
        {
            ID,
            Hash,
            Language,
            Text
        }

        public UTranslation() : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "tTranslation"; }
        }

        public string Hash
        {
            get { return (string)this[(int)Columns.Hash]; }
            set { this[(int)Columns.Hash] = value; }
        }

        public string Language
        {
            get { return (string)this[(int)Columns.Language]; }
            set { this[(int)Columns.Language] = value; }
        }

        public string Text
        {
            get { return (string)this[(int)Columns.Text]; }
            set { this[(int)Columns.Text] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.Hash, "cHash");
            RegisterColumn((int)Columns.Language, "cLanguage");
            RegisterColumn((int)Columns.Text, "cText");
        }

        /// <summary>
        /// Held only for the length of one lookup. A lookup outside AddTranslation waits on an
        /// AddTranslation in progress only during that call's own lookup step.
        /// </summary>
        private static readonly object JohnLocker = new object();

        public static string GetTranslation(DatabaseConnector unicorn, string hash, Sprache sprache)
        {
            lock (JohnLocker)
            {
                // A null or empty hash, or a null sprache, returns the empty string before any
                // query.
                if (!TextUtils.HasContent(hash) || sprache == null)
                {
                    return string.Empty;
                }

                try
                {
                    UTranslation translation = unicorn.Select<UTranslation>()
                        .Where(Columns.Hash, hash)
                        .Where(Columns.Language, sprache.Iso2)
                        .ExecuteFirst();

                    // A missing row and a row whose Text is null both give the empty string.
                    return translation?.Text ?? string.Empty;
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                    return string.Empty;
                }
            }
        }

        private static readonly object JohnLocksAlterEgoLocker = new object();

        public static void AddTranslation(DatabaseConnector unicorn, string hash, Sprache sprache, string text)
        {
            lock (JohnLocksAlterEgoLocker)
            {
                try
                {
                    // Nothing is saved for a null language, or for an empty hash or empty text.
                    if (sprache == null || !TextUtils.HasContent(hash) || !TextUtils.HasContent(text))
                    {
                        return;
                    }

                    // A failed lookup also returns an empty string, so a database error during the
                    // check leads to a save attempt. If that save fails as well, it is logged
                    // below.
                    if (!TextUtils.HasContent(GetTranslation(unicorn, hash, sprache)))
                    {
                        UTranslation uTranslation = new UTranslation
                        {
                            Hash = hash,
                            Language = sprache.Iso2,
                            Text = text
                        };
                        unicorn.Save(uTranslation);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
        }
    }
}
