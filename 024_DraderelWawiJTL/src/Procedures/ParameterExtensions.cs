using System.Collections.Generic;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Procedures
{
    /// <summary>
    /// The table-type rows of the stored procedures as one structured parameter, in the form the
    /// procedure calls write it (row.GenerateParameter()); CustomTypeGeneration builds it.
    /// </summary>
    public static class ParameterExtensions
    {
        public static Parameter GenerateParameter<T>(this List<T> inputList, bool useSqlDataRecordInsteadOfDataTable = false)
        {
            return CustomTypeGeneration.GenerateParameter(inputList, useSqlDataRecordInsteadOfDataTable);
        }

        public static Parameter GenerateParameter<T>(this T input, bool useSqlDataRecordInsteadOfDataTable = false)
        {
            return CustomTypeGeneration.GenerateParameter(input, useSqlDataRecordInsteadOfDataTable);
        }
    }
}
