namespace Marketplace.RicardoCustomer {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ricardo.contracts", ConfigurationName="RicardoCustomer.ICustomerService")]
    public interface ICustomerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/IsAllowedToSell", ReplyAction="http://ricardo.contracts/ICustomerService/IsAllowedToSellResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        IsAllowedToSellResult IsAllowedToSell(IsAllowedToSellParameter isAllowedToSellParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/EnterActivationCode", ReplyAction="http://ricardo.contracts/ICustomerService/EnterActivationCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        EnterActivationCodeResult EnterActivationCode(EnterActivationCodeParameter enterActivationCodeParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/CreateActivationCode", ReplyAction="http://ricardo.contracts/ICustomerService/CreateActivationCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        CreateActivationCodeResult CreateActivationCode(CreateActivationCodeParameter createActivationCodeParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetCustomerInformation", ReplyAction="http://ricardo.contracts/ICustomerService/GetCustomerInformationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetCustomerInformationResult GetCustomerInformation(GetCustomerInformationParameter getCustomerInformationParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetCarDealerInformation", ReplyAction="http://ricardo.contracts/ICustomerService/GetCarDealerInformationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetCarDealerInformationResult GetCarDealerInformation(GetCarDealerInformationParameter getCarDealerInformationParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/UpdateCustomerInformation", ReplyAction="http://ricardo.contracts/ICustomerService/UpdateCustomerInformationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        UpdateCustomerInformationResult UpdateCustomerInformation(UpdateCustomerInformationParameter updateCustomerInformationParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/UpdatePassword", ReplyAction="http://ricardo.contracts/ICustomerService/UpdatePasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        UpdatePasswordResult UpdatePassword(UpdatePasswordParameter updatePasswordParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/UpdateEmail", ReplyAction="http://ricardo.contracts/ICustomerService/UpdateEmailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        UpdateEmailResult UpdateEmail(UpdateEmailParameter updateEmailParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/UpdateNickName", ReplyAction="http://ricardo.contracts/ICustomerService/UpdateNickNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        UpdateNickNameResult UpdateNickName(UpdateNickNameParameter updateNickNameParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetOverviewCounters", ReplyAction="http://ricardo.contracts/ICustomerService/GetOverviewCountersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetOverviewCountersResult GetOverviewCounters(GetOverviewCountersParameter getOverviewCountersParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetOverviewArticles", ReplyAction="http://ricardo.contracts/ICustomerService/GetOverviewArticlesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetOverviewArticlesResult GetOverviewArticles(GetOverviewArticlesParameter getOverviewArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetQuestionAnswers", ReplyAction="http://ricardo.contracts/ICustomerService/GetQuestionAnswersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetQuestionAnswersResult GetQuestionAnswers(GetQuestionAnswersParameter getQuestionAnswersParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetContactFormMessages", ReplyAction="http://ricardo.contracts/ICustomerService/GetContactFormMessagesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetContactFormMessagesResult GetContactFormMessages(GetContactFormMessagesParameter getContactFormMessagesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/RegisterNewCustomer", ReplyAction="http://ricardo.contracts/ICustomerService/RegisterNewCustomerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        RegisterNewCustomerResult RegisterNewCustomer(RegisterNewCustomerParameter registerNewCustomerParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/RegisterCustomer", ReplyAction="http://ricardo.contracts/ICustomerService/RegisterCustomerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        RegisterCustomerResult RegisterCustomer(RegisterCustomerParameter registerCustomerParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/CheckNickNameUniqueness", ReplyAction="http://ricardo.contracts/ICustomerService/CheckNickNameUniquenessResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        CheckNickNameUniquenessResult CheckNickNameUniqueness(CheckNickNameUniquenessParameter checkNickNameUniquenessParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/CheckPasswordComplexity", ReplyAction="http://ricardo.contracts/ICustomerService/CheckPasswordComplexityResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        CheckPasswordComplexityResult CheckPasswordComplexity(CheckPasswordComplexityParameter checkPasswordComplexityParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/CheckSession", ReplyAction="http://ricardo.contracts/ICustomerService/CheckSessionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        CheckSessionResult CheckSession(CheckSessionParameter checkSessionParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/CheckEmailUniqueness", ReplyAction="http://ricardo.contracts/ICustomerService/CheckEmailUniquenessResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        CheckEmailUniquenessResult CheckEmailUniqueness(CheckEmailUniquenessParameter checkEmailUniquenessParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetMessages", ReplyAction="http://ricardo.contracts/ICustomerService/GetMessagesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetMessagesResult GetMessages(GetMessagesParameter getMessagesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetMessage", ReplyAction="http://ricardo.contracts/ICustomerService/GetMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetMessageResult GetMessage(GetMessageParameter getMessageParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/DeleteMessage", ReplyAction="http://ricardo.contracts/ICustomerService/DeleteMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        DeleteMessageResult DeleteMessage(DeleteMessageParameter deleteMessageParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/ArchiveMessage", ReplyAction="http://ricardo.contracts/ICustomerService/ArchiveMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        ArchiveMessageResult ArchiveMessage(ArchiveMessageParameter archiveMessageParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/UnarchiveMessage", ReplyAction="http://ricardo.contracts/ICustomerService/UnarchiveMessageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        UnarchiveMessageResult UnarchiveMessage(UnarchiveMessageParameter unarchiveMessageParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/UpdateMessageReadStatus", ReplyAction="http://ricardo.contracts/ICustomerService/UpdateMessageReadStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        UpdateMessageReadStatusResult UpdateMessageReadStatus(UpdateMessageReadStatusParameter updateMessageReadStatusParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetPreferences", ReplyAction="http://ricardo.contracts/ICustomerService/GetPreferencesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetPreferencesResult GetPreferences(GetPreferencesParameter getPreferencesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/InsertPreferences", ReplyAction="http://ricardo.contracts/ICustomerService/InsertPreferencesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        InsertPreferencesResult InsertPreferences(InsertPreferencesParameter insertPreferencesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/ForgottenPassword", ReplyAction="http://ricardo.contracts/ICustomerService/ForgottenPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        ForgottenPasswordResult ForgottenPassword(ForgottenPasswordParameter forgottenPasswordParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/NewsletterPreferences", ReplyAction="http://ricardo.contracts/ICustomerService/NewsletterPreferencesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        NewsletterPreferencesResult NewsletterPreferences(NewsletterPreferencesParameter newsletterPreferencesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/ValidateAccount", ReplyAction="http://ricardo.contracts/ICustomerService/ValidateAccountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        ValidateAccountResult ValidateAccount(ValidateAccountParameter validateAccountParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/ValidateCustomerAddress", ReplyAction="http://ricardo.contracts/ICustomerService/ValidateCustomerAddressResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        ValidateCustomerAddressResult ValidateCustomerAddress(ValidateCustomerAddressParameter validateCustomerAddressParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/ResendValidationMail", ReplyAction="http://ricardo.contracts/ICustomerService/ResendValidationMailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        ResendValidationMailResult ResendValidationMail([System.ServiceModel.MessageParameterAttribute(Name="resendValidationMail")] ResendValidationMailParameter resendValidationMail1);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetBalance", ReplyAction="http://ricardo.contracts/ICustomerService/GetBalanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetBalanceInformationResult GetBalance(GetBalanceInformationParameter getBalanceInformationParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetTransactions", ReplyAction="http://ricardo.contracts/ICustomerService/GetTransactionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetTransactionInformationResult GetTransactions(GetTransactionInformationParameter getTransactionInformationParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/InsertSellerLogo", ReplyAction="http://ricardo.contracts/ICustomerService/InsertSellerLogoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        InsertSellerLogoResult InsertSellerLogo(InsertSellerLogoParameter insertSellerLogoParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/InsertCompanyLegalSignatory", ReplyAction="http://ricardo.contracts/ICustomerService/InsertCompanyLegalSignatoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        InsertCompanyLegalSignatoryResult InsertCompanyLegalSignatory(InsertCompanyLegalSignatoryParameter insertCompanyLegalSignatoryParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetCompanyLegalSignatories", ReplyAction="http://ricardo.contracts/ICustomerService/GetCompanyLegalSignatoriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetCompanyLegalSignatoriesResult GetCompanyLegalSignatories(GetCompanyLegalSignatoriesParameter getCompanyLegalSignatoriesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/UpdateCompanyLegalSignatory", ReplyAction="http://ricardo.contracts/ICustomerService/UpdateCompanyLegalSignatoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        UpdateCompanyLegalSignatoryResult UpdateCompanyLegalSignatory(UpdateCompanyLegalSignatoryParameter updateCompanyLegalSignatoryParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/DeleteCompanyLegalSignatory", ReplyAction="http://ricardo.contracts/ICustomerService/DeleteCompanyLegalSignatoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        DeleteCompanyLegalSignatoryResult DeleteCompanyLegalSignatory(DeleteCompanyLegalSignatoryParameter deleteCompanyLegalSignatoryParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/InsertCustomerTrackingEvent", ReplyAction="http://ricardo.contracts/ICustomerService/InsertCustomerTrackingEventResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        InsertCustomerTrackingEventResult InsertCustomerTrackingEvent(InsertCustomerTrackingEventParameter insertCustomerTrackingEventParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/BanishCustomer", ReplyAction="http://ricardo.contracts/ICustomerService/BanishCustomerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        BanishCustomerResult BanishCustomer(BanishCustomerParameter banishCustomerParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/BlockCustomer", ReplyAction="http://ricardo.contracts/ICustomerService/BlockCustomerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        BlockCustomerResult BlockCustomer(BlockCustomerParameter blockCustomerParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ICustomerService/GetUserProfile", ReplyAction="http://ricardo.contracts/ICustomerService/GetUserProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        GetUserProfileResult GetUserProfile(GetUserProfileParameter getUserProfileParameter);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LanguageCode", Namespace="http://ricardo.contracts")]
    public enum LanguageCode : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SwitzerlandFrAndDe = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SwitzerlandDe = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SwitzerlandFr = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Denmark = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Greece = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Norway = 20,
    }
}
