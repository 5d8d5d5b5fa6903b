/*
 * Reads and writes the text fields of an order in Verkauf.tAuftragText, a table without an id
 * column whose rows are found through the order key in Auftrag. The getters return one field of
 * the first matching row. Each write method follows one pattern: select the row, change it and
 * update it filtered by Auftrag, or insert a new row when none exists. Lookups are not wrapped in
 * error handling, while every update and insert runs through ExceptionUtils.DoCatched at warning
 * log level.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <inheritdoc />
    /// <summary>
    /// Texte im Auftrag [Tabelle: Verkauf.tAuftragText]
    /// </summary>
    [Serializable]
    public sealed class TAuftragText : WawiTable
    {
        private enum Columns
        {
            Auftrag = 0,
            Anmerkung = 1,
            Drucktext = 2,
            Hinweis = 3
        }

        public TAuftragText() : base(typeof(Columns))
        {
        }

        #region Properties

        public override string TableName => "Verkauf.tAuftragText";

        public override bool HasId => false;

        public int Auftrag
        {
            get => GetValue<int>((int)Columns.Auftrag);
            set => this[(int)Columns.Auftrag] = value;
        }

        public string Anmerkung
        {
            get => (string)this[(int)Columns.Anmerkung];
            set => this[(int)Columns.Anmerkung] = value;
        }

        public string Drucktext
        {
            get => (string)this[(int)Columns.Drucktext];
            set => this[(int)Columns.Drucktext] = value;
        }

        public string Hinweis
        {
            get => (string)this[(int)Columns.Hinweis];
            set => this[(int)Columns.Hinweis] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Auftrag, "kAuftrag");
            RegisterColumn((int)Columns.Anmerkung, "cAnmerkung");
            RegisterColumn((int)Columns.Drucktext, "cDrucktext");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
        }

        /// <summary>
        /// Returns an empty string when no row exists or its Hinweis is null. A failing query is
        /// not caught and reaches the caller.
        /// </summary>
        public static string GetHinweis(DatabaseConnector wawi, long wawiId)
        {
            return wawi
                .Select<TAuftragText>()
                .Where(Columns.Auftrag, wawiId)
                .ExecuteFirst()
                ?.Hinweis ?? string.Empty;
        }

        /// <summary>
        /// Same lookup as GetHinweis, reading Anmerkung.
        /// </summary>
        public static string GetAnmerkung(DatabaseConnector wawi, long wawiId)
        {
            return wawi
                .Select<TAuftragText>()
                .Where(Columns.Auftrag, wawiId)
                .ExecuteFirst()
                ?.Anmerkung ?? string.Empty;
        }

        /// <summary>
        /// When a row exists and appendIfExists is true, the old and new Hinweis go to
        /// TextUtils.Append with Environment.NewLine as separator; otherwise the new value replaces
        /// the stored one. Without a row, a new one is inserted.
        /// </summary>
        public static void CreateOrUpdateHinweis(
            DatabaseConnector wawi,
            long wawiId,
            string hinweis,
            bool appendIfExists = true)
        {
            TAuftragText text = wawi
                .Select<TAuftragText>()
                .Where(Columns.Auftrag, wawiId)
                .ExecuteFirst();

            if (text != null)
            {
                // A stored Hinweis without content is replaced directly, even when appendIfExists
                // is true.
                if (appendIfExists && text.Hinweis.HasContent())
                {
                    text.Hinweis = TextUtils.Append(text.Hinweis, hinweis, Environment.NewLine);
                }
                else
                {
                    text.Hinweis = hinweis;
                }

                ExceptionUtils.DoCatched(
                    () =>
                    {
                        // Because HasId is false, the update is limited to this order by the
                        // filter on Auftrag.
                        wawi
                            .Update(text)
                            .Where(Columns.Auftrag, wawiId)
                            .Execute();
                    },
                    logLevel: Log.LogLevel.Warning);

                return;
            }

            text = new TAuftragText();

            text.Hinweis = hinweis;
            // Convert.ToInt32 throws OverflowException for a wawiId outside the int range, before
            // the insert's error handling is reached.
            text.Auftrag = Convert.ToInt32(wawiId);

            ExceptionUtils.DoCatched(
                () => { wawi.Insert(text); },
                logLevel: Log.LogLevel.Warning);
        }

        /// <summary>
        /// Same steps as CreateOrUpdateHinweis, applied to Anmerkung.
        /// </summary>
        public static void CreateOrUpdateAnmerkung(
            DatabaseConnector wawi,
            long wawiId,
            string anmerkung,
            bool appendIfExists = true)
        {
            TAuftragText text = wawi
                .Select<TAuftragText>()
                .Where(Columns.Auftrag, wawiId)
                .ExecuteFirst();

            if (text != null)
            {
                if (appendIfExists && text.Anmerkung.HasContent())
                {
                    text.Anmerkung = TextUtils.Append(text.Anmerkung, anmerkung, Environment.NewLine);
                }
                else
                {
                    text.Anmerkung = anmerkung;
                }

                ExceptionUtils.DoCatched(
                    () =>
                    {
                        wawi
                            .Update(text)
                            .Where(Columns.Auftrag, wawiId)
                            .Execute();
                    },
                    logLevel: Log.LogLevel.Warning);

                return;
            }

            text = new TAuftragText();

            text.Anmerkung = anmerkung;
            text.Auftrag = Convert.ToInt32(wawiId);

            ExceptionUtils.DoCatched(
                () => { wawi.Insert(text); },
                logLevel: Log.LogLevel.Warning);
        }

        /// <summary>
        /// Unlike the two methods above, both fields are overwritten, never appended, and null
        /// arguments are assigned as they are.
        /// </summary>
        public static void CreateNewHinweisAndAnmerkung(
            DatabaseConnector wawi,
            long wawiId,
            string hinweis,
            string anmerkung)
        {
            TAuftragText text = wawi
                .Select<TAuftragText>()
                .Where(Columns.Auftrag, wawiId)
                .ExecuteFirst();

            if (text != null)
            {
                text.Hinweis = hinweis;
                text.Anmerkung = anmerkung;

                ExceptionUtils.DoCatched(
                    () =>
                    {
                        // Filtered by Auftrag for the same reason as in CreateOrUpdateHinweis.
                        wawi.Update(text)
                            .Where(Columns.Auftrag, wawiId)
                            .Execute();
                    },
                    logLevel: Log.LogLevel.Warning);

                return;
            }

            text = new TAuftragText();

            text.Hinweis = hinweis;
            text.Anmerkung = anmerkung;
            // Same int conversion as in CreateOrUpdateHinweis, so an out-of-range wawiId throws
            // before the insert.
            text.Auftrag = Convert.ToInt32(wawiId);

            ExceptionUtils.DoCatched(
                () => { wawi.Insert(text); },
                logLevel: Log.LogLevel.Warning);
        }

        #endregion
    }
}
