/*
 * Re-schedules the articles of selected marketplaces once per program version and records finished
 * versions in the application settings. Known versions are visited in ascending order. Versions
 * already in FinishedVersionSchedules are skipped; listed versions re-schedule every shop of their
 * marketplaces; each visited version is then marked finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Version = System.Version;

namespace Draderel.Common
{
	public class UpdateScheduler
	{
	#region fields
		/// <summary>
		/// Keys must equal the output of Version.ToString exactly, so a four-part key matches only
		/// a version built with four components.
		/// </summary>
		private static readonly Dictionary<string, List<Marketplaces>> versionScheduler = new Dictionary<string, List<Marketplaces>>()
		{
			{"2.1.0.15", new List<Marketplaces>() { Marketplaces.Hood, Marketplaces.Rakuten } }
		};
	#endregion

	#region methods
		public static void CheckUnicorn(ApplicationSettings applicationSettings, Database.DatabaseConnector unicorn)
		{
			if (!applicationSettings.ReSheduleOnUpdate)
				return;

			var schedules = applicationSettings.FinishedVersionSchedules;
			foreach (var ver in VersionUtils.Versions.OrderBy(v => v))
			{
				var verstr = ver.ToString();
				if (schedules.Contains(verstr))
					continue;

				// Wiederholte scheduling je nach Version
				if (versionScheduler.ContainsKey(verstr))
				{
					foreach (var marketplace in versionScheduler[verstr])
					{
						try
						{
							Log.Info("Schedule marketplace " + marketplace.ToString());

							var shops = new List<UShop>();
							// A failure to load shops is logged as a warning and leaves the list
							// empty, so that marketplace is skipped.
							ExceptionUtils.DoCatched(() =>
							{
								shops = UShop.GetShops(unicorn, marketplace);
							}, false, Log.LogLevel.Warning);

							if (shops.Count == 0)
								Log.Info("No shop found for marketplace " + marketplace.ToString());

							foreach (var sh in shops)
							{
								try
								{
									UArtikel.ReSchedule(unicorn, sh, ActionValue.Mod, "Common.UpdateScheduler");
									Log.Info("Shop sucessfully scheduled: " + sh);
								}
								catch (Exception ex)
								{
									Log.Warning(ex);
								}
							}
						}
						catch (Exception ex)
						{
							Log.Warning(ex);
						}
					}
				}
				// Am Ende jeder Version als finished markieren
				if (!schedules.Contains(verstr))
					schedules.Add(verstr);
			}
			applicationSettings.FinishedVersionSchedules = schedules;
		}
	#endregion
	}
}
