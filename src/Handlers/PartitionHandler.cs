/*
 * Handles the clean-disk, create, remove and format partition messages by parsing each protobuf
 * payload and running the disk work on a thread-pool task. When a request is accepted, the handler
 * sets a shared running flag and replies at once. The worker calls PrepareEnvironment and then the
 * partitioning service, writes Success or Failed into the request, and serializes it into a new
 * Message. OnPartitionRequestCompleted then restores the environment, clears the flag and raises
 * SendMessage with that final reply. While the flag is set, new requests are answered with
 * InvalidState, and payloads that fail to parse are only logged.
 */
using Google.Protobuf;
using NLog;
using SystemMigrator.Message;
using SystemMigrator.Utils.WinApi;
using SystemMigrator.SystemInfo;
using SystemMigrator.SystemSetup;
using static SystemMigrator.SystemSetup.DiskPartData;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace SystemMigrator.Handlers
{
	public class PartitionHandler : IMessageHandler
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();
		private ISystemDataService m_systemDataService;
		private IPartitioningService m_partitionService;
		
		/// <summary>
		/// Set on the message thread when a job starts and cleared on the worker's thread in
		/// OnPartitionRequestCompleted, before the final reply goes out; it is the only check that
		/// keeps a second job from starting.
		/// </summary>
		private bool m_isTaskRunning;
		
		public PartitionHandler(ISystemDataService systemService, IPartitioningService partitionService = null)
		{
			m_systemDataService = systemService;
			m_partitionService = partitionService;
		}

		/// <summary>
		/// Raised twice per accepted request: once by SendResponse for the immediate reply, and
		/// once by OnPartitionRequestCompleted for the result.
		/// </summary>
		public event SendMessageEventHandler SendMessage;
		
		/// <summary>
		/// Builds a new list on each call, holding the four message IDs this handler answers.
		/// </summary>
		public List<MessageId> HandledMessages()
		{
			return new List<MessageId>
				{
					MessageId.PartitionCleanDisk,
					MessageId.PartitionCreate,
					MessageId.PartitionRemove,
					MessageId.PartitionFormat
				};
		}

		public string Name()
		{
			return GetType().Name;
		}

		public void OnClientConnected()
		{
			// do nothing
		}

		public void OnClientDisconnected()
		{
			// do nothing
		}

		/// <summary>
		/// Each case follows the same pattern: parse, check the flag, then either start a job or
		/// reply InvalidState.
		/// </summary>
		public void OnMessageReceived(Message.Message message)
		{
			try
			{
				switch (message.Id)
				{
					case MessageId.PartitionCleanDisk:
                        {
                            // The payload is parsed before the flag is checked, so a rejected
                            // request is still echoed back with its own fields plus the error
                            // code. A malformed payload throws InvalidProtocolBufferException,
                            // which the catch below handles, and no reply is sent.
                            var request = CleanDisk.Parser.ParseFrom(message.Payload);
                            if (m_isTaskRunning == false)
                            {
                                logger.Info("Processing request: {0}", message.Id);
                                request.ErrorCode = CleanDisk.Types.Error.Busy;
                                m_isTaskRunning = true;


                                // The client gets the Busy reply now, before the worker changes
                                // the request, and the final result later through
                                // OnPartitionRequestCompleted; a job that throws ends as Failed.
                                // The completion runs on the worker's thread, which set the
                                // execution state.
                                SendResponse(message, request);
                                // task.Result is the Message built by the worker. On a fault, the
                                // generated copy constructor clones the request as the worker left
                                // it, and only ErrorCode is replaced with Failed.
                                Task.Run(() => OnCleanDiskRequest(request)).ContinueWith(task => OnPartitionRequestCompleted(task.IsFaulted ?
                                    FailedResponse(task, MessageId.PartitionCleanDisk, new CleanDisk(request) { ErrorCode = CleanDisk.Types.Error.Failed }) : task.Result), TaskContinuationOptions.ExecuteSynchronously);
                            }
                            else
                            {
                                logger.Error("Request {0} cannot be completed as driver is already in processing mode", message.Id.ToString());
                                // The running job is not touched and the flag stays set; only this
                                // caller learns the handler is occupied.
                                request.ErrorCode = CleanDisk.Types.Error.InvalidState;
                                SendResponse(message, request);
                            }
                            break;
                        }

					case MessageId.PartitionCreate:
						{
							var request = PartitionCreate.Parser.ParseFrom(message.Payload);
						    if (m_isTaskRunning == false)
						    {
						        logger.Info("Processing request: {0}", message.Id);
						        request.ErrorCode = PartitionCreate.Types.Error.Busy;
						        m_isTaskRunning = true;
						        SendResponse(message, request);
						        // Same flow as CleanDisk. The Failed clone keeps whatever
						        // CreatedPartitionID the worker had written before it threw.
						        Task.Run(() => OnPartitionCreateRequest(request)).ContinueWith(task => OnPartitionRequestCompleted(task.IsFaulted ?
						            FailedResponse(task, MessageId.PartitionCreate, new PartitionCreate(request) { ErrorCode = PartitionCreate.Types.Error.Failed }) : task.Result), TaskContinuationOptions.ExecuteSynchronously);
						    }
                            else
                            {
                                logger.Error("Request {0} cannot be completed as driver is already in processing mode", message.Id.ToString());
                                request.ErrorCode = PartitionCreate.Types.Error.InvalidState;
                                SendResponse(message, request);
                            }
							break;                            
						}


					case MessageId.PartitionFormat:
					{
					    var request = PartitionFormat.Parser.ParseFrom(message.Payload);
					    if (m_isTaskRunning == false)
					    {
					        logger.Info("Processing request: {0}", message.Id);
					        request.ErrorCode = PartitionFormat.Types.Error.Busy;
					        m_isTaskRunning = true;

					        SendResponse(message, request);
					        Task.Run(() => OnPartitionFormatRequest(request)).ContinueWith(task => OnPartitionRequestCompleted(task.IsFaulted ?
					            FailedResponse(task, MessageId.PartitionFormat, new PartitionFormat(request) { ErrorCode = PartitionFormat.Types.Error.Failed }) : task.Result), TaskContinuationOptions.ExecuteSynchronously);
					    }
					    else
					    {
					        logger.Error("Request {0} cannot be completed as driver is already in processing mode", message.Id.ToString());
					        request.ErrorCode = PartitionFormat.Types.Error.InvalidState;
					        SendResponse(message, request);
					    }
					    break;
					}
					

					case MessageId.PartitionRemove:
						{
							var request = PartitionRemove.Parser.ParseFrom(message.Payload);
						    if (m_isTaskRunning == false)
						    {
						        logger.Info("Processing request: {0}", message.Id);
						        request.ErrorCode = PartitionRemove.Types.Error.Busy;
						        m_isTaskRunning = true;
						        SendResponse(message, request);
						        Task.Run(() => OnPartitionRemoveRequest(request)).ContinueWith(task => OnPartitionRequestCompleted(task.IsFaulted ?
						            FailedResponse(task, MessageId.PartitionRemove, new PartitionRemove(request) { ErrorCode = PartitionRemove.Types.Error.Failed }) : task.Result), TaskContinuationOptions.ExecuteSynchronously);
						    }
						    else
						    {
						        logger.Error("Request {0} cannot be completed as driver is already in processing mode", message.Id.ToString());
						        request.ErrorCode = PartitionRemove.Types.Error.InvalidState;
						        SendResponse(message, request);
						    }
							break;                            
						}

					// Any other ID is logged and gets no reply.
					default:
						{
							logger.Error("Unhandled message type: {0}", message.Id);
							break;
						}
				}
			}
			catch (InvalidProtocolBufferException e)
			{
				// The raw payload is logged as dash-separated hex byte pairs so the bytes that
				// failed to parse can be inspected.
				logger.Error("Error while trying to parse a message [{0}], payload: {1}", e.Message, BitConverter.ToString(message.Payload));
			}
		}

        /// <summary>
        /// Runs two steps, and the partition-style initialization runs only if the clean succeeded.
        /// A failure in either step reports Failed. Gpt maps to GPT, and every other request type
        /// value maps to MBR.
        /// </summary>
        private Message.Message OnCleanDiskRequest(CleanDisk request)
        {
            logger.Info("Requested to completely clean disk {0} and set type to {1}", request.DriveID, request.Type.ToString());
            PrepareEnvironment();
            bool success = m_partitionService.CleanDisk(request.DriveID);

            if (success)
            {
                DiskPartData.DiskType type;
                if (request.Type == CleanDisk.Types.DiskType.Gpt)
                {
                    type = DiskPartData.DiskType.GPT;
                }
                else
                {
                    type = DiskPartData.DiskType.MBR;
                }
                success = m_partitionService.InitializeType(request.DriveID, type);
            }

            request.ErrorCode = success ? CleanDisk.Types.Error.Success : CleanDisk.Types.Error.Failed;
            logger.Info("Request processed (CleanDisk), status: {0}", request.ErrorCode.ToString());

            // Send response
            Message.Message message = new Message.Message(MessageId.PartitionCleanDisk);
            // The reply carries the same message ID as the request, and its payload is the whole
            // request with ErrorCode filled in.
            using (MemoryStream ms = new MemoryStream())
            {
                request.WriteTo(ms);
                message.Payload = ms.ToArray();
            }

            return message;
        }


        private Message.Message OnPartitionCreateRequest(PartitionCreate request)
        {
            PartitionInfo partition = request.Partition;

            // Provisionally echoes the requested ID; the service's out value below overwrites it
            // whether or not creation succeeded.
            request.CreatedPartitionID = request.Partition.Id;
            logger.Info("Requested to create new partition in disk {0}", request.DriveID);
            PrepareEnvironment();
            bool success = false;
            int createdPartitionID = 0;
            // GPT partitions pass the GptType value. Everything else takes the MBR path, where
            // MbrType is cast to byte so only its low eight bits survive; for example, 0x107 is
            // sent as 0x07.
            if (partition.Type == PartitionInfo.Types.PartitionType.Gpt)
            {
                success = m_partitionService.CreatePartitionGPT(request.DriveID, partition.Size, partition.Offset, partition.GptType, out createdPartitionID);
            }
            else
            {
                success = m_partitionService.CreatePartitionMBR(request.DriveID, partition.Size, partition.Offset, (byte)partition.MbrType, out createdPartitionID);
            }
            // The int from the service is reinterpreted as uint, so a negative value wraps; for
            // example, -1 becomes 4294967295.
            request.CreatedPartitionID = (uint)createdPartitionID;
            logger.Info("Created partition ID: {0}", request.CreatedPartitionID);

            request.ErrorCode = success ? PartitionCreate.Types.Error.Success : PartitionCreate.Types.Error.Failed;
            logger.Info("Request processed (CreatePartition), status: {0}", request.ErrorCode.ToString());

            // Send response
            Message.Message message = new Message.Message(MessageId.PartitionCreate);
            using (MemoryStream ms = new MemoryStream())
            {
                request.WriteTo(ms);
                message.Payload = ms.ToArray();
            }

            return message;
        }

        private Message.Message OnPartitionRemoveRequest(PartitionRemove request)
        {
            logger.Info("Requested to delete partition {0} from disk {1}", request.PartitionID, request.DriveID);
            PrepareEnvironment();
            // Success depends only on the service's return value; no other check is made on the
            // partition ID.
            bool success = m_partitionService.DeletePartition(request.DriveID, request.PartitionID);

            request.ErrorCode = success ? PartitionRemove.Types.Error.Success : PartitionRemove.Types.Error.Failed;
            logger.Info("Request processed (RemovePartition), status: {0}", request.ErrorCode.ToString());

            // Send response
            Message.Message message = new Message.Message(MessageId.PartitionRemove);
            using (MemoryStream ms = new MemoryStream())
            {
                request.WriteTo(ms);
                message.Payload = ms.ToArray();
            }

            return message;
        }

		/// <summary>
		/// Maps the requested file system name to a FileSystemType before calling the service. An
		/// unrecognized name fails the request without touching the disk.
		/// </summary>
		private Message.Message OnPartitionFormatRequest(PartitionFormat request)
		{
		    PartitionInfo partition = request.Partition;
		    logger.Info("Requested to format partition {0} from disk {1}", partition.Id, request.DriveID);
			PrepareEnvironment();
			bool success = true;
		    FileSystemType filesystem = FileSystemType.NTFS;
		    // The comparison ignores case, so "ntfs" or "Fat32" match. An empty name matches none
		    // of the three names and falls to the failure branch.
		    if (string.Compare(partition.FileSystem, "NTFS", true) == 0)
		    {
		        filesystem = FileSystemType.NTFS;
		    }
		    else if (string.Compare(partition.FileSystem, "FAT32", true) == 0)
		    {
		        filesystem = FileSystemType.FAT32;
		    }
		    else if (string.Compare(partition.FileSystem, "FAT", true) == 0)
		    {
		        filesystem = FileSystemType.FAT;
		    }
		    else
		    {
		        logger.Error("Unhandeled filesystem type " + partition.FileSystem);
                success=false;
		    }

		    if (success)
		    {
		        // Label and the Quick flag are passed straight through; the handler does not check
		        // them.
		        success = m_partitionService.FormatPartition(request.DriveID, partition.Id, filesystem, partition.Label, request.Quick);
		    }            

            request.ErrorCode = success ? PartitionFormat.Types.Error.Success : PartitionFormat.Types.Error.Failed;
            logger.Info("Request processed (FormatPartition), status: {0}", request.ErrorCode.ToString());

            // Send response
		    Message.Message message = new Message.Message(MessageId.PartitionFormat);
		    using (MemoryStream ms = new MemoryStream())
		    {
		        request.WriteTo(ms);
		        message.Payload = ms.ToArray();
		    }

			return message;
		}

        /// <summary>
        /// Runs as the continuation of every job, including faulted ones. The restore steps are
        /// wrapped so that an exception there still lets the flag clear and the final reply go out.
        /// </summary>
        private void OnPartitionRequestCompleted(Message.Message message)
        {
            try
            {
                // This undoes PrepareEnvironment. It restarts the system watcher and passes
                // ES_CONTINUOUS alone, which clears the system-required flag so the machine may
                // sleep again. It runs on every finished job, whether or not the job succeeded,
                // on the job's thread, as the execution state belongs to the thread that set it.
                m_systemDataService.StartSystemWatcher();
                SystemApi.SetThreadExecutionState(SystemApi.EXECUTION_STATE.ES_CONTINUOUS);
            }
            catch (Exception e)
            {
                logger.Error(e, "Unexpected exception in Partition Handler continuation task");
            }
            // The flag is cleared before SendMessage, so a client that reacts to this reply by
            // sending its next request will find the handler free.
            m_isTaskRunning = false;
            SendMessage(message);
            logger.Debug("Partition handler task finished");
        }

        /// <summary>
        /// The final reply of a job that threw: its request with the error set to Failed.
        /// </summary>
        private Message.Message FailedResponse(Task task, MessageId id, IMessage response)
        {
            // task.Exception is an AggregateException, and InnerException is the first exception
            // the worker threw, which gives the log the real cause rather than the wrapper.
            logger.Error(task.Exception.InnerException, "Partition request {0} failed", id);
            Message.Message message = new Message.Message(id);
            using (MemoryStream ms = new MemoryStream())
            {
                response.WriteTo(ms);
                message.Payload = ms.ToArray();
            }
            return message;
        }

        /// <summary>
        /// Called first by each worker, on its own thread. It stops the system watcher while disks
        /// change and marks the system as required so it does not sleep mid-job.
        /// </summary>
        private void PrepareEnvironment()
        {
            m_systemDataService.StopSystemWatcher();
            SystemApi.SetThreadExecutionState(SystemApi.EXECUTION_STATE.ES_CONTINUOUS | SystemApi.EXECUTION_STATE.ES_SYSTEM_REQUIRED);
        }

        /// <summary>
        /// Overwrites the payload of the incoming message and sends that same object back, so the
        /// reply reuses the request's message ID.
        /// </summary>
        private void SendResponse(Message.Message message, IMessage response)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                response.WriteTo(ms);
                message.Payload = ms.ToArray();
            }
            
            SendMessage(message);
        }
	}
}
