#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferListPaginatedMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class OfferListPaginatedMessage : Marketplace.CDiscountAPI.OfferListMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CurrentPageNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumberOfPagesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CurrentPageNumber {
            get {
                return this.CurrentPageNumberField;
            }
            set {
                if ((this.CurrentPageNumberField.Equals(value) != true)) {
                    this.CurrentPageNumberField = value;
                    this.RaisePropertyChanged("CurrentPageNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberOfPages {
            get {
                return this.NumberOfPagesField;
            }
            set {
                if ((this.NumberOfPagesField.Equals(value) != true)) {
                    this.NumberOfPagesField = value;
                    this.RaisePropertyChanged("NumberOfPages");
                }
            }
        }
    }
}
#pragma warning restore 1591
