namespace EvneZo.Infrastructure
{
    /// <summary>
    /// The local SQLite databases that DatabaseConfiguration can open. The upgrader (003) only
    /// builds the main database (and its training copy), so the SAFE tables live in it as well.
    /// </summary>
    public enum DatabaseNames
    {
        /// <summary>The main database, evnezo.db.</summary>
        EvneZo = 0
    }
}
