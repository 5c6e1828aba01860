/*
 * Serves disk-analysis requests for a single request id, either the file-type request or the
 * migration-filter request, and turns their Start, Stop and Report actions into calls on the
 * analyze service. Each request is answered with a FileTypeStructure on the matching response id.
 * A Start that launches an analysis is answered Busy and starts a one-second auto-reset timer.
 * Each timer tick then sends a progress report, until a tick or the service's finished event finds
 * the analysis no longer running, stops the timer and sends the last report. m_analyzedDisk and
 * m_analyzedPartition are set by an accepted start and decide which drive a report names and what
 * progress is measured against. Report sending from the timer thread and from the finish handler
 * is serialized by m_reportLock.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Timers;
using Alphaleonis.Win32.Filesystem;
using Google.Protobuf;
using NLog;

using SystemMigrator.SystemInfo;
using SystemMigrator.Message;

namespace SystemMigrator.Handlers
{
    public class DiskAnalyzeHandler : IMessageHandler, IDisposable
    {
        public event SendMessageEventHandler SendMessage;

        /// <summary>
        /// requestId chooses the request/response pair this instance serves. Any other id sets both
        /// to Invalid, so HandledMessages returns an empty list and no request is processed.
        /// </summary>
        public DiskAnalyzeHandler(ISystemDataService systemService, IDiskAnalyzeService analyzeService, MessageId requestId = MessageId.FileTypeRequest)
        {
            m_systemService = systemService;

            m_analyzeService = analyzeService;
            // The finished event is what lets a completed analysis send its final report without
            // waiting for the next tick.
            m_analyzeService.DiskAnalyzeFinished += OnDiskAnalyzeFinished;

            m_requestId = requestId;
            if (m_requestId == MessageId.FileTypeRequest)
            {
                m_responseId = MessageId.FileTypeResponse;
                logger.Info("Disk analyze handler created for message: {0}", requestId);
            }
            else if (m_requestId == MessageId.MigrationFilterTypeRequest)
            {
                m_responseId = MessageId.MigrationFilterTypeResponse;
                logger.Info("Disk analyze handler created for message: {0}", requestId);
            }
            else
            {
                m_requestId = MessageId.Invalid;
                m_responseId = MessageId.Invalid;
                logger.Error("Disk analyze handler cannot be registered for specified message: {0}", requestId);
            }

            // The timer is created stopped. It is started only after a Busy reply is sent, and
            // System.Timers.Timer raises Elapsed on a thread-pool thread, not on the caller's
            // thread.
            m_reportGenerationTimer = new Timer(1000);
            m_reportGenerationTimer.AutoReset = true;
            m_reportGenerationTimer.Elapsed += GenerateAnalyzeReport;
        }

        public List<MessageId> HandledMessages()
        {
            List<MessageId> requests = new List<MessageId>();
            if (m_requestId != MessageId.Invalid) requests.Add(m_requestId);
            return requests;
        }

        public string Name()
        {
            return GetType().Name;
        }

        public void OnClientConnected()
        {
        }

        /// <summary>
        /// Disconnect does not stop the timer. If the service then reports the analysis as not in
        /// progress, the next tick stops the timer and sends one last report.
        /// </summary>
        public void OnClientDisconnected()
        {
            if (m_analyzeService.IsDiskAnalyzeInProgress())
                m_analyzeService.StopAnalyze();
        }

        public void OnMessageReceived(Message.Message message)
        {
            try
            {
                if (message.Id == m_requestId)
                {
                    // A malformed payload makes ParseFrom throw InvalidProtocolBufferException.
                    // The catch below logs it, and no reply is sent.
                    FileTypeStructureRequest request = FileTypeStructureRequest.Parser.ParseFrom(message.Payload);
                    logger.Info("File type request received for disk {0}, partition {1}", request.DriveId, request.PartitionId);

                    // InvalidState stays the result for any action value other than Start, Stop or
                    // Report.
                    FileTypeStructure.Types.Error error = FileTypeStructure.Types.Error.InvalidState;
                    if (request.Action == FileTypeStructureRequest.Types.Action.Start)
                    {
                        error = OnDiskAnalyzeStartRequest(request);
                    }
                    else if (request.Action == FileTypeStructureRequest.Types.Action.Stop)
                    {
                        error = OnDiskAnalyzeStopRequest();
                    }
                    else if (request.Action == FileTypeStructureRequest.Types.Action.Report)
                    {
                        // A Report is answered only for the drive of the last accepted start.
                        // While the timer runs it is answered Busy, because periodic reports are
                        // already being sent; otherwise it is answered Success with a one-off
                        // snapshot of the service's current results.
                        if (m_analyzedDisk == null || request.DriveId != m_analyzedDisk.Id)
                            error = FileTypeStructure.Types.Error.NoDataAvailable;
                        else if (m_reportGenerationTimer.Enabled)
                            error = FileTypeStructure.Types.Error.Busy;
                        else
                            error = FileTypeStructure.Types.Error.Success;
                    }
                    
                    // Success, Interrupted and Busy send a full report for m_analyzedDisk, which
                    // each of those paths has set. Any other code sends only DriveId and
                    // ErrorCode, with Finished false and Progress 0. For example, a Start for an
                    // unknown drive gives NoDrive and that bare reply.
                    switch(error)
                    {
                        case FileTypeStructure.Types.Error.Success:
                        case FileTypeStructure.Types.Error.Interrupted:
                        case FileTypeStructure.Types.Error.Busy:
                            logger.Info("File type request processed [{0}]", request.Action.ToString());
                            SendDiskAnalyzeReport(error);
                            // Reports start once Busy is sent, so the final report always comes after it.
                            if (error == FileTypeStructure.Types.Error.Busy)
                                m_reportGenerationTimer.Start();
                            break;
                        default:
                            logger.Warn("Unable to complete file type request [{0}]: {1}", request.Action.ToString(), error.ToString());
                            var errorResponse = new FileTypeStructure();
                            errorResponse.DriveId = request.DriveId;
                            errorResponse.ErrorCode = error;
                            errorResponse.Finished = false;
                            errorResponse.Progress = 0;
                            SendResponse(errorResponse);
                            break;
                    }
                    
                }
                else
                {
                    logger.Error("Unhandled message type: {0}", message.Id);
                }
            }
            catch (Google.Protobuf.InvalidProtocolBufferException ex)
            {
                // BitConverter.ToString logs the raw payload as hyphen-separated hex bytes.
                logger.Error("Error while trying to parse a message [{0}], payload: {1}", ex.Message, BitConverter.ToString(message.Payload));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_reportGenerationTimer != null)
            {
                m_reportGenerationTimer.Dispose();
            }
        }

        /// <summary>
        /// A new start is refused with InvalidState while the service reports an analysis in
        /// progress, so a running analysis is never restarted or retargeted.
        /// </summary>
        FileTypeStructure.Types.Error OnDiskAnalyzeStartRequest(FileTypeStructureRequest request)
        {
            FileTypeStructure.Types.Error error;

            if (m_analyzeService.IsDiskAnalyzeInProgress()) // non-finished analyzing is in progress
            {
                error = FileTypeStructure.Types.Error.InvalidState;
            }
            else // new analyzing is required
            {
                logger.Info("Starting disk analyze process...");
                error = StartDiskAnalyze(request);
            }

            return error;
        }

        /// <summary>
        /// Stop is valid only when a target disk exists and an analysis is running. It returns
        /// Interrupted, which sends an immediate report. The timer is disabled first, so
        /// OnDiskAnalyzeFinished sends nothing for this stop and no tick adds a report after it.
        /// </summary>
        FileTypeStructure.Types.Error OnDiskAnalyzeStopRequest()
        {
            FileTypeStructure.Types.Error error = FileTypeStructure.Types.Error.Interrupted;
            
            if (m_analyzedDisk != null && m_analyzeService.IsDiskAnalyzeInProgress())
            {
                logger.Info("Stoping disk analyze process...");
                m_reportGenerationTimer.Stop(); // stop sending reports during stopping
                m_analyzeService.StopAnalyze();
            }
            else // no analyzing in progress
            {
                error = FileTypeStructure.Types.Error.InvalidState;
            }

            return error;
        }

        /// <summary>
        /// Validates the drive and partition, stores the target, reloads the service's type filters
        /// from the request and starts the service. It returns Busy on a successful start, which
        /// starts the timer; NoDrive or NoPartition on a bad target; ConfigError if any filter is
        /// rejected; and InvalidState if the service refuses to start.
        /// </summary>
        FileTypeStructure.Types.Error StartDiskAnalyze(FileTypeStructureRequest request)
        {
            FileTypeStructure.Types.Error error = FileTypeStructure.Types.Error.Busy;
            var disks = m_systemService.DiskData();
            bool success = true;

            if (!disks.ContainsKey(request.DriveId))
            {
                error = FileTypeStructure.Types.Error.NoDrive;
            }
            else if (request.PartitionId != -1 && !disks[request.DriveId].PartitionTable.ContainsKey((UInt32)request.PartitionId))
            {
                error = FileTypeStructure.Types.Error.NoPartition;
            }
            else
            {
                m_analyzedDisk = disks[request.DriveId];
                // Filters from the previous request are cleared, so the results cover only this
                // request's types.
                m_analyzeService.ClearFileTypes();

                foreach (var fileType in request.Types_)
                {
                    // A non-empty Extensions value takes precedence and Paths is then ignored. For
                    // example, " .jpg, .png,," splits with empty entries removed and is trimmed to
                    // ".jpg" and ".png".
                    if (!String.IsNullOrEmpty(fileType.Extensions))
                    {
                        string[] splittedTypes = fileType.Extensions.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToArray();
                        // Using &= keeps success false once any type fails, while the remaining
                        // types are still passed to the service.
                        success &= m_analyzeService.AddFileTypeWithExtensionFilter((int)fileType.TypeId, splittedTypes);

                        logger.Debug("Type {0}, extensions {1}", fileType.TypeId, fileType.Extensions);
                    }
                    else
                    {
                        string[] splittedPaths = fileType.Paths.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToArray();
                        success &= m_analyzeService.AddFileTypeWithPathFilter((int)fileType.TypeId, splittedPaths);

                        logger.Debug("Type {0}, paths {1}", fileType.TypeId, fileType.Paths);
                    }
                }

                if (success) // all fileTypes were successfully added
                {
                    if (request.PartitionId != -1) // single partition analysis
                    {
                        logger.Info("Analyzing single partition: {0}", request.PartitionId);
                        // m_analyzedPartition is null for whole-drive analysis. Reports use that
                        // to choose the PartitionId value and the used-bytes figure that progress
                        // is divided by.
                        m_analyzedPartition = disks[request.DriveId].PartitionTable[(uint)request.PartitionId];
                        success = m_analyzeService.StartDiskAnalyze(m_analyzedPartition);
                    }
                    else // entire drive analysis
                    {
                        logger.Info("Analyzing all mounted partitions");
                        m_analyzedPartition = null;
                        success = m_analyzeService.StartDiskAnalyze(m_analyzedDisk);
                    }

                    // On a refused start m_analyzedDisk stays set, so later Report requests for
                    // this drive pass the drive check.
                    if (!success)
                        error = FileTypeStructure.Types.Error.InvalidState;
                }
                else // error while processing file types
                {
                    // no analysis runs, so no report is available for this drive
                    m_analyzedDisk = null;
                    error = FileTypeStructure.Types.Error.ConfigError;
                }
                
            }

            return error;
        }

        private void OnDiskAnalyzeFinished(object source, Dictionary<int, long> result)
        {
            // Enabled is false when a stop request ended the analysis, so only a normal finish
            // sends the final report from here. GenerateAnalyzeReport itself re-checks Enabled
            // under the lock.
            if (m_reportGenerationTimer.Enabled) // if it's a normal finish
            {
                logger.Info("Disk analyze service has finished processing");
                GenerateAnalyzeReport(null, null);
            }
        }

        private void SendDiskAnalyzeReport(FileTypeStructure.Types.Error error)
        {
            logger.Debug("Generating analyze report");

            var structure = new FileTypeStructure();
            structure.DriveId = m_analyzedDisk.Id;
            // For a whole-drive analysis, UInt32.MaxValue cast to int in the default unchecked
            // context becomes -1. That matches the request's whole-drive convention.
            structure.PartitionId = (int)(m_analyzedPartition == null ? UInt32.MaxValue : m_analyzedPartition.Id);
            structure.Finished = m_analyzeService.HasDiskAnalyzeCompleted();
            structure.ErrorCode = error;

            // Each dictionary entry is a file-type id with its byte total, copied into one
            // FileTypeInfo per type.
            Dictionary<int, long> report = m_analyzeService.DiskAnalyzeResults();
            foreach (var type in report)
            {
                structure.Type.Add(new FileTypeStructure.Types.FileTypeInfo { TypeId = (uint)type.Key, Size = (ulong)type.Value });
            }

            if (structure.Finished)
            {
                structure.Progress = 1f;
            }
            else
            {
                // Progress is the sum of the per-type byte totals divided by the used bytes of the
                // partition, or of the disk for a whole-drive analysis. For example, 30 GB counted
                // of 120 GB used gives 0.25. The cap keeps an unfinished analysis below 1, so 1
                // means Finished. Zero used bytes gives 0 instead of dividing.
                long sum = report.Values.Sum();
                ulong used = m_analyzedPartition == null ? m_analyzedDisk.Used : m_analyzedPartition.Used;
                
                if (used != 0) {
                    structure.Progress = (float)sum / used;
                    structure.Progress = Math.Min(structure.Progress, 0.999999f);
                }
                else
                    structure.Progress = 0;
            }

            SendResponse(structure);
        }

        /// <summary>
        /// Sends on the response id chosen in the constructor, so both request kinds share this
        /// serialization.
        /// </summary>
        private void SendResponse(FileTypeStructure response)
        {
            Message.Message message = new Message.Message(m_responseId);
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                response.WriteTo(stream);
                message.Payload = stream.ToArray();
            }
            SendMessage(message);
        }

        /// <summary>
        /// Runs both from the timer's Elapsed event and from OnDiskAnalyzeFinished, which passes
        /// null arguments.
        /// </summary>
        private void GenerateAnalyzeReport(object sender, ElapsedEventArgs e)
        {
            // The finish handler and a timer tick may come at once: one sends, and once the timer
            // is stopped nothing more is sent.
            lock (m_reportLock)
            {
                if (!m_reportGenerationTimer.Enabled)
                    return;

                // Stopping the timer here makes this call the last report. Every later tick or
                // finish call then returns at the Enabled check above.
                if (!m_analyzeService.IsDiskAnalyzeInProgress())
                    m_reportGenerationTimer.Stop();

                FileTypeStructure.Types.Error error;
                if (!m_analyzeService.IsDiskAnalyzeInProgress() && !m_analyzeService.HasDiskAnalyzeCompleted()) // analysis stopped by user
                    error = FileTypeStructure.Types.Error.Interrupted;
                else if (m_analyzeService.IsDiskAnalyzeInProgress()) // analysis still running
                    error = FileTypeStructure.Types.Error.Busy;
                else
                    error = FileTypeStructure.Types.Error.Success;

                SendDiskAnalyzeReport(error);
            }
        }
        

        private ISystemDataService m_systemService = null;
        private IDiskAnalyzeService m_analyzeService = null;

        private MessageId m_requestId;
        private MessageId m_responseId;

        /// <summary>
        /// Target of the last accepted start. It is null before any start passes validation, and
        /// again after a ConfigError.
        /// </summary>
        private Disk m_analyzedDisk = null;
        private Partition m_analyzedPartition = null;

        private Timer m_reportGenerationTimer = null;
        /// <summary>
        /// Lock object used only by GenerateAnalyzeReport.
        /// </summary>
        private object m_reportLock = new object();

        static Logger logger = LogManager.GetCurrentClassLogger();

    }
}
