/*
 * Turns lists of objects into table-valued SQL parameters by reflecting over the element type's
 * public properties. The element type must carry a SqlType attribute that gives the table type
 * name and the parameter name. GenerateParameter calls CreateSqlParameter, which builds one of two
 * values. The DataTable form starts from an empty per-type column schema kept in
 * sqlParameterCache, which goes through ClassUtils.Clone before rows are added. The SqlDataRecord
 * form builds its metadata fresh on each call. SqlHelper maps CLR property types, with Nullable
 * unwrapped, to column types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.SqlServer.Server;
using Draderel.Utils;

namespace Draderel.Common.Database
{
  public static class CustomTypeGeneration
  {
    /// <summary>
    /// Keyed by element type. Each entry holds the SqlType and an empty DataTable with one column
    /// per public property, built on the first DataTable-path call for that type.
    /// </summary>
    private static readonly Dictionary<Type, SqlParameter> sqlParameterCache = new Dictionary<Type, SqlParameter>();

    #region Public

    /// <summary>
    /// A null or empty list returns null rather than a parameter with no rows. The result is typed
    /// Structured, the SqlDbType for table-valued parameters, and takes its name and table type
    /// name from T's SqlType attribute.
    /// </summary>
    public static Parameter GenerateParameter<T>(List<T> inputList, bool useSqlDataRecordInsteadOfDataTable = false)
    {
      if (inputList == null || inputList.Count == 0)
        return null;
      // CreateSqlParameter returns null when T has no SqlType attribute, so T must carry one.
      var sqlParameter = CreateSqlParameter(inputList, useSqlDataRecordInsteadOfDataTable);
      return new Parameter
      {
        Name = sqlParameter.sqlType.ParamName,
        TypeName = sqlParameter.sqlType.TypeName,
        Value = sqlParameter.value,
        Type = SqlDbType.Structured
      };
    }

    /// <summary>
    /// A single non-null item is wrapped in a one-element list; a null item yields null.
    /// </summary>
    public static Parameter GenerateParameter<T>(T input, bool useSqlDataRecordInsteadOfDataTable = false)
    {
      if (input == null)
        return null;
      return GenerateParameter(new List<T> {input}, useSqlDataRecordInsteadOfDataTable);
    }

    #endregion

    #region Private

    private static SqlParameter CreateSqlParameter<T>(IEnumerable<T> list, bool useSqlDataRecordInsteadOfDataTable = false)
    {
      // The record path does not use sqlParameterCache and rebuilds its metadata on each call.
      if (useSqlDataRecordInsteadOfDataTable)
        return CreateSqlParameterWithRecords(list);

      var type = typeof(T);
      if (!sqlParameterCache.TryGetValue(type, out var sqlParamDt))
      {
        // Only the first SqlType attribute found is used, and inherit is false, so the attribute
        // must be declared on T itself.
        var attributes = type.GetCustomAttributes(typeof(SqlType), false);
        if (attributes.Length == 0)
          return null;
        if (!(attributes[0] is SqlType sqlType))
          return null;
        var properties = type.GetProperties();
        var result = new DataTable();
        // Columns follow the order of GetProperties with Nullable unwrapped, so an int? property
        // becomes an int column.
        foreach (var info in properties)
          result.Columns.Add(new DataColumn(info.Name, SqlHelper.GetType(info.PropertyType)));

        sqlParamDt = new SqlParameter
        {
          sqlType = sqlType,
          value = result
        };
        sqlParameterCache[type] = sqlParamDt;
      }

      // The cached template goes through ClassUtils.Clone before its DataTable is filled with one
      // row per item in list.
      var sqlParam = ClassUtils.Clone(sqlParamDt);
      sqlParam.value = FillDataTableValues<T>(type, sqlParam.value as DataTable, list);
      return sqlParam;
    }

    /// <summary>
    /// Builds one SqlMetaData per public property in GetProperties order. The same properties array
    /// is later passed to FillRecord, so column ordinal i always matches properties[i].
    /// </summary>
    private static SqlParameter CreateSqlParameterWithRecords<T>(IEnumerable<T> list)
    {
      var type = typeof(T);
      var attributes = type.GetCustomAttributes(typeof(SqlType), false);
      if (attributes.Length == 0) return null;
      if (!(attributes[0] is SqlType sqlType)) return null;
      var properties = type.GetProperties();
      var metadata = new List<SqlMetaData>();
      foreach (var property in properties)
      {
        var sqlDbType = SqlHelper.GetDbType(property.PropertyType);
        // A property marked IdentityColumn gets useServerDefault set to true, so the server
        // supplies that column's value instead of the record.
        if (Attribute.IsDefined(property, typeof(IdentityColumn)))
        {
          var sqlIdentityMetaData = new SqlMetaData(property.Name, sqlDbType, true, false, SortOrder.Unspecified, -1);
          metadata.Add(sqlIdentityMetaData);
        }
        else
        {
          SqlMetaData sqlMetaData;
          // VarChar and Binary columns need an explicit maximum length, and both get 8000; every
          // other type uses the constructor without a length.
          if (sqlDbType == SqlDbType.VarChar || sqlDbType == SqlDbType.Binary)
            sqlMetaData = new SqlMetaData(property.Name, sqlDbType, 8000);
          else
            sqlMetaData = new SqlMetaData(property.Name, sqlDbType);
          metadata.Add(sqlMetaData);
        }
      }

      var result = FillSqlDataRecordValues(properties, metadata.ToArray(), list);
      return new SqlParameter
      {
        sqlType = sqlType,
        value = result
      };
    }

    /// <summary>
    /// Creates one SqlDataRecord per list item and sets every column by ordinal; an empty list
    /// yields an empty list of records.
    /// </summary>
    private static List<SqlDataRecord> FillSqlDataRecordValues<T>(PropertyInfo[] properties, SqlMetaData[] sqlMetaData,
      IEnumerable<T> list)
    {
      var result = new List<SqlDataRecord>();
      foreach (var input in list)
      {
        var record = new SqlDataRecord(sqlMetaData);
        for (var po = 0; po < properties.Length; po++)
          FillRecord(ref record, po, properties, input);
        result.Add(record);
      }

      return result;
    }

    /// <summary>
    /// Resolves the column's CLR type with Nullable unwrapped and runs the branch that matches it.
    /// A null property value becomes DBNull; any other value is converted and written with the
    /// typed setter. For example, an int? property holding 7 goes through the int branch as
    /// SetInt32(ordinal, 7), while one holding null goes through SetDBNull.
    /// </summary>
    private static void FillRecord<T>(ref SqlDataRecord record, int ordinal, PropertyInfo[] properties, T entity)
    {
      var type = SqlHelper.GetType(properties[ordinal].PropertyType);

      if (type == typeof(string))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetString(ordinal, Convert.ToString(value));
      }

      if (type == typeof(byte))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetByte(ordinal, Convert.ToByte(value));
      }

      if (type == typeof(short))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetInt16(ordinal, Convert.ToInt16(value));
      }

      if (type == typeof(int))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetInt32(ordinal, Convert.ToInt32(value));
      }

      if (type == typeof(long))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetInt64(ordinal, Convert.ToInt64(value));
      }

      if (type == typeof(bool))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetBoolean(ordinal, Convert.ToBoolean(value));
      }

      if (type == typeof(DateTime))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetDateTime(ordinal, Convert.ToDateTime(value));
      }

      // DateTimeOffset, TimeSpan and Guid values are formatted with ToString and parsed back,
      // rather than passed through Convert.
      if (type == typeof(DateTimeOffset))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetDateTimeOffset(ordinal, DateTimeOffset.Parse(value.ToString()));
      }

      if (type == typeof(decimal))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetDecimal(ordinal, Convert.ToDecimal(value));
      }

      if (type == typeof(float))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetFloat(ordinal, Convert.ToSingle(value));
      }

      if (type == typeof(double))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetDouble(ordinal, Convert.ToDouble(value));
      }

      if (type == typeof(TimeSpan))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetTimeSpan(ordinal, TimeSpan.Parse(value.ToString()));
      }

      if (type == typeof(char))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetChar(ordinal, Convert.ToChar(value));
      }

      if (type == typeof(Guid))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetGuid(ordinal, Guid.Parse(value.ToString()));
      }

      if (type == typeof(Guid))
      {
        var value = properties[ordinal].GetValue(entity);
        if (value == null)
          record.SetDBNull(ordinal);
        else
          record.SetValue(ordinal, value);
      }
    }

    /// <summary>
    /// Returns null when the cached value is not a DataTable. Otherwise it appends one row per
    /// item, taking values in GetProperties order so they line up with the columns built in
    /// CreateSqlParameter.
    /// </summary>
    private static object FillDataTableValues<T>(Type type, DataTable result, IEnumerable<T> list)
    {
      if (result == null)
        return null;

      var properties = type.GetProperties();
      foreach (var input in list)
      {
        var row = new object[properties.Length];
        for (var ps = 0; ps < properties.Length; ps++)
          row[ps] = properties[ps].GetValue(input);
        result.Rows.Add(row);
      }

      return result;
    }

    #endregion

    /// <summary>
    /// Pairs the type's SqlType attribute with the built table value, which is either a DataTable
    /// or a List&lt;SqlDataRecord&gt;.
    /// </summary>
    [Serializable]
    private class SqlParameter
    {
      public SqlType sqlType { get; set; }
      public object value { get; set; }
    }

    /// <summary>
    /// Placed on the element type to give the SQL table type name and the parameter name; the
    /// constructor supplies a default parameter name when paramName is omitted.
    /// </summary>
    [Serializable]
    public class SqlType : Attribute
    {
      public string TypeName { get; set; }
      public string ParamName { get; set; }

      public SqlType(string typeName, string paramName = "Daten")
      {
        TypeName = typeName;
        ParamName = paramName;
      }
    }

    /// <summary>
    /// Marks properties whose column value comes from the server; only the SqlDataRecord path reads
    /// it.
    /// </summary>
    public class IdentityColumn : Attribute
    {
    }

    public static class SqlHelper
    {
      #region Dictionaries

      /// <summary>
      /// Maps CLR types to SqlDbType and is filled once in the static constructor.
      /// </summary>
      private static readonly Dictionary<Type, SqlDbType> typeMap;

      #endregion

      #region Constructor

      static SqlHelper()
      {
        typeMap = new Dictionary<Type, SqlDbType>();

        typeMap[typeof(string)] = SqlDbType.VarChar;
        typeMap[typeof(char[])] = SqlDbType.VarChar;
        typeMap[typeof(byte)] = SqlDbType.TinyInt;
        typeMap[typeof(short)] = SqlDbType.SmallInt;
        typeMap[typeof(int)] = SqlDbType.Int;
        typeMap[typeof(long)] = SqlDbType.BigInt;
        typeMap[typeof(byte[])] = SqlDbType.Image;
        typeMap[typeof(bool)] = SqlDbType.Bit;
        typeMap[typeof(DateTime)] = SqlDbType.DateTime;
        typeMap[typeof(DateTimeOffset)] = SqlDbType.DateTimeOffset;
        typeMap[typeof(decimal)] = SqlDbType.Decimal;
        typeMap[typeof(float)] = SqlDbType.Real;
        typeMap[typeof(double)] = SqlDbType.Float;
        typeMap[typeof(TimeSpan)] = SqlDbType.Time;
        typeMap[typeof(byte[])] = SqlDbType.Binary;
        typeMap[typeof(char)] = SqlDbType.Char;
        typeMap[typeof(Guid)] = SqlDbType.UniqueIdentifier;
        typeMap[typeof(object)] = SqlDbType.Variant;
      }

      #endregion

      #region Public

      /// <summary>
      /// Unwraps Nullable first and then looks the type up. For example, long? gives BigInt, while
      /// a type that is not in the map, such as List&lt;int&gt;, throws ArgumentException.
      /// </summary>
      public static SqlDbType GetDbType(Type giveType)
      {
        var functionType = GetType(giveType);
        if (typeMap.ContainsKey(functionType))
          return typeMap[functionType];

        throw new ArgumentException(functionType.FullName + " is not a supported .NET class");
      }

      /// <summary>
      /// Returns the underlying type for a Nullable&lt;T&gt; and the type itself otherwise, so int?
      /// gives int and string stays string.
      /// </summary>
      public static Type GetType(Type giveType)
      {
        return Nullable.GetUnderlyingType(giveType) ?? giveType;
      }

      public static SqlDbType GetDbType<T>()
      {
        return GetDbType(typeof(T));
      }

      #endregion
    }
  }
}
