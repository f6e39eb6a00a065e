/*
 * Opens an MQTT connection and waits for it to finish. Each Connect asks the factory for the
 * settings, builds client options from the host, port, client id and credentials, and blocks until
 * the broker answers.
 */
using MQTTnet;

namespace CloudStairsMessaging.InfrastructureServices.Messaging
{
    public record MessagingConnectionInfo(string Host, int Port, string ClientId, string User, string Password, string[] ExpectedCertificates, bool UseTls, string TlsServerName);

    public class AsyncMessagingClient(Func<MessagingConnectionInfo> connectionInfoFactory)
    {
        private readonly IMqttClient client = new MqttClientFactory().CreateMqttClient();

        public void Connect()
        {
            // The factory runs on every Connect, so changed settings are used without building a
            // new client.
            var info = connectionInfoFactory();
            var code = client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer(info.Host, info.Port)
                .WithClientId(info.ClientId).WithCredentials(info.User, info.Password).Build()).Result.ResultCode;
            // A refused login doesn't throw.
            if (code != MqttClientConnectResultCode.Success)
            {
                // The message is only the name of the result code, such as NotAuthorized.
                throw new Exception($"{code}");
            }
        }
    }
}
