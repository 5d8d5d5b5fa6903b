namespace Draderel.Marketplace.CDiscountAPI
{
	using System.CodeDom.Compiler;
	using System.Runtime.Serialization;

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContractAttribute(Name="DiscussionMailStatusEnum", Namespace="http://www.cdiscount.com")]
	public enum DiscussionMailStatusEnum
	{
		
		[EnumMember()]
		DiscussionNotFound = 0,
		
		[EnumMember()]
		UnknownError = 1,
		
		[EnumMember()]
		Success = 2,
		
		[EnumMember()]
		DiscussionClosed = 3,
	}
}
