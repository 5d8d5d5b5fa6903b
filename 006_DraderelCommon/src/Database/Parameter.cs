/*
 * Data holder for one SQL parameter: name, SqlDbType and value, plus a type name and SqlDataRecord
 * rows for structured parameters.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.SqlServer.Server;

namespace Draderel.Common.Database
{
    public class Parameter
    {
        public string Name { get; set; }
        public SqlDbType Type { get; set; }
        public object Value { get; set; }
        public string TypeName { get; set; }
        public List<SqlDataRecord> ValueAsSqlDataRecords { get; set; }
    }
}
