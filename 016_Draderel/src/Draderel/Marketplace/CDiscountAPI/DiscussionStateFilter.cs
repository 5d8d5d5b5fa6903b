namespace Draderel.Marketplace.CDiscountAPI
{
	using System.CodeDom.Compiler;
	using System.Runtime.Serialization;

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContractAttribute(Name="DiscussionStateFilter", Namespace="http://www.cdiscount.com")]
	public enum DiscussionStateFilter
	{
		
		[EnumMember()]
		All = 0,
		
		[EnumMember()]
		Open = 1,
		
		[EnumMember()]
		Closed = 2,
		
		[EnumMember()]
		NotProcessed = 3,
	}
}
