/*
 * Starts the gateway's built dll under dotnet on a free loopback port and blocks until a TCP
 * connect to that port succeeds. Every test in a class that takes it as a class fixture shares
 * that one process and its in-memory state, and Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace CalleVo.Sms.Tests
{
  /// <summary>
  /// Starts the gateway stand-in (stubs/CalleVoSmsGateway) on a free loopback port for the tests.
  /// </summary>
  public class GatewayFixture : IDisposable
  {
    private readonly Process _gateway;

    public Uri BaseUri { get; private set; }

    public Uri ServiceUri { get; private set; }

    public GatewayFixture()
    {
      // Port 0 makes the OS pick a free port; the listener is stopped at once so the gateway can
      // bind that port.
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      int port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();

      BaseUri = new Uri(String.Format("http://127.0.0.1:{0}/", port));
      ServiceUri = new Uri(BaseUri, "CalleVoSMSWebService.asmx");

      // The gateway's build folder, set by the test project
      var directory = typeof(GatewayFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "GatewayDirectory").Value;
      var start = new ProcessStartInfo("dotnet", "CalleVoSmsGateway.dll --urls " + BaseUri) { WorkingDirectory = directory };
      start.Environment["Logging__LogLevel__Default"] = "Warning";
      _gateway = Process.Start(start);

      var deadline = DateTime.UtcNow.AddSeconds(30);
      // A refused connect is retried every 100 ms; once 30 seconds pass or the process exits, the
      // filter is false and the SocketException leaves the constructor.
      while (true)
      {
        try
        {
          using (var client = new TcpClient())
            client.Connect(IPAddress.Loopback, port);
          return;
        }
        catch (SocketException) when (DateTime.UtcNow < deadline && !_gateway.HasExited)
        {
          Thread.Sleep(100);
        }
      }
    }

    public void Dispose()
    {
      _gateway.Kill();
      _gateway.Dispose();
    }
  }
}
