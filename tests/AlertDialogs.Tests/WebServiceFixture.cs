/*
 * Runs the web service stub as a separate dotnet process on a free loopback port. It sets the host
 * environment variable and the company id, then waits until the port accepts connections. The
 * xUnit collection below shares one instance of the fixture across every test class marked
 * "WebService", and Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using AlertDialogs;
using Xunit;

namespace AlertDialogs.Tests
{
    /// <summary>
    /// Starts the web service stub on a free loopback port and points the client at it.
    /// </summary>
    public sealed class WebServiceFixture : IDisposable
    {
        private readonly Process servico;

        public WebServiceFixture()
        {
            // Port 0 lets the operating system pick a free port. The listener is stopped at once
            // so the service can bind to that port.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            // The path of the service dll comes from an AssemblyMetadata attribute whose key is
            // "WebService". Single throws if there is no such attribute or more than one.
            string dll = typeof(WebServiceFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "WebService").Value;
            // The two arguments match the service's usage, an address and a port. Standard output
            // is redirected and then read asynchronously, so the line the service prints for each
            // request never fills the pipe.
            servico = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" 127.0.0.1 " + porta) { UseShellExecute = false, RedirectStandardOutput = true });
            servico.BeginOutputReadLine();
            Host = "http://127.0.0.1:" + porta + "/";
            Environment.SetEnvironmentVariable(CertificateValidation.VariavelHost, Host);
            // The company that CarregarConfiguracao reads from the program's appSettings.
            typeof(AppState).GetProperty("idEmpresa").SetValue(null, 1, null);
            // Polls up to 100 times, 100 ms apart, which is about ten seconds. It returns on the
            // first connection that succeeds.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", porta))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("the web service stub did not start");
        }

        public string Host { get; private set; }

        public void Dispose()
        {
            servico.Kill();
            servico.Dispose();
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another. This matters because the tests
    /// change static AppState.
    /// </summary>
    [CollectionDefinition("WebService")]
    public class WebServiceCollection : ICollectionFixture<WebServiceFixture>
    {
    }
}
