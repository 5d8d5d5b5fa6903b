namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Linq;
    using Draderel.Common.Database;
    using Draderel.Common.Logging;
    using Draderel.Utils;

    /// <summary>
    /// This is the class for TVorgangstatus from Verkauf.tVorgangsstatus.
    /// </summary>
    [Serializable]
    public sealed class TVorgangstatus : WawiTable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TVorgangstatus"/> class.
        /// </summary>
        public TVorgangstatus()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether is always an autoIncrement column.
        /// </summary>
        public override bool AutoIncrement =>
            true;

        /// <summary>
        /// Gets table name.
        /// </summary>
        public override string TableName =>
            "Verkauf.tVorgangsstatus";

        // Lokale Eigenschaften

        /// <summary>
        /// Gets or sets name.
        /// </summary>
        public string Name
        {
            get
            {
                return (string)this[(int)Columns.Name];
            }

            set
            {
                this[(int)Columns.Name] = TextUtils.Cut(value, 255);
            }
        }

        /// <summary>
        /// Gets or sets angebot.
        /// </summary>
        public bool Angebot
        {
            get
            {
                return this.DecodeIntBool((int)Columns.Angebot);
            }

            set
            {
                this.EncodeIntBool((int)Columns.Angebot, value);
            }
        }

        /// <summary>
        /// Gets or sets auftrag.
        /// </summary>
        public bool Auftrag
        {
            get
            {
                return this.DecodeIntBool((int)Columns.Auftrag);
            }

            set
            {
                this.EncodeIntBool((int)Columns.Auftrag, value);
            }
        }

        /// <summary>
        /// Gets or sets rechnung.
        /// </summary>
        public bool Rechnung
        {
            get
            {
                return this.DecodeIntBool((int)Columns.Rechnung);
            }

            set
            {
                this.EncodeIntBool((int)Columns.Rechnung, value);
            }
        }

        /// <summary>
        /// Registriert die Spalten.
        /// </summary>
        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kVorgangsstatus");
            this.RegisterColumn((int)Columns.Name, "cName");
            this.RegisterColumn((int)Columns.Angebot, "nAngebot");
            this.RegisterColumn((int)Columns.Auftrag, "nAuftrag");
            this.RegisterColumn((int)Columns.Rechnung, "nRechnung");
        }

        // Statics  -----------------------------------------------

        /// <summary>
        /// Id der Schnittstelle.
        /// </summary>
        /// <param name="wawi">Wawi-DB-Verbindung.</param>
        /// <param name="name">Schnittstelle.</param>
        /// <returns>Id für den Vorgangsstatus.</returns>
        public static long GetOrCreateId(DatabaseConnector wawi, string name)
        {
            if (name.IsNullOrEmpty())
            {
                // -1 means no status: returned for null or empty names and when neither lookup nor
                // insert gives a row.
                return -1;
            }

            // The name is cut before the lookup so the search matches the value the Name setter
            // would store, at most 255 characters.
            name = TextUtils.Cut(name, 255);
            TVorgangstatus state = null;
            try
            {
                state = wawi.Select<TVorgangstatus>()
                                .Where(Columns.Name, name)
                                .ExecuteFirst();

                if (state != null)
                {
                    return state.Id;
                }

                // nicht vorhanden, auto-create
                state = new TVorgangstatus
                {
                    Name = name,
                    Angebot = true,
                    Auftrag = true,
                    Rechnung = true,
                };
                // The id is read from the inserted object afterwards; AutoIncrement is true for
                // this table.
                wawi.Insert(state);
            } catch (Exception ex)
            {
                Log.Warning(ex);
            }

            if (state == null)
            {
                // state is null only if the lookup threw; when the insert throws, state is already
                // set and its id is returned anyway.
                return -1;
            }

            return state.Id;
        }

        /// <summary>
        /// Find name.
        /// </summary>
        /// <param name="wawi">Wawi-DB-Verbindung.</param>
        /// <param name="id">Status-Id.</param>
        /// <returns>Status-Name.</returns>
        public static string GetName(DatabaseConnector wawi, long id)
        {
            // Ids of zero or less are not looked up and give an empty string, as an unknown id or
            // a failed query does.
            if (id <= 0)
            {
                return string.Empty;
            }

            try
            {
                TVorgangstatus state = wawi.Select<TVorgangstatus>()
                                           .Where(Columns.ID, id)
                                           .ExecuteFirst();
                if (state != null)
                {
                    return state.Name;
                }
            } catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Columns.
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// ID.
            /// </summary>
            ID,

            /// <summary>
            /// Name.
            /// </summary>
            Name,

            /// <summary>
            /// Angebot.
            /// </summary>
            Angebot,

            /// <summary>
            /// Auftrag.
            /// </summary>
            Auftrag,

            /// <summary>
            /// Rechnung.
            /// </summary>
            Rechnung
        }
    }
}
