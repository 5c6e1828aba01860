/*
 * Holds one SMART attribute record: id, status flags, normalized current, worst and threshold
 * values, and six raw vendor bytes, plus a static table mapping attribute ids to display names.
 * Records are built empty and filled through their setters. ToString turns a record into one
 * pipe-separated table row using the name table, and IsValid combines four range checks on the
 * byte fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace SystemMigrator.Smart
{
    public class SmartAttribute
    {
        // https://de.wikipedia.org/wiki/Self-Monitoring,_Analysis_and_Reporting_Technology
        public static readonly Dictionary<byte, string> SmartAttributeNames = new Dictionary<byte, string>
        {
            { 0x01, "Read Error Rate" },
            { 0x02, "Throughput Performance" },
            { 0x03, "Spin-Up Time" },
            { 0x04, "Start/Stop Count" },
            { 0x05, "Reallocated Sectors Count" },
            { 0x06, "Read Channel Margin" },
            { 0x07, "Seek Error Rate" },
            { 0x08, "Seek Time Performance" },
            { 0x09, "Power-On Hours Count" },
            { 0x0a, "Spin-up Retries" },
            { 0x0b, "Calibration Retries" },
            { 0x0c, "Power Cycle Count" },
            { 0x0d, "Soft Read Error Rate" },
            { 0x64, "Erase/Program Cycles" },
            { 0x67, "Translation Table Rebuild" },
            { 0x6C, "Unknown (108)" },
            { 0xAA, "Reserved Block Count" },
	        { 0xAB, "Program Fail Count" },	
	        { 0xAC, "Erase Fail Count" },	 
	        { 0xAD, "Wear Leveller Worst Case Erase Count" },
	        { 0xAE, "Unexpected Power Loss" },
	        { 0xAF, "Program Fail Count" },
	        { 0xB0, "Erase Fail Count" },
	        { 0xB1, "Wear Leveling Count" },
            { 0xB2, "Used Reserved Block Count" },
            { 0xB3, "Used Reserved Block Count" },
            { 0xB4, "Unused Reserved Block Count" },
            { 0xB5, "Program Fail Count" },
            { 0xB6, "Erase Fail Count" },
            { 0xB7, "SATA Downshifts" },
            { 0xB8, "End-to-End error" },
            { 0xB9, "Head Stability" },
            { 0xBA, "Induced Op-Vibration Detection" },
            { 0xBB, "Reported Uncorrectable Errors" },
            { 0xBC, "Command Timeout" },
            { 0xBD, "High Fly Writes" },
            { 0xBE, "Temperature" },
            { 0xBF, "G-Sense Errors" },
            { 0xC0, "Power-Off Retract Cycles" },
            { 0xC1, "Load/Unload Cycles" },
            { 0xC2, "Temperature" },
            { 0xC3, "Hardware ECC Recovered" },
            { 0xC4, "Reallocation Events" },
            { 0xC5, "Current Pending Sectors" },
            { 0xC6, "Off-line Uncorrectable" },
            { 0xC7, "UDMA CRC Error Rate" },
            { 0xC8, "Write Error Rate" },
            { 0xC9, "Soft Read Errors" },
            { 0xCA, "Data Address Mark Errors" },
            { 0xCB, "Run Out Cancel" },
            { 0xCC, "Soft ECC Corrections" },
            { 0xCD, "Thermal Asperity Rate" },
            { 0xCE, "Flying Height" },
            { 0xCF, "Spin High Current" },
            { 0xD1, "Offline Seek Performance" },
            { 0xDC, "Disk Shift" },
            { 0xDD, "G-Sense Error Rate" },
            { 0xDE, "Loaded Hours" },
            { 0xDF, "Load/Unload Retries" },
            { 0xE0, "Load Friction" },
            { 0xE1, "Load/Unload Cycles" },
            { 0xE2, "Load-in Time" },
            { 0xE3, "Torque Amplification Count" },
            { 0xE4, "Power-Off Retracts" },
            { 0xE6, "GMR Head Amplitude (magnetic HDDs), Drive Life Protection Status (SSDs)" },
            { 0xE7, "Life Left (SSDs) or Temperature" },
            { 0xE8, "Available Reserved Space" },
            { 0xE9, "Media Wearout Indicator" },
            { 0xEA, "Average erase count AND Maximum Erase Count" },
            { 0xEB, "Good Block Count AND System(Free) Block Count" },
            { 0xF0, "Head Flying Hours" },
            { 0xF1, "Total LBAs Written" },
            { 0xF2, "Total LBAs Read" },
	        { 0xFA, "Read Error Retry Rate" },
            { 0xFB, "Minimum Spares Remaining" },
            { 0xFC, "Newly Added Bad Flash Block" },
            { 0xFE, "Free Fall Protection" }
        };

        public SmartAttribute()
        {
            // Exactly six bytes. ToString reads indexes 5 down to 0 and the file loader writes
            // indexes 0 to 5, so a shorter array assigned through the setter would make both throw
            // IndexOutOfRangeException.
            VendorData = new Byte[6];
            Array.Clear(VendorData, 0, VendorData.Length);
        }

        public bool IsValid
        {
            // True only when every field check passes, for example Id 0x05, Value 100, Worst 100,
            // Threshold 10. A Value of 0 or 254 alone makes the whole attribute invalid, and
            // Status and VendorData are never checked.
            get { return (IsIdValid() && IsValueValid() && IsWorstValid() && IsThresholdValid()); }
        }

        public byte Id { get; set; }
        public UInt16 Status { get; set; }
        public byte Value { get; set; }
        public byte Worst { get; set; }
        public byte Threshold { get; set; }
        public byte[] VendorData { get; set; } // 6 bytes max in smart attributes

        public override string ToString()
        {
            StringBuilder smartAttributeInfo = new StringBuilder();

            // Prints the id as two hex digits left-aligned in a six-wide column, so every row
            // lines up under the same headings.
            smartAttributeInfo.AppendFormat(" 0x{0, -6:X2}", this.Id);
            try
            {
                // An id absent from the table makes the indexer throw KeyNotFoundException, which
                // becomes the label Vendor Specific instead of failing the row. Several ids share
                // one display name, so the name alone does not identify the id.
                smartAttributeInfo.AppendFormat("| {0, -75}", SmartAttributeNames[this.Id]);
            }
            catch (KeyNotFoundException)
            {
                smartAttributeInfo.AppendFormat("| {0, -75}", "Vendor Specific");
            }
            smartAttributeInfo.AppendFormat("| 0x{0, -12:X4}", this.Status);
            smartAttributeInfo.AppendFormat("| {0, -6}", this.Value);
            smartAttributeInfo.AppendFormat("| {0, -6}", this.Worst);
            smartAttributeInfo.AppendFormat("| {0, -6}| ", this.Threshold);
            // Bytes print from index 5 down to 0 with no separator. Raw text 01-02-03-04-05-06 is
            // stored by the loader with index 5 holding 0x01, so it prints back as 010203040506.
            for (int i = 5; i >= 0; --i)
            {
                smartAttributeInfo.Append(String.Format("{0:X2}", VendorData[i]));
            }

            return smartAttributeInfo.ToString();
        }

        private bool IsIdValid()
        {
            bool valid = true;
            // Only id 0 is rejected; ids missing from the name table still pass.
            if (this.Id == 0)
                valid = false;

            return valid;
        }

        private bool IsValueValid()
        {
            bool valid = true;
            // Normalized values must lie in 1..253, so 0, 254 and 255 fail.
            if (this.Value == 0 || this.Value >= 254)
                valid = false;

            return valid;

        }

        private bool IsWorstValid()
        {
            bool valid = true;
            // Same 1..253 range as the current value.
            if (this.Worst == 0 || this.Worst >= 254)
                valid = false;

            return valid;

        }

        private bool IsThresholdValid()
        {
            bool valid = true;
            // Only 254 is rejected, so a threshold of 0 or 255 still passes.
            if (this.Threshold == 254)
                valid = false;

            return valid;

        }
    }

}
