/*
 * Item conditions. The first fourteen members carry a German display text in a
 * System.ComponentModel Description attribute. The eleven from NewOther onward carry none, so a
 * lookup of that attribute finds nothing for them.
 */
using System.ComponentModel;

namespace Draderel.Common.Enums
{
    public enum Condition
    {
        /// <summary>
        /// k_A is 0, so a Condition field that was never set reads as k_A.
        /// </summary>
        [Description("k. A.")]
        k_A,

        [Description("Neu")]
        neu,

        [Description("Wie neu")]
        wieNeu,

        [Description("Sehr gut")]
        sehrGut,

        [Description("Gut")]
        gut,

        [Description("Akzeptabel")]
        akzeptabel,

        [Description("Antik")]
        antik,

        [Description("Defekt")]
        defekt,

        [Description("Überholt")]
        überholt,

        [Description("B-Ware")]
        bWare,

        [Description("Verpackungsschaden")]
        verpackungschaden,

        [Description("Demo Ware")]
        demoWare,

        [Description("Gemäß Beschreibung")]
        gemäßBeschreibung,

        [Description("Unvollständig")]
        unvollständig,
        // Conditions the ERP tables (024), Ricardo and the CDiscount connector (016) name.
        NewOther,
        /// <summary>
        /// Implicit numbering continues after unvollständig (13), so NewOther is 14, this member is
        /// 15 and Fair is 24.
        /// </summary>
        NewWithDefects,
        Used,
        UsedPoor,
        reconditioned,
        refurbished_professionally,
        refurbished_manufacturer,
        non_functional_with_protective_Seal,
        slightly_used,
        other,
        Fair
    }
}
