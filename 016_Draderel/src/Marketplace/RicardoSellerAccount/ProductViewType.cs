namespace Marketplace.RicardoSellerAccount {
    /// <summary>
    /// Available product types
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductViewType", Namespace="http://ricardo.contracts")]
    public enum ProductViewType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiveAuction = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiveAutoAuction = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LiveAutoClassified = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlannedAuction = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PlannedAutoAuction = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreviewAutoClassified = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArchivedAuction = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArchivedAutoAuction = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArchivedAutoClassified = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OfflineArchivedAuction = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OfflineArchivedAutoAuction = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OfflineArchivedAutoClassified = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownAuction = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnknownClassified = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 15,
    }
}
