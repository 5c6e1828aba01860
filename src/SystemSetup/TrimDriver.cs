/*
 * Reads and changes the system TRIM setting by typing fsutil commands into a cmd.exe child
 * process. Each public call opens a session with StartSession, writes a command and "exit", and
 * EndSession waits for the process to exit. The result is taken from text matched in the captured
 * output. That text lives in instance fields cleared per session, so calls on one instance must
 * not overlap.
 */
using System;
using System.Threading.Tasks;
using NLog;
using SystemMigrator.Utils;

namespace SystemMigrator.SystemSetup
{
    public class TrimDriver
    {
        /// <summary>
        /// StartSession instantiates this type once per session. A type given to the second
        /// constructor must implement IProcessProxy and have a parameterless constructor.
        /// </summary>
        private Type m_processClassType;
        private string m_processStdOutput;
        private string m_processStdError;

        static Logger logger = LogManager.GetCurrentClassLogger();

        public TrimDriver()
        {
            m_processClassType = typeof(ProcessProxy);
        }

        public TrimDriver(Type processClassType)
        {
            m_processClassType = processClassType;
        }

        /// <summary>
        /// Checks if TRIM is enabled on local system
        /// </summary>
        /// <returns>True if enabled, false otherwise</returns>
        public virtual bool IsTrimEnabled()
        {
            bool retval = false;
            IProcessProxy cmdProcess = StartSession();
            if (cmdProcess != null)
            {
                cmdProcess.StandardInput.WriteLine("fsutil behavior query disabledeletenotify");
                cmdProcess.StandardInput.WriteLine("exit");
                // Flushing makes sure the typed lines reach cmd before EndSession blocks waiting
                // for it to exit.
                cmdProcess.StandardInput.Flush();
                bool isSessionOk = (EndSession(cmdProcess) == 0);
                logger.Debug("Trim command output: \n{0}", m_processStdOutput);
                logger.Debug("Trim command error: \n{0}", m_processStdError);
                if (isSessionOk && String.IsNullOrEmpty(m_processStdError))
                {
                    if (m_processStdOutput.Contains("NTFS"))
                    {
                        if (m_processStdOutput.Contains("NTFS DisableDeleteNotify = 0"))
                        {
                            retval = true;
                        }
                    }
                    else // ReFS
                    {
                        if (m_processStdOutput.Contains("DisableDeleteNotify = 0"))
                        {
                            retval = true;
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Enables TRIM on local system
        /// </summary>
        /// <returns>True if change was succesful, false otherwise</returns>
        public bool TrimEnable()
        {
            return SetTrimStatus(true);
        }

        /// <summary>
        /// Disables TRIM on local system
        /// </summary>
        /// <returns>True if change was succesful, false otherwise</returns>
        public bool TrimDisable()
        {
            return SetTrimStatus(false);
        }

        /// <summary>
        /// Sets TRIM status on local system
        /// </summary>
        /// <param name="enabled">True to enable TRIM, false otherwise</param>
        /// <returns>True if change was succesful, false otherwise</returns>
        public virtual bool SetTrimStatus(bool enabled)
        {
            bool retval = false;
            IProcessProxy cmdProcess = StartSession();
            if (cmdProcess != null)
            {
                logger.Info("Requested to change TRIM status to {0}", enabled);
                // The fsutil flag disables the feature, so enabling writes 0 and disabling writes
                // 1.
                int trimStatus = (enabled ? 0 : 1);
                cmdProcess.StandardInput.WriteLine("fsutil behavior set DisableDeleteNotify {0}", trimStatus);
                cmdProcess.StandardInput.WriteLine("exit");
                cmdProcess.StandardInput.Flush();
                bool isSessionOk = (EndSession(cmdProcess) == 0);
                logger.Debug("Trim command output: \n{0}", m_processStdOutput);
                logger.Debug("Trim command error: \n{0}", m_processStdError);
                if (isSessionOk && String.IsNullOrEmpty(m_processStdError))
                {
                    if (m_processStdOutput.Contains("NTFS"))
                    {
                        // Success is confirmed from fsutil's report of the new value, so exit code
                        // 0 alone is not enough. Disabling on NTFS expects "NTFS
                        // DisableDeleteNotify = 1".
                        if (m_processStdOutput.Contains(string.Format("NTFS DisableDeleteNotify = {0}", trimStatus)))
                        {
                            retval = true;
                        }
                    }
                    else // ReFS
                    {
                        if (m_processStdOutput.Contains(string.Format("DisableDeleteNotify = {0}", trimStatus)))
                        {
                            retval = true;
                        }
                    }
                }
            }
            else
            {
                logger.Error("Unable to change TRIM status");
            }
            return retval;
        }

        /// <summary>
        /// Starts cmd.exe with no window and redirected streams, then waits for it to answer.
        /// Returns null on failure. Here the output handlers are attached before reading begins.
        /// </summary>
        private IProcessProxy StartSession()
        {
            IProcessProxy cmdProcess = null;
            m_processStdOutput = string.Empty;
            m_processStdError = string.Empty;
            try
            {
                cmdProcess = (IProcessProxy)Activator.CreateInstance(m_processClassType);
                cmdProcess.StartInfo.CreateNoWindow = true;
                cmdProcess.StartInfo.UseShellExecute = false;
                cmdProcess.StartInfo.RedirectStandardInput = true;
                cmdProcess.StartInfo.RedirectStandardOutput = true;
                cmdProcess.StartInfo.RedirectStandardError = true;
                cmdProcess.StartInfo.FileName = "cmd.exe";
                cmdProcess.Start();

                cmdProcess.OutputDataReceived += (object sender, System.Diagnostics.DataReceivedEventArgs args) =>
                {
                    m_processStdOutput += args.Data + Environment.NewLine;
                };
                cmdProcess.ErrorDataReceived += (object sender, System.Diagnostics.DataReceivedEventArgs args) =>
                {
                    m_processStdError += args.Data + Environment.NewLine;
                };

                cmdProcess.BeginOutputReadLine();
                cmdProcess.BeginErrorReadLine();

                // Probe: "help ver" is sent every 500 ms until "ver" in any letter case appears in
                // the output. The 10th attempt without it throws, after about five seconds.
                int tries = 0;
                do
                {
                    cmdProcess.StandardInput.WriteLine("help ver");
                    Task.Delay(500).Wait();
                    if (++tries == 10)
                    {
                        throw new Exception("CMD is unresponsive");
                    }
                } while (m_processStdOutput.IndexOf("ver", StringComparison.OrdinalIgnoreCase) == -1);
            }
            catch (Exception ex)
            {
                cmdProcess.Close();
                cmdProcess = null;
                logger.Error("Unable to start cmd IProcessProxy: {0}", ex.Message);
            }
            return cmdProcess;
        }

        /// <summary>
        /// Waits for exit, returns the exit code or -1 on failure, and always closes the process.
        /// Unlike the diskpart driver, it adds no delay afterwards.
        /// </summary>
        private int EndSession(IProcessProxy cmdProcess)
        {
            int retval = -1;
            try
            {
                cmdProcess.WaitForExit();
                retval = cmdProcess.ExitCode;
                logger.Debug("Cmd IProcessProxy finished with code {0}", retval);
                // Trimming removes the line break appended for each stream's final null event, so
                // an unused error stream ends up empty.
                m_processStdOutput = m_processStdOutput.TrimEnd(Environment.NewLine.ToCharArray());
                m_processStdError = m_processStdError.TrimEnd(Environment.NewLine.ToCharArray());
            }
            catch (Exception ex)
            {
                logger.Error("Unable to finish cmd IProcessProxy: {0}", ex.Message);
            }
            finally
            {
                cmdProcess.Close();
                cmdProcess = null;
            }
            return retval;
        }
    }
}
