using System;
using System.Diagnostics;
using System.IO;

namespace SystemMigrator.Utils
{
    /// <summary>
    /// Proxy class for the System.Diagnostic.Process
    /// </summary>
    public class ProcessProxy : IProcessProxy, IDisposable
    {
        /// <summary>
        /// A wrapped process object
        /// </summary>
        private Process m_process;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProcessProxy()
        {
            // Create a dummy process
            m_process = new Process();

            // Binds events:
            m_process.OutputDataReceived += new DataReceivedEventHandler(OnProcessOutputDataReceived);
            // The wrapped process events are sent again with this proxy as the sender, so
            // subscribers see the proxy and not the inner Process.
            m_process.ErrorDataReceived += new DataReceivedEventHandler(OnProcessErrorDataReceived);
        }

        /// <summary>
        /// Event to emit when there is a data in the standard error
        /// </summary>
        public event DataReceivedEventHandler ErrorDataReceived;

        /// <summary>
        /// Event to emit when there is a data  in the standard output
        /// </summary>
        public event DataReceivedEventHandler OutputDataReceived;

        /// <summary>
        /// API to get the process exit code
        /// </summary>
        public int ExitCode
        {
            // Like Process, this throws until the process has exited.
            get { return m_process.ExitCode; }
        }

        /// <summary>
        /// API to get the process standard error stream
        /// </summary>
        public StreamReader StandardError
        {
            // The redirect streams are available only if StartInfo asked for redirection before
            // Start.
            get { return m_process.StandardError; }
        }

        /// <summary>
        /// API to get the process standard input stream
        /// </summary>
        public StreamWriter StandardInput
        {
            get { return m_process.StandardInput; }
        }

        /// <summary>
        /// API to get the process standard output stream
        /// </summary>
        public StreamReader StandardOutput
        {
            get { return m_process.StandardOutput; }
        }

        /// <summary>
        /// API to get or set the process start info
        /// </summary>
        public ProcessStartInfo StartInfo
        {
            get
            {
                return m_process.StartInfo;
            }
            set
            {
                m_process.StartInfo = value;
            }
        }

        /// <summary>
        /// API to indicate the object to read the standard error stream
        /// </summary>
        public void BeginErrorReadLine()
        {
            // Needs RedirectStandardError and a started process, otherwise Process throws.
            m_process.BeginErrorReadLine();
        }

        /// <summary>
        /// API to indicate the object to read the standard output stream
        /// </summary>
        public void BeginOutputReadLine()
        {
            m_process.BeginOutputReadLine();
        }

        /// <summary>
        /// API to release the process resources
        /// </summary>
        public void Close()
        {
            m_process.Close();
        }

        /// <summary>
        /// API to inform GC to dispose the object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// API to start the process
        /// </summary>
        public bool Start()
        {
            return m_process.Start();
        }

        /// <summary>
        /// Wait for exit the process
        /// </summary>
        public void WaitForExit()
        {
            m_process.WaitForExit();
        }

        /// <summary>
        /// Wait until the inner buffer is flush
        /// </summary>
        public void WaitForInputIdle()
        {
            // Process throws for a process without a graphical interface, or one that has already
            // exited.
            m_process.WaitForInputIdle();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">True to dispose, false otherwise</param>
        protected void Dispose(bool disposing)
        {
            // After disposal the inner process is not set to null, so later calls go to a disposed
            // Process.
            if (disposing && (m_process != null))
            {
                m_process.Dispose();
            }
        }

        /// <summary>
        /// Callback to inform there is a data for standard error
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Data</param>
        private void OnProcessErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            ErrorDataReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Callback to inform there is a data for standard output
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Data</param>
        private void OnProcessOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            OutputDataReceived?.Invoke(this, e);
        }
    }
}
