/*
 * Sets up the back end that answers messages. CreateEngine starts a dedicated thread running a WPF
 * Dispatcher loop, creates single shared instances of the services and drivers, and then builds
 * the message handlers. Each handler is registered with the MessageDispatcher together with that
 * thread's Dispatcher. Handlers that receive the same service share its state. CreateEngine must
 * run before DeleteEngine. Dispose releases the disposable services, the registry driver and any
 * handlers still in the list.
 */
using NLog;
using SystemMigrator.Communication;
using SystemMigrator.Handlers;
using SystemMigrator.Message;
using SystemMigrator.Migration;
using SystemMigrator.Smart;
using SystemMigrator.SystemBootability;
using SystemMigrator.SystemInfo;
using SystemMigrator.SystemSetup;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Windows.Threading;

namespace SystemMigrator.Service
{
    [ExcludeFromCodeCoverage]
    public class ServiceEngine : IDisposable
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This service is passed to nine of the thirteen handlers and to DiskPartService.
        /// </summary>
        private ISystemDataService m_systemService;
        private ISmartDataService m_smartService;
        private IDiskBenchmarkService m_benchmarkService;
        private IDiskAnalyzeService m_analyzeService;

        private IMigrationService m_migrationService;
        private IPartitioningService m_diskPartService;

        private ShadowCopyDriver m_shadowCopyDriver;
        private DiskPartDriver m_diskPartDriver;
        private BcdDriver m_bcdDriver;
        private RegistryMountTableDriver m_registryDriver;

        /// <summary>
        /// CreateHandlers fills this list, and it also keeps handlers whose registration failed.
        /// </summary>
        private List<IMessageHandler> m_handlers;
        /// <summary>
        /// Null until CreateEngine runs; once started, this thread hosts the Dispatcher loop used
        /// by every handler.
        /// </summary>
        private Thread m_handlerThread = null;
        
        public void CreateEngine(MessageDispatcher dispatcher)
        {
            // CreateEngine blocks on this until the new thread's Dispatcher exists.
            // Dispatcher.FromThread returns null for a thread that has none yet, and
            // CreateHandlers needs the real one.
            ManualResetEvent threadStarted = new ManualResetEvent(false);
            m_handlerThread = new Thread(() =>
            {
                LogManager.GetCurrentClassLogger().Info(@"Started");
                // Creates this thread's dispatcher before the engine looks it up.
                _ = Dispatcher.CurrentDispatcher;
                threadStarted.Set();
                // Run blocks, processing queued work until DeleteEngine calls InvokeShutdown; the
                // Finished log is written only after that.
                Dispatcher.Run();
                LogManager.GetCurrentClassLogger().Info(@"Finished");
            });
            // The thread is not marked as background, so it keeps the process alive until
            // DeleteEngine shuts its Dispatcher down.
            m_handlerThread.Start();
            threadStarted.WaitOne();
            // The event can be disposed here because the thread calls Set only once, before
            // entering Dispatcher.Run.
            threadStarted.Dispose();

            // Services are created first because the handlers receive them in their constructors.
            CreateServices();
            CreateHandlers(dispatcher);
        }
        public void DeleteEngine()
        {
            // This requires a prior CreateEngine. InvokeShutdown ends Dispatcher.Run on the
            // handler thread, and Join waits for the thread to exit.
            Dispatcher.FromThread(m_handlerThread).InvokeShutdown();
            m_handlerThread.Join();
            // Once the list is cleared, a later Dispose no longer reaches these handlers.
            m_handlers.Clear();
        }

        #region Disposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only services that implement IDisposable are released here; the others and the
                // remaining drivers are left to the garbage collector.
                if (m_analyzeService is IDisposable) ((IDisposable)m_analyzeService).Dispose();
                if (m_systemService is IDisposable) ((IDisposable)m_systemService).Dispose();
                if (m_registryDriver != null) m_registryDriver.Dispose();
                if (m_handlers != null)
                    foreach (var handler in m_handlers)
                    {
                        if (handler is IDisposable) ((IDisposable)handler).Dispose();
                    }
            }
        }

        #endregion

        private void CreateServices()
        {
            m_smartService = new SmartDataService();
            m_systemService = new SystemDataService();
            m_migrationService = new MigrationService();

            m_shadowCopyDriver = new ShadowCopyDriver();
            m_diskPartDriver = new DiskPartDriver(false, null);
            m_bcdDriver = new BcdDriver();
            m_registryDriver = new RegistryMountTableDriver();

            m_benchmarkService = new DiskBenchmarkService();
            m_analyzeService = new DiskAnalyzeService();

            // DiskPartService wraps the shared system data service and the DiskPartDriver created
            // above, so both must be assigned before this line.
            m_diskPartService = new DiskPartService(m_systemService, m_diskPartDriver);
        }
        private void CreateHandlers(MessageDispatcher dispatcher)
        {
            // This requires an NLog target named logfile that is a FileTarget; otherwise the cast
            // or the FileName access throws. The layout is rendered with an event stamped now so
            // that time-based parts resolve to the current file path.
            string currentLogFilePath = ((NLog.Targets.FileTarget)NLog.LogManager.Configuration.FindTargetByName(@"logfile")).FileName.Render(new LogEventInfo() { TimeStamp = DateTime.Now });
            FileInfo fi = new FileInfo(currentLogFilePath);
            // The archive folder is an archives subfolder beside the log file; for example,
            // D:\Logs\app.log gives D:\Logs\archives.
            string archiveDirPath = Path.Combine(fi.Directory.FullName, @"archives");

            m_handlers = new List<IMessageHandler>();
            m_handlers.Add(new ServiceInfoHandler());
            m_handlers.Add(new LoggerInfoHandler(currentLogFilePath, archiveDirPath));
            m_handlers.Add(new SmartHandler(m_smartService, m_systemService));
            m_handlers.Add(new SystemInfoHandler(m_systemService));
            m_handlers.Add(new SystemSetupHandler(null));
            // Two DiskAnalyzeHandler instances share the same services and differ only in the
            // message id each one serves.
            m_handlers.Add(new DiskAnalyzeHandler(m_systemService, m_analyzeService, MessageId.FileTypeRequest));
            m_handlers.Add(new DiskAnalyzeHandler(m_systemService, m_analyzeService, MessageId.MigrationFilterTypeRequest));
            m_handlers.Add(new DiskBenchmarkHandler(m_benchmarkService, m_systemService));
            m_handlers.Add(new FileSystemTreeHandler());
            m_handlers.Add(new MigrationFilterHandler(m_systemService));
            m_handlers.Add(new PartitionHandler(m_systemService, m_diskPartService));
            m_handlers.Add(new MigrationHandler(m_migrationService, m_systemService, m_shadowCopyDriver));
            m_handlers.Add(new BootabilityHandler(m_systemService, m_diskPartService, m_bcdDriver, m_registryDriver));

            // register handlers
            foreach (var handler in m_handlers)
            {
                // A failed registration is only logged, and the handler stays in m_handlers.
                if (!dispatcher.AddHandler(handler, Dispatcher.FromThread(m_handlerThread)))
                {
                    logger.Error(@"Handler {0} was not registered in dispatcher", handler.Name());
                }
            }
        }
    }
}
