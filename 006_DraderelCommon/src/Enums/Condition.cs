using System.ComponentModel;

namespace Draderel.Common.Enums
{
    /// <summary>
    /// Each Description holds the German display text for the condition. Member names cannot
    /// contain spaces or hyphens.
    /// </summary>
    public enum Condition
    {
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
        // Names the ERP tables (024) use; where a meaning stands above, the name takes its value.
        NewOther,
        NewWithDefects,
        Used,
        UsedPoor,
        None = k_A,
        New = neu,
        Refurbished = überholt,
        UsedLikeNew = wieNeu,
        UsedVeryGood = sehrGut,
        UsedGood = gut,
        UsedAcceptable = akzeptabel,
        VeryGood = sehrGut,
        Good = gut,
        Acceptable = akzeptabel,
        // Conditions Ricardo tells apart, numbered on after UsedPoor.
        reconditioned = UsedPoor + 1,
        refurbished_professionally,
        refurbished_manufacturer,
        non_functional_with_protective_Seal,
        slightly_used,
        other,
        // Names the CDiscount connector (016) uses; Fair has no meaning above and is numbered on after other.
        Bad = defekt,
        ManufacturerRefurbished = refurbished_manufacturer,
        AsNewEmpty = NewOther,
        Fair = other + 1,
        // The CDiscount offer's condition codes: Condition_00 is neu, then on in the order above.
        Condition_00 = neu,
        Condition_01 = wieNeu,
        Condition_02 = sehrGut,
        Condition_03 = gut,
        Condition_04 = akzeptabel,
        Condition_05 = antik,
        Condition_06 = defekt,
        Condition_07 = überholt,
        Condition_08 = bWare,
        Condition_09 = verpackungschaden,
        Condition_10 = demoWare,
        Condition_11 = gemäßBeschreibung
    }
}
