namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Civility", Namespace="http://www.cdiscount.com")]
    public enum Civility : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MR = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MRS = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MISS = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DR = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PHD = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PR = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 6,
    }
}
