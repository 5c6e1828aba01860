/*
 * Hosts a single-instance named pipe that serves one client at a time and forwards connection
 * events and received bytes to an INamedPipeServerCallback. Start runs a listener loop on the
 * thread pool. The loop creates the pipe, waits for a client, reads until the client goes away,
 * closes the pipe and starts over. Send writes to the currently connected client from the caller's
 * thread. Stop cancels two tokens: the read token disconnects the pipe to end reading, and the
 * listen token ends the wait for the next client, after which Stop waits for the loop to finish.
 */
using System;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace SystemMigrator.Communication
{
    public class NamedPipeServer : IDisposable
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Serves as the pipe's in and out buffer sizes, as the largest chunk Send writes at once
        /// and as the largest read.
        /// </summary>
        public static readonly int PipeBufferSize = 8192;

        /// <summary>
        /// Replaced by a new stream on each pass of the listener loop, so Send and the read-token
        /// callback act on whichever stream is current.
        /// </summary>
        private NamedPipeServerStream m_namedPipeStream;
        private INamedPipeServerCallback m_serverCallback;
        private bool m_isRunning;
        private Task m_serverTask;

        /// <summary>
        /// Cancelling this token aborts WaitForConnectionAsync, which ends the listener loop.
        /// </summary>
        private CancellationTokenSource m_listenToken;
        /// <summary>
        /// Cancelling this token disconnects the pipe through the callback registered in
        /// ClientReceptionTask, which ends the current read.
        /// </summary>
        private CancellationTokenSource m_readToken;

        /// <summary>
        /// Shared by every read, so its contents are valid only until the callback's OnDataReceived
        /// returns.
        /// </summary>
        private byte[] m_readBuffer;

        public string ServerName { get; private set; }

        /// <summary>
        /// The callback may be null here and set later through SetServerCallback. While it is null,
        /// connections and data are accepted but not reported.
        /// </summary>
        public NamedPipeServer(INamedPipeServerCallback callback = null)
        {
            m_serverCallback = callback;
            m_isRunning = false;
            m_readBuffer = new byte[PipeBufferSize];
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void SetServerCallback(INamedPipeServerCallback callback)
        {
            m_serverCallback = callback;
        }

        /// <summary>
        /// Creates fresh tokens on each call, so a stopped server can be started again. Returns
        /// false if the server is already running.
        /// </summary>
        public bool Start(string serverName)
        {
            if (!m_isRunning)
            {
                m_listenToken = new CancellationTokenSource();
                m_readToken = new CancellationTokenSource();
                ServerName = serverName;

                m_serverTask = Task.Run(() => ClientListenerTask());

                m_isRunning = true;
                logger.Info("NamedPipe server is running [{0}]", serverName);
            }
            else
            {
                logger.Error("NamedPipe server is already running");
                return false;
            }
            
            return m_isRunning;
        }

        /// <summary>
        /// The read token is cancelled before the listen token. The disconnect ends reception, the
        /// loop closes the pipe and reports the disconnect, and the next WaitForConnectionAsync
        /// sees the cancelled listen token and ends the loop.
        /// </summary>
        public bool Stop()
        {
            bool status = true;

            logger.Info("NamedPipe server is requested to stop");

            if (m_isRunning)
            {
                m_readToken.Cancel();
                m_listenToken.Cancel();

                if (!m_serverTask.IsCompleted)
                {
                    m_serverTask.Wait();
                }

                m_isRunning = false;
                logger.Info("NamedPipe server is now stopped");
            }
            else
            {
                logger.Error("NamedPipe server is not running");
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Splits data into writes of at most PipeBufferSize bytes; for example, 20000 bytes go out
        /// as 8192, 8192 and 3616, and 20000 is returned. Returns -1 when the server is not
        /// running, no client is connected, or a write throws. A length of 0 writes nothing and
        /// returns 0.
        /// </summary>
        public virtual int Send(byte[] data, int length)
        {
            int totalBytes = 0;

            if (m_isRunning && m_namedPipeStream.IsConnected)
            {
                int bytesRemaining = length;
                int offset = 0;

                try
                {
                    while (bytesRemaining != 0)
                    {
                        int bytesToWrite = (bytesRemaining > PipeBufferSize) ? PipeBufferSize : bytesRemaining;
                        m_namedPipeStream.Write(data, offset, bytesToWrite);

                        totalBytes += bytesToWrite;
                        offset += bytesToWrite;
                        bytesRemaining -= bytesToWrite;
                    }

                    logger.Debug("Send {0} bytes over pipe", totalBytes);
                }
                catch (Exception ex)
                {
                    logger.Error("Failed to write data to NamedPipe: {0}", ex.Message);
                    totalBytes = -1;
                }
            }
            else
            {
                logger.Warn("Requested to send data over NamedPipe while server is not running or no client connected");
                totalBytes = -1;
            }

            return totalBytes;
        }

        /// <summary>
        /// Stops the listener loop before disposing the tokens, because the loop and the read-token
        /// callback use them while running.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_isRunning)
                {
                    m_readToken.Cancel();
                    m_listenToken.Cancel();
                    m_serverTask.Wait();
                }

                if (m_listenToken != null)
                {
                    m_listenToken.Dispose();
                }

                if (m_readToken != null)
                {
                    m_readToken.Dispose();
                }
            }
        }

        /// <summary>
        /// The inner catch handles only IOException. Any other exception, including the
        /// OperationCanceledException from a cancelled wait, goes to the outer catch, which only
        /// logs and ends the loop.
        /// </summary>
        private async Task ClientListenerTask()
        {
            try
            {
                while (true)
                {
                    try
                    {
                        // The access rule grants read and write to authenticated users. With a
                        // maximum of one server instance, only one client can be connected at a
                        // time.
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        {
                            PipeSecurity security = new PipeSecurity();
                            security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null), PipeAccessRights.ReadWrite, AccessControlType.Allow));

                            m_namedPipeStream = new NamedPipeServerStream(ServerName, PipeDirection.InOut, 1,
                                PipeTransmissionMode.Message, PipeOptions.WriteThrough | PipeOptions.Asynchronous,
                                PipeBufferSize, PipeBufferSize, security);
                        }
                        else
                        {
                            // Mono supports neither Message mode nor a PipeSecurity: Byte mode without the ACL.
                            m_namedPipeStream = new NamedPipeServerStream(ServerName, PipeDirection.InOut, 1,
                                PipeTransmissionMode.Byte, PipeOptions.WriteThrough | PipeOptions.Asynchronous,
                                PipeBufferSize, PipeBufferSize);
                        }

                        logger.Info("NamedPipe Server is waiting for a connection");

                        await m_namedPipeStream.WaitForConnectionAsync(m_listenToken.Token);
                        logger.Info("New client connection established");

                        if (m_serverCallback != null)
                        {
                            m_serverCallback.OnClientConnected();
                        }

                        // do client receive operations synchronous, before handling more connections
                        await ClientReceptionTask();
                    }
                    catch (System.IO.IOException)
                    {
                        // expected exception when calling WaitForConnectionAsync
                        // it is thrown when a client connects while no server instance is waiting
                    }

                    // Reached after the client leaves or after an IOException, so the current
                    // stream is closed before the next pass creates a new one.
                    m_namedPipeStream.Close();

                    logger.Info("Client disconnected");
                    if (m_serverCallback != null)
                    {
                        m_serverCallback.OnClientDisconnected();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn("NamedPipe Server was interrupted: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Reads until the pipe returns zero bytes or the read throws. Each chunk goes to the
        /// callback synchronously before the next read, so the callback sees chunks in arrival
        /// order.
        /// </summary>
        private async Task ClientReceptionTask()
        {
            int bytesRead = 0;

            // A new callback is registered for each connection. It swallows
            // InvalidOperationException thrown by Disconnect.
            m_readToken.Token.Register(() => {
                // we call Disconnect() manually, as the ReadAsync() is not canceled by simple cancellation token
                try
                {
                    m_namedPipeStream.Disconnect();
                }
                catch (InvalidOperationException)
                {
                }
            });

            while (true)
            {
                try
                {
                    bytesRead = await m_namedPipeStream.ReadAsync(m_readBuffer, 0, m_readBuffer.Length, m_readToken.Token);
                    logger.Debug("{0} bytes received from pipe", bytesRead);

                    if (bytesRead > 0)
                    {
                        if (m_serverCallback != null)
                        {
                            m_serverCallback.OnDataReceived(m_readBuffer, (uint)bytesRead);
                        }

                        continue;
                    }
                    else
                    {
                        // zero bytes read are received when server pipe is disconnected (using .Disconnect())
                        logger.Info("NamedPipe connection has been closed");
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // read was interrupted due to pipe disconnect
                    if (m_readToken.IsCancellationRequested)
                    {
                        logger.Info("NamedPipe connection was interrupted by server");
                        break;
                    }
                    else
                    {
                        logger.Error("Unexpected exception: {0}", ex.Message);
                        break;
                    }
                }
            }
        }
    }
}
