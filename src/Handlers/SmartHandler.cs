using Google.Protobuf;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using SystemMigrator.Message;
using SystemMigrator.Smart;
using SystemMigrator.SystemInfo;

namespace SystemMigrator.Handlers
{
    /// <summary>
    /// Answers SMART attribute requests for one drive, either a single attribute or all of them.
    /// </summary>
    public class SmartHandler : IMessageHandler
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private ISmartDataService m_smartService;
        private ISystemDataService m_systemService;

        public event SendMessageEventHandler SendMessage;

        public SmartHandler(ISmartDataService smartService, ISystemDataService systemService)
        {
            m_smartService = smartService;
            m_systemService = systemService;
        }

        public List<MessageId> HandledMessages()
        {
            return new List<MessageId>()
         {
            MessageId.SmartRequest
         };
        }

        public string Name()
        {
            return GetType().Name;
        }

        public void OnClientConnected()
        {
        }

        public void OnClientDisconnected()
        {
        }

        public void OnMessageReceived(Message.Message message)
        {
            if (message.Id == MessageId.SmartRequest)
            {
                logger.Info("Smart Request received");

                try
                {
                    SmartRequest request = SmartRequest.Parser.ParseFrom(message.Payload);
                    Message.Smart response = null;

                    if (request.AllAttributes)
                    {
                        logger.Info("Client is requesting all attributes for drive ID: {0}", request.DriveID);
                        response = OnAllAttributeRequest(request.DriveID);
                    }
                    else
                    {
                        logger.Info("Client is requesting a single attribute {0} for drive ID: {1}", request.AttributeId, request.DriveID);
                        // The attribute id is truncated to a byte, so ids above 255 wrap around.
                        // For example, 0x1C2 becomes 0xC2.
                        response = OnSingleAttributeRequest(request.DriveID, (byte)request.AttributeId);
                    }

                    if (response != null)
                    {
                        Message.Message serviceResponse = new Message.Message(MessageId.Smart);
                        using (MemoryStream stream = new MemoryStream())
                        {
                            response.WriteTo(stream);

                            serviceResponse.Payload = stream.ToArray();
                        }

                        SendMessage(serviceResponse);
                        logger.Info("Smart request has been processed");
                    }
                    else
                    {
                        // A null response means access was denied. In that case an Error message
                        // has already been sent instead of a Smart message.
                        logger.Error("Fatal error while processing Smart Request, no response can be generated");
                    }
                }
                catch (Google.Protobuf.InvalidProtocolBufferException ex)
                {
                    logger.Error("Error while trying to parse a message [{0}], payload: {1}", ex.Message, BitConverter.ToString(message.Payload));
                }
            }
            else
            {
                logger.Error("Unhandled message type: {0}", message.Id);
            }
        }

        /// <summary>
        /// Request status data for an specific Smart attribute belonging to an specific drive.
        ///
        /// As described in the official Smart Wiki (http://en.wikipedia.org/wiki/S.M.A.R.T.), there is an similar but slightly different meaning for 'value' and 'worst'.
        ///
        /// When a disk is freshly made, an value of 253 or 255, depending on vendor, as the assumption is all Smart attributes are perfect (value=255) or
        /// are considered perfect by the manufacturer with the assumption that wear causes degradation to the value.
        ///
        /// Value is the "value" being the relative value of the attribute, in some cases is simply value=worst, in others a scaling formula is applied.Higher value is better,
        /// except for Helium_Level (0xDF) and Temperature_Celsius (0xC2).
        ///
        /// Worst is the "worst" ever recorded value of the attribute, and thus is a highwater mark of when the disk was in its worst health. It never changes.
        /// As the attribute values degrade for a long time and then start degradation, Windows(and CrystalDiskInfo) assign an initial value of 100 as Vendor Specific.
        /// </summary>
        /// <param name="driveId">Unique drive identifier.</param>
        /// <param name="attributeId">Smart attribute ID.</param>
        /// <returns>
        /// An instance of Smart message containing 1 attribute with values updated on success.
        /// Updated error code on failure, when the drive or the attribute is not found.
        /// Null instance when access to the Smart attributes information was denied.
        /// </returns>
        private Message.Smart OnSingleAttributeRequest(UInt32 driveId, byte attributeId)
        {
            Message.Smart response = new Message.Smart();
            response.DriveID = driveId;

            string deviceInstancePath = m_systemService.DiskIdToDeviceInstancePath(driveId);

            try
            {
                SmartAttribute wmiAttribute = m_smartService.GetSmartAttribute(driveId, deviceInstancePath, attributeId);

                response.Attributes.Add(new Message.Smart.Types.SmartAttribute()
                {
                    Id = wmiAttribute.Id,
                    Current = wmiAttribute.Value,
                    Worst = wmiAttribute.Worst,
                    Status = wmiAttribute.Status,
                    Threshold = wmiAttribute.Threshold,
                    Data = BitConverter.ToString(wmiAttribute.VendorData).Replace("-", String.Empty)
                });
            }
            catch (ManagementException e)
            {
                response = null;
                logger.Error("Access denied");
                SendAccessDeniedErrorMessage(e.Message);
            }
            catch (KeyNotFoundException)
            {
                // Attribute does not exist for that drive
                response.ErrorCode = Message.Smart.Types.Error.NoAttribute;
                logger.Error("Attribute not found: {0}", attributeId);
            }
            catch (SystemException)
            {
                response.ErrorCode = Message.Smart.Types.Error.NoDrive;
                logger.Error("Drive not found: {0}", driveId);
            }

            return response;
        }

        /// <summary>
        /// Request status data for the Smart attributes caught by the system belonging to an specific drive.
        ///
        /// As described in the official Smart Wiki (http://en.wikipedia.org/wiki/S.M.A.R.T.), there is an similar but slightly different meaning for 'value' and 'worst'.
        ///
        /// When a disk is freshly made, an value of 253 or 255, depending on vendor, as the assumption is all Smart attributes are perfect (value=255) or
        /// are considered perfect by the manufacturer with the assumption that wear causes degradation to the value.
        ///
        /// Value is the "value" being the relative value of the attribute, in some cases is simply value=worst, in others a scaling formula is applied.Higher value is better,
        /// except for Helium_Level (0xDF) and Temperature_Celsius (0xC2).
        ///
        /// Worst is the "worst" ever recorded value of the attribute, and thus is a highwater mark of when the disk was in its worst health. It never changes.
        /// As the attribute values degrade for a long time and then start degradation, Windows(and CrystalDiskInfo) assign an initial value of 100 as Vendor Specific.
        /// </summary>
        /// <param name="driveId">Unique drive identifier.</param>
        /// <returns>
        /// An instance of Smart message containing a list of attributes with values updated on success.<br/>
        /// Updated error code on failure, when the drive is not found.<br/>
        /// Null instance when access to the Smart attributes information was denied.
        /// </returns>
        private Message.Smart OnAllAttributeRequest(UInt32 driveId)
        {
            Message.Smart response = new Message.Smart();
            response.DriveID = driveId;

            // The device path lookup is outside the try, so an exception from it propagates to
            // OnMessageReceived, which does not catch it.
            string deviceInstancePath = m_systemService.DiskIdToDeviceInstancePath(driveId);

            try
            {
                Dictionary<int, SmartAttribute> wmiAttributes = m_smartService.GetSmartData(driveId, deviceInstancePath);
                // Attributes are added in the order the dictionary yields them, with no sorting by
                // id.
                foreach (SmartAttribute attribute in wmiAttributes.Values)
                {
                    response.Attributes.Add(new Message.Smart.Types.SmartAttribute()
                    {
                        Id = attribute.Id,
                        Current = attribute.Value,
                        Worst = attribute.Worst,
                        Status = attribute.Status,
                        Threshold = attribute.Threshold,
                        Data = BitConverter.ToString(attribute.VendorData).Replace("-", String.Empty)
                    });
                }
            }
            catch (ManagementException e)
            {
                response = null;
                logger.Error("Access denied");
                SendAccessDeniedErrorMessage(e.Message);
            }
            catch (SystemException)
            {
                response.ErrorCode = Message.Smart.Types.Error.NoDrive;
                logger.Error("Drive not found: {0}", driveId);
            }

            return response;
        }

        /// <summary>
        /// Builds an error message and send it to the client.
        /// </summary>
        /// <param name="description">An optional error message description.</param>
        private void SendAccessDeniedErrorMessage(string description)
        {
            Message.Error error = new Message.Error();
            error.Code = Message.Error.Types.ErrorCode.AccessDenied;
            error.Description = description;

            Message.Message errorMessage = new Message.Message(MessageId.Error);
            using (MemoryStream stream = new MemoryStream())
            {
                error.WriteTo(stream);

                errorMessage.Payload = stream.ToArray();
            }

            SendMessage(errorMessage);
        }
    }
}
