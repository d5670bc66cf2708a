using Microsoft.Data.Sqlite;

// Usage: MakeDb <script.sql> <file.db> [<script.sql> <file.db> ...]
// Each database file is made anew and the whole script is run in it.
for (var i = 0; i + 1 < args.Length; i += 2)
{
    File.Delete(args[i + 1]);
    using var conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = args[i + 1], Pooling = false }.ConnectionString);
    conn.Open();
    using var command = new SqliteCommand(File.ReadAllText(args[i]), conn);
    command.ExecuteNonQuery();
    Console.WriteLine($"{args[i]} -> {args[i + 1]}");
}
