#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloseDiscussionResultMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class CloseDiscussionResultMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.CloseDiscussionResult[] CloseDiscussionResultListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.CloseDiscussionResult[] CloseDiscussionResultList {
            get {
                return this.CloseDiscussionResultListField;
            }
            set {
                if ((object.ReferenceEquals(this.CloseDiscussionResultListField, value) != true)) {
                    this.CloseDiscussionResultListField = value;
                    this.RaisePropertyChanged("CloseDiscussionResultList");
                }
            }
        }
    }
}
#pragma warning restore 1591
