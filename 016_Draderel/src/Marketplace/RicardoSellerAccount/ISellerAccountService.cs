namespace Marketplace.RicardoSellerAccount {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ricardo.contracts", ConfigurationName="RicardoSellerAccount.ISellerAccountService")]
    public interface ISellerAccountService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetTemplates", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetTemplatesResult GetTemplates(Marketplace.RicardoSellerAccount.GetTemplatesParameter getTemplatesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetSoldArticle", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetSoldArticleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetSoldArticleResult GetSoldArticle(Marketplace.RicardoSellerAccount.GetSoldArticleParameter getSoldArticleParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetSoldArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetSoldArticlesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetSoldArticlesResult GetSoldArticles(Marketplace.RicardoSellerAccount.GetSoldArticlesParameter getSoldArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetUnsoldArticle", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetUnsoldArticleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetUnsoldArticleResult GetUnsoldArticle(Marketplace.RicardoSellerAccount.GetUnsoldArticleParameter getUnsoldArticleParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetUnsoldArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetUnsoldArticlesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetUnsoldArticlesResult GetUnsoldArticles(Marketplace.RicardoSellerAccount.GetUnsoldArticlesParameter getUnsoldArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetOpenArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetOpenArticlesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetOpenArticlesResult GetOpenArticles(Marketplace.RicardoSellerAccount.GetOpenArticlesParameter getOpenArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetOpenArticle", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetOpenArticleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetOpenArticleResult GetOpenArticle(Marketplace.RicardoSellerAccount.GetOpenArticleParameter getOpenArticleParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetArticle", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetArticleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetArticleResult GetArticle(Marketplace.RicardoSellerAccount.GetArticleParameter getArticleParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetPaymentOptions", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetPaymentOptionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetPaymentOptionsResult GetPaymentOptions(Marketplace.RicardoSellerAccount.GetPaymentOptionsParameter getPaymentOptionsParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetPlannedArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetPlannedArticlesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetPlannedArticlesResult GetPlannedArticles(Marketplace.RicardoSellerAccount.GetPlannedArticlesParameter getPlannedArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetPlannedArticle", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetPlannedArticleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetPlannedArticleResult GetPlannedArticle(Marketplace.RicardoSellerAccount.GetPlannedArticleParameter getPlannedArticleParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetPlannedPictures", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetPlannedPicturesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetPlannedPicturesResult GetPlannedPictures(Marketplace.RicardoSellerAccount.GetPlannedPicturesParameter getPlannedPicturesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetSellerPackages", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetSellerPackagesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetSellerPackagesResult GetSellerPackages(Marketplace.RicardoSellerAccount.GetSellerPackagesParameter getSellerPackagesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/InsertSellerPackage", ReplyAction="http://ricardo.contracts/ISellerAccountService/InsertSellerPackageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.InsertSellerPackageResult InsertSellerPackage(Marketplace.RicardoSellerAccount.InsertSellerPackageParameter insertSellerPackageParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/SetPremiumPackageAutomaticReacti" +
            "vation", ReplyAction="http://ricardo.contracts/ISellerAccountService/SetPremiumPackageAutomaticReacti" +
            "vationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.SetPremiumPackageAutomaticReactivationResult SetPremiumPackageAutomaticReactivation(Marketplace.RicardoSellerAccount.SetPremiumPackageAutomaticReactivationParameter setPremiumPackageAutomaticReactivationParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetClassified", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetClassifiedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetClassifiedResult GetClassified(Marketplace.RicardoSellerAccount.GetClassifiedParameter getClassifiedParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/InsertAnswer", ReplyAction="http://ricardo.contracts/ISellerAccountService/InsertAnswerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.InsertAnswerResult InsertAnswer(Marketplace.RicardoSellerAccount.InsertAnswerParameter insertAnswerParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetArticlesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetArticlesResult GetArticles(Marketplace.RicardoSellerAccount.GetArticlesParameter getAuctionsParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetClosedArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetClosedArticlesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetClosedArticlesResult GetClosedArticles(Marketplace.RicardoSellerAccount.GetClosedArticlesParameter getClosedArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetClassifieds", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetClassifiedsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetClassifiedsResult GetClassifieds(Marketplace.RicardoSellerAccount.GetClassifiedsParameter getClassifiedsParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetClosedClassifieds", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetClosedClassifiedsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetClosedClassifiedsResult GetClosedClassifieds(Marketplace.RicardoSellerAccount.GetClosedClassifiedsParameter getClosedClassifiedsParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/AssertArticleModification", ReplyAction="http://ricardo.contracts/ISellerAccountService/AssertArticleModificationRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.AssertArticleModificationResult AssertArticleModification(Marketplace.RicardoSellerAccount.AssertArticleModificationParameter assertArticleModificationParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/AssertClassifiedModification", ReplyAction="http://ricardo.contracts/ISellerAccountService/AssertClassifiedModificatio" +
            "nResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.AssertClassifiedModificationResult AssertClassifiedModification(Marketplace.RicardoSellerAccount.AssertClassifiedModificationParameter assertClassifiedModificationParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/AddCardPaymentOption", ReplyAction="http://ricardo.contracts/ISellerAccountService/AddCardPaymentOptionRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.AddCardPaymentOptionResult AddCardPaymentOption(Marketplace.RicardoSellerAccount.AddCardPaymentOptionParameter addCardPaymentOptionParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/RemoveCardPaymentOption", ReplyAction="http://ricardo.contracts/ISellerAccountService/RemoveCardPaymentOptionR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.RemoveCardPaymentOptionResult RemoveCardPaymentOption(Marketplace.RicardoSellerAccount.RemoveCardPaymentOptionParameter removeCardPaymentOptionParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/SetCumulativeShipping", ReplyAction="http://ricardo.contracts/ISellerAccountService/SetCumulativeShippingResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.SetCumulativeShippingResult SetCumulativeShipping(Marketplace.RicardoSellerAccount.SetCumulativeShippingParameter setCumulativeShippingParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetAllSellerArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetAllSellerArticlesRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetAllSellerArticlesResult GetAllSellerArticles(Marketplace.RicardoSellerAccount.GetAllSellerArticlesParameter getAllSellerArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetDetailedClassifieds", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetDetailedClassifiedsRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetDetailedClassifiedsResult GetDetailedClassifieds(Marketplace.RicardoSellerAccount.GetDetailedClassifiedsParameter getDetailedClassifiedsParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/GetDetailedArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/GetDetailedArticlesResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.GetDetailedArticlesResult GetDetailedArticles(Marketplace.RicardoSellerAccount.GetDetailedArticlesParameter getDetailedArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/ArchiveUnarchiveArticles", ReplyAction="http://ricardo.contracts/ISellerAccountService/ArchiveUnarchiveArticlesR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.ArchiveUnarchiveArticlesResult ArchiveUnarchiveArticles(Marketplace.RicardoSellerAccount.ArchiveUnarchiveArticlesParameter archiveUnarchiveArticlesParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/SetSellerTransactions", ReplyAction="http://ricardo.contracts/ISellerAccountService/SetSellerTransactionsR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.SetSellerTransactionsResult SetSellerTransactions(Marketplace.RicardoSellerAccount.SetSellerTransactionsParameter setSellerTransactionsParameter);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ricardo.contracts/ISellerAccountService/SetSellerEWalletStatus", ReplyAction="http://ricardo.contracts/ISellerAccountService/SetSellerEWalletStatusRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.BusinessFault), Action="BaseFaultAction", Name="BusinessFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Marketplace.RicardoSellerAccount.TechnicalFault), Action="BaseFaultAction", Name="TechnicalFault")]
        Marketplace.RicardoSellerAccount.SetSellerEWalletStatusResult SetSellerEWalletStatus(Marketplace.RicardoSellerAccount.SetSellerEWalletStatusParameter setSellerEWalletStatusParameter);
    }
}
