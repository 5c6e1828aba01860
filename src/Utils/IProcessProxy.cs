/*
 * Mirrors the System.Diagnostics.Process members needed to run a child process: start info,
 * redirected standard streams, line-by-line output and error events with their Begin calls, exit
 * code, waits and close.
 */
using System.Diagnostics;
using System.IO;

namespace SystemMigrator.Utils
{
    public interface IProcessProxy
    {
        event DataReceivedEventHandler ErrorDataReceived;

        event DataReceivedEventHandler OutputDataReceived;

        int ExitCode { get; }

        StreamReader StandardError { get; }

        StreamWriter StandardInput { get; }

        StreamReader StandardOutput { get; }

        ProcessStartInfo StartInfo { get; set; }

        void BeginErrorReadLine();

        void BeginOutputReadLine();

        void Close();

        bool Start();

        void WaitForExit();

        void WaitForInputIdle();
    }
}
