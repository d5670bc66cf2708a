/*
 * Checks that DbSchema.ParseSql reads SQLite-style CREATE TABLE and CREATE INDEX text into a
 * schema object that compares by structure. One shared script is parsed, rewritten in another
 * layout, read back through ToString and changed one clause at a time, and each result is compared
 * with Assert.Equal or Assert.NotEqual. The last test covers null and empty text, loading a
 * database file that does not exist, and a kind of statement the parser rejects.
 */
using UpgradeEngine;
using Xunit;

namespace EvneZo.UpgradeEngine.Tests
{
    public class DbSchemaTests
    {
        /// <summary>
        /// Mixes double-quoted, bracketed, backticked and bare names, upper- and lower-case
        /// keywords, a parenthesised default and a negative default, so the other tests run against
        /// each of these forms.
        /// </summary>
        private const string Script = @"CREATE TABLE ""Customer"" (""Id"" integer not null, [DeviceId] INTEGER NOT NULL, `Name` varchar(50) default 'x',
  Created DATETIME DEFAULT (CURRENT_TIMESTAMP), Balance NUMERIC DEFAULT -1, Code TEXT UNIQUE, primary key (""Id"", DeviceId));
create unique index ""IX_Name"" on Customer(""Name"");";

        [Fact]
        public void ParseSql_LayoutQuotingCaseAndCommentsDoNotMatter_ToStringReadsBack()
        {
            // The same schema with the columns in another order, every name bracketed, spaces
            // inside "- 1" and "( 50 )", no parentheses round CURRENT_TIMESTAMP, and both comment
            // styles; it must equal Script, so column order, spacing and comments do not count for
            // equality.
            var other = @"-- same schema
CREATE TABLE [Customer] ( [Id] INTEGER NOT NULL , [DeviceId] INTEGER NOT NULL,
 [Balance] NUMERIC DEFAULT - 1, [Code] TEXT UNIQUE, [Name] VARCHAR( 50 ) DEFAULT 'x', [Created] DATETIME DEFAULT CURRENT_TIMESTAMP,
 PRIMARY KEY ([Id],[DeviceId]) ) ;
/* index */ CREATE UNIQUE INDEX [IX_Name] ON [Customer] ([Name])";
            var schema = DbSchema.ParseSql(Script);

            Assert.Equal(schema, DbSchema.ParseSql(other));
            // Round trip: the text that ToString writes must parse back to an equal schema.
            Assert.Equal(schema, DbSchema.ParseSql(schema.ToString()));
        }

        [Fact]
        public void ParseSql_ReadsCompositeKeyDefaultsAndUniqueIndex()
        {
            var schema = DbSchema.ParseSql(Script);
            var table = schema.Tables["Customer"];
            DbColumn Col(string name) => table.Columns.Single(c => c.ColumnName == name);

            // The composite key comes from the table-level clause, and PrimaryKeys.Keys keeps that
            // clause's order, Id then DeviceId.
            Assert.Equal(new[] { "Id", "DeviceId" }, table.PrimaryKeys.Keys);
            Assert.True(Col("Id").IsPrimaryKey && Col("DeviceId").IsPrimaryKey && !Col("Name").IsPrimaryKey);
            Assert.False(Col("Id").IsNullable);
            Assert.Equal("'x'", Col("Name").DefaultValue);
            // "DEFAULT -1" keeps its sign, so the value reads "-1".
            Assert.Equal("-1", Col("Balance").DefaultValue);
            // The parenthesised CURRENT_TIMESTAMP goes to DefaultFunction without its parentheses,
            // and DefaultValue stays null.
            Assert.Equal("CURRENT_TIMESTAMP", Col("Created").DefaultFunction);
            Assert.Null(Col("Created").DefaultValue);
            Assert.True(Col("Code").IsUnique);
            // Backticks become brackets, and the lower-case type and keyword come back
            // upper-cased.
            Assert.Equal("[Name] VARCHAR(50) DEFAULT 'x'", Col("Name").ToString());
            Assert.Contains("PRIMARY KEY ([Id], [DeviceId])", table.ToString());
            // The statement can be written under another table name, and it ends with a semicolon
            // and a newline.
            Assert.EndsWith(";" + Environment.NewLine, table.GetCreateTableStatement("Customer_TEMP"));
            Assert.Equal("CREATE UNIQUE INDEX [IX_Name] ON [Customer] ([Name])", schema.Indexes["IX_Name"].ToString());
        }

        /// <summary>
        /// Each pair changes Script in one place: a default value, a column dropped from the
        /// primary key, the index's uniqueness, and a column-level UNIQUE; each change must make
        /// the schemas unequal.
        /// </summary>
        [Theory]
        [InlineData("default 'x'", "default 'y'")]
        [InlineData("primary key (\"Id\", DeviceId)", "primary key (\"Id\")")]
        [InlineData("create unique index", "create index")]
        [InlineData("Code TEXT UNIQUE", "Code TEXT")]
        public void Equals_SeesStructuralChanges(string from, string to)
        {
            Assert.NotEqual(DbSchema.ParseSql(Script), DbSchema.ParseSql(Script.Replace(from, to)));
        }

        [Fact]
        public void EmptyInputGivesEmptySchema_UnknownStatementThrows()
        {
            // A fresh GUID name in the temp folder, so no file of that name is expected to exist.
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

            Assert.Empty(DbSchema.ParseSql(null).Tables);
            Assert.Equal(new DbSchema(), DbSchema.ParseSql(""));
            Assert.Equal(new DbSchema(), DbSchema.Load(missing));
            // Loading a missing path gives an empty schema and leaves no file behind.
            Assert.False(File.Exists(missing));
            // Views are not parsed: the parser throws DbUpgradeException with UnrecognizedSchema.
            var ex = Assert.Throws<DbUpgradeException>(() => DbSchema.ParseSql("CREATE VIEW V AS SELECT 1;"));
            Assert.Equal(DbUpgradeError.UnrecognizedSchema, ex.Error);
        }
    }
}
