namespace Marketplace.RicardoSellerAccount {
    /// <summary>
    /// Available language codes of articles
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LanguageCode", Namespace="http://ricardo.contracts")]
    public enum LanguageCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SwitzerlandFrAndDe = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SwitzerlandDe = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SwitzerlandFr = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Denmark = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Greece = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Norway = 20,
    }
}
