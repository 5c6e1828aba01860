/*
 * MessageDispatcher routes by HandledMessages ids and receives replies through SendMessage.
 */
using System.Collections.Generic;

namespace SystemMigrator.Message
{
    public interface IMessageHandler
    {
        event SendMessageEventHandler SendMessage;
        string Name();
        List<MessageId> HandledMessages();
        void OnClientConnected();
        void OnClientDisconnected();
        void OnMessageReceived(Message message);
    }
}
