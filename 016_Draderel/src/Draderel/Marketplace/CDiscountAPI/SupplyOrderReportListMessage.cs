namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SupplyOrderReportListMessage", Namespace="http://www.cdiscount.com")]
    [System.SerializableAttribute()]
    public partial class SupplyOrderReportListMessage : Marketplace.CDiscountAPI.ServiceBaseAPIMessage {
    }
}
