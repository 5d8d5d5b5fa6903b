#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SellerMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class SellerMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.DeliveryModeInformation[] DeliveryModesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.OfferPool[] OfferPoolListField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.Seller SellerField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.DeliveryModeInformation[] DeliveryModes {
            get {
                return this.DeliveryModesField;
            }
            set {
                if ((object.ReferenceEquals(this.DeliveryModesField, value) != true)) {
                    this.DeliveryModesField = value;
                    this.RaisePropertyChanged("DeliveryModes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.OfferPool[] OfferPoolList {
            get {
                return this.OfferPoolListField;
            }
            set {
                if ((object.ReferenceEquals(this.OfferPoolListField, value) != true)) {
                    this.OfferPoolListField = value;
                    this.RaisePropertyChanged("OfferPoolList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.Seller Seller {
            get {
                return this.SellerField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerField, value) != true)) {
                    this.SellerField = value;
                    this.RaisePropertyChanged("Seller");
                }
            }
        }
    }
}
#pragma warning restore 1591
