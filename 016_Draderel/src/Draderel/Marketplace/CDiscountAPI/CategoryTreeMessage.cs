#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CategoryTreeMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class CategoryTreeMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.CategoryTree CategoryTreeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.CategoryTree CategoryTree {
            get {
                return this.CategoryTreeField;
            }
            set {
                if ((object.ReferenceEquals(this.CategoryTreeField, value) != true)) {
                    this.CategoryTreeField = value;
                    this.RaisePropertyChanged("CategoryTree");
                }
            }
        }
    }
}
#pragma warning restore 1591
