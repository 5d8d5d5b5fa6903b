using System;
using System.IO;
using Draderel.Common;
using Draderel.Common.Interface;
using Draderel.Licence;
using Draderel.Utils;
using Newtonsoft.Json;
using Xunit;

namespace Backend.Tests.Licence
{
    /// <summary>
    /// The licence rules as they refuse: beta marketplaces stay suppressed unless an exception licence
    /// that is still valid names them.
    /// </summary>
    public class LicTests
    {
        /// <summary>
        /// The exception licence file sits in the environment folder, named after eight characters
        /// of the encrypted key from index 4. The test writes its file under that same name.
        /// </summary>
        private static string ExceptionLicencePath(string licKey) =>
            Path.Combine(UnicornEnvironment.EnvironmentPath, $"{Crypter.Encrypt(licKey).Substring(4, 8)}.lic");

        [Fact]
        public void Without_an_exception_licence_every_beta_marketplace_stays_suppressed()
        {
            // No licence file exists for this key.
            var suppressed = Lic.SuppressedBetaMarketplaces("0000-0000-NO-EXCEPTION");

            Assert.Contains(Marketplaces.Wish, suppressed);
            Assert.Contains(Marketplaces.eBay, suppressed);
            Assert.Contains(Marketplaces.ZumiDE, suppressed);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void An_expired_or_unreadable_exception_licence_unlocks_nothing(bool readable)
        {
            const string licKey = "0000-0000-EXPIRED-EXCEPTION";
            var path = ExceptionLicencePath(licKey);
            // The licence expired a day ago but still lists Wish, so only the expiry keeps Wish
            // suppressed.
            var expired = new AusnahmeLizenz { ValidTo = DateTime.Now.AddDays(-1) };
            expired.AllowedMarketplaces.Add(Marketplaces.Wish);

            // Readable means encrypted JSON in the form of a real licence. Otherwise the file
            // holds plain text that cannot be decrypted or parsed.
            File.WriteAllText(path, readable ? Crypter.Encrypt(JsonConvert.SerializeObject(expired)) : "no licence");
            try
            {
                Assert.Contains(Marketplaces.Wish, Lic.SuppressedBetaMarketplaces(licKey));
            }
            finally
            {
                // The file is removed even when the assert fails, so a leftover file cannot change
                // the result of other licence tests.
                File.Delete(path);
            }
        }
    }
}
