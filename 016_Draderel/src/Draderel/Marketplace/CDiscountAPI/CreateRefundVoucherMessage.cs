#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateRefundVoucherMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class CreateRefundVoucherMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        private Marketplace.CDiscountAPI.RefundInformationMessage[] CommercialGestureListField;
        
        private string OrderNumberField;
        
        private Marketplace.CDiscountAPI.SellerRefundResult[] SellerRefundListField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Marketplace.CDiscountAPI.RefundInformationMessage[] CommercialGestureList {
            get {
                return this.CommercialGestureListField;
            }
            set {
                if ((object.ReferenceEquals(this.CommercialGestureListField, value) != true)) {
                    this.CommercialGestureListField = value;
                    this.RaisePropertyChanged("CommercialGestureList");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderNumberField, value) != true)) {
                    this.OrderNumberField = value;
                    this.RaisePropertyChanged("OrderNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Marketplace.CDiscountAPI.SellerRefundResult[] SellerRefundList {
            get {
                return this.SellerRefundListField;
            }
            set {
                if ((object.ReferenceEquals(this.SellerRefundListField, value) != true)) {
                    this.SellerRefundListField = value;
                    this.RaisePropertyChanged("SellerRefundList");
                }
            }
        }
    }
}
#pragma warning restore 1591
