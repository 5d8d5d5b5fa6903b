#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferQuestionListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class OfferQuestionListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.OfferQuestion[] OfferQuestionListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.OfferQuestion[] OfferQuestionList {
            get {
                return this.OfferQuestionListField;
            }
            set {
                if ((object.ReferenceEquals(this.OfferQuestionListField, value) != true)) {
                    this.OfferQuestionListField = value;
                    this.RaisePropertyChanged("OfferQuestionList");
                }
            }
        }
    }
}
#pragma warning restore 1591
