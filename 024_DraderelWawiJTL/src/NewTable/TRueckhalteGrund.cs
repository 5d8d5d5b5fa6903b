/*
 * Maps the auto-increment tRueckhalteGrund table of named hold reasons and finds or creates a
 * reason by name. Name is capped at 30 characters on set, and both flag columns are stored as
 * integers through the base encode/decode helpers. GetOrCreate normalizes the name the same way
 * before searching, so the lookup and the stored value agree.
 */
using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TRueckhalteGrund : WawiTable
    {
        public enum Columns
        {
            ID = 0,
            Name,
            Zusammenfassbar,
            EinkaufslisteGesperrt
        }

        public TRueckhalteGrund() : base(typeof(Columns))
        {
        }

        public override bool AutoIncrement => true;
        public override string TableName => "tRueckhalteGrund";

        public string Name
        {
            get => (string) this[(int) Columns.Name];
            set => this[(int) Columns.Name] = TextUtils.Cut(value, 30);
        }

        public bool Zusammenfassbar
        {
            get => DecodeIntBool((int) Columns.Zusammenfassbar);
            set => EncodeIntBool((int) Columns.Zusammenfassbar, value);
        }

        public bool EinkaufslisteGesperrt
        {
            get => DecodeIntBool((int) Columns.EinkaufslisteGesperrt);
            set => EncodeIntBool((int) Columns.EinkaufslisteGesperrt, value);
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((byte) Columns.ID, "kRueckhalteGrund");
            RegisterColumn((byte) Columns.Name, "cName");
            RegisterColumn((byte) Columns.Zusammenfassbar, "nZusammenfassbar");
            RegisterColumn((byte) Columns.EinkaufslisteGesperrt, "nEinkaufslisteGesperrt");
        }

        public static TRueckhalteGrund GetOrCreate(DatabaseConnector wawi, string name)
        {
            // Null or empty names fall back to a fixed default, so every call searches for some
            // non-empty name.
            if (name.IsNullOrEmpty())
                name = "Gesperrt durch den Marktplatz";
            // The name is cut before the select so that a name longer than 30 characters matches
            // the truncated value the setter would have stored.
            name = TextUtils.Cut(name, 30);


            // Declared outside the try so that a failure can still return whatever was assigned:
            // null if the select threw, or the new row if Insert threw.
            TRueckhalteGrund tRueckhalteGrund = null;
            try
            {
                tRueckhalteGrund = wawi.Select<TRueckhalteGrund>()
                    .Where(Columns.Name, name)
                    .ExecuteFirst();
                if (tRueckhalteGrund != null)
                    return tRueckhalteGrund;

                // Both flags start false for a newly created reason.
                tRueckhalteGrund = new TRueckhalteGrund
                {
                    Name = name,
                    EinkaufslisteGesperrt = false,
                    Zusammenfassbar = false
                };
                wawi.Insert(tRueckhalteGrund);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return tRueckhalteGrund;
        }
    }
}
