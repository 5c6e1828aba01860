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
        /// <summary>
        /// Maps a Windows path onto the machine: X:\a -> drives/X/a, \\?\Volume{g}\a ->
        /// volumes/{g}/a, \\.\PhysicalDriveN -> devices/PhysicalDriveN; any other path is a host
        /// path whose backslashes become slashes. On Windows a path is left as it is.
        /// </summary>
        public static string ToHost(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return path;
            }
            string p = path.Replace('/', '\\');
            if (p.StartsWith(@"\??\") || (p.StartsWith(@"\\?\") && !p.StartsWith(@"\\?\Volume{", StringComparison.OrdinalIgnoreCase)))
            {
                p = @"\\?\" + p.Substring(4);
                if (!p.StartsWith(@"\\?\Volume{", StringComparison.OrdinalIgnoreCase))
                {
                    p = p.Substring(4);
                }
            }
            string host;
            if (p.StartsWith(@"\\?\Volume{", StringComparison.OrdinalIgnoreCase))
            {
                host = Path.Combine(Root, "volumes", p.Substring(10));
            }
            else if (p.StartsWith(@"\\.\PhysicalDrive", StringComparison.OrdinalIgnoreCase))
            {
                host = Path.Combine(Root, "devices", p.Substring(4));
            }
            else if (p.Length >= 2 && p[1] == ':' && char.IsLetter(p[0]))
            {
                host = Path.Combine(Root, "drives", char.ToUpperInvariant(p[0]).ToString()) + p.Substring(2);
            }
            else
            {
                host = p;
            }
            host = host.Replace('\\', '/');
            return host.Length > 1 ? host.TrimEnd('/') : host;
        }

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
