using System;

namespace SystemMigrator.SystemInfo
{
    /// <summary>
    /// The machine's hardware and operating system summary. Every part is non-null, and strings
    /// start empty.
    /// </summary>
    public class SystemReport
    {
        public SystemReport()
        {
            BaseBoard = new BaseBoard();
            BIOS = new BIOS();
            Memory = new Memory();
            OperatingSystem = new OperatingSystem();
            Processor = new Processor();
            ComputerManufacturer = String.Empty;
            ComputerModel = String.Empty;
        }

        /// <summary>
        /// Copy constructor; each part is copied through its own copy constructor.
        /// </summary>
        public SystemReport(SystemReport other)
        {
            BaseBoard = new BaseBoard(other.BaseBoard);
            BIOS = new BIOS(other.BIOS);
            Memory = new Memory(other.Memory);
            OperatingSystem = new OperatingSystem(other.OperatingSystem);
            Processor = new Processor(other.Processor);
            ComputerManufacturer = String.Copy(other.ComputerManufacturer);
            ComputerModel = String.Copy(other.ComputerModel);
        }

        public BaseBoard BaseBoard { get; set; }
        public BIOS BIOS { get; set; }
        public Memory Memory { get; set; }
        public OperatingSystem OperatingSystem { get; set; }
        public Processor Processor { get; set; }
        public String ComputerManufacturer { get; set; }
        public String ComputerModel { get; set; }
    }
}
