/*
 * Maps tMedienDateiSprache, which gives a media file a name and a description per language.
 * AddMedienDateien picks the rows that match the shop language and uses Name as the link text.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMedienDateiSprache : WawiTable
    {
        public TMedienDateiSprache() : base(typeof(Columns)) { }

        public enum Columns { MedienDatei, Sprache, Name, Beschreibung }

        public override string TableName { get => "tMedienDateiSprache"; }

        /// <summary>
        /// The enum holds only the file id, the language id and two texts, with no key column, so
        /// HasId is false.
        /// </summary>
        public override bool HasId { get => false; }

        public int MedienDatei
        {
            get => GetValue<int>((int) Columns.MedienDatei);
            set => this[(int) Columns.MedienDatei] = value;
        }

        public int Sprache
        {
            get => GetValue<int>((int) Columns.Sprache);
            set => this[(int) Columns.Sprache] = value;
        }

        /// <summary>
        /// Name becomes ArtikelLink.Name and is also checked against the article's existing links,
        /// so two files with the same name in one language produce only one link.
        /// </summary>
        public string Name
        {
            get => (string) this[(int) Columns.Name];
            set => this[(int) Columns.Name] = value;
        }

        public string Beschreibung
        {
            get => (string) this[(int) Columns.Beschreibung];
            set => this[(int) Columns.Beschreibung] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.MedienDatei, "kMedienDatei");
            RegisterColumn((int) Columns.Sprache, "kSprache");
            RegisterColumn((int) Columns.Name, "cName");
            RegisterColumn((int) Columns.Beschreibung, "cBeschreibung");
        }
    }
}
