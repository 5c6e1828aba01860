using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text.RegularExpressions;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using SystemMigrator.Message;
using SystemMigrator.Utils;

namespace SystemMigrator.Examples
{
    /// <summary>
    /// Usage: Client.exe MESSAGE_ID 'REQUEST_JSON' [SECONDS]
    /// Sends one request to the service's pipe, then prints each reply as "ID JSON" until no reply
    /// has come for SECONDS (default 10).
    /// </summary>
    public static class Client
    {
        /// <summary>
        /// The protobuf message of each message id.
        /// </summary>
        private static readonly Dictionary<MessageId, MessageDescriptor> Messages = new Dictionary<MessageId, MessageDescriptor>
        {
            { MessageId.Version, SystemMigrator.Message.Version.Descriptor },
            { MessageId.CopyLogFileRequest, CopyLogFilesRequest.Descriptor },
            { MessageId.CopyLogFileResponse, CopyLogFilesResponse.Descriptor },
            { MessageId.SystemTrimCommand, SystemTrimCommand.Descriptor },
            { MessageId.SystemInfo, SystemMigrator.Message.SystemInfo.Descriptor },
            { MessageId.SystemReport, SystemSummary.Descriptor },
            { MessageId.Error, Error.Descriptor },
            { MessageId.SmartRequest, SmartRequest.Descriptor },
            { MessageId.Smart, Message.Smart.Descriptor },
            { MessageId.DiskBenchmarkRequest, DiskPerformanceRequest.Descriptor },
            { MessageId.DiskBenchmarkResponse, DiskPerformance.Descriptor },
            { MessageId.FileList, FileList.Descriptor },
            { MessageId.FileTypeRequest, FileTypeStructureRequest.Descriptor },
            { MessageId.FileTypeResponse, FileTypeStructure.Descriptor },
            { MessageId.MigrationFilterTypeRequest, FileTypeStructureRequest.Descriptor },
            { MessageId.MigrationFilterTypeResponse, FileTypeStructure.Descriptor },
            { MessageId.MigrationFilterSystemPaths, MigrationFilterSystemPaths.Descriptor },
            { MessageId.PartitionCreate, PartitionCreate.Descriptor },
            { MessageId.PartitionRemove, PartitionRemove.Descriptor },
            { MessageId.PartitionFormat, PartitionFormat.Descriptor },
            { MessageId.PartitionCleanDisk, CleanDisk.Descriptor },
            { MessageId.FileCopyRequest, FileCopyRequest.Descriptor },
            { MessageId.FileCopyResponse, FileCopyReport.Descriptor },
            { MessageId.MigrationBootability, MigrationBootability.Descriptor },
        };

        /// <summary>
        /// Prints every field, so that a zero error code shows as SUCCESS.
        /// </summary>
        private static readonly JsonFormatter Json = new JsonFormatter(JsonFormatter.Settings.Default.WithFormatDefaultValues(true));

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: Client.exe MESSAGE_ID 'REQUEST_JSON' [SECONDS]");
                return 2;
            }
            var id = (MessageId)uint.Parse(args[0]);
            int seconds = args.Length > 2 ? int.Parse(args[2]) : 10;

            var request = new Message.Message(id);
            if (id == MessageId.FileListRequest)
            {
                // FileListRequest's own descriptor does not load, so its one field is read by hand.
                string dirPath = Regex.Unescape(Regex.Match(args[1], "\"DirPath\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"").Groups[1].Value);
                request.Payload = new FileListRequest { DirPath = dirPath }.ToByteArray();
            }
            else
            {
                request.Payload = Messages.ContainsKey(id) ? JsonParser.Default.Parse(args[1], Messages[id]).ToByteArray() : new byte[0];
            }

            using (var pipe = new NamedPipeClientStream(".", "SystemMigratorServer", PipeDirection.InOut))
            {
                pipe.Connect(5000);
                pipe.Write(request.GenerateHeader(), 0, Message.Message.HeaderSize);
                pipe.Write(request.Payload, 0, request.Payload.Length);
                pipe.Flush();

                byte[] header = new byte[Message.Message.HeaderSize];
                while (ReadAll(pipe, header, seconds))
                {
                    var replyId = (MessageId)LittleEndianBitConverter.BytesToUint(new[] { header[8], header[9], header[10], header[11] });
                    byte[] payload = new byte[LittleEndianBitConverter.BytesToUint(new[] { header[4], header[5], header[6], header[7] })];
                    ReadAll(pipe, payload, seconds);
                    string json = Messages.ContainsKey(replyId)
                        ? Json.Format(Messages[replyId].Parser.ParseFrom(payload))
                        : BitConverter.ToString(payload);
                    Console.WriteLine("{0} {1} {2}", (uint)replyId, replyId, json);
                }
            }
            return 0;
        }

        /// <summary>
        /// Fills the buffer, or gives up when nothing comes for the given seconds.
        /// </summary>
        private static bool ReadAll(Stream pipe, byte[] buffer, int seconds)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                var read = pipe.ReadAsync(buffer, offset, buffer.Length - offset);
                if (!read.Wait(TimeSpan.FromSeconds(seconds)) || read.Result == 0)
                {
                    return false;
                }
                offset += read.Result;
            }
            return true;
        }
    }
}
