/*
 * Login settings for an instance's master database. When they are unset, the user falls back to
 * "sa" and the connection and command timeouts to 30 and 60. Pooling and MARS are always off.
 */
namespace Draderel.Common.Database
{
	public class MasterLogin : ILogin
	{
		private string _user = null;
		public virtual string User
		{
			get { return this._user ?? "sa"; }
			set { this._user = value; }
		}
		public virtual string Password { get; set; }
		public virtual string Instance { get; set; }
		public string Database { get; set; }
		public bool Pooling { get { return false; } }
		public bool Mars { get { return false; } }
		public int MinPoolSize { get { return 5; } }
		public int MaxPoolSize { get { return 100; } }
		private int? _connectionTimeout = null;
		public int ConnectionTimeout
		{
			get { return this._connectionTimeout ?? 30; }
			set { this._connectionTimeout = value; }
		}
		private int? _commandTimeout = null;
		public int CommandTimeout
		{
			get { return this._commandTimeout ?? 60; }
			set { this._commandTimeout = value; }
		}
		/// <summary>
		/// This is plain concatenation with no separator, so instance "S1", database "master" and
		/// user "sa" give "S1mastersa".
		/// </summary>
		public string ConnectionIdentifier { get { return Instance + this.Database + User; } }

		public MasterLogin()
		{
			this.Database = "master";
		}
	}
}
