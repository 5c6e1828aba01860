/*
 * Runs the service engine in process behind a capturing pipe server. Tests build requests with
 * Frame, push them into the dispatcher with Send, and take replies with Next from a blocking
 * queue. CapturingPipeServer fills that queue as it reassembles whole messages from the bytes the
 * engine writes. Each harness works on a fresh copy of the machine folder, points WINHOST_ROOT at
 * it and puts the tools folder first on PATH. Dispose stops the dispatcher, tears down the engine
 * and deletes the copy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using SystemMigrator.Communication;
using SystemMigrator.Service;
using SystemMigrator.Utils;
using MessageId = SystemMigrator.Message.MessageId;

namespace SystemMigrator.Tests
{
    /// <summary>
    /// A pipe server that keeps what the service sends instead of writing it to a pipe.
    /// </summary>
    public class CapturingPipeServer : NamedPipeServer
    {
        /// <summary>
        /// Holds bytes that do not yet form a whole message; they carry over from one Send call to
        /// the next, so a reply written across several calls is still reassembled.
        /// </summary>
        private readonly List<byte> m_sent = new List<byte>();

        public BlockingCollection<Message.Message> Replies { get; } = new BlockingCollection<Message.Message>();

        public override int Send(byte[] data, int length)
        {
            // The lock keeps concurrent Send calls from mixing their bytes in the buffer or
            // reordering the queue.
            lock (m_sent)
            {
                for (int i = 0; i < length; i++)
                {
                    m_sent.Add(data[i]);
                }
                // A reply is complete once its header and payload are both here.
                while (m_sent.Count >= Message.Message.HeaderSize)
                {
                    // The payload length sits at offset 4 and the message id at offset 8, both
                    // little endian. With the 12-byte header (two empty frames total 24 bytes), a
                    // reply with a 5-byte payload is queued once 17 bytes are buffered.
                    uint payloadLength = LittleEndianBitConverter.BytesToUint(m_sent.GetRange(4, 4).ToArray());
                    if (m_sent.Count < Message.Message.HeaderSize + payloadLength)
                    {
                        break;
                    }
                    var reply = new Message.Message((MessageId)LittleEndianBitConverter.BytesToUint(m_sent.GetRange(8, 4).ToArray()));
                    reply.Payload = m_sent.GetRange(Message.Message.HeaderSize, (int)payloadLength).ToArray();
                    m_sent.RemoveRange(0, Message.Message.HeaderSize + (int)payloadLength);
                    Replies.Add(reply);
                }
            }
            // Every byte is reported as written, whether or not it completed a reply.
            return length;
        }
    }

    /// <summary>
    /// The service as SystemMigratorMain joins it, without the pipe: requests go in as received
    /// bytes, replies come out of the capturing server. Runs on a copy of the simulated machine,
    /// with the stand-in tools on PATH.
    /// </summary>
    public sealed class EngineHarness : IDisposable
    {
        public static readonly string RepoRoot = FindRepoRoot();

        /// <summary>
        /// A static constructor runs once per test process, before the first harness is built, so
        /// all harnesses in a run share this settings folder.
        /// </summary>
        static EngineHarness()
        {
            // The service's user settings (Mono keeps them under XDG_DATA_HOME) stay in this run's
            // temp folder, not in the user's home.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N")));
        }

        private readonly ServiceEngine m_engine = new ServiceEngine();

        public CapturingPipeServer Server { get; } = new CapturingPipeServer();
        public MessageDispatcher Dispatcher { get; }
        public string MachineRoot { get; }

        public EngineHarness()
        {
            MachineRoot = Path.Combine(Path.GetTempPath(), "machine-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(RepoRoot, "stubs", "machine"), MachineRoot);
            // The variable is process-wide, and each new harness replaces it with the path of its
            // own copy.
            Environment.SetEnvironmentVariable("WINHOST_ROOT", MachineRoot);
            string tools = Path.Combine(RepoRoot, "stubs", "tools", "bin");
            string path = Environment.GetEnvironmentVariable("PATH");
            // The check keeps PATH from gaining one more entry for each harness built in the same
            // process.
            if (!path.StartsWith(tools))
            {
                Environment.SetEnvironmentVariable("PATH", tools + Path.PathSeparator + path);
            }

            Dispatcher = new MessageDispatcher(Server);
            Server.SetServerCallback(Dispatcher);
            m_engine.CreateEngine(Dispatcher);
            Dispatcher.Start();
        }

        public static byte[] Frame(MessageId id, IMessage request)
        {
            var message = new Message.Message(id);
            // A null request is framed as a header with an empty payload, which is how bodyless
            // requests such as SystemInfoRequest are sent.
            message.Payload = request == null ? new byte[0] : request.ToByteArray();
            var bytes = new List<byte>(message.GenerateHeader());
            bytes.AddRange(message.Payload);
            return bytes.ToArray();
        }

        public void Send(MessageId id, IMessage request)
        {
            byte[] bytes = Frame(id, request);
            // This bypasses the pipe, so the dispatcher sees these bytes as if a client had
            // written them.
            Dispatcher.OnDataReceived(bytes, (uint)bytes.Length);
        }

        public Message.Message Next(int seconds = 30)
        {
            Message.Message reply;
            // Throwing on timeout makes a missing reply fail the test instead of blocking it
            // forever.
            if (!Server.Replies.TryTake(out reply, TimeSpan.FromSeconds(seconds)))
            {
                throw new TimeoutException("No reply within " + seconds + " s");
            }
            return reply;
        }

        public T Next<T>(MessageId id, MessageParser<T> parser, int seconds = 30) where T : IMessage<T>
        {
            Message.Message reply = Next(seconds);
            // A reply with another id fails here, before its payload is parsed with the wrong
            // parser.
            Xunit.Assert.Equal(id, reply.Id);
            return parser.ParseFrom(reply.Payload);
        }

        public void Dispose()
        {
            Dispatcher.Stop();
            m_engine.DeleteEngine();
            m_engine.Dispose();
            // An IOException while deleting the copy is swallowed, so leftover files do not fail a
            // passing test.
            try
            {
                Directory.Delete(MachineRoot, true);
            }
            catch (IOException)
            {
            }
        }

        private static string FindRepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder to the one that holds the solution file; if
            // no ancestor does, GetDirectoryName reaches null and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "SystemMigrator.sln")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        private static void CopyFolder(string from, string to)
        {
            // MachineRoot does not exist yet, so cp -a creates it as the copy instead of nesting
            // the machine folder inside it, and it keeps links and file modes.
            var process = System.Diagnostics.Process.Start("cp", "-a \"" + from + "\" \"" + to + "\"");
            process.WaitForExit();
        }
    }
}
