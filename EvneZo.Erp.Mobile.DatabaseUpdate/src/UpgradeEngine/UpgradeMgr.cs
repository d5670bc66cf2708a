/*
 * Drives a database to a target schema and reports each phase on its own event. UpgradeDB loads
 * the current schema; if it already equals the target, it only runs update scripts. Otherwise it
 * builds a LatestDbUpgrade from both schemas' text and relays that upgrader's progress, rescaled
 * into 25–85. It then reloads the schema to check the result and vacuums the file. Cancel sets a
 * flag that the next NotifyProgress turns into a Cancelled exception, and forwards the request to
 * the active upgrader.
 */
using System;
using System.Data.Common;
using System.IO.Compression;
using Microsoft.Data.Sqlite;

namespace UpgradeEngine
{
    public class UpgradeMgr
    {
        public event DbUpgradeProgressEventHandler DbUpgradeProgress;


        public bool IsBusy { get; private set; }
        /// <summary>
        /// Read only in NotifyProgress, so cancellation takes hold at the next progress report, not
        /// at once.
        /// </summary>
        private bool _cancelled;
        /// <summary>
        /// Base of the band the relay handler maps upgrader progress into; the lambda reads it when
        /// each event fires.
        /// </summary>
        private int _progress;
        private IDbUpgrader currentUpgrader;

        /// <summary>
        /// A Cancelled DbUpgradeException is reported as the Cancelled state and not rethrown here;
        /// every other exception is reported as Failed and rethrown.
        /// </summary>
        public void UpgradeDB(string dbPath, string dbUpdatePath, DbSchema targetSchema)
        {
            try
            {
                _cancelled = false;
                _progress = 0;
                IsBusy = true;

                NotifyProgress(DbUpgradeProgressEventArgs.ReadingSchema(_progress, dbPath));
                DbSchema dbSchema = DbSchema.Load(dbPath);

                // start the upgrade
                if (dbSchema.Equals(targetSchema))
                {
                    try
                    {
                        // try to run the latest scripts
                        currentUpgrader = new LatestDbUpgrade();
                        currentUpgrader.RunUpdateScripts(dbPath, dbUpdatePath);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        Console.WriteLine(e.StackTrace);
                    }
                    IsBusy = false;
                    NotifyProgress(DbUpgradeProgressEventArgs.Done());
                    return;
                }

                NotifyProgress(DbUpgradeProgressEventArgs.ComputingUpgradePath(10));
              
                // The upgrader receives both schemas as their ToString text, so the ToSchema
                // checked below is whatever it rebuilds from that text.
                currentUpgrader = new LatestDbUpgrade { StartDbSchemaSql = dbSchema.ToString(), LatestDbSchemaSql = targetSchema.ToString() };

                NotifyProgress(DbUpgradeProgressEventArgs.CreatingCloneDB(20));
                _progress = 25;
                // Width of the progress band, 25 to 85, given to the upgrader.
                double step = 60;

                NotifyProgress(DbUpgradeProgressEventArgs.UpgradingDB(_progress, currentUpgrader.Name));

                // Suppressing the upgrader's own Done means listeners get a single Done, raised
                // only after verification and vacuum. NotifyProgress can throw Cancelled inside
                // this handler, which then unwinds out of Upgrade.
                DbUpgradeProgressEventHandler handler = (sender, ev) =>
                {
                    if (ev.State != DbUpgradeState.Done)
                    { // we'll raise the Done state ourselves
                        ev.Progress = (int)(_progress + (step * ev.Progress / 100));
                        NotifyProgress(ev);
                    }
                };

                currentUpgrader.DbUpgradeProgress += handler;
                try
                {
                    currentUpgrader.Upgrade(dbPath, dbUpdatePath);
                }
                finally
                {
                    // Unsubscribing in finally keeps this handler from staying attached to the
                    // upgrader when Upgrade throws.
                    currentUpgrader.DbUpgradeProgress -= handler;
                }

                // Reread from disk so the check reflects what the upgrader actually wrote.
                DbSchema upgradedSchema = DbSchema.Load(dbPath);

                if (!upgradedSchema.Equals(currentUpgrader.ToSchema))
                {
                    IsBusy = false;
                    throw DbUpgradeException.UpgraderModuleFailure(currentUpgrader.Name);
                }

                _progress += (int)step;

                _progress = 90;
                NotifyProgress(DbUpgradeProgressEventArgs.DefragmentingDB(_progress, dbPath));

                //vacuum db
                VacuumDB(dbPath);

                IsBusy = false;
                NotifyProgress(DbUpgradeProgressEventArgs.Done());
            }
            catch (DbUpgradeException dbex)
            {
                IsBusy = false;
                if (dbex.Error == DbUpgradeError.Cancelled)
                {
                    NotifyProgress(DbUpgradeProgressEventArgs.Cancelled());
                }
                else
                {
                    NotifyProgress(DbUpgradeProgressEventArgs.Failed(dbex));
                    throw;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                NotifyProgress(DbUpgradeProgressEventArgs.Failed(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the flag and forwards to the running upgrader, if any; the flag alone only acts at
        /// the next NotifyProgress call.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;

            if (currentUpgrader != null)
            {
                currentUpgrader.Cancel();
            }
        }

        /// <summary>
        /// Opens a separate connection on the same path; VACUUM rebuilds the SQLite file to reclaim
        /// space left by dropped and copied tables.
        /// </summary>
        private void VacuumDB(string dbPath)
        {
            SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder();
            csb.DataSource = dbPath;

            using (SqliteConnection conn = new SqliteConnection(csb.ConnectionString))
            {
                conn.Open();
                SqliteCommand sc = new SqliteCommand("VACUUM;", conn);
                sc.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Cancellation rides on progress reports: listeners still see this event before the
        /// Cancelled exception is thrown.
        /// </summary>
        private void NotifyProgress(DbUpgradeProgressEventArgs e)
        {
            if (DbUpgradeProgress != null)
            {
                DbUpgradeProgress(this, e);
            }

            if (_cancelled)
            {
                throw DbUpgradeException.Cancelled();
            }
        }
    }
}
