/*
 * The dispatcher's handler returns bytes written, -1 when the header fails.
 */
namespace SystemMigrator.Message
{
    public delegate int SendMessageEventHandler(Message message);
}
