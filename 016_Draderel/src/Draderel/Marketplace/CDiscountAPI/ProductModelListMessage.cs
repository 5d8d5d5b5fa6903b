#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductModelListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class ProductModelListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ProductModel[] ModelListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ProductModel[] ModelList {
            get {
                return this.ModelListField;
            }
            set {
                if ((object.ReferenceEquals(this.ModelListField, value) != true)) {
                    this.ModelListField = value;
                    this.RaisePropertyChanged("ModelList");
                }
            }
        }
    }
}
#pragma warning restore 1591
