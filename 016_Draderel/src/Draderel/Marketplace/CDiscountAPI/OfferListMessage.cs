#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferListMessage", Namespace="http://www.cdiscount.com")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Marketplace.CDiscountAPI.OfferListPaginatedMessage))]
    [System.SerializableAttribute()]
    public class OfferListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Offer[] OfferListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Offer[] OfferList {
            get {
                return this.OfferListField;
            }
            set {
                if ((object.ReferenceEquals(this.OfferListField, value) != true)) {
                    this.OfferListField = value;
                    this.RaisePropertyChanged("OfferList");
                }
            }
        }
    }
}
#pragma warning restore 1591
