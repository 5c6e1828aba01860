/*
 * Migrates a partition under given filters and a cancellation token, and exposes a report that can
 * be cleared.
 */
using System.Threading;

namespace SystemMigrator.Migration
{
    public interface IMigrationService
    {
        void MigratePartition(MigrationTask task, MigrationFilters filters, CancellationToken token);
        void ClearReport();

        MigrationServiceReport Report();
    }
}
