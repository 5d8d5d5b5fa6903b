namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Login of the product's own database (DRADEREL) on the server instance stored in the registry
    /// of the installation's instance, beside <see cref="Licence.LicenceLogin"/> and
    /// <see cref="RegistryMasterLogin"/>. The configuration tools write the values through the setters.
    /// </summary>
    public partial class UnicornLogin : ILogin
    {
        /// <summary>
        /// Used when the registry holds no user, like <see cref="MasterLogin"/>.
        /// </summary>
        private const string DefaultUser = "sa";

        public const string DatabaseName = "DRADEREL";

        /// <summary>
        /// Opened on first use, so a login can be created (e.g. in a static field) before the
        /// instance's registry entries exist.
        /// </summary>
        private readonly System.Lazy<RegistryAccess> _registry;

        private RegistryAccess _reg => _registry.Value;

        private int? _ConnectionTimeout;
        private int? _CommandTimeout;

        public UnicornLogin() : this(UnicornInstance.InstanceName, false)
        {
        }

        public UnicornLogin(bool writeAccess) : this(UnicornInstance.InstanceName, writeAccess)
        {
        }

        public UnicornLogin(string instancefolder, bool writeAccess = false)
        {
            _registry = new System.Lazy<RegistryAccess>(() => RegistryAccess.Get(instancefolder, writeAccess));
        }

        /// <summary>
        /// A login of the current instance.
        /// </summary>
        public static UnicornLogin GetUnicornLogin()
        {
            return new UnicornLogin();
        }

        public string User
        {
            get
            {
                var user = _reg["SaUser"];
                return user == null ? DefaultUser : Crypter.Decrypt(user);
            }
            set => _reg["SaUser"] = Crypter.Encrypt(value);
        }

        public string Password
        {
            get => Crypter.Decrypt(_reg["SaPassword"] ?? string.Empty);
            set => _reg["SaPassword"] = Crypter.Encrypt(value);
        }

        public string Instance
        {
            get => Crypter.Decrypt(_reg["Instance"] ?? string.Empty);
            set => _reg["Instance"] = Crypter.Encrypt(value);
        }

        public string Database => DatabaseName;
        public bool Pooling => true;
        public bool Mars => false;
        public int MinPoolSize => 5;
        public int MaxPoolSize => 100;

        public int ConnectionTimeout
        {
            get => _ConnectionTimeout ?? 30;
            set => _ConnectionTimeout = value;
        }

        public int CommandTimeout
        {
            get => _CommandTimeout ?? 60;
            set => _CommandTimeout = value;
        }

        /// <summary>
        /// Recomputed on every read, so it reflects registry changes.
        /// </summary>
        public string ConnectionIdentifier => Instance + Database + User;
    }
}
