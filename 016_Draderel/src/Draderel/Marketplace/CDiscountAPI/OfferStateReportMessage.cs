#pragma warning disable 1591

namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OfferStateReportMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public class OfferStateReportMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
    }
}
#pragma warning restore 1591
