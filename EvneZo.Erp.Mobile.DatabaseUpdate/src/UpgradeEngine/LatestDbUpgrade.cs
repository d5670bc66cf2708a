/*
 * Supplies BasicDbUpgrader with its start and target schema SQL through settable properties, which
 * UpgradeMgr fills from schema text before upgrading.
 */
using Microsoft.Data.Sqlite;
using System.Data.Common;

namespace UpgradeEngine
{
    public class LatestDbUpgrade : BasicDbUpgrader
    {
        public string StartDbSchemaSql { get; set; }
        public string LatestDbSchemaSql { get; set; }

        protected override string GetFromSchemaSql()
        {
            return StartDbSchemaSql;
        }
    
        protected override string GetToSchemaSql()
        {
            return LatestDbSchemaSql;
        }
    }
}
