namespace Marketplace.RicardoSecurity {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ricardo.contracts", ConfigurationName="RicardoSecurity.ISecurityService")]
    public interface ISecurityService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISecurityService/CreateTemporaryCredential", ReplyAction="http://ricardo.contracts/ISecurityService/CreateTemporaryCredentialResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        CreateTemporaryCredentialResult CreateTemporaryCredential(CreateTemporaryCredentialParameter createTemporaryCredentialParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISecurityService/CreateTokenCredential", ReplyAction="http://ricardo.contracts/ISecurityService/CreateTokenCredentialResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        CreateTokenCredentialResult CreateTokenCredential(CreateTokenCredentialParameter createTokenCredentialParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISecurityService/RefreshTokenCredential", ReplyAction="http://ricardo.contracts/ISecurityService/RefreshTokenCredentialResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        RefreshTokenCredentialResult RefreshTokenCredential(RefreshTokenCredentialParameter refreshTokenCredentialParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISecurityService/CreateAntiforgeryToken", ReplyAction="http://ricardo.contracts/ISecurityService/CreateAntiforgeryTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        CreateAntiforgeryTokenResult CreateAntiforgeryToken(CreateAntiforgeryTokenParameter createAntiforgeryTokenParameter);
    }
}
