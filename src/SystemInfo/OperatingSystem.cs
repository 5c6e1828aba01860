/*
 * Holds operating system details as strings plus an admin flag, with a default constructor and a
 * copy constructor.
 */
using System;

namespace SystemMigrator.SystemInfo
{
    public class OperatingSystem
    {
        /// <summary>
        /// Starts every string as empty rather than null, which the copy constructor relies on.
        /// </summary>
        public OperatingSystem()
        {
            Name = String.Empty;
            Architecture = String.Empty;
            Version = String.Empty;
            SerialNumber = String.Empty;
            WindowsDirectory = String.Empty;
            User = String.Empty;
            IsUserAdmin = false;
        }


        /// <summary>
        /// String.Copy throws ArgumentNullException on null, so each string of other must be
        /// non-null, as the default constructor leaves them.
        /// </summary>
        public OperatingSystem(OperatingSystem other)
        {
            Name = String.Copy(other.Name);
            Architecture = String.Copy(other.Architecture);
            Version = String.Copy(other.Version);
            SerialNumber = String.Copy(other.SerialNumber);
            WindowsDirectory = String.Copy(other.WindowsDirectory);
            User = String.Copy(other.User);
            IsUserAdmin = other.IsUserAdmin;
        }

        public String Name { get; set; }
        public String Architecture { get; set; }
        public String Version { get; set; }
        public String SerialNumber { get; set; }
        public String WindowsDirectory { get; set; }
        public String User { get; set; }
        public Boolean IsUserAdmin { get; set; }
    };
};
