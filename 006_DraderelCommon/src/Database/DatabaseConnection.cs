/*
 * Wraps a SqlConnection built from login data, after checking that the login fields are filled and
 * clamping the pool sizes. CreateCommand opens the connection on demand. Every change from Closed
 * to Open runs SET ARITHABORT ON through the StateChange handler. Dispose detaches the handler,
 * then closes and disposes the connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Draderel.Common.Database
{
  public class DatabaseConnection : IDisposable
  {
    public static class Constants
    {
      public const int MinPoolSizeLimitMinimum = 5;
      public const int MinPoolSizeLimitMaximum = 20;
      public const int MinPoolSizeLimitDefault = 5;
      public const int MaxPoolSizeLimitMinimum = 20;
      public const int MaxPoolSizeLimitMaximum = 100;
      public const int MaxPoolSizeLimitDefault = 100;
      public const bool UsePoolingDefault = true;
      public const bool UseMarsDefault = true;
      public const int ConnectionTimeoutDefault = 30;
      public const int CommandTimeoutDefault = 60;
    }

    private readonly SqlConnection _sqlConnection;

    public DatabaseConnection(ILogin login)
    {
      if (login == null)
        throw new ArgumentNullException("login");

      // All missing fields are collected into one message; comparing the length with the header's
      // length tells whether any line was added.
      var stringBuilder = new StringBuilder("Invalid login data:");
      var descriptionLength = stringBuilder.Length;
      if (string.IsNullOrEmpty(login.Instance))
        stringBuilder.AppendLine("Instance name must not be empty!");
      if (string.IsNullOrEmpty(login.Database))
        stringBuilder.AppendLine("Database name must not be empty!");
      if (string.IsNullOrEmpty(login.User))
        stringBuilder.AppendLine("User name must not be empty!");
      if (string.IsNullOrEmpty(login.Password))
        stringBuilder.AppendLine("Password must not be empty!");

      if (stringBuilder.Length > descriptionLength)
        throw new ConnectException(stringBuilder.ToString());

      var connectionString = new SqlConnectionStringBuilder
      {
        DataSource = login.Instance,
        InitialCatalog = login.Database,
        UserID = login.User,
        Password = login.Password,
        IntegratedSecurity = false,
        ConnectTimeout = login.ConnectionTimeout,
        Pooling = login.Pooling,
        ApplicationName = "Draderel",
        MultipleActiveResultSets = login.Mars
      };
      // A pool size outside its range falls back to the matching Constants default: a minimum of
      // 30 becomes 5 and a maximum of 10 becomes 100. After clamping, the minimum is at most 20
      // and the maximum at least 20.
      if (login.Pooling)
      {
        var poolingMinLimit = login.MinPoolSize;
        if (poolingMinLimit < 5 || poolingMinLimit > 20)
          poolingMinLimit = 5;
        var poolingMaxLimit = login.MaxPoolSize;
        if (poolingMaxLimit < 20 || poolingMaxLimit > 100)
          poolingMaxLimit = 100;
        if (poolingMinLimit > poolingMaxLimit)
          throw new ArgumentOutOfRangeException("minPoolSize", "Check you Constants, this should not happen");
        connectionString.MinPoolSize = poolingMinLimit;
        connectionString.MaxPoolSize = poolingMaxLimit;
      }

      _sqlConnection = new SqlConnection(connectionString.ConnectionString);
      _sqlConnection.StateChange += OnStateChange;
    }

    /// <summary>
    /// Gives "[server].[database]" in lower case with spaces removed, so "My Server" and "Sales DB"
    /// become "[myserver].[salesdb]". It returns an empty string when both are empty.
    /// </summary>
    public override string ToString()
    {
      if (_sqlConnection.DataSource.IsNullOrEmpty() && _sqlConnection.Database.IsNullOrEmpty()) return string.Empty;
      return "[" + _sqlConnection.DataSource?.ToLowerInvariant().Replace(" ", string.Empty) + "].[" +
             _sqlConnection.Database.ToLowerInvariant().Replace(" ", string.Empty) + "]";
    }

    public SqlCommand CreateCommand(string sql)
    {
      // Only a Closed connection is opened here; a connection in any other state is used as it is.
      if (_sqlConnection.State == ConnectionState.Closed)
        _sqlConnection.Open();
      var sqlCommand = _sqlConnection.CreateCommand();
      sqlCommand.CommandText = sql;
      return sqlCommand;
    }

    /// <summary>
    /// Runs on each change from Closed to Open, so every session opened by CreateCommand has
    /// ARITHABORT ON before the command is returned.
    /// </summary>
    private static void OnStateChange(object sender, StateChangeEventArgs e)
    {
      if (e.OriginalState == ConnectionState.Closed &&
          e.CurrentState == ConnectionState.Open)
        using (var command = ((SqlConnection) sender).CreateCommand())
        {
          command.CommandType = CommandType.Text;
          command.CommandText = @"SET ARITHABORT ON;";
          command.ExecuteNonQuery();
        }
    }

    public void Dispose()
    {
      _sqlConnection.StateChange -= OnStateChange;
      _sqlConnection.Close();
      _sqlConnection.Dispose();
    }
  }
}
