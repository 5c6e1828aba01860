/*
 * Holds three memory figures as unsigned 64-bit values, with a copy constructor that copies all
 * three.
 */
using System;

namespace SystemMigrator.SystemInfo
{
    public class Memory
    {
        public Memory()
        {
        }

        /// <summary>
        /// other must not be null, because it is dereferenced without a check.
        /// </summary>
        public Memory(Memory other)
        {
            TotalMemorySize = other.TotalMemorySize;
            MemoryAvailable = other.MemoryAvailable;
            MemoryUsedByService = other.MemoryUsedByService;
        }

        public UInt64 TotalMemorySize { get; set; }
        public UInt64 MemoryAvailable { get; set; }
        public UInt64 MemoryUsedByService { get; set; }
    };
};
