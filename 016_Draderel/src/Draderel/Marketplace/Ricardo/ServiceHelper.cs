/*
 * Builds marketplace service clients on demand, each preconfigured with user-name credentials. The
 * security client authenticates with the partnership key and password. The system, sell,
 * seller-account and rating clients authenticate with the shared static Token, so Token must be
 * assigned before those getters return anything but null. Every getter builds a new client, so
 * callers own and dispose what they receive.
 */
using Marketplace.RicardoRatingService;
using Marketplace.RicardoSecurity;
using Marketplace.RicardoSell;
using Marketplace.RicardoSellerAccount;
using Marketplace.RicardoSystem;
using System;

namespace Draderel.Marketplace.Ricardo
{
    internal static class ServiceHelper
    {
        /// <summary>
        /// One lock per client type: two threads building the same client type take turns, while
        /// different client types never block each other.
        /// </summary>
        private static readonly object SecurityLock = new object();
        private static readonly object SystemLock = new object();
        private static readonly object SellLock = new object();
        private static readonly object SellerAccountLock = new object();
        private static readonly object RatingLock = new object();

        private static readonly Guid PartnerShipKey = new Guid("11111111-1111-1111-1111-111111111111");
        private const string PartnerShipPwd = "YOUR_PARTNERSHIP_PASSWORD";
        /// <summary>
        /// Public static and shared by all threads; it stays Guid.Empty until a caller assigns it,
        /// and until then the four token-based getters return null.
        /// </summary>
        public static Guid Token;

        public static SecurityServiceClient SecurityClient
        {
            get
            {
                // A missing key or a blank password yields null rather than an exception, so
                // callers must check the result before use.
                if (PartnerShipKey.Equals(Guid.Empty) || string.IsNullOrWhiteSpace(PartnerShipPwd))
                    return null;

                // The lock covers only construction; the returned instance is not shared or
                // cached.
                lock (SecurityLock)
                    return new SecurityServiceClient
                    {
                        ClientCredentials =
                        {
                            // for partner token:
                            UserName = {UserName = ServiceHelper.PartnerShipKey.ToString(), Password = ServiceHelper.PartnerShipPwd}
                        }
                    };
            }
        }

        public static SystemServiceClient SystemClient
        {
            get
            {
                // A Guid.Empty token means no session yet, so null is returned.
                if (ServiceHelper.Token == Guid.Empty)
                    return null;

                lock (SystemLock)
                    return new SystemServiceClient
                    {
                        ClientCredentials =
                        {
                            UserName = {UserName = ServiceHelper.Token.ToString()}
                        }
                    };
            }
        }

        public static SellServiceClient SellClient
        {
            get
            {
                if (ServiceHelper.Token == Guid.Empty)
                    return null;

                lock (SellLock)
                    return new SellServiceClient
                    {
                        ClientCredentials =
                        {
                            UserName = {UserName = ServiceHelper.Token.ToString()}
                        }
                    };
            }
        }

        public static SellerAccountServiceClient SellerAccountClient
        {
            get
            {
                if (ServiceHelper.Token == Guid.Empty)
                    return null;

                lock (SellerAccountLock)
                    return new SellerAccountServiceClient
                    {
                        ClientCredentials =
                        {
                            UserName = {UserName = ServiceHelper.Token.ToString()}
                        }
                    };
            }
        }

        public static RatingServiceClient RatingClient
        {
            get
            {
                if (ServiceHelper.Token == Guid.Empty)
                    return null;

                lock (RatingLock)
                    return new RatingServiceClient
                    {
                        ClientCredentials =
                        {
                            UserName = {UserName = ServiceHelper.Token.ToString()}
                        }
                    };
            }
        }
    }
}
