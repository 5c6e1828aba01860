/*
 * Receives connection events and raw bytes read by NamedPipeServer.
 */
namespace SystemMigrator.Communication
{
    public interface INamedPipeServerCallback
    {
        void OnClientConnected();
        void OnClientDisconnected();
        void OnDataReceived(byte[] data, uint length);
    }
}
