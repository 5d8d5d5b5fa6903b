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
		// Names the article sync task (019) uses: the partial syncs, and the services' kinds under the task's names.
		Full,
		Price,
		Stock,
		Images,
		Meta,
		NewArticle = LazyAdd,
		ResyncArticle = LazyRest,
		SyncLazy = LazyRest,
		Sync = QuickRest,
		QuickSync = QuickRestPrio,
		Set = QuickRestPrio,
		Delete = QuickDelete
	}
}
