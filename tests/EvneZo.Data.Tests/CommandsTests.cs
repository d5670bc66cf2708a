/*
 * Builds a fresh SQLite schema with the upgrade engine, then runs each Insert and Update statement
 * of Commands with a filled model as Dapper parameters. Every @name column is then read back from
 * the row and its stored SQLite type checked. Mismatches are collected rather than asserted one by
 * one, so a single run reports every broken column.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using Dapper;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.Sql;
using Microsoft.Data.Sqlite;
using UpgradeEngine;
using Xunit;

namespace EvneZo.Data.Tests;

/// <summary>
/// 009's statements against a database that the 003 engine made from Scripts/evnezo.txt, with
/// the model class that the core passes to Dapper as their parameters.
/// </summary>
public class CommandsTests
{
    [Fact]
    public void Every_command_writes_its_model_to_the_schema_and_reads_back_the_same_values()
    {
        // A new temporary folder each run, so the schema is always built from an empty database.
        string folder = Directory.CreateTempSubdirectory("evnezo-commands").FullName;
        string script = Path.Combine(AppContext.BaseDirectory, "Scripts", "evnezo.txt");
        string dbPath = Path.Combine(folder, "evnezo.db");
        new UpgradeMgr().UpgradeDB(dbPath, Path.Combine(folder, "evnezo_update.db"), DbSchema.ParseSql(File.ReadAllText(script)));
        // Registered globally with Dapper before any query runs, so Guid values pass through
        // SQLiteGuidHandler both ways.
        SqlMapper.AddTypeHandler(new SQLiteGuidHandler());
        // With pooling off, disposing the connection releases the file.
        using var connection = new SqliteConnection($"Data Source={dbPath};Pooling=False");
        connection.Open();

        // Pending tables reuse the header and line models of their final counterparts.
        var models = new (string Table, Type Model)[]
        {
            ("Product", typeof(Product)), ("Customer", typeof(Customer)), ("DocumentHeader", typeof(DocumentHeader)),
            ("PendingDocumentHeader", typeof(DocumentHeader)), ("DocumentLine", typeof(DocumentLine)), ("PendingDocumentLine", typeof(DocumentLine)),
        };
        var faults = new List<string>();
        var commands = typeof(Commands).GetMethods(BindingFlags.Public | BindingFlags.Static);
        // Every public static method must be one Insert per listed table plus any matching Update.
        // With 6 tables and 2 Update methods, Commands must hold exactly 8, so a new, untested
        // statement fails here.
        Assert.Equal(commands.Length, models.Length + models.Count(m => commands.Any(c => c.Name == "Update" + m.Table)));

        foreach (var (table, type) in models)
        {
            foreach (string verb in new[] { "Insert", "Update" })
            {
                var method = commands.SingleOrDefault(c => c.Name == verb + table);
                // Tables with no Update statement are skipped for that verb.
                if (method is null) continue;
                string sql = (string)method.Invoke(null, null)!;
                // Seed 1 inserts and seed 2 updates, so the update changes every value. Id and
                // DeviceId stay 1, so the update targets the inserted row and affects exactly one
                // row.
                var model = Filled(type, verb == "Insert" ? 1 : 2);
                // A @name without a property of the model leaves a parameter unbound and fails.
                Assert.True(connection.Execute(sql, model) == 1, method.Name);

                // Each value comes back as written, so a column whose type Dapper can't map fails too.
                foreach (string name in Regex.Matches(sql, @"@(\w+)").Select(m => m.Groups[1].Value).Distinct())
                {
                    var property = type.GetProperty(name)!;
                    try
                    {
                        // The model supplies @Id and @DeviceId, and the row is mapped back into
                        // the same model type.
                        object read = connection.Query(type, $"SELECT [{name}] FROM [{table}] WHERE Id=@Id AND DeviceId=@DeviceId;", model).Single();
                        object written = property.GetValue(model), back = property.GetValue(read);
                        // Equals compares byte arrays by reference, so they are compared by
                        // content instead.
                        if (!(Equals(written, back) || written is byte[] bytes && back is byte[] other && bytes.SequenceEqual(other)))
                            faults.Add($"{method.Name}: {name} {written} read back as {back}");
                        // Text kept as text: a numeric column turns "22" into 22, which a reader that met text first can't cast.
                        string stored = connection.ExecuteScalar<string>($"SELECT typeof([{name}]) FROM [{table}] WHERE Id=@Id AND DeviceId=@DeviceId;", model);
                        // Only string properties are checked for text storage.
                        if (written is string && stored != "text")
                            faults.Add($"{method.Name}: {name} text stored as {stored}");
                    }
                    catch (Exception e) { faults.Add($"{method.Name}: {name}: {e.InnerException?.Message ?? e.Message}"); }
                }
            }
        }
        // All faults from all tables are joined into one failure message.
        Assert.True(faults.Count == 0, string.Join("\n", faults));
    }

    /// <summary>A model with every column-like property set to a value that is not its default.</summary>
    private static object Filled(Type type, int seed)
    {
        // The model type needs a parameterless constructor.
        var model = Activator.CreateInstance(type)!;
        // Read-only properties and indexers are skipped.
        foreach (var property in type.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
        {
            // Nullable types are unwrapped, so an int? property gets an int value.
            var t = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Seed 1 gives "12", 3, 1.25m, true and the 1st of the month; seed 2 gives "22", 4,
            // 2.25m, false and the 2nd. Enums take the value at index seed, capped at the last
            // one. Other types get null and keep their default.
            object value =
                property.Name is "Id" or "DeviceId" ? 1 :
                t == typeof(string) ? $"{seed}2" :
                t == typeof(int) || t == typeof(long) || t == typeof(short) ? Convert.ChangeType(seed + 2, t) :
                t == typeof(decimal) ? seed + 0.25m :
                t == typeof(double) ? seed + 0.25 :
                t == typeof(bool) ? seed == 1 :
                t == typeof(DateTime) ? new DateTime(2026, 3, seed, 10, 15, 30) :
                t == typeof(Guid) ? new Guid(seed, 0, 0, new byte[8]) :
                t.IsEnum ? Enum.GetValues(t).GetValue(Math.Min(seed, Enum.GetValues(t).Length - 1)) :
                t == typeof(byte[]) ? new byte[] { (byte)seed } :
                null;
            if (value is not null) property.SetValue(model, value);
        }
        return model;
    }
}
