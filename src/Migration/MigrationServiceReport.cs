/*
 * Holds the progress of one migration run: the current phase, counts of directories, files and
 * bytes, and the relative paths that failed. The service mutates one instance while running and
 * gives callers copies made by the copy constructor. ToString formats all of it into the text
 * logged at the end of a run.
 */
using System.Collections.Generic;
using System.Text;

namespace SystemMigrator.Migration
{
    public class MigrationServiceReport
    {
        public enum MigrationPhase
        {
            /// <summary>
            /// Phases are listed in the order MigrationService moves through them; Idle is the
            /// phase of a new report.
            /// </summary>
            Idle,
            RaisingPrivileges,
            LoadingMigrationFilters,
            CopyingFiles,
            RevokingPrivileges,
            Finished
        }

        public MigrationServiceReport()
        {
            DirectoriesProcessed = 0;
            FilesProcessed = 0;
            BytesProcessed = 0;
            FaultedDirectories = new List<string>();
            FaultedFiles = new List<string>();
            Phase = MigrationPhase.Idle;
        }

        public MigrationServiceReport(MigrationServiceReport other)
        {
            this.DirectoriesProcessed = other.DirectoriesProcessed;
            this.FilesProcessed = other.FilesProcessed;
            this.BytesProcessed = other.BytesProcessed;
            this.Phase = other.Phase;
            // The lists are duplicated rather than shared, so failures added to the live report
            // later do not appear in a copy already taken.
            this.FaultedDirectories = new List<string>(other.FaultedDirectories);
            this.FaultedFiles = new List<string>(other.FaultedFiles);
        }

        public MigrationPhase Phase { get; set; }

        public ulong DirectoriesProcessed { get; set; }

        public ulong FilesProcessed { get; set; }

        public ulong BytesProcessed { get; set; }

        /// <summary>
        /// Only the constructors assign these lists; callers can add to them but cannot replace
        /// them.
        /// </summary>
        public IList<string> FaultedFiles { get; private set; }
        public IList<string> FaultedDirectories { get; private set; }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("Migration report:\n");
            stringBuilder.AppendFormat("\t Phase: {0}\n", Phase);
            stringBuilder.AppendFormat("\t Bytes prcessed: {0}\n", BytesProcessed);
            stringBuilder.AppendFormat("\t Files prcessed: {0}\n", FilesProcessed);
            stringBuilder.AppendFormat("\t Directories prcessed: {0}\n", DirectoriesProcessed);

            stringBuilder.AppendFormat("\t Faulted directories:\n");
            foreach (var item in FaultedDirectories)
            {
                stringBuilder.AppendFormat("\t - {0}\n", item);
            }

            stringBuilder.AppendFormat("\t Faulted files:\n");
            foreach (var item in FaultedFiles)
            {
                stringBuilder.AppendFormat("\t - {0}\n", item);
            }

            return stringBuilder.ToString();
        }

    }
}
