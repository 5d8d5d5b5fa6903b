using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Common.Settings.Access
{
	public class JTLAccess : SettingsBase, ILogin, IEquatable<JTLAccess>
	{
		/// <summary>
		/// The name and or address of the server to connect to.
		/// </summary>
		public string Instance
		{
			get => GetSetting("Instance");
			set => SetSetting("Instance",value);
		}

		/// <summary>
		/// The user Id to be used when connecting with SQL Server authentication.
		/// </summary>
		public string User
		{
			get => GetSetting("User",true);
			set => SetSetting("User",value,true);
		}

		/// <summary>
		/// The password for the user that is attempting to connect.
		/// </summary>
		public string Password
		{
			get => GetSetting("Password",true);
			set => SetSetting("Password",value,true);
		}

		/// <summary>
		/// The name of a database to connect to.
		/// </summary>
		public string Database
		{
			get => GetSetting("Database");
			set => SetSetting("Database",value);
		}

		/// <summary>
		/// The JTLs Company id.
		/// </summary>
		public long Company
		{
			get => GetIntSetting("Company");
			set => SetSetting("Company",value);
		}

		/// <summary>
		/// Determines whether Multiple Active Result Sets (MARS) are enabled for the current connection
		/// </summary>
		public bool Mars
		{
			get => GetBoolSetting("Mars",true);
			set => SetSetting("Mars",value);
		}

		/// <summary>
		/// Default: true When true, the Connection object is drawn from the appropriate pool, or if necessary,
		/// is created and added to the appropriate pool.
		/// </summary>
		public bool Pooling
		{
			get => GetBoolSetting("Pooling",true);
			set => SetSetting("Pooling",value);
		}

		/// <summary>
		/// Specifies how many physical connections an application should always keep open to that server in its pool.
		/// Set the value to 0 to disable connection pool.
		/// </summary>
		public int MinPoolSize
		{
			get => (int)GetIntSetting("MinPoolSize",5);
			set => SetSetting("MinPoolSize",value);
		}

		/// <summary>
		/// Specifies a limit on the total number of physical connections of the server in its pool.
		/// Please note that setting this value too high can crash your database server and application!
		/// </summary>
		public int MaxPoolSize
		{
			get => (int)GetIntSetting("MaxPoolSize",100);
			set => SetSetting("MaxPoolSize",value);
		}

		/// <summary>
		/// Gets or sets the time to wait while trying to establish a connection before terminating the attempt and generating an error.
		/// </summary>
		public int ConnectionTimeout
		{
			get => (int)GetIntSetting("ConnectionTimeout",30);
			set => SetSetting("ConnectionTimeout",value);
		}

		/// <summary>
		/// Gets or sets the wait time (in seconds) before terminating the attempt to execute a command and generating an error.
		/// </summary>
		public int CommandTimeout
		{
			// Reads never go below 60 seconds, so a stored 30 reads as 60, while a stored 120
			// reads as 120.
			get => Math.Max(60,(int)GetIntSetting("CommandTimeout",60));
			set => SetSetting("CommandTimeout",value);
		}


		/// <summary>
		/// A unique identifier for the a connection based on the Instance, User, Database.
		/// </summary>
		public string ConnectionIdentifier => Instance+Database+User;

		public JTLAccess()
		{
			ApplicationSettings appSettings = null;
			// A failed load is only logged as a warning and leaves appSettings null, so the
			// fallback database name is used.
			ExceptionUtils.DoCatched(()=>appSettings = ApplicationSettings.Load(),false,Log.LogLevel.Warning);

			// This must run before the assignments below, because every property setter writes
			// into this store.
			SetData(new Dictionary<string,Dictionary<string,string>>());

			Instance = "localhost\\JTLWAWI";
			User = "sa";
			Password = "sa04jT14";
			// The configured default database wins, and "eazybusiness" is used only when the
			// settings could not be loaded.
			Database = appSettings!=null ? appSettings.DefaultWawiDatabase : "eazybusiness";
		}

		#region IEquatable

		public bool Equals( JTLAccess other )
		{
			if(other is null) return false;
			if(ReferenceEquals(this,other)) return true;

			// Every setting, including the password, takes part in equality, so this must list the
			// same members as GetHashCode.
			return Instance.Equals(other.Instance)
			       &&User.Equals(other.User)
			       &&Password.Equals(other.Password)
			       &&Database.Equals(other.Database)
			       &&Company.Equals(other.Company)
			       &&Mars.Equals(other.Mars)
			       &&Pooling.Equals(other.Pooling)
			       &&MinPoolSize.Equals(other.MinPoolSize)
			       &&MaxPoolSize.Equals(other.MaxPoolSize)
			       &&ConnectionTimeout.Equals(other.ConnectionTimeout)
			       &&CommandTimeout.Equals(other.CommandTimeout);
		}

		public override bool Equals( object obj )
		{
			if(obj is null) return false;
			if(ReferenceEquals(this,obj)) return true;
			// An exact type match is required, so an instance of a derived type never equals a
			// base instance.
			if(GetType()!=obj.GetType()) return false;
			return Equals((JTLAccess)obj);
		}

		/// <summary>
		/// This must hash exactly the members compared in Equals, or equal instances could land in
		/// different hash buckets.
		/// </summary>
		public override int GetHashCode()
		=>HashCode
			.Of(Instance)
			.And(User)
			.And(Password)
			.And(Database)
			.And(Company)
			.And(Mars)
			.And(Pooling)
			.And(MinPoolSize)
			.And(MaxPoolSize)
			.And(ConnectionTimeout)
			.And(CommandTimeout);

		public static bool operator ==( JTLAccess lhs,JTLAccess rhs )
		{
			// Two null references are the same reference, so null == null is true.
			if(ReferenceEquals(lhs,rhs)) return true;
			if(lhs is null) return false;
			if(rhs is null) return false;
			return lhs.Equals(rhs);
		}

		public static bool operator !=( JTLAccess lhs,JTLAccess rhs ) => !(lhs==rhs);

		#endregion

		/// <summary>
		/// Credentials are left out, so the default reads as "eazybusiness@localhost\JTLWAWI".
		/// </summary>
		public override string ToString() => Database+"@"+Instance;
	}
}
