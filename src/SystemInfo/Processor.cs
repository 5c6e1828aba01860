/*
 * Holds a processor's name, architecture code and core count, with a default constructor and a
 * copy constructor.
 */
using System;

namespace SystemMigrator.SystemInfo
{
    public class Processor
    {
        public Processor()
        {
            Name = String.Empty;
            Architecture = 0;
            CoreNumber = 0;
        }

        /// <summary>
        /// String.Copy throws on a null Name, so other.Name must be non-null.
        /// </summary>
        public Processor(Processor other)
        {
            Name = String.Copy(other.Name);
            Architecture = other.Architecture;
            CoreNumber = other.CoreNumber;
        }

        public String Name { get; set; }
        public UInt32 Architecture { get; set; }
        public UInt32 CoreNumber { get; set; }
    };
};
