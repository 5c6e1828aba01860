// Stand-in for WPF's System.Windows.Threading.Dispatcher (WindowsBase) on Mono, where InvokeAsync
// throws and InvokeShutdown does not end Run. Only the members the service calls: a queue of work
// items per thread, run in order by Run on that thread until InvokeShutdown.
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        private static readonly ConcurrentDictionary<Thread, Dispatcher> s_dispatchers = new ConcurrentDictionary<Thread, Dispatcher>();

        private readonly BlockingCollection<Action> m_queue = new BlockingCollection<Action>();

        private Dispatcher(Thread thread)
        {
            Thread = thread;
        }

        /// <summary>
        /// The thread whose queue this is.
        /// </summary>
        public Thread Thread { get; private set; }

        /// <summary>
        /// The dispatcher of the calling thread, created on first use.
        /// </summary>
        public static Dispatcher CurrentDispatcher
        {
            get { return s_dispatchers.GetOrAdd(Thread.CurrentThread, thread => new Dispatcher(thread)); }
        }

        /// <summary>
        /// The dispatcher of a thread, or null when that thread has none yet.
        /// </summary>
        public static Dispatcher FromThread(Thread thread)
        {
            Dispatcher dispatcher;
            return s_dispatchers.TryGetValue(thread, out dispatcher) ? dispatcher : null;
        }

        /// <summary>
        /// Runs the calling thread's queue until InvokeShutdown.
        /// </summary>
        public static void Run()
        {
            Dispatcher dispatcher = CurrentDispatcher;
            foreach (Action callback in dispatcher.m_queue.GetConsumingEnumerable())
            {
                callback();
            }
            s_dispatchers.TryRemove(dispatcher.Thread, out dispatcher);
        }

        /// <summary>
        /// Queues a call to run on this dispatcher's thread.
        /// </summary>
        public void InvokeAsync(Action callback)
        {
            m_queue.Add(callback);
        }

        /// <summary>
        /// Ends Run once the calls queued before it have run.
        /// </summary>
        public void InvokeShutdown()
        {
            m_queue.CompleteAdding();
        }
    }
}
