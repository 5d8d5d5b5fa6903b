namespace Marketplace.RicardoSellerAccount {
    /// <summary>
    /// Establish the ordering when asking for open article list.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OpenArticlesSortBy", Namespace="http://ricardo.contracts")]
    public enum OpenArticlesSortBy : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByArticleId = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByTitle = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByInternalReference = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByQuantity = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByViewCount = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByObserverCount = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByBidCount = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByStartPrice = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByBuyNowPrice = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCurrentPrice = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByEndDate = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByRepostCount = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByStartDate = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCategory = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByShippingFees = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByPaymentText = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByShippingText = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByHasCardPayment = 19,
    }
}
