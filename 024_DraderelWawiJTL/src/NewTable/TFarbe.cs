/*
 * Finds or adds a row in tFarbe for a color code and returns that row's Id. If the lookup or
 * insert fails, it logs the failure and falls back to the first row the table returns. It returns
 * 0 when that also fails or the table is empty.
 */
using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TFarbe : WawiTable
    {


        public TFarbe() : base(typeof(Columns))
        {

        }

        public enum Columns
        {
            Id,
            Farbcode,
            Name
        }

        public override string TableName { get { return "tFarbe"; } }
        public override bool UsePkProcedure { get { return false; } }

        public long Farbcode { get { return GetValue<long>((int)Columns.Farbcode); } set { this[(int)Columns.Farbcode] = value; } }
        public string Name { get { return (string)this[(int)Columns.Name]; } set { this[(int)Columns.Name] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kFarbe");
            RegisterColumn((int)Columns.Farbcode, "nFarbcode");
            RegisterColumn((int)Columns.Name, "cName");
        }



        /// <summary>
        /// Sucht oder erstellt eine Farbe für den übergebenen Farbcode
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="orderColor">Farbcode</param>
        /// <param name="shop"></param>
        /// <returns>Id der Farbe, 0 bei Fehler</returns>
        public static long GetOrCreateColor(DatabaseConnector wawi, long orderColor, UShop shop)
        {
            // Positive codes are stored negated: 255 becomes -255, while 0 and negative codes pass
            // unchanged, so 255 and -255 resolve to the same row.
            var farbcode = orderColor > 0 ? orderColor * -1 : orderColor;

            try
            {
                //Erstellung eines TFarbe Eintrags
                var farbe = wawi.Select<TFarbe>().Where(Columns.Farbcode, farbcode).ExecuteFirst();
                if (farbe == null)
                {
                    // A missing code is inserted with an empty name.
                    farbe = new TFarbe() { Farbcode = farbcode, Name = "" };
                    wawi.Insert(farbe);
                }
                return farbe.Id;
            }
            catch (Exception ex)
            {
                Log.Warning($"TFarbe konnte nicht erstellt werden für Farbcode: {farbcode}", shop);
                Log.Warning(ex, shop);
            }

            //Gibt die erste gültige Farbe zurück.
            try
            {
                // This fallback ignores the code entirely and takes whatever row the unfiltered
                // select returns first; its errors are swallowed so the method still returns 0.
                var farbe = wawi.Select<TFarbe>().ExecuteFirst();
                return farbe?.Id ?? 0;
            }
            catch (Exception)
            {
            }

            return 0;
        }
    }
}
