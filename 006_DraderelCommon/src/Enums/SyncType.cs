namespace Draderel.Common.Enums
{
	/// <summary>
	/// Kinds of sync run. Quick and Lazy runs are kept apart.
	/// </summary>
	public enum SyncType
	{
		LazyAdd,
		LazyRest,
		QuickDelete,
		QuickRestPrio,
		QuickRest,
		// The partial syncs the article sync task (019) names.
		Full,
		Price,
		Stock,
		Images,
		Meta
	}
}
