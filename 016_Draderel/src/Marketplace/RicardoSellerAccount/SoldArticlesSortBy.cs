namespace Marketplace.RicardoSellerAccount {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SoldArticlesSortBy", Namespace="http://ricardo.contracts")]
    public enum SoldArticlesSortBy {
        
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
        SortByBuyerNick = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCurrentPrice = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByEndDate = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByRepostCount = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByStartDate = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCategory = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByShippingFees = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCompanyName = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByFirstName = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByAddress1 = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByAddress2 = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByPostBox = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByZipCode = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCity = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByCountry = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByEmail = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByPhoneNumber = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByMobilePhone = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByPaymentText = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByShippingText = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByHasCardPayment = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByLastName = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SortByTransactionId = 33,
    }

}
