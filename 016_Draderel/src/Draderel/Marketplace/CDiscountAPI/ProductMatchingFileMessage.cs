#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductMatchingFileMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class ProductMatchingFileMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PackageIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.ProductMatching[] ProductMatchingListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long PackageId {
            get {
                return this.PackageIdField;
            }
            set {
                if ((this.PackageIdField.Equals(value) != true)) {
                    this.PackageIdField = value;
                    this.RaisePropertyChanged("PackageId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.ProductMatching[] ProductMatchingList {
            get {
                return this.ProductMatchingListField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductMatchingListField, value) != true)) {
                    this.ProductMatchingListField = value;
                    this.RaisePropertyChanged("ProductMatchingList");
                }
            }
        }
    }
}
#pragma warning restore 1591
