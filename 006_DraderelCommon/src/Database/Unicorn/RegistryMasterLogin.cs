/*
 * Keeps the master login's password and instance name encrypted in a RegistryAccess store chosen
 * by instance folder, decrypting on read and encrypting on write.
 */
using Microsoft.Win32;

namespace Draderel.Common.Database.Unicorn
{
    public class RegistryMasterLogin : MasterLogin
    {
        private readonly RegistryAccess _reg;

        /// <summary>
        /// Uses UnicornInstance.InstanceName as the folder and opens the store without write
        /// access.
        /// </summary>
        public RegistryMasterLogin() : this(UnicornInstance.InstanceName, false)
        {
        }
        
        public RegistryMasterLogin(string instancefolder) : this(instancefolder, false)
        {
        }

        public RegistryMasterLogin(bool writeAccess) : this(UnicornInstance.InstanceName, writeAccess)
        {
        }

        public RegistryMasterLogin(string instancefolder, bool writeAccess)
        {
            _reg = RegistryAccess.Get(instancefolder, writeAccess);
        }

        public override string Password
        {
            // A missing SaPassword entry reaches Decrypt as an empty string, not null.
            get => Crypter.Decrypt(_reg["SaPassword"] ?? string.Empty);
            set => _reg["SaPassword"] = Crypter.Encrypt(value);
        }

        public override string Instance
        {
            // Missing Instance entries are handled the same way as the password.
            get => Crypter.Decrypt(_reg["Instance"] ?? string.Empty);
            set => _reg["Instance"] = Crypter.Encrypt(value);
        }
    }
}
