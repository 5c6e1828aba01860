namespace SystemMigrator.utils
{
    /// <summary>
    /// Safety trim class to switch between null and string.empty
    /// </summary>
    internal class SafetyTrim
    {
        /// <summary>
        /// Safety trim
        /// </summary>
        /// <param name="str">Text to be trimmed</param>
        /// <returns>Trimmed text or empty string</returns>
        public static string Trim(string str)
        {
            // Null and empty both map to an empty string, so callers never have to check for null.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            // A string of only whitespace also ends up empty here.
            return str.Trim();
        }
    }
}
