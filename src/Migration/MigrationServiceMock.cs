/*
 * Stands in for the migration service without touching the file system. It logs the task roots and
 * filter lists, then raises the report counters at a fixed pace until a one-shot timer or the
 * cancellation token stops it. The timer's Elapsed handler clears the running flag on another
 * thread, while the blocking loop polls that flag. The report is not reset between calls, so
 * counters accumulate unless ClearReport is called.
 */
using NLog;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace SystemMigrator.Migration
{
    [ExcludeFromCodeCoverage]
    public class MigrationServiceMock : IMigrationService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private MigrationServiceReport m_report;
        private System.Timers.Timer m_simulationTimer;
        private bool m_simulationRunning;

        public MigrationServiceMock()
        {
            m_report = new MigrationServiceReport();
            m_simulationTimer = new System.Timers.Timer();
            m_simulationTimer.AutoReset = false;
            // One minute, fired once because AutoReset is false; each MigratePartition call starts
            // the timer again.
            m_simulationTimer.Interval = 60 * 1000;
            m_simulationTimer.Elapsed += SimulationTimeout;
        }

        public void MigratePartition(MigrationTask task, MigrationFilters filters, CancellationToken token)
        {
            logger.Info("Requested to mock partition migration from {0} to {1}", task.SourceRoot, task.DestinationRoot);

            logger.Info("Extensions filters:");
            foreach (var extension in filters.ExtensionFilters)
            {
                logger.Info("\t - {0}", extension);
            }

            logger.Info("Path filters:");
            foreach (var path in filters.PathFilters)
            {
                logger.Info("\t - {0}", path);
            }

            logger.Info("System filters:");
            foreach (var path in filters.SystemPaths)
            {
                logger.Info("\t - {0}", path);
            }

            m_simulationRunning = true;
            m_simulationTimer.Start();
            m_report.Phase = MigrationServiceReport.MigrationPhase.CopyingFiles;

            // Simulate migration 
            while (m_simulationRunning && !token.IsCancellationRequested)
            {
                // Each tick of at least 100 ms adds 10 directories, 100 files and 10 MiB. An
                // uncancelled one-minute run therefore makes up to about 600 ticks, roughly 6000
                // directories, 60000 files and 6000 MiB.
                Task.Delay(100).Wait();
                m_report.DirectoriesProcessed += 10;
                m_report.FilesProcessed += 100;
                m_report.BytesProcessed += 10 * 1024 * 1024;
            }

            m_report.Phase = MigrationServiceReport.MigrationPhase.Finished;
            m_simulationTimer.Stop();
            logger.Info("Migrate Partition mock completed");
        }

        public void ClearReport()
        {
            m_report = new MigrationServiceReport();
        }

        public MigrationServiceReport Report()
        {
            return new MigrationServiceReport(m_report);
        }

        private void SimulationTimeout(object sender, ElapsedEventArgs e)
        {
            m_simulationRunning = false;
        }

    }
}
