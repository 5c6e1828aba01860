using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace SystemMigrator.Utils
{
    /// <summary>
    /// Fake proxy to a process
    /// </summary>
    public class FakeProcessProxy : IProcessProxy, IDisposable
    {
        /// <summary>
        /// Last instance created for the test
        /// </summary>
        private static FakeProcessProxy lastCreatedInstance = null;

        /// <summary>
        /// Dummy exit code
        /// </summary>
        private static int setupExitCode = 0;

        /// <summary>
        /// Dummy data buffer's for standard error
        /// </summary>
        private static string setupStandardError = string.Empty;

        /// <summary>
        /// Dummy data buffer's for standard output
        /// </summary>
        private static string setupStandardOutput = string.Empty;

        /// <summary>
        /// Flag that the fake process is running
        /// </summary>
        private bool m_isProcessRunning;

        /// <summary>
        /// Simple Stream reader object for standard error
        /// </summary>
        private StreamReader m_standardError;

        /// <summary>
        /// Simple buffer to hold data for standard error
        /// </summary>
        private MemoryStream m_standardErrorStream;

        /// <summary>
        /// Simple Stream writer object for standard input
        /// </summary>
        private StreamWriter m_standardInput;

        /// <summary>
        /// Simple buffer to hold data for standard input
        /// </summary>
        private MemoryStream m_standardInputStream;

        /// <summary>
        /// Simple Stream reader object for standard output
        /// </summary>
        private StreamReader m_standardOutput;

        /// <summary>
        /// Simple buffer to hold data for standard output
        /// </summary>
        private MemoryStream m_standardOutputStream;

        /// <summary>
        /// Settings to start
        /// </summary>
        private ProcessStartInfo m_startInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        public FakeProcessProxy()
        {
            // The configured exit code and output are static, so they must be set before
            // construction to reach this instance; they also carry over to later instances.
            m_startInfo = new ProcessStartInfo();

            // Prepare the memory stream to store the process information
            m_standardInputStream = new MemoryStream();
            m_standardOutputStream = new MemoryStream();
            m_standardErrorStream = new MemoryStream();

            // Prepare the reader and writer interface
            m_standardInput = new StreamWriter(m_standardInputStream);
            // The readers share the memory streams that are filled below, so reading starts from
            // the rewound position 0.
            m_standardOutput = new StreamReader(m_standardOutputStream);
            m_standardError = new StreamReader(m_standardErrorStream);

            // Save the last created instace to the object so API can be informed the object has been
            // created
            lastCreatedInstance = this;

            // Write in the standard output
            StreamWriter outputWriter = new StreamWriter(m_standardOutputStream);
            // The StreamWriter uses UTF-8 by default, which matches the decoding in the
            // Begin…ReadLine methods.
            outputWriter.Write(setupStandardOutput);
            outputWriter.Flush();

            // Once done then roll back the memory stream to the beginning
            m_standardOutputStream.Position = 0;

            // Write in the standard error
            StreamWriter errorWriter = new StreamWriter(m_standardErrorStream);
            errorWriter.Write(setupStandardError);
            errorWriter.Flush();

            // Once done then roll back the memory stream to the beginning
            m_standardErrorStream.Position = 0;
        }

        /// <summary>
        /// Event that trigge on error received
        /// </summary>
        public event DataReceivedEventHandler ErrorDataReceived;

        /// <summary>
        /// Event that trigge on output received
        /// </summary>
        public event DataReceivedEventHandler OutputDataReceived;

        /// <summary>
        /// Exit code
        /// </summary>
        public int ExitCode
        {
            get { return setupExitCode; }
        }

        /// <summary>
        /// Standard error stream reader
        /// </summary>
        public StreamReader StandardError
        {
            get { return m_standardError; }
        }

        /// <summary>
        /// Standard input stream writer
        /// </summary>
        public StreamWriter StandardInput
        {
            get { return m_standardInput; }
        }

        /// <summary>
        /// Standard output stream reader
        /// </summary>
        public StreamReader StandardOutput
        {
            get { return m_standardOutput; }
        }

        /// <summary>
        /// Zero configured start info for the proxy
        /// </summary>
        public ProcessStartInfo StartInfo
        {
            get
            {
                return m_startInfo;
            }
            set
            {
                m_startInfo = value;
            }
        }

        /// <summary>
        /// Callback to inform the last instance created
        /// </summary>
        public static FakeProcessProxy LastCreatedInstance()
        {
            return lastCreatedInstance;
        }

        /// <summary>
        /// Callback to inform the dummy exit code
        /// </summary>
        /// <param name="code">Dummy exit code</param>
        public static void SetupExitCode(int code)
        {
            setupExitCode = code;
        }

        /// <summary>
        /// Callback to inform the content of the standard error
        /// </summary>
        /// <param name="data">Dummy data</param>
        public static void SetupStandardErrorContent(string data)
        {
            // Store result
            setupStandardError = data;

            // Get instance
            var instance = LastCreatedInstance();

            // Check
            if (instance != null)
            {
                // Write in the standard error
                // The stream is emptied first, so no bytes of an earlier, longer text remain.
                instance.m_standardErrorStream.SetLength(0);
                StreamWriter sw = new StreamWriter(instance.m_standardErrorStream);
                sw.Write(setupStandardError);
                sw.Flush();

                // Once done then roll back the memory stream to the beginning
                instance.m_standardErrorStream.Position = 0;
            }
        }

        /// <summary>
        /// Callback to inform the content of the standard output
        /// </summary>
        /// <param name="data">Dummy data</param>
        public static void SetupStandardOutputContent(string data)
        {
            // Store result
            setupStandardOutput = data;

            // Get instance
            var instance = LastCreatedInstance();

            // Check
            if (instance != null)
            {
                // Write in the standard output
                // As with standard error, the stream is emptied first, and the position goes back
                // to 0 so the reader sees the new text.
                instance.m_standardOutputStream.SetLength(0);
                StreamWriter sw = new StreamWriter(instance.m_standardOutputStream);
                sw.Write(setupStandardOutput);
                sw.Flush();

                // Once done then roll back the memory stream to the beginning
                instance.m_standardOutputStream.Position = 0;
            }
        }

        /// <summary>
        /// Begin Error Read
        /// </summary>
        public void BeginErrorReadLine()
        {
            // Emit the set data in the above setup standard error
            ErrorDataReceived?.Invoke(this, CreateMockDataReceivedEventArgs(Encoding.UTF8.GetString(m_standardErrorStream.ToArray())));
        }

        /// <summary>
        /// Begin Output Read
        /// </summary>
        public void BeginOutputReadLine()
        {
            // Emit the set data in the above setup standard output
            OutputDataReceived?.Invoke(this, CreateMockDataReceivedEventArgs(Encoding.UTF8.GetString(m_standardOutputStream.ToArray())));
        }

        /// <summary>
        /// Kill the process
        /// </summary>
        public void Close()
        {
            // Not needed.
        }

        /// <summary>
        /// Hint GC
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Call back to retrieve standard input content
        /// </summary>
        /// <returns>The standard input content</returns>
        public string GetStandardInputContent()
        {
            return Encoding.UTF8.GetString(m_standardInputStream.ToArray());
        }

        /// <summary>
        /// Start Process
        /// </summary>
        public bool Start()
        {
            // Start succeeds only once per running period; a second call before WaitForExit
            // returns false.
            bool success = false;

            // Check
            if (!m_isProcessRunning)
            {
                m_isProcessRunning = true;
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Wait for exit the process
        /// </summary>
        public void WaitForExit()
        {
            // The fixed delay stands in for the run time of a real process, and the running flag
            // is then cleared so Start can succeed again.
            Task.Delay(200).Wait();
            m_isProcessRunning = false;
        }

        /// <summary>
        /// Wait until the inner buffer is flush
        /// </summary>
        public void WaitForInputIdle()
        {
            Task.Delay(100).Wait();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">True to dispose, false otherwise</param>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_standardErrorStream.Close();
                m_standardInputStream.Close();
                m_standardOutputStream.Close();
            }
        }

        /// <summary>
        /// Create a fake data receive object using serialization
        /// </summary>
        /// <param name="testData">A data to assign to the constructed object</param>
        /// <returns>Data Received event args as object</returns>
        private DataReceivedEventArgs CreateMockDataReceivedEventArgs(string testData)
        {
            // Create
            var eventArg = (DataReceivedEventArgs)FormatterServices.GetUninitializedObject(typeof(DataReceivedEventArgs));

            // Use reflection to assign the data
            FieldInfo[] fields = typeof(DataReceivedEventArgs).GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);

            // The event args are created without running a constructor, and the first private
            // instance field is assumed to hold the line text.
            if (fields.Count() > 0)
            {
                fields[0].SetValue(eventArg, testData);
            }
            else
            {
                // Throws when the runtime's DataReceivedEventArgs has no private instance fields
                // to set.
                throw new ApplicationException("Failed to find _data field!");
            }

            return eventArg;
        }
    }
}
