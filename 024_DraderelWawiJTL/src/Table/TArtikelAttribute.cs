using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// A value the add-ons keep per article under a name of their own (e.g. the catalogue connectors'
    /// "unicorn|Katalogdaten|last update ..." date): the article's tattribut row of that name, whose text
    /// stands in ttextattr (kText), as the catalogue connectors write their other attributes.
    /// </summary>
    [Serializable]
    public sealed class TArtikelAttribute
    {
        private TAttribut _attribut;
        private TTextattr _text;

        public long ArtikelId { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// A new value of the article under the name, not yet saved.
        /// </summary>
        public static TArtikelAttribute Build(long artikelId, string name)
        {
            return new TArtikelAttribute { ArtikelId = artikelId, Name = name };
        }

        /// <summary>
        /// The article's value under the name, or null when the article has none.
        /// </summary>
        public static TArtikelAttribute GetByArtikelIdName(DatabaseConnector wawi, long artikelId, string name)
        {
            var attribut = wawi.Select<TAttribut>()
                .WithoutCache()
                .Where(TAttribut.Columns.Artikel, artikelId)
                .Where(TAttribut.Columns.Name, name)
                .ExecuteFirst();
            if (attribut == null)
                return null;

            var text = wawi.Select<TTextattr>()
                .WithoutCache()
                .Where(TTextattr.Columns.ID, attribut.Text)
                .ExecuteFirst();

            return new TArtikelAttribute
            {
                ArtikelId = artikelId,
                Name = name,
                Value = text?.Value,
                _attribut = attribut,
                _text = text
            };
        }

        /// <summary>
        /// Writes the value: its text first (new or updated), then the article's attribute row pointing at it.
        /// </summary>
        public static void Save(DatabaseConnector wawi, TArtikelAttribute artikelAttribute)
        {
            if (artikelAttribute._text == null)
            {
                artikelAttribute._text = new TTextattr { Value = artikelAttribute.Value };
                wawi.Insert(artikelAttribute._text);
            }
            else
            {
                artikelAttribute._text.Value = artikelAttribute.Value;
                wawi.Update(artikelAttribute._text).Execute();
            }

            if (artikelAttribute._attribut == null)
            {
                artikelAttribute._attribut = new TAttribut
                {
                    Artikel = artikelAttribute.ArtikelId,
                    Name = artikelAttribute.Name,
                    Text = artikelAttribute._text.Id
                };
                wawi.Insert(artikelAttribute._attribut);
            }
            else if (artikelAttribute._attribut.Text != artikelAttribute._text.Id)
            {
                artikelAttribute._attribut.Text = artikelAttribute._text.Id;
                wawi.Update(artikelAttribute._attribut).Execute();
            }
        }
    }
}
