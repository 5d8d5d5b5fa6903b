namespace Draderel.Marketplace.Allegro
{
    #pragma warning disable // Disable all warnings

    /// <summary>If set, results will be sorted with the chosen algorithm. 'price(*)' sorts results by total price, including delivery costs.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort2
    {
        [System.Runtime.Serialization.EnumMember(Value = @"relevance")]
        Relevance_ascending = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"+price")]
        Price_ascending = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"-price")]
        Price_descending = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"+withDeliveryPrice")]
        WithDeliveryPrice_ascending = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"-withDeliveryPrice")]
        WithDeliveryPrice_descending = 4,
        [System.Runtime.Serialization.EnumMember(Value = @"-popularity")]
        Popularity_descending = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"+endTime")]
        EndTime_ascending = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"-startTime")]
        StartTime_descending = 7,

    }

    /// <summary>If set, results will be sorted with the chosen algorithm.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Sort3
    {
        [System.Runtime.Serialization.EnumMember(Value = @"lineItems.boughtAt")]
        LineItems_boughtAt = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"-lineItems.boughtAt")]
        LineItems_boughtAt_descending = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"updatedAt")]
        UpdatedAt_ascending = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"-updatedAt")]
        UpdatedAt_descending = 3,

    }

    /// <summary>Type like TEXT or ID</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum SupportedCategoriesInputType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"TEXT")]
        TEXT = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"ID")]
        ID = 1,

    }

    /// <summary>Type like AVAILABLE or WAITING</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Type
    {
        [System.Runtime.Serialization.EnumMember(Value = @"AVAILABLE")]
        AVAILABLE = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"WAITING")]
        WAITING = 1,

    }

    /// <summary>Used to define parameter which will be bind with time policy.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VisibilityTimePolicyType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"ALWAYS")]
        ALWAYS = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"SINCE")]
        SINCE = 1,
        [System.Runtime.Serialization.EnumMember(Value = @"WITHIN")]
        WITHIN = 2,
        [System.Runtime.Serialization.EnumMember(Value = @"UNTIL")]
        UNTIL = 3,
        [System.Runtime.Serialization.EnumMember(Value = @"NEVER")]
        NEVER = 4,

    }

    /// <summary>Type of payment result. P24 for polish structures and PAYU for international</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum WalletPaymentOperator
    {
        [System.Runtime.Serialization.EnumMember(Value = @"PAYU")]
        PAYU = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"P24")]
        P24 = 1,

    }

    /// <summary>Type like AVAILABLE or WAITING</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum WalletType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"AVAILABLE")]
        AVAILABLE = 0,
        [System.Runtime.Serialization.EnumMember(Value = @"WAITING")]
        WAITING = 1,

    }

}
