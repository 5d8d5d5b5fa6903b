namespace Marketplace.RicardoSystem {
    [System.FlagsAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CategoryArticleType", Namespace="http://ricardo.contracts")]
    public enum CategoryArticleType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Auction = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BuyNow = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Classified = 4,
    }

}
