/*
 * Stores per-shop template variables as name and value rows in tTemplateVars. Load returns every
 * variable of a shop and is what UTemplate.GetTemplate uses to fill TemplateVars. Find and Create
 * look names up with a SQL LIKE filter. Create writes a row only when no match exists, and stores
 * the name wrapped in "$#" and "#$". The Save overloads write the given objects as they are, and
 * Delete removes a row by its id.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Exchange;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UTemplateVars : UnicornTable
    {
        public UTemplateVars() : base(typeof(Columns))
        {
        }

        public override TimeSpan CacheLifetime => TimeSpan.FromHours(1);

        public override string TableName => "tTemplateVars";

        /// <summary>
        /// Write-only. Rows are read back through Load and Find, which never return the shop id.
        /// </summary>
        private int ShopId
        {
            set => this[1] = value;
        }

        private string Variable
        {
            get => (string)this[2];
            set => this[2] = value;
        }

        private string Wert
        {
            get => (string)this[3];
            set => this[3] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Variable, "cVariable");
            RegisterColumn((int)Columns.Wert, "cWert");
        }

        /// <summary>
        /// The caller's string is used directly as the LIKE pattern, so % and _ act as wildcards.
        /// Returns null when nothing matches, otherwise the first match only.
        /// </summary>
        public static TemplateVar Find(DatabaseConnector unicorn, UShop shop, string like)
        {
            TemplateVar templateVar = null;

            var uTemplateVar = unicorn.Select<UTemplateVars>().Where(Columns.ShopId, shop.Id)
                .Where(Columns.Variable, "LIKE", like)
                .ExecuteFirst();

            if (uTemplateVar != null)
            {
                templateVar = new TemplateVar
                {
                    Id = (int)uTemplateVar.Id,
                    Variable = uTemplateVar.Variable,
                    Wert = uTemplateVar.Wert
                };
            }

            return templateVar;
        }

        /// <summary>
        /// Returns false without writing when a match exists. The lookup wraps the name the same
        /// way it is stored, so a plain name like "x" is matched by a stored "$#x#$".
        /// </summary>
        public static bool Create(DatabaseConnector unicorn, UShop shop, string var, string val)
        {
            // Because the match uses LIKE, a name that contains % or _ can match other stored
            // variables and block the insert.
            var uTemplateVar = unicorn.Select<UTemplateVars>().Where(Columns.ShopId, shop.Id)
                .Where(Columns.Variable, "LIKE", "$#" + var + "#$")
                .ExecuteFirst();

            if (uTemplateVar == null)
            {
                uTemplateVar = new UTemplateVars
                {
                    Variable = "$#" + var + "#$",
                    Wert = val,
                    ShopId = (int)shop.Id
                };

                unicorn.Save(uTemplateVar);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty list when the shop has no variables.
        /// </summary>
        public static List<TemplateVar> Load(DatabaseConnector unicorn, UShop shop)
        {
            var uTemplateVars = unicorn.Select<UTemplateVars>().Where(Columns.ShopId, shop.Id).Execute();
            return uTemplateVars.Map(uvar => new TemplateVar
            {
                Id = (int)uvar.Id,
                Variable = uvar.Variable,
                Wert = uvar.Wert
            });
        }

        /// <summary>
        /// Saves the entries one at a time in list order. If one save throws, the entries after it
        /// are not written.
        /// </summary>
        public static void Save(DatabaseConnector unicorn, UShop shop, List<TemplateVar> templateVarList)
        {
            foreach (var templateVar in templateVarList)
            {
                Save(unicorn, shop, templateVar);
            }
        }

        /// <summary>
        /// Unlike Create, this saves without checking for an existing name and stores Variable
        /// exactly as given, with no "$#"/"#$" wrapping.
        /// </summary>
        public static void Save(DatabaseConnector unicorn, UShop shop, TemplateVar templateVar)
        {
            var uTemplateVars = new UTemplateVars
            {
                Id = templateVar.Id,
                ShopId = (int)shop.Id,
                Variable = templateVar.Variable,
                Wert = templateVar.Wert
            };

            unicorn.Save(uTemplateVars);
        }

        public static void Delete(DatabaseConnector unicorn, UShop shop, TemplateVar templateVar)
        {
            // Matches on the row id alone.
            unicorn.Delete<UTemplateVars>().Where(Columns.ID, templateVar.Id)
                .Execute();
        }

        /// <summary>
        /// As in UTemplate, these positions must match the literal indexes used by the properties.
        /// </summary>
        public enum Columns
        {
            ID,
            ShopId,
            Variable,
            Wert
        }
    }
}
