/*
 * Exercises file-type analysis through both request ids that reach it, as well as folder listing
 * and the system-path query, against the copied machine. Analysis replies follow a pattern the
 * helpers rely on: Busy when a job starts, possibly more Busy progress reports, then a final
 * report. The tests compare that report's per-type sizes with sizes read straight from the copied
 * files. A Report request returns the last result without starting a job, and Stop ends a running
 * one.
 */
using System.IO;
using System.Linq;
using SystemMigrator.Message;
using Xunit;

namespace SystemMigrator.Tests
{
    public class FileSystemJobsTests
    {
        /// <summary>
        /// Builds a request on drive 0 where type 1 matches a comma-separated extension list and
        /// type 2 matches a folder path given without a drive letter.
        /// </summary>
        private static FileTypeStructureRequest Analyze(int partitionId)
        {
            var request = new FileTypeStructureRequest { DriveId = 0, PartitionId = partitionId, Action = FileTypeStructureRequest.Types.Action.Start };
            request.Types_.Add(new FileTypeStructureRequest.Types.FileType { TypeId = 1, Extensions = ".docx, .txt" });
            request.Types_.Add(new FileTypeStructureRequest.Types.FileType { TypeId = 2, Paths = @"Users\alice\Pictures" });
            return request;
        }

        /// <summary>
        /// Skips every Busy report and returns the first report that is not Busy, whether that is
        /// the finished result or an error.
        /// </summary>
        private static FileTypeStructure Final(EngineHarness harness, MessageId reply)
        {
            FileTypeStructure report;
            do
            {
                report = harness.Next(reply, FileTypeStructure.Parser);
            }
            while (report.ErrorCode == FileTypeStructure.Types.Error.Busy);
            return report;
        }

        [Theory]
        [InlineData(MessageId.FileTypeRequest, MessageId.FileTypeResponse, 3)]
        [InlineData(MessageId.MigrationFilterTypeRequest, MessageId.MigrationFilterTypeResponse, -1)]
        public void AnalysisSumsTheVolumeFilesByType(MessageId request, MessageId reply, int partitionId)
        {
            using (var harness = new EngineHarness())
            {
                // Before any analysis has run, Report has nothing to return and answers
                // NoDataAvailable.
                harness.Send(request, new FileTypeStructureRequest { DriveId = 0, Action = FileTypeStructureRequest.Types.Action.Report });
                Assert.Equal(FileTypeStructure.Types.Error.NoDataAvailable, harness.Next(reply, FileTypeStructure.Parser).ErrorCode);

                harness.Send(request, Analyze(partitionId));
                Assert.Equal(FileTypeStructure.Types.Error.Busy, harness.Next(reply, FileTypeStructure.Parser).ErrorCode);
                var report = Final(harness, reply);

                Assert.Equal(FileTypeStructure.Types.Error.Success, report.ErrorCode);
                Assert.True(report.Finished);
                // FileTypeRequest names partition 3 and the filter-type request uses -1, and the
                // report must echo whichever was sent.
                Assert.Equal(partitionId, report.PartitionId);
                string users = Path.Combine(harness.MachineRoot, "drives", "C", "Users", "alice");
                // The expected sizes come from the copied files themselves, so they follow the
                // fixture if its content changes.
                long documents = new[] { "report.docx", "notes.txt" }.Sum(f => new FileInfo(Path.Combine(users, "Documents", f)).Length);
                long pictures = new FileInfo(Path.Combine(users, "Pictures", "holiday.jpg")).Length;
                Assert.Equal((ulong)documents, report.Type.Single(t => t.TypeId == 1).Size);
                Assert.Equal((ulong)pictures, report.Type.Single(t => t.TypeId == 2).Size);
            }
        }

        [Fact]
        public void OnePathInTwoCasesIsAnalyzedAndAFailedSetupOfTheOtherHandlerLeavesReportsWorking()
        {
            using (var harness = new EngineHarness())
            {
                var request = Analyze(3);
                // Type 3 names the same folder as type 2 in a different letter case, and the
                // analysis must still finish with Success.
                request.Types_.Add(new FileTypeStructureRequest.Types.FileType { TypeId = 3, Paths = @"users\ALICE\pictures" });
                harness.Send(MessageId.FileTypeRequest, request);
                var report = Final(harness, MessageId.FileTypeResponse);
                Assert.Equal(FileTypeStructure.Types.Error.Success, report.ErrorCode);
                Assert.True(report.Finished);

                // One extension for two types is a setup error; the types now go up to 5.
                var clash = new FileTypeStructureRequest { DriveId = 0, PartitionId = 3, Action = FileTypeStructureRequest.Types.Action.Start };
                clash.Types_.Add(new FileTypeStructureRequest.Types.FileType { TypeId = 1, Extensions = ".txt" });
                clash.Types_.Add(new FileTypeStructureRequest.Types.FileType { TypeId = 5, Extensions = ".txt" });
                harness.Send(MessageId.MigrationFilterTypeRequest, clash);
                // The setup error is the first reply, with no Busy before it.
                Assert.Equal(FileTypeStructure.Types.Error.ConfigError, harness.Next(MessageId.MigrationFilterTypeResponse, FileTypeStructure.Parser).ErrorCode);

                // The failed setup on the other handler leaves the earlier FileTypeRequest result
                // in place, so Report on that id still succeeds.
                harness.Send(MessageId.FileTypeRequest, new FileTypeStructureRequest { DriveId = 0, Action = FileTypeStructureRequest.Types.Action.Report });
                Assert.Equal(FileTypeStructure.Types.Error.Success, harness.Next(MessageId.FileTypeResponse, FileTypeStructure.Parser).ErrorCode);
            }
        }

        [Fact]
        public void StopInterruptsARunningAnalysis()
        {
            using (var harness = new EngineHarness())
            {
                string big = Path.Combine(harness.MachineRoot, "drives", "C", "Bulk");
                // 200 folders with one file each keep the analysis running, so the Stop sent right
                // after it lands mid-run.
                for (int i = 0; i < 200; i++)
                {
                    File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(big, "d" + i)).FullName, "f.txt"), "x");
                }
                harness.Send(MessageId.FileTypeRequest, Analyze(3));
                harness.Send(MessageId.FileTypeRequest, new FileTypeStructureRequest { DriveId = 0, Action = FileTypeStructureRequest.Types.Action.Stop });

                // The test reads the Start's Busy and then the interrupted result, whose Finished
                // flag stays false.
                Assert.Equal(FileTypeStructure.Types.Error.Busy, harness.Next(MessageId.FileTypeResponse, FileTypeStructure.Parser).ErrorCode);
                var stopped = harness.Next(MessageId.FileTypeResponse, FileTypeStructure.Parser);
                Assert.Equal(FileTypeStructure.Types.Error.Interrupted, stopped.ErrorCode);
                Assert.False(stopped.Finished);
            }
        }

        [Fact]
        public void FolderListingGivesEntriesThenFolderSizes()
        {
            using (var harness = new EngineHarness())
            {
                harness.Send(MessageId.FileListRequest, new FileListRequest { DirPath = @"C:\Users\alice" });

                var listing = harness.Next(MessageId.FileList, FileList.Parser);
                // The listed path comes back with a trailing backslash added.
                Assert.Equal(@"C:\Users\alice\", listing.Path);
                Assert.Equal(new[] { "Documents", "Pictures" }, listing.Directories.Keys.OrderBy(k => k));
                // The first listing gives every folder ulong.MaxValue as its size, and a second
                // listing follows with measured sizes.
                Assert.True(listing.Directories.Values.All(v => v == ulong.MaxValue));

                var sized = harness.Next(MessageId.FileList, FileList.Parser);
                Assert.Equal(3000UL, sized.Directories["Pictures"]);
                string documents = Path.Combine(harness.MachineRoot, "drives", "C", "Users", "alice", "Documents");
                // Directory.GetFiles is not recursive, so this expectation holds only while
                // Documents has no subfolders.
                Assert.Equal((ulong)Directory.GetFiles(documents).Sum(f => new FileInfo(f).Length), sized.Directories["Documents"]);
            }
        }

        [Fact]
        public void SystemPathsOfTheWindowsPartitionKeepUserFoldersOut()
        {
            using (var harness = new EngineHarness())
            {
                // Partition 3 of drive 0 is the one holding C:\Windows. The job answers Busy and
                // then sends the lists. System paths include Windows and Program Files but exclude
                // ProgramData and the user tree, and EFI appears among the ignored paths.
                harness.Send(MessageId.MigrationFilterSystemPaths, new MigrationFilterSystemPaths { DriveID = 0, PartitionID = 3 });
                Assert.Equal(MigrationFilterSystemPaths.Types.Error.Busy, harness.Next(MessageId.MigrationFilterSystemPaths, MigrationFilterSystemPaths.Parser).ErrorCode);
                var paths = harness.Next(MessageId.MigrationFilterSystemPaths, MigrationFilterSystemPaths.Parser);

                Assert.Equal(MigrationFilterSystemPaths.Types.Error.Success, paths.ErrorCode);
                Assert.Contains(@"C:\Windows", paths.SystemPaths);
                Assert.Contains(@"C:\Program Files", paths.SystemPaths);
                Assert.DoesNotContain(@"C:\ProgramData", paths.SystemPaths);
                Assert.DoesNotContain(@"C:\Users\alice", paths.SystemPaths);
                Assert.DoesNotContain(@"C:\Users\alice\Documents", paths.SystemPaths);
                Assert.Contains(@"C:\EFI", paths.SystemIgnoredPaths);
            }
        }
    }
}
