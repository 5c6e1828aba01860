// Shared by the stand-ins in stubs/: where the simulated Windows machine lives.
using System;
using System.IO;

namespace StandIn
{
    /// <summary>
    /// The simulated machine folder: env WINHOST_ROOT, else stubs/machine of this checkout.
    /// </summary>
    internal static class Machine
    {
        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("WINHOST_ROOT");
                if (string.IsNullOrEmpty(root))
                {
                    // Built programs sit below the checkout (stubs/tools/bin, src/bin/Debug/net48).
                    string dir = AppDomain.CurrentDomain.BaseDirectory;
                    while (dir != null && !Directory.Exists(Path.Combine(dir, "stubs", "machine")))
                    {
                        dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                    }
                    root = dir == null ? "machine" : Path.Combine(dir, "stubs", "machine");
                }
                return Path.GetFullPath(root);
            }
        }
    }
}
