using Dapper;
using System;
using System.Data;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// Dapper handler for Guid columns: SQLite has no Guid type; Guids stored as text (or as a
    /// 16-byte blob) are read back as Guid.
    /// </summary>
    public sealed class SQLiteGuidHandler : SqlMapper.TypeHandler<Guid>
    {
        public override void SetValue(IDbDataParameter parameter, Guid value)
        {
            // Passed through, so the provider stores it as it stores any Guid parameter (as text).
            parameter.Value = value;
        }

        public override Guid Parse(object value)
        {
            return value switch
            {
                Guid guid => guid,
                byte[] bytes => new Guid(bytes),
                _ => Guid.Parse(value.ToString()!)
            };
        }
    }
}
