using System;
using System.Data.Common;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// Helpers for the few places that use ADO.NET commands and readers directly.
    /// </summary>
    public static class DbExtensions
    {
        public static void AddParameterWithValue(this DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        /// <summary>Null for a NULL column.</summary>
        public static string GetStringOrDefault(this DbDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal);
        }

        /// <summary>0 for a NULL column.</summary>
        public static decimal GetDecimalOrDefault(this DbDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? 0m : reader.GetDecimal(ordinal);
        }
    }
}
