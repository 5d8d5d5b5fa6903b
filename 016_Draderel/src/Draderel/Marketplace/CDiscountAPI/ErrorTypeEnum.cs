namespace Draderel.Marketplace.CDiscountAPI
{
	using System.CodeDom.Compiler;
	using System.Runtime.Serialization;

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContractAttribute(Name="ErrorTypeEnum", Namespace="http://www.cdiscount.com")]
	public enum ErrorTypeEnum
	{
		
		[EnumMember()]
		UnexpectedException = 0,
		
		[EnumMember()]
		MissingField = 1,
		
		[EnumMember()]
		PackageNotFound = 2,
		
		[EnumMember()]
		PackageMatchingFileError = 3,
		
		[EnumMember()]
		OrderNotFound = 4,
		
		[EnumMember()]
		OrderStateIncoherent = 5,
		
		[EnumMember()]
		OrderLineCancelledAcceptedConflict = 6,
		
		[EnumMember()]
		SellerNotFound = 7,
		
		[EnumMember()]
		InvalidFileFormat = 8,
		
		[EnumMember()]
		FileAlreadySubmitted = 9,
		
		[EnumMember()]
		InvalidRequest = 10,
		
		[EnumMember()]
		FileDownloadException = 11,
		
		[EnumMember()]
		SellerNotAuthorized = 12,
		
		[EnumMember()]
		OrderLineNotFound = 13,
		
		[EnumMember()]
		OrderLineIncoherentState = 14,
		
		[EnumMember()]
		FunctionNotActive = 15,
		
		[EnumMember()]
		OrderPriceOrQuantityError = 16,
		
		[EnumMember()]
		OrderTrackingInformationError = 17,
		
		[EnumMember()]
		TooManyProductsInPackageError = 18,
		
		[EnumMember()]
		Quota = 19,
		
		[EnumMember()]
		RefundError = 20,
		
		[EnumMember()]
		DiscussionCreationError = 21,
		
		[EnumMember()]
		ConfigurationError = 22,
		
		[EnumMember()]
		OrderPartiallyCanceled = 23,
		
		[EnumMember()]
		OrderLineUpdateNotAuthorized = 24,
		
		[EnumMember()]
		OrderUpdateNotAuthorized = 25,
		
		[EnumMember()]
		AskingForReturnAndRemovalNotAuthorized = 26,
		
		[EnumMember()]
		OrderLineError = 27,
		
		[EnumMember()]
		UnauthorizedValueException = 28,
		
		[EnumMember()]
		NotAuthorizedException = 29,
		
		[EnumMember()]
		FulfillmentApiException = 30,
		
		[EnumMember()]
		OfferNotFoundException = 31,
		
		[EnumMember()]
		OperationManagerServiceException = 32,
		
		[EnumMember()]
		InactiveSellerError = 33,
		
		[EnumMember()]
		NoDataError = 34,
		
		[EnumMember()]
		ProductIntegrationClosed = 35,
	}
}
