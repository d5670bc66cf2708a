using Dapper;
using System;
using System.Data;
using System.Globalization;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// Dapper handler for TimeSpan columns (a room's default hours): SQLite has no time type;
    /// TimeSpans stored as text ("14:00:00") are read back as TimeSpan.
    /// </summary>
    public sealed class SQLiteTimeSpanHandler : SqlMapper.TypeHandler<TimeSpan>
    {
        public override void SetValue(IDbDataParameter parameter, TimeSpan value)
        {
            parameter.Value = value;
        }

        public override TimeSpan Parse(object value)
        {
            return value is TimeSpan timeSpan ? timeSpan : TimeSpan.Parse(value.ToString()!, CultureInfo.InvariantCulture);
        }
    }
}
