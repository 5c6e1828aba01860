/*
 * Turns the raw bytes that a NamedPipeServer reports into framed messages, routes each one to the
 * handlers registered for its id, and carries the handlers' outgoing messages back to the pipe.
 * OnDataReceived queues incoming bytes on the pipe's thread. A background task started by Start
 * takes them one at a time, parses a header, waits for the full payload and then posts the message
 * to each handler's own WPF Dispatcher. Connection events are posted to every registered handler
 * in the same way. Outgoing messages arrive through each handler's SendMessage event and are
 * written under one lock, header first and then payload.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using NLog;
using SystemMigrator.Message;
using SystemMigrator.Utils;

namespace SystemMigrator.Communication
{
    public class MessageDispatcher : INamedPipeServerCallback, IDisposable
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private NamedPipeServer m_server;
        /// <summary>
        /// Byte queue between the pipe's receive thread (OnDataReceived) and DispatchTask. Start
        /// creates a new one each time, so bytes left unread from an earlier run are dropped.
        /// </summary>
        private BlockingCollection<byte> m_serverDataQueue;
        private CancellationTokenSource m_dispatchTaskToken;
        private Task m_dispatchTask;
        /// <summary>
        /// Only Start and Stop set this flag. Each of them logs an error, returns false and changes
        /// nothing when called in the wrong state.
        /// </summary>
        private bool m_isTaskRunning;
        /// <summary>
        /// Serializes OnSendMessageRequest so that the header and payload of two handlers' messages
        /// cannot interleave on the pipe.
        /// </summary>
        private object m_sendMessageLock;

        /// <summary>
        /// Holds each handler's Dispatcher, and the handler's callbacks and messages are invoked on
        /// that dispatcher's thread. If a handler is added again with another dispatcher, the first
        /// one is kept.
        /// </summary>
        private Dictionary<IMessageHandler, Dispatcher> m_handlers;
        /// <summary>
        /// Routing table from message id to the handlers that declared it. When an id has no entry,
        /// DispatchTask logs a warning instead of dispatching.
        /// </summary>
        private Dictionary<MessageId, List<IMessageHandler>> m_messageHandlersMap;

        // received message data
        private Message.Message m_message;
        /// <summary>
        /// Holds bytes taken from the queue that the parser has not yet consumed, keeping a partial
        /// header or payload between loop passes.
        /// </summary>
        private FifoBuffer m_messageCache;

        /// <summary>
        /// In Header the parser waits for a complete header; in Payload it waits for
        /// m_message.Length bytes after that header.
        /// </summary>
        private enum ReceiveState
        {
            Header,
            Payload
        }

        private ReceiveState m_receiveState;

        /// <summary>
        /// Returns a read-only snapshot of the registered handlers, which does not reflect later
        /// AddHandler calls.
        /// </summary>
        public IList<IMessageHandler> Handlers
        {
            get { return m_handlers.Keys.ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Only stores the server, and no data flows until Start is called. OnDataReceived is only
        /// called once the server has been given this object as its callback, for example through
        /// SetServerCallback.
        /// </summary>
        public MessageDispatcher(NamedPipeServer server)
        {
            m_handlers = new Dictionary<IMessageHandler, Dispatcher>();
            m_messageHandlersMap = new Dictionary<MessageId, List<IMessageHandler>>();
            m_sendMessageLock = new object();

            m_server = server;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Resets all receive state (cache, queue, parser state and message buffer), then launches
        /// DispatchTask on the thread pool.
        /// </summary>
        public bool Start()
        {
            bool status = true;

            if (!m_isTaskRunning)
            {
                m_messageCache = new FifoBuffer(16384u);
                m_serverDataQueue = new BlockingCollection<byte>();
                m_receiveState = ReceiveState.Header;

                m_message = new Message.Message(MessageId.Invalid);

                m_dispatchTaskToken = new CancellationTokenSource();
                m_dispatchTask = Task.Run(() => DispatchTask());

                m_isTaskRunning = true;
                logger.Info("Message dispatcher is running");
            }
            else
            {
                logger.Error("Message disptacher is already running");
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Cancelling the token makes the blocking Take in DispatchTask throw
        /// OperationCanceledException, which ends its loop. The wait means Stop returns only after
        /// the task has exited.
        /// </summary>
        public bool Stop()
        {
            bool status = true;

            if (m_isTaskRunning)
            {
                // stops the DispatchTask
                m_dispatchTaskToken.Cancel();

                if (!m_dispatchTask.IsCompleted)
                {
                    m_dispatchTask.Wait();
                }

                m_isTaskRunning = false;
                logger.Info("Message dispatcher was stopped");
            }
            else
            {
                logger.Error("Message dispatcher is already stopped");
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Registers the handler for every id in HandledMessages and records dispatcher as the
        /// thread its callbacks run on. The handler is stored and subscribed to SendMessage only
        /// once, even if it handles several ids. Returns true if it was added for at least one id.
        /// A handler that is already registered for all of its ids returns false, and so does an
        /// empty HandledMessages list.
        /// </summary>
        public bool AddHandler(IMessageHandler handler, Dispatcher dispatcher)
        {
            bool status = false;

            foreach (MessageId messageType in handler.HandledMessages())
            {
                // add new entry in map if doesnt already exist
                if (!m_messageHandlersMap.Keys.Contains(messageType))
                {
                    m_messageHandlersMap.Add(messageType, new List<IMessageHandler>());
                }

                // add handler to map's entry
                if (!m_messageHandlersMap[messageType].Contains(handler))
                {
                    m_messageHandlersMap[messageType].Add(handler);

                    // add handler to dictionary if doesnt already exist
                    if (!m_handlers.Keys.Contains(handler))
                    {
                        m_handlers.Add(handler, dispatcher);
                        logger.Debug("New handler object registered {0} [Thread {1}]", handler.Name(), dispatcher.Thread.ManagedThreadId);
                        logger.Debug("New handler object registered {0} [Thread {1}]", handler.Name(), Thread.CurrentThread.ManagedThreadId);

                        // subscribe to its event
                        handler.SendMessage += OnSendMessageRequest;
                    }

                    status = true;
                    logger.Info("Added handler {0} for message type {1}", handler.Name(), messageType.ToString());
                }
                else
                {
                    logger.Error("Handler {0} is already registered for message {1}", handler.Name(), messageType.ToString());
                }
            }

            return status;
        }

        /// <summary>
        /// Posts OnClientConnected to each handler's dispatcher without waiting, so this returns to
        /// the pipe listener before any handler runs.
        /// </summary>
        public void OnClientConnected()
        {
            logger.Debug("Notifying handlers of client connection");

            foreach (var handler in m_handlers)
            {
                handler.Value.InvokeAsync(() => handler.Key.OnClientConnected());
            }
        }

        public void OnClientDisconnected()
        {
            logger.Debug("Notifying handlers of client disconnection");

            foreach (var handler in m_handlers)
            {
                handler.Value.InvokeAsync(() => handler.Key.OnClientDisconnected());
            }
        }

        /// <summary>
        /// Receives the pipe's shared read buffer. Copying the first length bytes into the queue
        /// before returning is what lets the pipe reuse that buffer for its next read.
        /// </summary>
        public void OnDataReceived(byte[] data, uint length)
        {
            // enqueue received data for DispatchTask() to sort it out and dispatch messages where needed
            for (int i = 0; i < length; i++)
            {
                m_serverDataQueue.Add(data[i]);
            }
        }

        /// <summary>
        /// Stops the dispatch task first, so nothing is still taking from the queue when the queue
        /// and the token are disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // stops the DispatchTask
                if (m_isTaskRunning)
                {
                    m_dispatchTaskToken.Cancel();
                    m_dispatchTask.Wait();
                }

                if (m_dispatchTaskToken != null)
                {
                    m_dispatchTaskToken.Dispose();
                }

                if (m_serverDataQueue != null)
                {
                    m_serverDataQueue.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs on whichever thread raised a handler's SendMessage. When the header is not fully
        /// sent, the payload is skipped and the header's result is returned, which is -1 when Send
        /// fails. A message with Length 0 goes out as a header only.
        /// </summary>
        private int OnSendMessageRequest(Message.Message message)
        {
            int totalBytesTransmitted = -1;

            lock (m_sendMessageLock)
            {
                logger.Debug("Sending message {0} with length {1} bytes", message.Id, message.Length);

                totalBytesTransmitted = m_server.Send(message.GenerateHeader(), Message.Message.HeaderSize);
                if (totalBytesTransmitted == Message.Message.HeaderSize)
                {
                    if (message.Length > 0)
                    {
                        totalBytesTransmitted += m_server.Send(message.Payload, (int)message.Length);
                    }
                }
                else
                {
                    logger.Error("Unable to send message");
                }
            }

            return totalBytesTransmitted;
        }

        /// <summary>
        /// This function is the body of the task that processes the message queue and dispatches messages to subscribed handlers
        /// </summary>
        private Task DispatchTask()
        {
            // Scratch space for one 32-bit header word, reused both to peek at the sync word and
            // to read each header field.
            byte[] headerBytes = new byte[4];

            logger.Info("Dispatcher task has started");
            
            // forever run this, until the task receives cancellation
            while (true)
            {
                try
                {
                    // Blocks until a byte arrives or Stop or Dispose cancels the token. Each byte
                    // taken is parsed as far as the cache allows, so a message is dispatched as
                    // soon as its last byte arrives.
                    byte data = m_serverDataQueue.Take(m_dispatchTaskToken.Token);
                    m_messageCache.WriteByte(data);

                    // Loops until neither state can make progress. One new byte can complete a
                    // header, and with a zero-length payload it can complete a whole message in
                    // the same pass.
                    bool moreCycles = true;
                    while (moreCycles)
                    {
                        if (m_receiveState == ReceiveState.Header)
                        {
                            if (m_messageCache.Count >= Message.Message.HeaderSize)
                            {
                                // Peeks instead of reading, so that on a mismatch only one byte is
                                // dropped and the check repeats at the next offset until the sync
                                // word lines up.
                                m_messageCache.Peek(headerBytes, headerBytes.Length);
                                if (LittleEndianBitConverter.BytesToUint(headerBytes) == Message.Message.SyncPattern)
                                {
                                    // The header is read as three little-endian 32-bit words: sync
                                    // pattern, payload length and message id.
                                    m_messageCache.Read(headerBytes, headerBytes.Length);

                                    // get length
                                    m_messageCache.Read(headerBytes, headerBytes.Length);
                                    m_message.Length = LittleEndianBitConverter.BytesToUint(headerBytes);

                                    // get message type
                                    m_messageCache.Read(headerBytes, headerBytes.Length);
                                    m_message.Id = (MessageId)LittleEndianBitConverter.BytesToUint(headerBytes);

                                    // allocate buffer to have enough space to receive the entire message
                                    try
                                    {
                                        // If this allocation fails, the state stays Header. The
                                        // three header words are already consumed, so parsing
                                        // resumes with the bytes after the rejected header.
                                        m_message.Payload = new byte[m_message.Length];
                                        m_receiveState = ReceiveState.Payload;

                                        logger.Debug("New message received [{0}]", m_message.Id.ToString());
                                    }
                                    catch (Exception ex) when (ex is OutOfMemoryException || ex is OverflowException)
                                    {
                                        // a length that cannot be held is a corrupt header: skip it
                                        logger.Error("Message length {0} cannot be received, trying to restore synchronization...", m_message.Length);
                                    }
                                }
                                else
                                {
                                    logger.Error("Incorrect synchronization pattern detected, trying to restore synchronization...");
                                    // Discards a single byte. For example, one junk byte in front
                                    // of a valid frame costs one pass, and the next peek starts at
                                    // the sync word.
                                    m_messageCache.ReadByte();
                                }
                            }
                            else
                            {
                                moreCycles = false;
                            }
                        }

                        // This check runs in the same pass right after a header is parsed, so a
                        // message whose payload is already cached completes without waiting for
                        // another byte.
                        if (m_receiveState == ReceiveState.Payload)
                        {
                            if (m_messageCache.Count >= m_message.Length)
                            {
                                m_messageCache.Read(m_message.Payload, (int)m_message.Length);
                                try
                                {
                                    logger.Debug("Message complete, dispatching... [{0}]", m_message.Id.ToString());
                                    // Handlers get a new Message built from m_message, because the
                                    // next header overwrites m_message's id, length and payload
                                    // while handlers may still be running.
                                    Message.Message dispatchedMessage = new Message.Message(m_message);

                                    // Indexing the map throws KeyNotFoundException for an id that
                                    // no handler declared. The catch below turns that into a
                                    // warning, and the message is dropped.
                                    foreach (IMessageHandler handler in m_messageHandlersMap[m_message.Id])
                                    {
                                        // invoke handler's OnMessageReceived
                                        m_handlers[handler].InvokeAsync(() => handler.OnMessageReceived(dispatchedMessage));
                                    }                                   
                                }
                                catch (KeyNotFoundException)
                                {
                                    logger.Warn("No handler registered for received message [{0}]", m_message.Id.ToString());
                                }

                                // Returns to Header whether or not any handler took the message,
                                // so the next frame is parsed from the following byte.
                                m_receiveState = ReceiveState.Header;
                            }
                            else
                            {
                                moreCycles = false;
                            }
                        }
                    }
                }
                catch (System.OperationCanceledException)
                {
                    logger.Warn("Dispatcher task was interrupted");
                    // Cancellation is the only exception handled here, and it ends the task.
                    break;
                }
            }

            // The body is synchronous; a completed task is returned only so this method fits the
            // Task.Run overload used in Start.
            return Task.CompletedTask;
        }
    }
}
