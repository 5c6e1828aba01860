/*
 * Sets the system trim status on request through a TrimDriver. OnMessageReceived parses a
 * SystemTrimCommand and echoes it back with Busy, or with InvalidState while a command is still
 * running. Accepted commands go to OnTrimCommandRequest on a background task, which calls
 * SetTrimStatus and sends the same command again with Success or Failed. m_isTaskRunning is set on
 * acceptance and cleared by the task's continuation.
 */
using Google.Protobuf;
using NLog;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;

using SystemMigrator.Message;
using SystemMigrator.SystemSetup;

namespace SystemMigrator.Handlers
{
    using Message = SystemMigrator.Message.Message;

    public class SystemSetupHandler : IMessageHandler
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private bool m_isTaskRunning;
        private TrimDriver m_trimDriver;

        /// <summary>
        /// A null argument makes the handler create its own TrimDriver, so callers pass one only to
        /// supply a different instance.
        /// </summary>
        public SystemSetupHandler(TrimDriver trimDriver = null)
        {
            m_trimDriver = trimDriver ?? new TrimDriver();
        }

        public event SendMessageEventHandler SendMessage;

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId> { MessageId.SystemTrimCommand };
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
                if (message.Id == MessageId.SystemTrimCommand)
                {
                    // Parsing comes before the state check, so a bad payload is only logged and
                    // gets no reply.
                    SystemTrimCommand request = SystemTrimCommand.Parser.ParseFrom(message.Payload);

                    if (m_isTaskRunning == false)
                    {
                        logger.Info("Processing request: {0}", message.Id);

                        // The command itself is the response: Busy is set on it now and the final
                        // status later on the same object.
                        request.ErrorCode = SystemTrimCommand.Types.Error.Busy;
                        m_isTaskRunning = true;
                        // Busy goes out before the worker starts, which changes the request and may end at once.
                        SendResponse(message, request);
                        // The continuation clears the flag however the task ends.
                        Task.Run(() => OnTrimCommandRequest(request)).ContinueWith(task => m_isTaskRunning = false);
                    }
                    else
                    {
                        logger.Error("Request {0} cannot be completed as driver is already in processing mode", message.Id.ToString());
                        request.ErrorCode = SystemTrimCommand.Types.Error.InvalidState;
                        SendResponse(message, request);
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

        private void OnTrimCommandRequest(SystemTrimCommand request)
        {
            logger.Info("Requested to change system trim status to {0}", request.Enabled);

            // The boolean result maps straight to Success or Failed; an exception here escapes the
            // task, so no final reply is sent, though the continuation still clears the flag.
            bool success = m_trimDriver.SetTrimStatus(request.Enabled);
            request.ErrorCode = success ? SystemTrimCommand.Types.Error.Success : SystemTrimCommand.Types.Error.Failed;

            logger.Info("Request processed (SystemTrimCommand), status: {0}", request.ErrorCode.ToString());

            // A new message with the same id carries the final reply, since the incoming one
            // already went out with Busy.
            Message message = new Message(MessageId.SystemTrimCommand);
            SendResponse(message, request);
        }

        /// <summary>
        /// Overwrites the payload of the given message with the serialized command and raises
        /// SendMessage, which must have a subscriber.
        /// </summary>
        private void SendResponse(Message message, Google.Protobuf.IMessage response)
        {
            using (var stream = new MemoryStream())
            {
                response.WriteTo(stream);
                message.Payload = stream.ToArray();
            }
            SendMessage(message);
        }
    }
}
