/*
 * Classifies a disk as SSD or HDD from three optional hints by a simple vote. Each known hint
 * moves a score by one, and an unknown hint (a null flag, or a rate of zero) leaves the score
 * unchanged.
 */
using System;

namespace SystemMigrator.SystemInfo
{
    class DiskTypeDetection
    {
        public UInt32 AtaNominalDiskRate { get; set; }
        public Boolean? TrimSupported { get; set; }
        public Boolean? HasSeekPenalty { get; set; }


        public String EvaluateDiskType()
        {
            String diskType = String.Empty;

            Int32 detectionWeight = 0;

            if (AtaNominalDiskRate == 1)
            {
                detectionWeight++;
            }
            else if (AtaNominalDiskRate != 0)
            {
                detectionWeight--;
            }


            if (TrimSupported == true)
            {
                detectionWeight++;
            }
            else if (TrimSupported == false)
            {
                detectionWeight--;
            }

            if (HasSeekPenalty == false)
            {
                detectionWeight++;
            }
            else if (HasSeekPenalty == true)
            {
                detectionWeight--;
            }

            // A tie gives the empty string. For example, rate 1 (+1), TRIM false (−1) and seek
            // penalty null (0) sum to zero.
            if (detectionWeight >= 1)
            {
                diskType = "SSD";
            }
            else if (detectionWeight <= -1)
            {
                diskType = "HDD";
            }

            return diskType;
        }

    }
    
 
    
}
