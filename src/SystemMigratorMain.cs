using NLog;
using System.Diagnostics.CodeAnalysis;
using SystemMigrator.Communication;
using SystemMigrator.Service;

namespace SystemMigrator
{
    /// <summary>
    /// Class that starts and stops all service components
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SystemMigratorMain
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Server to handle all incoming client requests
        /// </summary>
        private static NamedPipeServer m_server;

        /// <summary>
        /// Dispathcher to handle all requests and dispatch them to approriate actions
        /// </summary>
        private static MessageDispatcher m_dispatcher;

        /// <summary>
        /// Engine to perform all operations
        /// </summary>
        private static ServiceEngine m_serviceEngine;

        /// <summary>
        /// Start method
        /// </summary>
        /// <param name="args">Input arguments</param>
        public static void Start(string[] args)
        {
            // Create all classes
            m_server = new NamedPipeServer(null);
            // The dispatcher holds the server so it can answer clients, and the server calls back
            // into the dispatcher, so both must exist before either starts.
            m_dispatcher = new MessageDispatcher(m_server);
            m_serviceEngine = new ServiceEngine();

            // Add references
            m_server.SetServerCallback(m_dispatcher);

            // Create Engine and start all threads
            m_serviceEngine.CreateEngine(m_dispatcher);
            
            // Start Server
            m_dispatcher.Start();
            // The pipe opens only after the engine and dispatcher are running, so no request can
            // arrive before something is ready to handle it.
            m_server.Start("SystemMigratorServer");

            logger.Info("Service started");
        }

        /// <summary>
        /// Stop method
        /// </summary>
        public static void Stop()
        {
            // The server stops first so no new requests reach the dispatcher while its threads and
            // the engine are being torn down.
            m_server.Stop();

            // Stop all threads
            m_dispatcher.Stop();
            // The engine is deleted only after the dispatcher has stopped handing it work.
            m_serviceEngine.DeleteEngine();

            // Destroy components
            m_serviceEngine.Dispose();

            logger.Info("Service stopped");
        }
    }
}
