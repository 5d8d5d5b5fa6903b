#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderQuestionListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class OrderQuestionListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.OrderQuestion[] OrderQuestionListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.OrderQuestion[] OrderQuestionList {
            get {
                return this.OrderQuestionListField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderQuestionListField, value) != true)) {
                    this.OrderQuestionListField = value;
                    this.RaisePropertyChanged("OrderQuestionList");
                }
            }
        }
    }
}
#pragma warning restore 1591
