namespace Marketplace.RicardoSellerAccount {
    /// <summary>
    /// Establish the ordering when asking for planned article list
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PlannedArticlesSortBy", Namespace="http://ricardo.contracts")]
    public enum PlannedArticlesSortBy : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByArticleId = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByTitle = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByInternalReference = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByInitialQuantity = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByRepostCount = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByStartPrice = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByBuyNowPrice = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByStartDate = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByEndDate = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCategory = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByShippingFees = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByPaymentText = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByShippingText = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByHasCardPayment = 14,
    }
}
