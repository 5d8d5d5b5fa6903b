#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DiscussionMailListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class DiscussionMailListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Marketplace.CDiscountAPI.DiscussionMail[] DiscussionMailListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Marketplace.CDiscountAPI.DiscussionMail[] DiscussionMailList {
            get {
                return this.DiscussionMailListField;
            }
            set {
                if ((object.ReferenceEquals(this.DiscussionMailListField, value) != true)) {
                    this.DiscussionMailListField = value;
                    this.RaisePropertyChanged("DiscussionMailList");
                }
            }
        }
    }
}
#pragma warning restore 1591
