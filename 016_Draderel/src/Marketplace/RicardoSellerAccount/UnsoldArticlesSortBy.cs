namespace Marketplace.RicardoSellerAccount {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UnsoldArticlesSortBy", Namespace="http://ricardo.contracts")]
    public enum UnsoldArticlesSortBy {
        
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
        SortByStartPrice = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByEndDate = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByDuration = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByBuyNowPrice = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByStartDate = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByBidCount = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCategory = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByShippingFees = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByPaymentText = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByShippingText = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByHasCardPayment = 17,
    }

}
