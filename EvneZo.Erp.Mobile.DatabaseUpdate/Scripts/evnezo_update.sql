-- Source of Scripts/evnezo_update.db, made by the build (tools/MakeDb).
-- Each row is a script run once on a database whose DatabaseVersion is below its Version:
-- before the schema update when RunBeforeShemaUpdate = 1, after it when 0, ordered by Version then Order.
CREATE TABLE [UpdateScripts] (
    [Sql] TEXT NOT NULL,
    [Version] INTEGER NOT NULL,
    [RunBeforeShemaUpdate] INTEGER NOT NULL DEFAULT 0,
    [Order] INTEGER NOT NULL DEFAULT 0
);
