/*
 * Maps one UpdateScripts row: the SQL to run and its target version.
 */
namespace EvneZo.Erp.Mobile.DatabaseUpdate.DatabaseUpdater.Models
{
    public class UpdateScripts
    {
        public string Sql { get; set; }

        public int Version { get; set; }
    }
}
