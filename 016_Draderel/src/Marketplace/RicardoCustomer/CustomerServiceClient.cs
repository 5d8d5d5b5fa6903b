namespace Marketplace.RicardoCustomer {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CustomerServiceClient : System.ServiceModel.ClientBase<ICustomerService>, ICustomerService {
        
        public CustomerServiceClient() {
        }
        
        public CustomerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CustomerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CustomerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CustomerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public IsAllowedToSellResult IsAllowedToSell(IsAllowedToSellParameter isAllowedToSellParameter) {
            return base.Channel.IsAllowedToSell(isAllowedToSellParameter);
        }
        
        public EnterActivationCodeResult EnterActivationCode(EnterActivationCodeParameter enterActivationCodeParameter) {
            return base.Channel.EnterActivationCode(enterActivationCodeParameter);
        }
        
        public CreateActivationCodeResult CreateActivationCode(CreateActivationCodeParameter createActivationCodeParameter) {
            return base.Channel.CreateActivationCode(createActivationCodeParameter);
        }
        
        public GetCustomerInformationResult GetCustomerInformation(GetCustomerInformationParameter getCustomerInformationParameter) {
            return base.Channel.GetCustomerInformation(getCustomerInformationParameter);
        }
        
        public GetCarDealerInformationResult GetCarDealerInformation(GetCarDealerInformationParameter getCarDealerInformationParameter) {
            return base.Channel.GetCarDealerInformation(getCarDealerInformationParameter);
        }
        
        public UpdateCustomerInformationResult UpdateCustomerInformation(UpdateCustomerInformationParameter updateCustomerInformationParameter) {
            return base.Channel.UpdateCustomerInformation(updateCustomerInformationParameter);
        }
        
        public UpdatePasswordResult UpdatePassword(UpdatePasswordParameter updatePasswordParameter) {
            return base.Channel.UpdatePassword(updatePasswordParameter);
        }
        
        public UpdateEmailResult UpdateEmail(UpdateEmailParameter updateEmailParameter) {
            return base.Channel.UpdateEmail(updateEmailParameter);
        }
        
        public UpdateNickNameResult UpdateNickName(UpdateNickNameParameter updateNickNameParameter) {
            return base.Channel.UpdateNickName(updateNickNameParameter);
        }
        
        public GetOverviewCountersResult GetOverviewCounters(GetOverviewCountersParameter getOverviewCountersParameter) {
            return base.Channel.GetOverviewCounters(getOverviewCountersParameter);
        }
        
        public GetOverviewArticlesResult GetOverviewArticles(GetOverviewArticlesParameter getOverviewArticlesParameter) {
            return base.Channel.GetOverviewArticles(getOverviewArticlesParameter);
        }
        
        public GetQuestionAnswersResult GetQuestionAnswers(GetQuestionAnswersParameter getQuestionAnswersParameter) {
            return base.Channel.GetQuestionAnswers(getQuestionAnswersParameter);
        }
        
        public GetContactFormMessagesResult GetContactFormMessages(GetContactFormMessagesParameter getContactFormMessagesParameter) {
            return base.Channel.GetContactFormMessages(getContactFormMessagesParameter);
        }
        
        public RegisterNewCustomerResult RegisterNewCustomer(RegisterNewCustomerParameter registerNewCustomerParameter) {
            return base.Channel.RegisterNewCustomer(registerNewCustomerParameter);
        }
        
        public RegisterCustomerResult RegisterCustomer(RegisterCustomerParameter registerCustomerParameter) {
            return base.Channel.RegisterCustomer(registerCustomerParameter);
        }
        
        public CheckNickNameUniquenessResult CheckNickNameUniqueness(CheckNickNameUniquenessParameter checkNickNameUniquenessParameter) {
            return base.Channel.CheckNickNameUniqueness(checkNickNameUniquenessParameter);
        }
        
        public CheckPasswordComplexityResult CheckPasswordComplexity(CheckPasswordComplexityParameter checkPasswordComplexityParameter) {
            return base.Channel.CheckPasswordComplexity(checkPasswordComplexityParameter);
        }
        
        public CheckSessionResult CheckSession(CheckSessionParameter checkSessionParameter) {
            return base.Channel.CheckSession(checkSessionParameter);
        }
        
        public CheckEmailUniquenessResult CheckEmailUniqueness(CheckEmailUniquenessParameter checkEmailUniquenessParameter) {
            return base.Channel.CheckEmailUniqueness(checkEmailUniquenessParameter);
        }
        
        public GetMessagesResult GetMessages(GetMessagesParameter getMessagesParameter) {
            return base.Channel.GetMessages(getMessagesParameter);
        }
        
        public GetMessageResult GetMessage(GetMessageParameter getMessageParameter) {
            return base.Channel.GetMessage(getMessageParameter);
        }
        
        public DeleteMessageResult DeleteMessage(DeleteMessageParameter deleteMessageParameter) {
            return base.Channel.DeleteMessage(deleteMessageParameter);
        }
        
        public ArchiveMessageResult ArchiveMessage(ArchiveMessageParameter archiveMessageParameter) {
            return base.Channel.ArchiveMessage(archiveMessageParameter);
        }
        
        public UnarchiveMessageResult UnarchiveMessage(UnarchiveMessageParameter unarchiveMessageParameter) {
            return base.Channel.UnarchiveMessage(unarchiveMessageParameter);
        }
        
        public UpdateMessageReadStatusResult UpdateMessageReadStatus(UpdateMessageReadStatusParameter updateMessageReadStatusParameter) {
            return base.Channel.UpdateMessageReadStatus(updateMessageReadStatusParameter);
        }
        
        public GetPreferencesResult GetPreferences(GetPreferencesParameter getPreferencesParameter) {
            return base.Channel.GetPreferences(getPreferencesParameter);
        }
        
        public InsertPreferencesResult InsertPreferences(InsertPreferencesParameter insertPreferencesParameter) {
            return base.Channel.InsertPreferences(insertPreferencesParameter);
        }
        
        public ForgottenPasswordResult ForgottenPassword(ForgottenPasswordParameter forgottenPasswordParameter) {
            return base.Channel.ForgottenPassword(forgottenPasswordParameter);
        }
        
        public NewsletterPreferencesResult NewsletterPreferences(NewsletterPreferencesParameter newsletterPreferencesParameter) {
            return base.Channel.NewsletterPreferences(newsletterPreferencesParameter);
        }
        
        public ValidateAccountResult ValidateAccount(ValidateAccountParameter validateAccountParameter) {
            return base.Channel.ValidateAccount(validateAccountParameter);
        }
        
        public ValidateCustomerAddressResult ValidateCustomerAddress(ValidateCustomerAddressParameter validateCustomerAddressParameter) {
            return base.Channel.ValidateCustomerAddress(validateCustomerAddressParameter);
        }
        
        public ResendValidationMailResult ResendValidationMail(ResendValidationMailParameter resendValidationMail1) {
            return base.Channel.ResendValidationMail(resendValidationMail1);
        }
        
        public GetBalanceInformationResult GetBalance(GetBalanceInformationParameter getBalanceInformationParameter) {
            return base.Channel.GetBalance(getBalanceInformationParameter);
        }
        
        public GetTransactionInformationResult GetTransactions(GetTransactionInformationParameter getTransactionInformationParameter) {
            return base.Channel.GetTransactions(getTransactionInformationParameter);
        }
        
        public InsertSellerLogoResult InsertSellerLogo(InsertSellerLogoParameter insertSellerLogoParameter) {
            return base.Channel.InsertSellerLogo(insertSellerLogoParameter);
        }
        
        public InsertCompanyLegalSignatoryResult InsertCompanyLegalSignatory(InsertCompanyLegalSignatoryParameter insertCompanyLegalSignatoryParameter) {
            return base.Channel.InsertCompanyLegalSignatory(insertCompanyLegalSignatoryParameter);
        }
        
        public GetCompanyLegalSignatoriesResult GetCompanyLegalSignatories(GetCompanyLegalSignatoriesParameter getCompanyLegalSignatoriesParameter) {
            return base.Channel.GetCompanyLegalSignatories(getCompanyLegalSignatoriesParameter);
        }
        
        public UpdateCompanyLegalSignatoryResult UpdateCompanyLegalSignatory(UpdateCompanyLegalSignatoryParameter updateCompanyLegalSignatoryParameter) {
            return base.Channel.UpdateCompanyLegalSignatory(updateCompanyLegalSignatoryParameter);
        }
        
        public DeleteCompanyLegalSignatoryResult DeleteCompanyLegalSignatory(DeleteCompanyLegalSignatoryParameter deleteCompanyLegalSignatoryParameter) {
            return base.Channel.DeleteCompanyLegalSignatory(deleteCompanyLegalSignatoryParameter);
        }
        
        public InsertCustomerTrackingEventResult InsertCustomerTrackingEvent(InsertCustomerTrackingEventParameter insertCustomerTrackingEventParameter) {
            return base.Channel.InsertCustomerTrackingEvent(insertCustomerTrackingEventParameter);
        }
        
        public BanishCustomerResult BanishCustomer(BanishCustomerParameter banishCustomerParameter) {
            return base.Channel.BanishCustomer(banishCustomerParameter);
        }
        
        public BlockCustomerResult BlockCustomer(BlockCustomerParameter blockCustomerParameter) {
            return base.Channel.BlockCustomer(blockCustomerParameter);
        }
        
        public GetUserProfileResult GetUserProfile(GetUserProfileParameter getUserProfileParameter) {
            return base.Channel.GetUserProfile(getUserProfileParameter);
        }
    }
}
