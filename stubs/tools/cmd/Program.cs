// Stand-in for Windows' cmd.exe, run by TrimDriver. It reads commands from standard input:
// "help ver", "fsutil behavior query|set DisableDeleteNotify [0|1]" and "exit [code]". The
// DisableDeleteNotify value is kept in the simulated machine folder (file DisableDeleteNotify).
using System;
using System.IO;

namespace StandIn
{
    public static class Cmd
    {
        public static int Main()
        {
            string line;
            // No banner or prompt is written, unlike cmd.exe with piped input, so standard output
            // holds only command results.
            while ((line = Console.In.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                string command = words[0].ToLowerInvariant();
                if (command == "exit")
                {
                    int code;
                    return (words.Length > 1 && int.TryParse(words[1], out code)) ? code : 0;
                }
                if (command == "help" && words.Length > 1 && words[1].ToLowerInvariant() == "ver")
                {
                    Console.WriteLine("Displays the Windows version.");
                    Console.WriteLine();
                    Console.WriteLine("VER");
                }
                else if (command == "fsutil")
                {
                    Fsutil(words);
                }
                else
                {
                    Console.Error.WriteLine("'{0}' is not recognized as an internal or external command,", words[0]);
                    Console.Error.WriteLine("operable program or batch file.");
                }
            }
            return 0;
        }

        private static void Fsutil(string[] words)
        {
            string stateFile = Path.Combine(Machine.Root, "DisableDeleteNotify");
            bool isBehavior = words.Length > 3 && words[1].Equals("behavior", StringComparison.OrdinalIgnoreCase)
                && words[3].Equals("DisableDeleteNotify", StringComparison.OrdinalIgnoreCase);
            if (isBehavior && words[2].Equals("query", StringComparison.OrdinalIgnoreCase))
            {
                string value = File.ReadAllText(stateFile).Trim();
                Console.WriteLine("NTFS DisableDeleteNotify = {0}  ({1})", value, value == "0" ? "Disabled" : "Enabled");
            }
            else if (isBehavior && words.Length > 4 && words[2].Equals("set", StringComparison.OrdinalIgnoreCase)
                && (words[4] == "0" || words[4] == "1"))
            {
                File.WriteAllText(stateFile, words[4]);
                Console.WriteLine("NTFS DisableDeleteNotify = {0}", words[4]);
            }
            else
            {
                Console.Error.WriteLine("Invalid parameter: {0}", string.Join(" ", words, 1, words.Length - 1));
            }
        }
    }
}
