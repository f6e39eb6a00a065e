/*
 * Runs the gateway worker with the command-line arguments and a factory that builds an
 * asynchronous messaging client from the connection data it is given. The process exits with code
 * 0 once Run returns, or traces the exception and exits with -1.
 */
using System;
using System.Diagnostics;
using CloudStairsGateway.ApplicationServices;
using CloudStairsGateway.Infrastructure.RootBuilder;
using CloudStairsGatewayClient.Domain;
using CloudStairsMessaging.InfrastructureServices.Messaging;

namespace CloudStairsMessagingGateway
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var gatewayService = new GatewayWorkerService();

            try
            {
                // The client gets a function rather than connection info, so the values in cd.Data
                // are read only when that function is called.
                gatewayService.Run(args,
                                   cd =>
                                   new AsyncMessagingClient(() =>
                                                            new MessagingConnectionInfo(cd.Data.Host, cd.Data.Port, cd.Data.ClientId, cd.Data.User,
                                                                                        cd.Data.Password, cd.Data.ExpectedCertificates, false, null)));
            }
            catch (Exception ex)
            {
                Trace.TraceInformation(ex.ToString());
                // Environment.Exit ends the process here, so the exit with code 0 below is not
                // reached after a failure.
                Environment.Exit(-1);
            }

            Environment.Exit(0);
        }
    }
}
