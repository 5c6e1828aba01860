/*
 * Message is a framed unit made of a 12-byte header and a payload. The header holds the sync
 * pattern, the payload length and the id, each as four bytes in that order. Setting Payload
 * updates Length, which GenerateHeader then writes. Equals and GetHashCode both cover Id, Length
 * and the payload bytes.
 */
using SystemMigrator.Utils;
using System;
using System.IO;
using System.Linq;

namespace SystemMigrator.Message
{
    public class Message
    {
        private byte[] m_payload;

        /// <summary>
        /// Written as the first four bytes of every header.
        /// </summary>
        public static readonly uint SyncPattern = 0xFE7419CDu;
        public static readonly int HeaderSize = 12; //sync word + length + id

        public Message(MessageId id)
        {
            Id = id;
        }

        /// <summary>
        /// The payload array is duplicated, so the copy and the source never share bytes.
        /// </summary>
        public Message(Message message)
        {
            Id      = message.Id;
            Length  = message.Length;
            
            m_payload = new byte[message.m_payload.Length];
            Array.Copy(message.m_payload, m_payload, message.m_payload.Length);
        }

        public MessageId Id
        {
            get; set;
        }

        public uint Length
        {
            get; set;
        }

        public byte[] Payload
        {
            get
            {
                return m_payload;
            }

            set
            {
                // Length follows the new array's size. A 20-byte payload gives Length 20, or 32
                // bytes with the header.
                m_payload = value;
                Length = (uint)m_payload.Length;
            }
        }

        public byte[] GenerateHeader()
        {
            byte[] header;
            using (var memoryStream = new MemoryStream())
            {
                // Each GetBytes result is written with count 4, so the three writes give
                // HeaderSize bytes.
                memoryStream.Write(LittleEndianBitConverter.GetBytes(SyncPattern), 0, 4);
                memoryStream.Write(LittleEndianBitConverter.GetBytes(Length), 0, 4);
                memoryStream.Write(LittleEndianBitConverter.GetBytes((uint)Id), 0, 4);
                header = memoryStream.ToArray();
            }

            return header;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            // Uses the same inputs as Equals: Id, Length and every payload byte in order. A
            // message without a payload hashes as one with an empty payload.
            hash = hash * 397 ^ Id.GetHashCode();
            hash = hash * 397 ^ Length.GetHashCode();
            foreach (var b in m_payload ?? new byte[0])
            {
                hash = hash * 397 ^ b.GetHashCode();
            }
            return hash;
        }

        public override bool Equals(object obj)
        {
            bool equals = false;
            var other = obj as Message;
            // A null payload counts as empty here, the same rule GetHashCode uses.
            if ((other != null) && (other.Id == Id) && (other.Length == Length) && Enumerable.SequenceEqual(other.Payload ?? new byte[0], Payload ?? new byte[0]))
            {
                equals = true;
            }
            return equals;
        }
    }
}
