/*
 * Runs disk benchmarks on request. A request for a known drive asks the benchmark service to
 * start, and a status reply is sent at once. When the service raises its finished event, a second
 * DiskBenchmarkResponse carries the measured sequential speeds and a mapped result code. Both
 * replies use the same message id; the immediate one fills only ErrorCode and DriveID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using NLog;

using SystemMigrator.SystemInfo;
using SystemMigrator.Message;

namespace SystemMigrator.Handlers
{
    public class DiskBenchmarkHandler : IMessageHandler
    {
        public event SendMessageEventHandler SendMessage;

        /// <summary>
        /// The finish handler is subscribed once, so every benchmark the service finishes produces
        /// a result message, whichever request started it.
        /// </summary>
        public DiskBenchmarkHandler(IDiskBenchmarkService benchmarkService, ISystemDataService systemService)
        {
            m_benchmarkService = benchmarkService;
            m_benchmarkService.DiskBenchmarkFinished += OnBenchmarkCompleted;
            m_systemService = systemService;
        }

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId>() { MessageId.DiskBenchmarkRequest };
        }

        public string Name()
        {
            return GetType().Name;
        }

        public void OnClientConnected()
        {
        }

        /// <summary>
        /// A disconnect leaves a running benchmark alone; its result is still sent through
        /// SendMessage when it finishes.
        /// </summary>
        public void OnClientDisconnected()
        {
        }

        public void OnMessageReceived(Message.Message message)
        {
            if (message.Id == MessageId.DiskBenchmarkRequest)
            {
                logger.Info("Disk benchmark request");
                try
                {
                    // Busy means the benchmark was accepted and is running. It is replaced by
                    // AlreadyRunning when the service refuses to start, and by NoDrive for an
                    // unknown drive.
                    DiskPerformance.Types.Error error = DiskPerformance.Types.Error.Busy;

                    DiskPerformanceRequest request = DiskPerformanceRequest.Parser.ParseFrom(message.Payload);
                    Dictionary<uint, Disk> disks = m_systemService.DiskData();

                    if (disks.Keys.Contains(request.DriveID))
                    {
                        // Any false return from StartDiskBenchmark is reported as AlreadyRunning.
                        // File size and chunk size are passed to the service as received.
                        if (!m_benchmarkService.StartDiskBenchmark(disks[request.DriveID], request.FileSizeInBytes, request.ChunkSizeInBytes))
                        {
                            logger.Error("Disk benchmark already active");
                            error = DiskPerformance.Types.Error.AlreadyRunning;
                        }
                    }
                    else
                    {
                        error = DiskPerformance.Types.Error.NoDrive;
                        logger.Error("Invalid disk benchmark requested");
                    }

                    // A status reply is sent for every parsed request, whatever the outcome. A
                    // payload that fails to parse gets no reply.
                    SendStatusResponse(error, request.DriveID);
                }
                catch (Google.Protobuf.InvalidProtocolBufferException ex)
                {
                    logger.Error("Error while trying to parse a message [{0}], payload: {1}", ex.Message, BitConverter.ToString(message.Payload));
                }
            }
            else
            {
                logger.Error("Unhandled message type: {0}", message.Id);
            }
        }

        /// <summary>
        /// Sends a message to the peer that describes the current state of benchmark procedure
        /// </summary>
        /// <param name="error">Error code, indicating the state of benchmark structure</param>
        /// <param name="driveId">Benchmarked drive ID</param>
        private void SendStatusResponse(DiskPerformance.Types.Error error, uint driveId)
        {
            DiskPerformance benchmarkResult = new DiskPerformance();
            benchmarkResult.ErrorCode = error;
            benchmarkResult.DriveID = driveId;

            Message.Message response = new Message.Message(MessageId.DiskBenchmarkResponse);
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            {
                benchmarkResult.WriteTo(memStream);
                response.Payload = memStream.ToArray();
            }
            SendMessage(response);
        }

        /// <summary>
        /// Callback function invoked when disk benchmark is finished
        /// </summary>
        /// <param name="source">Event source</param>
        /// <param name="result">Benchmark result</param>
        private void OnBenchmarkCompleted(object source, DiskBenchmarkResult result)
        {
            logger.Info("Disk benchmark completed [code {0}]", result.Status.ToString());

            DiskPerformance benchmarkResult = new DiskPerformance();
            benchmarkResult.DriveID = result.DiskId;
            benchmarkResult.SeqReadSpeedInBytesPerSecond = result.ReadSpeedInBytesPerSecond;
            benchmarkResult.SeqWriteSpeedInBytesPerSecond = result.WriteSpeedInBytesPerSecond;
            // Random-IO rates are always sent as zero; only the sequential read and write speeds
            // come from the result.
            benchmarkResult.RandReadSpeedInIOPerSecond = 0;
            benchmarkResult.RandWriteSpeedInIOPerSecond = 0;

            // FailedReadWrite and any status not listed here both map to FailedReadWrite.
            switch (result.Status)
            {
                case DiskBenchmarkResult.StatusCode.Completed:
                    benchmarkResult.ErrorCode = DiskPerformance.Types.Error.Success;
                    break;
                case DiskBenchmarkResult.StatusCode.FailedFileCreation:
                    benchmarkResult.ErrorCode = DiskPerformance.Types.Error.FailedFileCreation;
                    break;
                case DiskBenchmarkResult.StatusCode.FailedNoMountPoint:
                    benchmarkResult.ErrorCode = DiskPerformance.Types.Error.FailedNoMountPoint;
                    break;
                case DiskBenchmarkResult.StatusCode.FailedNoSpace:
                    benchmarkResult.ErrorCode = DiskPerformance.Types.Error.FailedNoSpace;
                    break;
                case DiskBenchmarkResult.StatusCode.FailedReadWrite:
                default:
                    benchmarkResult.ErrorCode = DiskPerformance.Types.Error.FailedReadWrite;
                    break;
            }

            // Uses the same response id as the status reply, so the peer tells the final result
            // from the start acknowledgement by ErrorCode and the speed fields.
            Message.Message response = new Message.Message(MessageId.DiskBenchmarkResponse);
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            {
                benchmarkResult.WriteTo(memStream);
                response.Payload = memStream.ToArray();
            }
            SendMessage(response);
        }

        private IDiskBenchmarkService m_benchmarkService = null;
        private ISystemDataService m_systemService = null;

        static Logger logger = LogManager.GetCurrentClassLogger();
    }
}
