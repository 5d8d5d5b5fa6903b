using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Marketplace.RicardoRatingService;
using Marketplace.RicardoSecurity;
using Marketplace.RicardoSell;
using Marketplace.RicardoSellerAccount;

namespace Draderel.Marketplace.Ricardo
{
    /// <summary>
    /// One shop's access to Ricardo: the stored login, token and session (RicardoAccess in the
    /// shop settings) and the calls the connector makes. Security calls go out as the partner
    /// (ServiceHelper's partnership key), all others as the shop's token. An answer with an error
    /// list throws RichardoHelperJsonException.
    /// </summary>
    internal class RicardoHelper : IDisposable
    {
        private const string PartnerShipKey = "11111111-1111-1111-1111-111111111111";
        private const string PartnerShipPwd = "YOUR_PARTNERSHIP_PASSWORD";

        private DatabaseConnector _unicorn;
        private UShop _shop;
        private ShopSettings _settings;
        private RicardoAccess _access = new RicardoAccess();

        /// <summary>Where the JSON endpoints are; a setting may point it elsewhere.</summary>
        public string BaseUrl { get; set; } = RicardoJsonClient.DefaultBaseUrl;

        public string Username => _access.Username;

        public string Password => _access.Password;

        public Guid CurrentToken => _access.TokenKey;

        public DateTime TokenExpirationDate
        {
            get { return _access.TokenExpirationDate; }
            set { _access.TokenExpirationDate = value; }
        }

        public DateTime SessionExpirationDate
        {
            get { return _access.SessionExpirationDate; }
            set { _access.SessionExpirationDate = value; }
        }

        public long SessionDuration
        {
            get { return _access.SessionDuration; }
            set { _access.SessionDuration = value; }
        }

        /// <summary>Reads the shop's settings anew, so token changes of other instances are seen.</summary>
        public void Load(DatabaseConnector unicorn, UShop shop)
        {
            _unicorn = unicorn;
            _shop = shop;
            _settings = SettingsConnector.LoadSettings(unicorn, shop);
            // Later calls read the login, token and session from this copy, so settings saved by
            // another instance after this point are not seen until the next Load.
            _access = _settings.Access.To<RicardoAccess>();
            // ServiceHelper keeps its own copy of the token, so every change to the token here
            // must be copied there too, as SetTokenToRicardoAccess does.
            ServiceHelper.Token = _access.TokenKey;
        }

        public void Save(DatabaseConnector unicorn, UShop shop)
        {
            // Saving before Load does nothing, because there are no settings to write.
            if (_settings == null)
                return;
            SettingsConnector.SaveSettings(unicorn, "RicardoConnector", shop, _settings);
        }

        /// <summary>Saves to the shop last loaded.</summary>
        public void Save()
        {
            if (_unicorn != null && _shop != null)
                Save(_unicorn, _shop);
        }

        public bool IsTokenExpired()
        {
            // This compares against local time, as UpdateSessionExpiration does, so a date stored
            // in UTC would be off by the offset.
            return CurrentToken == Guid.Empty || TokenExpirationDate <= DateTime.Now;
        }

        public bool IsSessionExpired()
        {
            return SessionExpirationDate <= DateTime.Now;
        }

        /// <summary>Every answered call keeps the session alive for its duration (minutes).</summary>
        public void UpdateSessionExpiration()
        {
            // With SessionDuration 20, the session ends 20 minutes after the call; a duration of 0
            // makes IsSessionExpired true at once.
            SessionExpirationDate = DateTime.Now.AddMinutes(SessionDuration);
        }

        public void SetTokenToRicardoAccess(TokenCredentialResult tokenCredential)
        {
            // A missing result changes nothing, and both the stored token and ServiceHelper's copy
            // stay as they were.
            if (tokenCredential == null)
                return;
            _access.TokenKeyForce = tokenCredential.TokenCredentialKey;
            // Only a positive duration replaces the stored one, so an answer without a duration
            // keeps the previous session length.
            if (tokenCredential.SessionDuration > 0)
                SessionDuration = tokenCredential.SessionDuration;
            ServiceHelper.Token = tokenCredential.TokenCredentialKey;
        }

        private RicardoJsonClient PartnerClient()
        {
            // A new client is built for each call, so a changed BaseUrl takes effect on the next
            // call.
            return new RicardoJsonClient { BaseUrl = BaseUrl, UserName = PartnerShipKey, Password = PartnerShipPwd };
        }

        private RicardoJsonClient TokenClient()
        {
            // The token is read when the call is made, so a token set by SetTokenToRicardoAccess
            // is used from the next call on.
            return new RicardoJsonClient { BaseUrl = BaseUrl, UserName = CurrentToken.ToString(), Password = PartnerShipPwd };
        }

        public TemporaryCredentialResult GetTemporaryToken()
        {
            return PartnerClient().Call<CreateTemporaryCredentialResult>("SecurityService", "CreateTemporaryCredential", "createTemporaryCredentialParameter",
                new CreateTemporaryCredentialParameter())?.TemporaryCredential;
        }

        public TokenCredentialResult GenerateToken(TemporaryCredentialResult temporaryCredential)
        {
            // temporaryCredential is dereferenced without a check, so a null from
            // GetTemporaryToken throws here.
            return PartnerClient().Call<CreateTokenCredentialResult>("SecurityService", "CreateTokenCredential", "createTokenCredentialParameter",
                new CreateTokenCredentialParameter { TemporaryCredentialKey = temporaryCredential.TemporaryCredentialKey })?.TokenCredential;
        }

        public RefreshTokenCredentialResult RefreshTokenCredential(RefreshTokenCredentialParameter parameter)
        {
            return PartnerClient().Call<RefreshTokenCredentialResult>("SecurityService", "RefreshTokenCredential", "refreshTokenCredentialParameter", parameter);
        }

        public Guid GetAntiforgeryTokenKey()
        {
            var result = TokenClient().Call<CreateAntiforgeryTokenResult>("SecurityService", "CreateAntiforgeryToken", "createAntiforgeryTokenParameter", new CreateAntiforgeryTokenParameter());
            // A call without an answer yields Guid.Empty rather than null.
            return result?.AntiforgeryTokenKey ?? Guid.Empty;
        }

        public InsertArticleResult InsertArticle(InsertArticleParameter parameter)
            => TokenClient().Call<InsertArticleResult>("SellService", "InsertArticle", "insertArticleParameter", parameter);

        public UpdateArticleResult UpdateArticle(UpdateArticleParameter parameter)
            => TokenClient().Call<UpdateArticleResult>("SellService", "UpdateArticle", "updateArticleParameter", parameter);

        public CloseArticleResult CloseArticle(CloseArticleParameter parameter)
            => TokenClient().Call<CloseArticleResult>("SellService", "CloseArticle", "closeArticleParameter", parameter);

        public GetOpenArticlesResult GetOpenArticles(GetOpenArticlesParameter parameter)
            => TokenClient().Call<GetOpenArticlesResult>("SellerAccountService", "GetOpenArticles", "getOpenArticlesParameter", parameter);

        public GetAllSellerArticlesResult GetAllSellerArticles(GetAllSellerArticlesParameter parameter)
            => TokenClient().Call<GetAllSellerArticlesResult>("SellerAccountService", "GetAllSellerArticles", "getAllSellerArticlesParameter", parameter);

        public GetSoldArticlesResult GetSoldArticles(GetSoldArticlesParameter parameter)
            => TokenClient().Call<GetSoldArticlesResult>("SellerAccountService", "GetSoldArticles", "getSoldArticlesParameter", parameter);

        public SetSellerTransactionsResult SetSellerTransactions(SetSellerTransactionsParameter parameter)
            => TokenClient().Call<SetSellerTransactionsResult>("SellerAccountService", "SetSellerTransactions", "setSellerTransactionsParameter", parameter);

        public InsertRatingResult InsertRating(InsertRatingParameter parameter)
            => TokenClient().Call<InsertRatingResult>("RatingService", "InsertRating", "insertRatingParameter", parameter);

        public void Dispose()
        {
            // Only the references used by Save are cleared; the access data stays readable, but
            // Save() writes nothing afterwards.
            _settings = null;
            _unicorn = null;
            _shop = null;
        }
    }
}
