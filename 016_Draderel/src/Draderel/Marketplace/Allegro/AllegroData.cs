namespace Draderel.Marketplace.Allegro {
    /// <summary>
    /// Statuses available for application
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Anonymous {
        
        [System.Runtime.Serialization.EnumMember(Value = @"INACTIVE")]
        INACTIVE,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ACTIVE")]
        ACTIVE,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ACTIVATING")]
        ACTIVATING,
        
        [System.Runtime.Serialization.EnumMember(Value = @"ENDED")]
        ENDED,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Anonymous4 {
        
        [System.Runtime.Serialization.EnumMember(Value = @"OFFER_ACTIVATED")]
        OFFER_ACTIVATED,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OFFER_CHANGED")]
        OFFER_CHANGED,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OFFER_ENDED")]
        OFFER_ENDED,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OFFER_STOCK_CHANGED")]
        OFFER_STOCK_CHANGED,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OFFER_PRICE_CHANGED")]
        OFFER_PRICE_CHANGED,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OFFER_ARCHIVED")]
        OFFER_ARCHIVED,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OFFER_BID_PLACED")]
        OFFER_BID_PLACED,
        
        [System.Runtime.Serialization.EnumMember(Value = @"OFFER_BID_CANCELED")]
        OFFER_BID_CANCELED,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum Anonymous5 {
        
        [System.Runtime.Serialization.EnumMember(Value = @"WAITING")]
        WAITING,
        
        [System.Runtime.Serialization.EnumMember(Value = @"IN_PROGRESS")]
        IN_PROGRESS,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SUCCESS")]
        SUCCESS,
        
        [System.Runtime.Serialization.EnumMember(Value = @"CANCELED")]
        CANCELED,
        
        [System.Runtime.Serialization.EnumMember(Value = @"PARTIAL")]
        PARTIAL,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum AttachmentType {
        
        [System.Runtime.Serialization.EnumMember(Value = @"MANUAL")]
        MANUAL,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SPECIAL_OFFER_RULES")]
        SPECIAL_OFFER_RULES,
        
        [System.Runtime.Serialization.EnumMember(Value = @"COMPETITION_RULES")]
        COMPETITION_RULES,
        
        [System.Runtime.Serialization.EnumMember(Value = @"BOOK_EXCERPT")]
        BOOK_EXCERPT,
        
        [System.Runtime.Serialization.EnumMember(Value = @"USER_MANUAL")]
        USER_MANUAL,
        
        [System.Runtime.Serialization.EnumMember(Value = @"INSTALLATION_INSTRUCTIONS")]
        INSTALLATION_INSTRUCTIONS,
        
        [System.Runtime.Serialization.EnumMember(Value = @"GAME_INSTRUCTIONS")]
        GAME_INSTRUCTIONS,
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.4.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum ApplicationTimePolicyType {
        
        [System.Runtime.Serialization.EnumMember(Value = @"ALWAYS")]
        ALWAYS,
        
        [System.Runtime.Serialization.EnumMember(Value = @"SINCE")]
        SINCE,
        
        [System.Runtime.Serialization.EnumMember(Value = @"WITHIN")]
        WITHIN,
        
        [System.Runtime.Serialization.EnumMember(Value = @"UNTIL")]
        UNTIL,
        
        [System.Runtime.Serialization.EnumMember(Value = @"NEVER")]
        NEVER,
    }
}
