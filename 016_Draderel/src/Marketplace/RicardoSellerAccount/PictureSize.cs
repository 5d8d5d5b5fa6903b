namespace Marketplace.RicardoSellerAccount {
    /// <summary>
    /// Provides picture size enum.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PictureSize", Namespace="http://ricardo.contracts")]
    public enum PictureSize : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Normal = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Big = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Premium = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Thumbnail = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Medium = 5,
    }
}
