namespace Marketplace.RicardoSellerAccount {


[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="ArticlesTypes", Namespace="http://ricardo.contracts")]
public enum ArticlesTypes : int {
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    All = 0,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Vehicles = 1,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Core = 2,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Accessories = 3,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Cars = 4,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Bikes = 5,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Others = 6,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Utilities = 7,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    CarsAndBikes = 8,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="ArticleTypeFilter", Namespace="http://ricardo.contracts")]
public enum ArticleTypeFilter : int {
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    All = 0,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    AllAuctions = 1,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    AuctionsWithBids = 2,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    AuctionsWithoutBids = 3,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    FixedPrice = 4,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
[System.Runtime.Serialization.DataContractAttribute(Name="CloseListStatus", Namespace="http://ricardo.contracts")]
public enum CloseListStatus : int {
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Open = 0,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Closed = 1,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    ClosedByCustomer = 2,
    
    [System.Runtime.Serialization.EnumMemberAttribute()]
    Archived = 3,
}
}
