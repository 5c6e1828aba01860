/*
 * Runs file copies from drive 0 partition 3 (C) to drive 1 partition 1 (D) on the copied machine.
 * The tests check the destination tree, the final report's counts and faulted files, cancellation,
 * and the refusal of bad partitions and filters. Final skips Busy progress reports, so each test
 * sees the first report that is not Busy. The destination already holds an Archive folder, which
 * the tree comparison ignores.
 */
using System.IO;
using System.Linq;
using SystemMigrator.Message;
using Xunit;

namespace SystemMigrator.Tests
{
    public class MigrationTests
    {
        /// <summary>
        /// An empty MigrationFilter is set rather than left null, and tests add extensions or paths
        /// to it.
        /// </summary>
        private static FileCopyRequest CToD()
        {
            var request = new FileCopyRequest { SourceDiskID = 0, SourcePartitionID = 3, DestinationDiskID = 1, DestinationPartitionID = 1, Filters = new MigrationFilter() };
            return request;
        }

        private static FileCopyReport Final(EngineHarness harness, out int busyReports)
        {
            busyReports = 0;
            FileCopyReport report;
            // Each read may wait up to 120 seconds, and the count of Busy reports lets a test
            // check that progress was reported.
            while ((report = harness.Next(MessageId.FileCopyResponse, FileCopyReport.Parser, 120)).ErrorCode == FileCopyReport.Types.Error.Busy)
            {
                busyReports++;
            }
            return report;
        }

        private static string[] Tree(string root)
        {
            // Lists paths relative to root, keeping the leading separator, and sorts them so two
            // trees compare as arrays; the expectations below match on '/' separators.
            return Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories).Select(p => p.Substring(root.Length)).OrderBy(p => p).ToArray();
        }

        [Fact]
        public void MigrationCopiesTheSourceLessTheFilteredFiles()
        {
            using (var harness = new EngineHarness())
            {
                string source = Path.Combine(harness.MachineRoot, "drives", "C");
                string destination = Path.Combine(harness.MachineRoot, "drives", "D");
                var request = CToD();
                request.Filters.Extensions.Add(".tmp");
                // Path filters are given as Windows paths on the source partition.
                request.Filters.Paths.Add(@"C:\Users\bob");
                harness.Send(MessageId.FileCopyRequest, request);

                int busy;
                var report = Final(harness, out busy);

                Assert.Equal(FileCopyReport.Types.Error.Success, report.ErrorCode);
                Assert.True(busy >= 1);
                // The expected tree is the source minus everything under /Users/bob and every .tmp
                // file; the Archive folder already on D is left out of the destination side.
                var expected = Tree(source).Where(p => !p.StartsWith("/Users/bob") && !p.EndsWith(".tmp")).ToArray();
                Assert.Equal(expected, Tree(destination).Where(p => !p.StartsWith("/Archive")).ToArray());
                // FilesProcessed counts files only, so folders in the expected list are not
                // counted.
                Assert.Equal((ulong)expected.Count(p => File.Exists(source + p)), report.FilesProcessed);
                Assert.Equal(File.ReadAllText(Path.Combine(source, "Users", "alice", "Documents", "notes.txt")), File.ReadAllText(Path.Combine(destination, "Users", "alice", "Documents", "notes.txt")));
                // Neither helper folder may remain on the source volume once the job has ended.
                Assert.False(Directory.Exists(Path.Combine(source, "_dmsMountSource")));
                Assert.False(Directory.Exists(Path.Combine(source, "_dmsMountDestination")));
            }
        }

        [Fact]
        public void AFileLinkThatCannotBeRecreatedIsAFaultedFile()
        {
            using (var harness = new EngineHarness())
            {
                string alice = Path.Combine(harness.MachineRoot, "drives", "C", "Users", "alice");
                // Adds a relative symbolic link to Documents/notes.txt beside the user folders.
                System.Diagnostics.Process.Start("ln", "-s Documents/notes.txt \"" + Path.Combine(alice, "notes-link.txt") + "\"").WaitForExit();
                string taken = Directory.CreateDirectory(Path.Combine(harness.MachineRoot, "drives", "D", "Users", "alice")).FullName;
                // A plain file already sits where the link would be made on the destination, so
                // the link cannot be made there.
                File.WriteAllText(Path.Combine(taken, "notes-link.txt"), "taken");
                harness.Send(MessageId.FileCopyRequest, CToD());

                int busy;
                var report = Final(harness, out busy);

                // One link that cannot be made does not fail the job: it stays Success, lists that
                // file as faulted, and still copies the rest, such as Documents/notes.txt.
                Assert.Equal(FileCopyReport.Types.Error.Success, report.ErrorCode);
                Assert.EndsWith("notes-link.txt", report.FaultedFiles.Single());
                Assert.True(File.Exists(Path.Combine(taken, "Documents", "notes.txt")));
            }
        }

        [Fact]
        public void CancelEndsALargerCopy()
        {
            using (var harness = new EngineHarness())
            {
                string bulk = Path.Combine(harness.MachineRoot, "drives", "C", "Bulk");
                // 2000 folders keep the copy running, so the cancel sent after the first Busy
                // arrives mid-run.
                for (int i = 0; i < 2000; i++)
                {
                    File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(bulk, "d" + i)).FullName, "f.txt"), "x");
                }
                harness.Send(MessageId.FileCopyRequest, CToD());
                Assert.Equal(FileCopyReport.Types.Error.Busy, harness.Next(MessageId.FileCopyResponse, FileCopyReport.Parser).ErrorCode);
                harness.Send(MessageId.FileCopyRequestCancel, null);

                int busy;
                Assert.Equal(FileCopyReport.Types.Error.Cancelled, Final(harness, out busy).ErrorCode);
                string copied = Path.Combine(harness.MachineRoot, "drives", "D", "Bulk");
                // Either nothing of Bulk reached D, or fewer than all 2000 folders did.
                Assert.True(!Directory.Exists(copied) || Directory.GetDirectories(copied).Length < 2000);
            }
        }

        /// <summary>
        /// Partition 9 exists on neither disk, and which side names it decides the error code.
        /// </summary>
        [Theory]
        [InlineData(0u, 9u, 1u, 1u, FileCopyReport.Types.Error.InaccessibleSource)]
        [InlineData(0u, 3u, 1u, 9u, FileCopyReport.Types.Error.InaccessibleDestination)]
        public void AMissingPartitionIsInaccessible(uint sourceDisk, uint sourcePartition, uint destinationDisk, uint destinationPartition, FileCopyReport.Types.Error error)
        {
            using (var harness = new EngineHarness())
            {
                harness.Send(MessageId.FileCopyRequest, new FileCopyRequest { SourceDiskID = sourceDisk, SourcePartitionID = sourcePartition, DestinationDiskID = destinationDisk, DestinationPartitionID = destinationPartition, Filters = new MigrationFilter() });
                int busy;
                // Final skips any Busy reply before the error.
                Assert.Equal(error, Final(harness, out busy).ErrorCode);
            }
        }

        [Fact]
        public void FiltersOutsideTheSourcePartitionAreRefused()
        {
            using (var harness = new EngineHarness())
            {
                var request = CToD();
                // D:\Archive lies outside the source partition, so the filter is refused.
                request.Filters.Paths.Add(@"D:\Archive");
                harness.Send(MessageId.FileCopyRequest, request);
                int busy;
                Assert.Equal(FileCopyReport.Types.Error.InvalidMigrationFilters, Final(harness, out busy).ErrorCode);

                request = CToD();
                // An extension without its leading dot is refused as well.
                request.Filters.Extensions.Add("tmp");
                harness.Send(MessageId.FileCopyRequest, request);
                Assert.Equal(FileCopyReport.Types.Error.InvalidMigrationFilters, Final(harness, out busy).ErrorCode);
            }
        }
    }
}
