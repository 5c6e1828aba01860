/*
 * Copies the configured base log file and the top-level archive files matching "*.log" into a
 * directory named by the request, then reports the outcome. OnMessageReceived parses the request
 * and replies at once with Busy, or with InvalidState if a copy is already under way. Accepted
 * requests go to OnCopyLogFileRequest on a background task, which sends a second response with the
 * final status, the base file name and the number of files copied. The m_isTaskRunning flag is
 * shared by the receive path and the task continuation, which clears it. SendResponse serializes
 * each response into a CopyLogFileResponse message and raises SendMessage.
 */
using Google.Protobuf;
using NLog;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

using SystemMigrator.Message;

namespace SystemMigrator.Handlers
{
    using Message = SystemMigrator.Message.Message;

    public class LoggerInfoHandler : IMessageHandler
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set when a request is accepted and cleared by the continuation when the copy task
        /// finishes, whether it completes or throws; while it is set, new requests get
        /// InvalidState.
        /// </summary>
        private bool m_isTaskRunning;
        /// <summary>
        /// The full file name is kept for the copy, and the name without extension becomes
        /// LogFileBaseName, so "C:\logs\service.log" reports "service".
        /// </summary>
        private string m_loggerBaseFilePath;
        /// <summary>
        /// Scanned only at its top level, and only if it exists; a missing directory means only the
        /// base file is copied.
        /// </summary>
        private string m_loggerArchiveDirectory;

        public LoggerInfoHandler(string loggerBaseFilePath, string loggerArchiveDirectory)
        {
            m_loggerBaseFilePath = loggerBaseFilePath;
            m_loggerArchiveDirectory = loggerArchiveDirectory;

            logger.Debug("Base log file path: {0}", m_loggerBaseFilePath);
            logger.Debug("Arhchive log directory path: {0}", m_loggerArchiveDirectory);
        }

        public event SendMessageEventHandler SendMessage;

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId> { MessageId.CopyLogFileRequest };
        }

        public string Name()
        {
            return GetType().Name;
        }

        public void OnClientConnected()
        {
        }

        public void OnClientDisconnected()
        {
        }

        public void OnMessageReceived(Message message)
        {
            try
            {
                if (message.Id == MessageId.CopyLogFileRequest)
                {
                    CopyLogFilesResponse response = new CopyLogFilesResponse();
                    // Parsing happens before the busy check, so a malformed payload is logged with
                    // a hex dump in the catch below and gets no response at all.
                    CopyLogFilesRequest request = CopyLogFilesRequest.Parser.ParseFrom(message.Payload);

                    if (m_isTaskRunning == false)
                    {
                        logger.Info("Processing request: {0}", message.Id);

                        // Busy here means accepted; the flag is claimed before replying, so a
                        // request arriving meanwhile gets InvalidState.
                        response.ErrorCode = CopyLogFilesResponse.Types.Error.Busy;
                        m_isTaskRunning = true;
                    }
                    else
                    {
                        logger.Error("Request {0} cannot be completed as task is already running", message.Id.ToString());
                        response.ErrorCode = CopyLogFilesResponse.Types.Error.InvalidState;
                    }
                    // The immediate reply echoes the destination with an empty base name and a
                    // count of zero, because nothing has been copied yet.
                    response.DestinationDirectory = request.DestinationDirectory;
                    response.LogFileBaseName = string.Empty;
                    response.LogFilesCopied = 0;
                    SendResponse(response);
                    // The copy starts once Busy is sent, so its result always comes after it.
                    if (response.ErrorCode == CopyLogFilesResponse.Types.Error.Busy)
                    {
                        // The continuation runs on any completion of the task, so the flag is
                        // cleared even if the copy throws.
                        Task.Run(() => OnCopyLogFileRequest(request)).ContinueWith(task => m_isTaskRunning = false);
                    }
                }
                else
                {
                    logger.Error("Unhandled message type: {0}", message.Id);
                }
            }
            catch (Google.Protobuf.InvalidProtocolBufferException e)
            {
                logger.Error("Error while trying to parse a message [{0}], payload: {1}", e.Message, BitConverter.ToString(message.Payload));
            }
        }

        private void OnCopyLogFileRequest(CopyLogFilesRequest request)
        {
            logger.Info("Requested to copy service log files to {0}", request.DestinationDirectory);
            CopyLogFilesResponse response = new CopyLogFilesResponse();
            // Status stays Failed unless every copy succeeds; after an exception the count keeps
            // what was done, e.g. base file and one archive file copied, then the next fails,
            // reports Failed with 2.
            response.ErrorCode = CopyLogFilesResponse.Types.Error.Failed;
            uint filesCopied = 0;
            string logFileBaseName = string.Empty;
            try
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(m_loggerBaseFilePath);
                // The true argument overwrites a file of the same name already in the destination.
                System.IO.File.Copy(m_loggerBaseFilePath, System.IO.Path.Combine(request.DestinationDirectory, fileInfo.Name), true);
                // Set only after the base copy succeeds, so a failure there reports an empty name
                // and a count of 0.
                logFileBaseName = System.IO.Path.GetFileNameWithoutExtension(fileInfo.Name);
                filesCopied++;
                logger.Debug("Copied base log file: {0}", m_loggerBaseFilePath);

                if (System.IO.Directory.Exists(m_loggerArchiveDirectory))
                {
                    foreach(string logFile in System.IO.Directory.EnumerateFiles(m_loggerArchiveDirectory, "*.log", System.IO.SearchOption.TopDirectoryOnly))
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(logFile);
                        System.IO.File.Copy(fi.FullName, System.IO.Path.Combine(request.DestinationDirectory, fi.Name), true);
                        filesCopied++;
                        logger.Debug("Copied archive log file: {0}", fi.FullName);
                    }
                }
                response.ErrorCode = CopyLogFilesResponse.Types.Error.Success;
                logger.Info("Log files were copied to destination directory, total {0}", filesCopied);
            }
            catch(Exception e)
            {
                response.ErrorCode = CopyLogFilesResponse.Types.Error.Failed;
                logger.Error(e, "Unable to complete log file copy operation");
            }

            // These fields are filled whatever the outcome, so the client always learns how far
            // the copy got.
            response.DestinationDirectory = request.DestinationDirectory;
            response.LogFileBaseName = logFileBaseName;
            response.LogFilesCopied = filesCopied;

            logger.Info("Request processed (CopyLogFiles), status: {0}", response.ErrorCode.ToString());
            SendResponse(response);
        }

        /// <summary>
        /// Each call builds a fresh message with the response id, so the Busy and final replies are
        /// independent; SendMessage must have a subscriber before any request arrives.
        /// </summary>
        private void SendResponse(CopyLogFilesResponse response)
        {
            Message message = new Message(MessageId.CopyLogFileResponse);
            using (var stream = new System.IO.MemoryStream())
            {
                response.WriteTo(stream);
                message.Payload = stream.ToArray();
            }
            SendMessage(message);
        }
    }
}
