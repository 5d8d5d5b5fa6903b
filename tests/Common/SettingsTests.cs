/*
 * Checks settings classes without a database. It covers when ShopSettings.IsValid accepts settings
 * for a shop and how it stamps them, how amounts are stored in hundredths, that the two API quota
 * times are stored separately, and that ApplicationSettings survive a GetData/SetData round trip.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Xunit;

namespace Backend.Tests.Common
{
    public class SettingsTests
    {
        [Fact]
        public void Shop_settings_are_valid_only_for_the_shop_they_are_stamped_for()
        {
            var shop = new UShop { Id = 42 };

            // Unsaved shop: never valid, nothing stamped.
            var fresh = new ShopSettings();
            // A shop with Id 0 is rejected, and the settings keep their unstamped checksum of -1.
            Assert.False(ShopSettings.IsValid(new UShop { Id = 0 }, fresh));
            Assert.Equal(-1, fresh.ValidatorChecksum);

            // Never stamped: the shop id is written in and the settings count as valid.
            Assert.True(ShopSettings.IsValid(shop, fresh));
            // The first successful check writes the shop's Id into ValidatorChecksum, so these
            // settings now carry 42, just as the settings in the next case carry 17.
            Assert.Equal(42, fresh.ValidatorChecksum);

            // Stamped for another shop: invalid, stamp kept.
            var other = new ShopSettings { ValidatorChecksum = 17 };
            Assert.False(ShopSettings.IsValid(shop, other));
            Assert.Equal(17, other.ValidatorChecksum);
        }

        [Fact]
        public void Amounts_are_stored_as_hundredths()
        {
            // 12.345 is kept as the text 1234, a count of hundredths, and reads back as 12.34, so
            // the third decimal is lost.
            var settings = new ArtikelSettings { ShippingCostFree = 12.345 };

            Assert.Equal("1234", settings.GetValue("Settings", "ShippingCostFree"));
            // Compared to 10 decimal places, so only floating-point noise smaller than that is
            // tolerated.
            Assert.Equal(12.34, settings.ShippingCostFree, 10);
        }

        [Fact]
        public void Api_quota_restore_time_and_cooldown_are_kept_apart()
        {
            var settings = new ShopSettings();
            // Each setter must write its own value: setting the restore time after the cooldown
            // leaves the cooldown as it was.
            settings.ApiQuotaCooldown = new DateTime(2024, 5, 1, 10, 0, 0);
            settings.ApiQuotaRestore = new DateTime(2024, 6, 1, 12, 0, 0);

            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0), settings.ApiQuotaCooldown);
            Assert.Equal(new DateTime(2024, 6, 1, 12, 0, 0), settings.ApiQuotaRestore);
        }

        [Fact]
        public void Application_settings_come_back_from_their_stored_form()
        {
            var settings = new ApplicationSettings();
            // Defaults before anything is stored.
            Assert.Equal(8, settings.ThreadCount);
            Assert.True(settings.CoreAllowedToRun);
            Assert.Empty(settings.UpdatesToSkip);

            settings.ThreadCount = 12;
            settings.CoreAllowedToRun = false;
            settings.UpdatesToSkip = new List<Version> { new Version(2, 1, 0, 4) };
            // The list from the getter is changed and assigned back, so the new entry is stored
            // through the setter.
            var finished = settings.FinishedVersionQueriesUnicorn;
            finished.Add("2.1.0.6");
            settings.FinishedVersionQueriesUnicorn = finished;
            settings.LastAutoBackup = new DateTime(2024, 5, 1, 10, 0, 0);

            var loaded = new ApplicationSettings();
            // GetData gives the stored form, and SetData reads it into a new instance, so every
            // value below must survive that round trip, the version and the date included.
            loaded.SetData(settings.GetData());

            Assert.Equal(12, loaded.ThreadCount);
            Assert.False(loaded.CoreAllowedToRun);
            Assert.Equal(new[] { new Version(2, 1, 0, 4) }, loaded.UpdatesToSkip);
            Assert.Equal(new[] { "2.1.0.6" }, loaded.FinishedVersionQueriesUnicorn);
            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0), loaded.LastAutoBackup);
        }
    }
}
