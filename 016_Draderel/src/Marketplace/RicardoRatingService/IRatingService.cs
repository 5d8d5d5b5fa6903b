namespace Marketplace.RicardoRatingService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ricardo.contracts", ConfigurationName="RicardoRatingService.IRatingService")]
    public interface IRatingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/IRatingService/InsertRating", ReplyAction="http://ricardo.contracts/IRatingService/InsertRatingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        InsertRatingResult InsertRating(InsertRatingParameter insertRatingParameter);
    }
}
