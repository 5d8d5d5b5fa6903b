/*
 * Maps tFirmaHistory rows, each linking a history ID to a company ID. It also provides a lookup
 * that returns the first history ID for a company after ordering by ID, falling back to the
 * company ID itself.
 */
namespace Draderel.Wawi.JTL.NewTable
{
  using System;
  using Common.Database;
  using Common.Logging;

  [Serializable]
  public sealed class TFirmaHistory : WawiTable
  {
    #region Felder sind genutzt von Vorlage

    /// <summary>
    /// Private here, so unlike TExterneRechnung.Columns the indexes can only be used inside this
    /// class.
    /// </summary>
    private enum Columns
    {
      ID,
      Firma,
    }

    #endregion Felder sind genutzt von Vorlage

    public TFirmaHistory()
      : base(typeof(Columns))
    {
    }

    public override string TableName { get { return "tFirmaHistory"; } }

    public int Firma
    {
      get { return GetValue<int>((int)Columns.Firma); }
      set { this[(int)Columns.Firma] = value; }
    }

    protected override void RegisterColumns()
    {
      RegisterColumn((int)Columns.ID, "kFirmaHistory");
      RegisterColumn((int)Columns.Firma, "kFirma");
    }

		/// <summary>
		/// Selects the rows whose Firma equals companyId, orders them by ID and takes the first. If
		/// no row matches, or the query throws (the exception is logged as a warning and
		/// swallowed), companyId itself is returned.
		/// </summary>
		public static long GetÓldestFirmaHistoryForThisCompany(DatabaseConnector wawi, long companyId)
		{
			try {
				var record = wawi.Select<TFirmaHistory>()
					.Where(Columns.Firma, companyId).OrderBy(Columns.ID).ExecuteFirst();
				if (record != null)
					return record.Id;
			} catch (Exception e) {
				Log.Warning(e);
			}

			return companyId;
		}
	}
}
