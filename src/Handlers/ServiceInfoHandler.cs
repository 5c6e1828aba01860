/*
 * Answers a Version request with a Version message holding the product major, minor and build
 * numbers read from the file version information of the running assembly; any other message ID is
 * only logged.
 */
using Google.Protobuf;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using SystemMigrator.Message;

namespace SystemMigrator.Handlers
{
    /// <summary>
    /// Stateless apart from its logger, so connect and disconnect need no handling.
    /// </summary>
    public class ServiceInfoHandler : IMessageHandler
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public event SendMessageEventHandler SendMessage;

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId>()
         {
            MessageId.Version
         };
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

        public void OnMessageReceived(Message.Message message)
        {
            try
            {
                if (message.Id == MessageId.Version)
                {
                    logger.Info("Version request received");

                    Message.Version version = new Message.Version();

                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                    version.Major = (uint)fileVersionInfo.ProductMajorPart;
                    version.Minor = (uint)fileVersionInfo.ProductMinorPart;
                    version.Build = (uint)fileVersionInfo.ProductBuildPart;

                    // The reply reuses the Version message ID, so the client matches it to its
                    // request by ID.
                    Message.Message response = new Message.Message(MessageId.Version);
                    using (MemoryStream stream = new MemoryStream())
                    {
                        version.WriteTo(stream);

                        // The protobuf-serialized Version becomes the message payload before
                        // sending.
                        response.Payload = stream.ToArray();
                    }

                    SendMessage(response);
                }
                else
                {
                    logger.Error("Unhandled message type: {0}", message.Id);
                }
            }
            catch (Google.Protobuf.InvalidProtocolBufferException ex)
            {
                logger.Error("Error while trying to parse a message [{0}], payload: {1}", ex.Message, BitConverter.ToString(message.Payload));
            }
        }
    }
}
