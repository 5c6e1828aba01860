namespace SystemMigrator.Utils
{
    /// <summary>
    /// Converter
    /// </summary>
    public static class LittleEndianBitConverter
    {
        /// <summary>
        /// Convert ushort value to array of bytes
        /// </summary>
        /// <param name="data">ushort value</param>
        /// <returns>array of bytes</returns>
        public static byte[] GetBytes(ushort data)
        {
            var arr = new byte[2];

            for (var n = 0; n < 2; n++)
            {
                // The lowest byte is written first. Example: 0x1234 gives { 0x34, 0x12 }.
                arr[n] = (byte)(data >> (8 * n));
            }

            return arr;
        }

        /// <summary>
        /// Convert short value to array of bytes
        /// </summary>
        /// <param name="data">short value</param>
        /// <returns>array of bytes</returns>
        public static byte[] GetBytes(short data)
        {
            var arr = new byte[2];

            for (var n = 0; n < 2; n++)
            {
                // The shift on a negative value copies the sign bit, but only the low 8 bits are
                // kept, so -2 still gives { 0xFE, 0xFF }.
                arr[n] = (byte)(data >> (8 * n));
            }

            return arr;
        }

        /// <summary>
        /// Convert uint value to array of bytes
        /// </summary>
        /// <param name="data">uint value</param>
        /// <returns>array of bytes</returns>
        public static byte[] GetBytes(uint data)
        {
            var arr = new byte[4];

            for (var n = 0; n < 4; n++)
            {
                arr[n] = (byte)(data >> (8 * n));
            }

            return arr;
        }

        /// <summary>
        /// Convert int value to array of bytes
        /// </summary>
        /// <param name="data">int value</param>
        /// <returns>array of bytes</returns>
        public static byte[] GetBytes(int data)
        {
            var arr = new byte[4];

            for (var n = 0; n < 4; n++)
            {
                arr[n] = (byte)(data >> (8 * n));
            }

            return arr;
        }

        /// <summary>
        /// Convert ulong value to array of bytes
        /// </summary>
        /// <param name="data">ulong value</param>
        /// <returns>array of bytes</returns>
        public static byte[] GetBytes(ulong data)
        {
            var arr = new byte[8];

            for (var n = 0; n < 8; n++)
            {
                arr[n] = (byte)(data >> (8 * n));
            }

            return arr;
        }

        /// <summary>
        /// Convert array of bytes to ulong value
        /// </summary>
        /// <param name="data">array of bytes</param>
        /// <returns>ulong value</returns>
        public static ulong BytesToUlong(byte[] data)
        {
            ulong result = 0;

            // Reads exactly the first 8 bytes, with the lowest byte first; a shorter array throws
            // and extra bytes are ignored.
            for (var n = 0; n < 8; n++)
            {
                result |= (ulong)data[n] << (8 * n);
            }

            return result;
        }

        /// <summary>
        /// Convert array of bytes to uint value
        /// </summary>
        /// <param name="data">array of bytes</param>
        /// <returns>uint value</returns>
        public static uint BytesToUint(byte[] data)
        {
            uint result = 0;

            for (var n = 0; n < 4; n++)
            {
                result |= (uint)data[n] << (8 * n);
            }

            return result;
        }

        /// <summary>
        /// Convert array of bytes to int value
        /// </summary>
        /// <param name="data">array of bytes</param>
        /// <returns>int value</returns>
        public static int BytesToInt(byte[] data)
        {
            var result = 0;

            for (var n = 0; n < 4; n++)
            {
                // Byte 3 lands in the top bits, so { 0xFF, 0xFF, 0xFF, 0xFF } gives -1.
                result |= data[n] << (8 * n);
            }

            return result;
        }

        /// <summary>
        /// Convert array of bytes to ushort value
        /// </summary>
        /// <param name="data">array of bytes</param>
        /// <returns>ushort value</returns>
        public static ushort BytesToUshort(byte[] data)
        {
            ushort result = 0;

            for (var n = 0; n < 2; n++)
            {
                result |= (ushort)(data[n] << (8 * n));
            }

            return result;
        }

        /// <summary>
        /// Convert array of bytes to short value
        /// </summary>
        /// <param name="data">array of bytes</param>
        /// <returns>short value</returns>
        public static short BytesToShort(byte[] data)
        {
            short result = 0;

            for (var n = 0; n < 2; n++)
            {
                // The cast to short on each step keeps the high byte's top bit as the sign, so {
                // 0xFE, 0xFF } gives -2.
                result |= (short)(data[n] << (8 * n));
            }

            return result;
        }

        /// <summary>
        /// Swap adjacent bytes in array of bytes
        /// </summary>
        /// <param name="data">array of bytes</param>
        public static void SwapAdjacentBytes(byte[] data)
        {
            // Swaps the bytes inside each 2-byte pair in place. Example: { 1, 2, 3, 4, 5 } becomes
            // { 2, 1, 4, 3, 5 }; an odd last byte stays where it is.
            for (var i = 0; i < (data.Length / 2); i++)
            {
                var dummy = data[2 * i];
                data[2 * i] = data[(2 * i) + 1];
                data[(2 * i) + 1] = dummy;
            }
        }
    }
}
