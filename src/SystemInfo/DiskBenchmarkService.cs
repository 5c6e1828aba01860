/*
 * Measures sequential write and then read throughput of a disk on a pool thread, using a hidden
 * test file on its first lettered partition with enough free space. The file is opened unbuffered
 * with write-through so that timing reflects the device rather than the cache, and the system
 * deletes it when its handle closes. The worker fills m_result, including a failure Status in
 * place of throwing to the caller. The continuation reports a new DiskBenchmarkResult built from
 * m_result through DiskBenchmarkFinished.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using NLog;
using SystemMigrator.Utils.WinApi;

namespace SystemMigrator.SystemInfo
{
    public class DiskBenchmarkService : IDiskBenchmarkService
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Win32 CreateFile flag values. Delete-on-close removes the file when its handle closes;
        /// no-buffering bypasses the system cache and requires sector-aligned buffers and transfer
        /// sizes; write-through makes each write reach the device before the call returns.
        /// </summary>
        private const uint FileAttributeHidden = 0x00000002;
        private const uint FileFlagDeleteOnClose = 0x04000000;
        private const uint FileFlagNoBuffering = 0x20000000;
        private const uint FileFlagWriteThrough = 0x80000000;

        /// <summary>
        /// Replaced on each start; written by the worker and read by the continuation.
        /// </summary>
        private DiskBenchmarkResult m_result;
        private volatile bool m_isTaskRunning;
        private Task m_benchmarkTask;

        public event DiskBenchmarkEventHandler DiskBenchmarkFinished;

        public DiskBenchmarkService()
        {
            m_isTaskRunning = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns false while a benchmark runs. Because of no-buffering, chunkSizeInBytes must be
        /// a multiple of the disk's sector size for the transfers to succeed; the file size need
        /// not be, as only whole chunks are transferred.
        /// </summary>
        public bool StartDiskBenchmark(Disk disk, ulong fileSizeInBytes, uint chunkSizeInBytes)
        {
            if (!m_isTaskRunning)
            {
                logger.Info("Starting disk {0} benchmark", disk.Id);
                m_result = new DiskBenchmarkResult();
                m_result.DiskId = disk.Id;
                // Set before the task is scheduled, as the worker can finish before Task.Run
                // returns.
                m_isTaskRunning = true;
                m_benchmarkTask = Task.Run(() => DiskBenchmarkTask(disk, fileSizeInBytes, chunkSizeInBytes))
                    .ContinueWith(delegate (Task task)
                    {
                        m_isTaskRunning = false;
                        // The continuation runs whether or not the worker ended normally, on a
                        // pool thread.
                        DiskBenchmarkFinished?.Invoke(this, new DiskBenchmarkResult(m_result));
                    });
            }
            else
            {
                logger.Error("Benchmark task is already active");
                return false;
            }
            return true;
        }

        /// <summary>
        /// There is no cancellation, so disposing during a run blocks until the whole benchmark has
        /// ended.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_isTaskRunning)
                {
                    logger.Debug("Dispose called when benchmark in progress");
                    m_benchmarkTask.Wait();
                }
            }
        }

        private Task DiskBenchmarkTask(Disk disk, ulong fileSizeInBytes, uint chunkSizeInBytes)
        {
            m_result.Status = DiskBenchmarkResult.StatusCode.Running;

            // Raising the thread priority reduces scheduling noise in the timed calls; the pool
            // thread gets its priority back when the benchmark ends.
            ThreadPriority priority = Thread.CurrentThread.Priority;
            Thread.CurrentThread.Priority = ThreadPriority.Highest;

            IntPtr rawWriteBuffer = IntPtr.Zero;
            SafeFileHandle fileHandle = null;

            try
            {
                // The file is hidden, deleted when the handle closes, and written and read past
                // the cache.
                uint attributes = FileAttributeHidden | FileFlagDeleteOnClose | FileFlagNoBuffering | FileFlagWriteThrough;

                string path = BuildTestFilePath(disk, fileSizeInBytes);
                fileHandle = DiskApi.CreateFile(path, (uint)(EFileAccess.GenericRead | EFileAccess.GenericWrite),
                    (uint)(EFileShare.Read | EFileShare.Write), IntPtr.Zero, (uint)ECreationDisposition.CreateAlways,
                    attributes, IntPtr.Zero
                );
                if (!fileHandle.IsInvalid)
                {
                    logger.Debug("File created: {0}", path);
                    logger.Info("Starting disk benchmark with file size {0} and chunk size {1}", fileSizeInBytes, chunkSizeInBytes);

                    // One sector minus one byte of slack lets a whole chunk fit after the start is
                    // rounded up to a sector boundary; with 512-byte sectors and 4096-byte chunks,
                    // 4607 bytes are allocated.
                    int bufferSize = (int)(chunkSizeInBytes + disk.SectorSize) - 1;
                    rawWriteBuffer = Marshal.AllocHGlobal(bufferSize);
                    for (int i = 0; i < bufferSize; i++)
                    {
                        Marshal.WriteByte(rawWriteBuffer, i, (byte)(i % 256));
                    }
                    // Rounds the address up to the next multiple of the sector size, which must be
                    // a power of two for the mask to work: with 512-byte sectors, an address
                    // ending in 0x1003 becomes one ending in 0x1200. The inverted mask is negative
                    // as an int, so widening it to long keeps the upper address bits.
                    IntPtr writeBuffer = (IntPtr)(((long)rawWriteBuffer + disk.SectorSize - 1) & (int)~(disk.SectorSize - 1));

                    m_result.WriteSpeedInBytesPerSecond = TestWriteSpeed(
                        fileSizeInBytes, chunkSizeInBytes, fileHandle, writeBuffer
                    );

                    // The write pass leaves the file pointer at the end; moving it back to the
                    // start lets the read pass read the bytes just written.
                    if (!DiskApi.SetFilePointerEx(fileHandle, 0, IntPtr.Zero, DiskApi.EMoveMethod.Begin))
                    {
                        logger.Error("Unable to rewind test file");
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }

                    m_result.ReadSpeedInBytesPerSecond = TestReadSpeed(
                        fileSizeInBytes, chunkSizeInBytes, fileHandle, writeBuffer
                    );

                    m_result.Status = DiskBenchmarkResult.StatusCode.Completed;
                    logger.Info("Benchmark completed");
                }
                else
                {
                    m_result.Status = DiskBenchmarkResult.StatusCode.FailedFileCreation;
                    logger.Error("Failed to create test file: {0}", path);
                }
            }
            catch (Win32Exception w32e)
            {
                m_result.Status = DiskBenchmarkResult.StatusCode.FailedReadWrite;
                logger.Error("Disk benchmark was interrupted: {0}", w32e.Message);
            }
            catch(IOException ioe)
            {
                // BuildTestFilePath stores its status code in HResult, so this recovers
                // FailedNoMountPoint or FailedNoSpace; for any other IOException the HResult is
                // cast to a status value as it is.
                m_result.Status = (DiskBenchmarkResult.StatusCode)ioe.HResult;
                logger.Error("Disk benchmark was interrupted: {0}", ioe.Message);
            }
            catch (Exception e)
            {
                m_result.Status = DiskBenchmarkResult.StatusCode.FailedReadWrite;
                logger.Error("Disk benchmark was interrupted: {0}", e.Message);
            }
            finally
            {
                // Closing the handle deletes the test file through the delete-on-close flag,
                // including when a pass failed.
                if (fileHandle != null)
                {
                    fileHandle.Close();
                }
                if (rawWriteBuffer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(rawWriteBuffer);
                }
                Thread.CurrentThread.Priority = priority;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Picks the first partition, in PartitionTable order, that has a letter and more than
        /// twice the test size free; a 1 GiB test needs over 2 GiB free. It throws IOException
        /// carrying FailedNoMountPoint when no partition has a letter, or FailedNoSpace when
        /// lettered partitions exist but none has room. Running serves only as the success marker
        /// here.
        /// </summary>
        private string BuildTestFilePath(Disk disk, ulong fileSizeInBytes)
        {
            DiskBenchmarkResult.StatusCode error = DiskBenchmarkResult.StatusCode.FailedNoMountPoint;
            string testFilePath = string.Empty;
            foreach(Partition partition in disk.PartitionTable.Values)
            {
                if (string.IsNullOrEmpty(partition.Letter) == false)
                {
                    if(partition.Size-partition.Used > 2*fileSizeInBytes)
                    {
                        error = DiskBenchmarkResult.StatusCode.Running;
                        testFilePath += partition.Letter;
                        break;
                    }
                    else
                    {
                        error = DiskBenchmarkResult.StatusCode.FailedNoSpace;
                    }
                }
            }

            if(error == DiskBenchmarkResult.StatusCode.Running)
            {
                string testFileName = string.Empty;
                do
                {
                    // Random names are drawn until one is not taken, since CreateAlways would
                    // otherwise overwrite an existing file.
                    testFileName = Path.GetRandomFileName();
                } while (System.IO.File.Exists(testFilePath + testFileName));
                testFilePath += testFileName;
            }
            else
            {
                throw new IOException(
                    "Disk benchmark cannot be performed as disk is not accessible or not enough space",
                    (int)error
                    );
            }

            return testFilePath;
        }

        private double TestReadSpeed(ulong fileSizeInBytes, uint chunkSizeInBytes,
            SafeFileHandle fileHandle, IntPtr readBuffer)
        {
            Stopwatch timer = new Stopwatch();
            double speedInBytesPerSecond;

            // Any remainder smaller than one chunk is never transferred, so only the whole chunks
            // count. For example, a 1000-byte file with 300-byte chunks reads and reports 900.
            int chunks = (int)(fileSizeInBytes / chunkSizeInBytes);

            for (int i = 0; i < chunks; ++i)
            {
                uint bytesRead = 0;
                // Only the I/O calls are timed; the Stopwatch accumulates over Start/Stop pairs.
                // If there are zero chunks, nothing is timed and the result is 0.
                timer.Start();
                bool bRet = DiskApi.ReadFile(fileHandle, readBuffer, chunkSizeInBytes, out bytesRead, IntPtr.Zero);
                timer.Stop();
                // A short read also counts as a failure; the Win32Exception takes the last error
                // code.
                if (!bRet || bytesRead != chunkSizeInBytes)
                {
                    logger.Error("Unable to complete read request, terminating test");
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            // The result is bytes per second; it is divided by 1024*1024 only for the log message.
            speedInBytesPerSecond = chunks == 0 ? 0 : (double)chunks * chunkSizeInBytes / timer.Elapsed.TotalSeconds;

            logger.Debug("Elapsed: {0}", timer.Elapsed.TotalSeconds);
            logger.Info("Read test complete: {0} MB/s", speedInBytesPerSecond / (1024 * 1024));

            return speedInBytesPerSecond;
        }

        /// <summary>
        /// Mirrors TestReadSpeed: the same chunk of the aligned buffer is written for each whole
        /// chunk, only the WriteFile calls are timed, and the result is bytes per second, or 0 when
        /// there are no chunks.
        /// </summary>
        private double TestWriteSpeed(ulong fileSizeInBytes, uint chunkSizeInBytes,
            SafeFileHandle fileHandle, IntPtr writeBuffer)
        {
            Stopwatch timer = new Stopwatch();
            double speedInBytesPerSecond;

            int chunks = (int)(fileSizeInBytes / chunkSizeInBytes);

            for (int i = 0; i < chunks; ++i)
            {
                uint bytesWritten = 0;
                timer.Start();
                bool bRet = DiskApi.WriteFile(fileHandle, writeBuffer, chunkSizeInBytes, out bytesWritten, IntPtr.Zero);
                timer.Stop();
                if (!bRet || bytesWritten != chunkSizeInBytes)
                {
                    logger.Error("Unable to complete write request, terminating test");
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            speedInBytesPerSecond = chunks == 0 ? 0 : (double)chunks * chunkSizeInBytes / timer.Elapsed.TotalSeconds;

            logger.Debug("Elapsed: {0}", timer.Elapsed.TotalSeconds);
            logger.Info("Write test complete: {0} MB/s", speedInBytesPerSecond / (1024 * 1024));

            return speedInBytesPerSecond;
        }
    }
}
