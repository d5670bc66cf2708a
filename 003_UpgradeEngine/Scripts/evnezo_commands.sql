-- Source of Scripts/evnezo_commands.db, made by the build (tools/MakeDb).
-- Rows are read by the app as SELECT Sql FROM SqlCommand WHERE Code = 'SQLite.<name>'.
CREATE TABLE [SqlCommand] (
    [Code] VARCHAR(100) PRIMARY KEY,
    [Sql] TEXT NOT NULL
);
