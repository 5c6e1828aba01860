using System;

namespace SystemMigrator.Utils
{
    /// <summary>
    /// Represents a circular buffer for use as a FIFO
    /// </summary>
    public class FifoBuffer
    {
        private byte[] m_buffer;
        private int m_head;
        private int m_tail;
        /// <summary>
        /// One slot stays unused so that head equal to tail always means empty, never full; the
        /// array is one byte longer than Capacity.
        /// </summary>
        private int m_capacity;

        /// <summary>
        /// Creates a new FIFO buffer of size 'capacity'
        /// </summary>
        /// <param name="capacity">The capacity of the FIFO buffer</param>
        public FifoBuffer(uint capacity)
        {
            m_capacity = (int)capacity + 1;
            m_buffer = new byte[m_capacity];
            m_head = 0;
            m_tail = 0;
        }

        /// <summary>
        /// Fetches the capacity of the FIFO buffer
        /// </summary>
        public int Capacity
        {
            get { return (m_capacity - 1); }
        }

        /// <summary>
        /// Fetches the number of elements in the FIFO buffer
        /// </summary>
        public int Count
        {
            get
            {
                var size = 0;

                // Head has wrapped behind tail. Example: array length 9, head 2, tail 6 gives 9 +
                // 2 - 6 = 5 bytes.
                if (m_head < m_tail)
                {
                    size = m_capacity + m_head - m_tail;
                }
                else
                {
                    size = m_head - m_tail;
                }

                return size;
            }
        }

        /// <summary>
        /// Checks if the buffer is empty
        /// </summary>
        /// <returns>true if the buffer is empty, false otherwise</returns>
        public bool IsEmpty()
        {
            var empty = false;

            if (m_head == m_tail)
            {
                empty = true;
            }

            return empty;
        }

        /// <summary>
        /// Resets the buffer back to its default state. Any buffered content is lost
        /// </summary>
        public void Clear()
        {
            m_head = 0;
            m_tail = 0;
        }

        /// <summary>
        /// Writes the contents of 'data' to the FIFO buffer
        /// </summary>
        /// <param name="data">Data to be buffered</param>
        /// <param name="length">Length of the data to be buffered from 'data'</param>
        /// <returns>The length of data written in bytes</returns>
        public int Write(byte[] data, int length)
        {
            // Grows by a whole-number factor large enough to hold the old content plus the new
            // data. Example: Capacity 8, Count 6, length 5 gives ceil(11 / 8) = 2, so Capacity
            // becomes 16.
            if (length > (Capacity - Count))
            {
                Resize((int)(Math.Ceiling((double)(length + Count) / Capacity)));
            }

            // The write runs past the end of the array, so it is split into the part up to the end
            // and the rest from index 0.
            if (m_capacity < m_head + length)
            {
                var lenFirst = m_capacity - m_head;
                Array.Copy(data, 0, m_buffer, m_head, lenFirst);
                Array.Copy(data, lenFirst, m_buffer, 0, length - lenFirst);
            }
            else
            {
                Array.Copy(data, 0, m_buffer, m_head, length);
            }

            m_head = (m_head + length) % m_capacity;
            return length;
        }

        /// <summary>
        /// Add one single byte of data to the FIFO buffer
        /// </summary>
        /// <param name="data">Data to be added</param>
        public void WriteByte(byte data)
        {
            // Doubles the capacity when full, because writing into the spare slot would make head
            // equal tail and the buffer would look empty.
            if (Count == Capacity)
            {
                Resize(2);
            }

            m_buffer[m_head] = data;
            m_head = (m_head + 1) % m_capacity;
        }

        /// <summary>
        /// Reads a chunk of data from the FIFO buffer 
        /// </summary>
        /// <param name="data">Where to store the extracted data</param>
        /// <param name="length">Length of the data to be extracted</param>
        /// <returns>The length of data read in bytes</returns>
        public int Read(byte[] data, int length)
        {
            // Asking for more than is stored is clipped, so the return value can be smaller than
            // length and may be zero.
            if (length > Count)
            {
                length = Count;
            }

            if (m_capacity < m_tail + length)
            {
                var lenFirst = m_capacity - m_tail;
                Array.Copy(m_buffer, m_tail, data, 0, lenFirst);
                Array.Copy(m_buffer, 0, data, lenFirst, length - lenFirst);
            }
            else
            {
                Array.Copy(m_buffer, m_tail, data, 0, length);
            }

            m_tail = (m_tail + length) % m_capacity;
            return length;
        }

        /// <summary>
        /// Reads a single byte from the FifoBuffer
        /// </summary>
        /// <returns>The byte from the buffer</returns>
        /// <exception cref="Exception">Thrown if the buffer is empty</exception>
        public byte ReadByte()
        {
            byte data = 0;

            if (!IsEmpty())
            {
                data = m_buffer[m_tail];
                m_tail = (m_tail + 1) % m_capacity;
            }
            else
            {
                throw new Exception("Buffer is empty");
            }

            return data;
        }

        /// <summary>
        /// Peek at the contents of the FifoBuffer
        /// </summary>
        /// <param name="data">Where to store the extracted data</param>
        /// <param name="length">How much to peek</param>
        /// <returns>The length of data peeked in bytes</returns>
        public int Peek(byte[] data, int length)
        {
            if (length > Count)
            {
                length = Count;
            }

            // Same split copy as Read, but tail does not move, so the data stays in the buffer.
            if (m_capacity < (m_tail + length))
            {
                var lenFirst = m_capacity - m_tail;
                Array.Copy(m_buffer, m_tail, data, 0, lenFirst);
                Array.Copy(m_buffer, 0, data, lenFirst, length - lenFirst);
            }
            else
            {
                Array.Copy(m_buffer, m_tail, data, 0, length);
            }

            return length;
        }

        /// <summary>
        /// Peek a single byte of data at the current tail pointer without discarding it from the FifoBuffer.
        /// </summary>
        /// <returns>The byte stored at the tail of the FifoBuffer</returns>
        /// <exception cref="Exception">Thrown if the buffer is empty</exception>
        public byte PeekByte()
        {
            byte data = 0;

            if (!IsEmpty())
            {
                data = m_buffer[m_tail];
            }
            else
            {
                throw new Exception("Buffer is empty");
            }

            return data;
        }

        /// <summary>
        /// Increases the capacity of the FifoBuffer by a factor of 'multiplier'
        /// </summary>
        /// <param name="multiplier">A factor to increase the buffer size by</param>
        private void Resize(int multiplier)
        {
            var count = Count;
            // Scales the usable size, not the array length, and adds back the spare slot. Example:
            // array length 9 with multiplier 2 gives 17.
            var newBuffer = new byte[((m_buffer.Length - 1) * multiplier) + 1];
            // Reading copies the content in order to the start of the new array, which unwraps it;
            // the head and tail are then reset to match.
            Read(newBuffer, count);

            // update the old values
            m_buffer = newBuffer;
            m_capacity = newBuffer.Length;
            m_head = count;
            m_tail = 0;
        }
    }
}
