/*
 * Supplies the connection settings for the LICENCE database through ILogin. User and password are
 * kept in registry values through RegistryAccess and pass through Crypter on every read and write.
 * The instance is delegated to a UnicornLogin opened on the same folder. Pooling and MARS are
 * fixed off.
 */
using Draderel.Common.Database.Unicorn;

namespace Draderel.Common.Database.Licence
{
    public class LicenceLogin : ILogin
    {
        /// <summary>
        /// Used in place of a missing SaUser value and passed to Crypter.Decrypt, so it is treated
        /// as already encrypted.
        /// </summary>
        private const string UserName = "f35cd838ad6f5f5e7eeb553e9ca243b7";

        public const string DatabaseName = "LICENCE";

        private readonly RegistryAccess _reg;
        private readonly UnicornLogin _unicornLogin;

        private int? _ConnectionTimeout;
        private int? _CommandTimeout;

        public LicenceLogin() : this(UnicornInstance.InstanceName, false)
        {
        }

        public LicenceLogin(bool writeAccess) : this(UnicornInstance.InstanceName, writeAccess)
        {
        }

        /// <summary>
        /// Both helpers get the same folder and writeAccess flag, so credentials and instance come
        /// from one registry location.
        /// </summary>
        public LicenceLogin(string instancefolder, bool writeAccess = false)
        {
            _reg = RegistryAccess.Get(instancefolder, writeAccess);
            _unicornLogin = new UnicornLogin(instancefolder, writeAccess);
        }


        public string User
        {
            get => Crypter.Decrypt(_reg["SaUser"] ?? UserName);
            set => _reg["SaUser"] = Crypter.Encrypt(value);
        }

        public string Password
        {
            get => Crypter.Decrypt(_reg["SaPassword"] ?? string.Empty);
            set => _reg["SaPassword"] = Crypter.Encrypt(value);
        }

        public string Instance
        {
            get => _unicornLogin.Instance;
            set => _unicornLogin.Instance = value;
        }

        public string Database => DatabaseName;
        public bool Pooling => false;
        public bool Mars => false;
        public int MinPoolSize => 5;
        public int MaxPoolSize => 100;

        /// <summary>
        /// Until set, reports 30; a set value is held on this object only.
        /// </summary>
        public int ConnectionTimeout
        {
            get => _ConnectionTimeout ?? 30;
            set => _ConnectionTimeout = value;
        }

        public int CommandTimeout
        {
            // Until set, reports 60.
            get => _CommandTimeout ?? 60;
            set => _CommandTimeout = value;
        }

        /// <summary>
        /// Parts are joined without separators, e.g. instance "SRV", database LICENCE and user "sa"
        /// give "SRVLICENCEsa".
        /// </summary>
        public string ConnectionIdentifier => Instance + Database + User;
    }
}
