namespace Marketplace.RicardoArticle {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActionLog", Namespace="http://ricardo.contracts")]
    public enum ActionLog : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = -1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionCreate = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionResell = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionClose = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionBanish = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionTransferred = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionCategoryModification = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionThemeModification = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionTitleModification = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionDescriptionModification = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionLinkToRicardoPageModification = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionWarrantyModification = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionQuantityModification = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionProductConditionModification = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionReferenceModification = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionImagesModification = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionStartPriceModification = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionReservePriceModification = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionBuyNowPriceModification = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionBidIncrementModification = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionShippingConditionModification = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionShippingCostsModification = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionPaymentConditionModification = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionPaymentMethodsModification = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionPromotionalOptionsModification = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionEndDateModification = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionReactivationModification = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionReminderModification = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionConditionModification = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionManufacturerModification = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionModelModification = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionTypeModification = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionFirstRegistrationDateModification = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionFuelModification = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionTransmissionModification = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionGearsModification = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionCylindersModification = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionPowerKWModification = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionPowerHPModification = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionEngineSizeModification = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionSeatsModification = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionDoorsModification = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionRegistrationNrModification = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionCatalogPriceModification = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionRepairCostsModification = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionColorOutsideModification = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionColorInsideModification = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionBolsterModification = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionLastMOTDateModification = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionKilometerageModification = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionWarrantyInMonthsModification = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionAccessoriesDescriptionModification = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionMetallicModification = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionStarterTypeModification = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionDeleteBids = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionDeleteQAs = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionInitialQuantityModification = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionTemplateCreatedByModification = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionWarrantyConditionModification = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionAvailabilityModification = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionCurrencyModification = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionDurationModification = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionStartDateModification = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionShippingDescriptionModification = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionPaymentDescriptionModification = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionWarrantyDescriptionModification = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionFraudToolAllowed = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionArticleTimeManagementClosed = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionsDirectOfferStatus = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionSecondChanceOfferStatus = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionSentItems = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionAutomaticReactivationModification = 71,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionsDirectOfferPrice = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionCloseResell = 73,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionTrendsalesTransactionSucceed = 74,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuctionTrendsalesTransactionFailed = 75,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleAvailability", Namespace="http://ricardo.contracts")]
    public enum ArticleAvailability : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InStock = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OneToFiveWorkingDays = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SixToTenWorkingDays = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ElevenToFifteenWorkingDays = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SixteenToThirtyWorkingDays = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UpToTwoMonths = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleCondition", Namespace="http://ricardo.contracts")]
    public enum ArticleCondition : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NewInOriginalPackage = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AsNew = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Used = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Collector = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Damaged = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleStatus", Namespace="http://ricardo.contracts")]
    public enum ArticleStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Open = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Closed = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Banished = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticlesTypes", Namespace="http://ricardo.contracts")]
    public enum ArticlesTypes : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Vehicles = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Core = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Accessories = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cars = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bikes = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Others = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Utilities = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CarsAndBikes = 8,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BuyerStatus", Namespace="http://ricardo.contracts")]
    public enum BuyerStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuperBuyerOneStar = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuperBuyerTwoStars = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuperBuyerThreeStars = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuperBuyerFourStars = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CategoryBrandingFilter", Namespace="http://ricardo.contracts")]
    public enum CategoryBrandingFilter : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AllCategories = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WithoutBranding = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnlyBranding = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContactFormStatus", Namespace="http://ricardo.contracts")]
    public enum ContactFormStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ToProcess = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Processed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sent = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpamCountry = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpamSeller = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpamArticle = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpamNr = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpamEMail = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SpamIp = 256,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerStatus", Namespace="http://ricardo.contracts")]
    public enum CustomerStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DoudbfulMember = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Banned = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Closed = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Certified = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Infos = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BanActivationCode = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BannedTooYoung = 128,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Protected = 256,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WarningArchived = 512,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OuterInv = 1536,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuperSeller = 2048,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Transfuge = 4096,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MVP = 16384,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccountBlocked = 262144,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HardBounce = 2097152,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SoftBounce = 4194304,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BannedRatingReason = 8388608,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WT_Seller = 16777216,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WT_Buyer = 33554432,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Student = 67108864,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReactivatedMember = 134217728,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnHold = 268435456,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeliveryConditions", Namespace="http://ricardo.contracts")]
    public enum DeliveryConditions : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AccordingDescription = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LetterAPost = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LetterBPost = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PacketAPost = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PacketBPost = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RegisteredLetter = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CashOnDelivery = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CollectionByBuyer = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeliveryBySeller = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeliveryFromAbroad = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Forwarded = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Courier = 12,
    }
}
