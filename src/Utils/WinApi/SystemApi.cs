using System;
using System.Runtime.InteropServices;

namespace SystemMigrator.Utils.WinApi
{
    /**
     * <summary>
     * Class containing .Net dll import commands with WIN API
     * to control system specific functions.
     * </summary>
     * <see href="http://msdn.microsoft.com/en-us/library/windows/desktop/aa373213%28v=vs.85%29.aspx">WIN API Name Spaces (MSDN)</see>
     */
    public class SystemApi
    {
        /**
         * <summary>
         * Requested execution state for power management function calls.
         * </summary>
         */
        [FlagsAttribute]
        public enum EXECUTION_STATE : uint
        {
            /// <summary>
            /// Enables away mode, has to be combined with ES_CONTINUOUS.
            /// </summary>
            ES_AWAYMODE_REQUIRED = 0x00000040,

            /// <summary>
            /// Informs the system that the state being set should remain in effect
            /// until the next call that uses ES_CONTINUOUS.
            /// </summary>
            ES_CONTINUOUS = 0x80000000,

            /// <summary>
            /// Forces the display to be on.
            /// </summary>
            ES_DISPLAY_REQUIRED = 0x00000002,

            /// <summary>
            /// Forces the system to be in the working state.
            /// </summary>
            ES_SYSTEM_REQUIRED = 0x00000001,
        }

        /**
         * <summary>
         * Function call blocking system from entering into power saving mode.
         * Intended to use while critical processes are operating.
         * </summary>
         * <see href="http://msdn.microsoft.com/en-us/library/windows/desktop/aa373208%28v=vs.85%29.aspx">SetThreadExecutionState (MSDN)</see>
         * <param name="esFlags">Function behavior flags</param>
         * <returns>Previous function behavior flags</returns>
         */
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);
    };
}
