namespace EvneZo.Datasource
{
    /// <summary>
    /// Fixed value lists that filter grids offer in their combo boxes.
    /// </summary>
    public static class Datasource
    {
        /// <summary>
        /// The three choices of a yes/no filter: all, not done, done.
        /// </summary>
        public static readonly string[] YesNoTristateValues = { "Todos", "Não", "Sim" };
    }
}
