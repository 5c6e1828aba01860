// Part of the stand-in tools (stubs/tools): where the simulated Windows machine lives.
using System;
using System.IO;

namespace StandIn
{
    /// <summary>
    /// The simulated machine folder: env WINHOST_ROOT, else stubs/machine beside the tools.
    /// </summary>
    public static class Machine
    {
        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("WINHOST_ROOT");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "machine");
                }
                return Path.GetFullPath(root);
            }
        }
    }
}
