namespace Draderel.Common.Enums
{
	/// <summary>
	/// Per-article upload and offer states. None comes last, so it is not the default value 0.
	/// </summary>
	public enum ArtikelFlag
	{
		UploadEan,
		EanUploaded,
		UploadReport,
		ReportUploaded,
		WaitingForOfferActivation,
		WaitingForProductUpload,
		WaitingForProductActivation,
		ProductExists,
		OfferExists,
		OfferCreationError,
		ProductCreationError,
		OfferDeletionError,
		OfferDeleted,
		OfferUpdated,
		OfferUpdateError,
		OfferNotFoundPackage,
		Error,
		Success,
		Waiting,
		WaitingForAsyncUploadResult,
		None,
		Upload,
		ExportFailed,
		ApiDataCreated,
		// The Hitmeister connector (016) marks an article whose EAN is missing.
		EAN_MISSING,
		// The CDiscount connector (016): the states of its product and offer package checks.
		Fertig = EAN_MISSING + 1,
		ManValidation,
		Missing,
		Active,
		InActive,
		Initial
	}
}
