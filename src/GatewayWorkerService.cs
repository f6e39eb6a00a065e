/*
 * Runs the gateway as a console process. It reads the JSON file named by the first argument into a
 * GatewayClient and passes it to the caller's factory to get a messaging client. It connects once,
 * then blocks until Ctrl+C.
 */
using System.Diagnostics;
using CloudStairsGateway.Infrastructure.RootBuilder;
using CloudStairsMessaging.InfrastructureServices.Messaging;

namespace CloudStairsGatewayClient.Domain
{
    public record ConnectionData(string Host, int Port, string ClientId, string User, string Password, string[] ExpectedCertificates);
}

namespace CloudStairsGateway.Infrastructure.RootBuilder
{
    public record GatewayClient(CloudStairsGatewayClient.Domain.ConnectionData Data);
}

namespace CloudStairsGateway.ApplicationServices
{
    public class GatewayWorkerService
    {
        public void Run(string[] args, Func<GatewayClient, AsyncMessagingClient> clientFactory)
        {
            // Without it .NET drops Program's traces.
            Trace.Listeners.Add(new ConsoleTraceListener());
            var stop = new ManualResetEventSlim();
            // Setting Cancel stops the runtime from killing the process, so Run returns normally
            // after stop is signalled.
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
            // A missing argument throws before any connection is tried.
            clientFactory(System.Text.Json.JsonSerializer.Deserialize<GatewayClient>(File.ReadAllText(args[0]))).Connect();
            stop.Wait();
        }
    }
}
