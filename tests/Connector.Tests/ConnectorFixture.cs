using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using BranoTro.EvoService.V1;
using Grpc.Net.Client;
using Xunit;

namespace Connector.Tests;

/// <summary>
/// Starts the connector once for the test collection with the README's start command,
/// <c>dotnet BranoTro.Evo.Connector.dll launch-service &lt;client-id&gt; --port N --version X --high-dpi-mode M</c>,
/// on a free loopback port, and waits until it answers CommunicateWithConnector.
/// </summary>
public class ConnectorFixture : IAsyncLifetime
{
    public const string ClientId = "connector-tests";

    private Process? _process;
    private readonly StringBuilder _output = new();

    private GrpcChannel? _channel;
    public Evo.EvoClient Client { get; private set; } = null!;

    /// <summary>What the connector printed so far, for failure messages.</summary>
    public string Output { get { lock (_output) return _output.ToString(); } }

    /// <summary>Runs before the connector starts; a subclass may start other servers here.</summary>
    protected virtual Task BeforeStartAsync() => Task.CompletedTask;

    public static string ConnectorDll => typeof(ConnectorFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
        .Single(a => a.Key == "ConnectorDll").Value!;

    public static int FreeLoopbackPort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public async Task InitializeAsync()
    {
        await BeforeStartAsync();
        var port = FreeLoopbackPort();
        _process = StartDotnet(ConnectorDll, _output, "launch-service", ClientId, "--port", port.ToString(), "--version", "1.0.0.0", "--high-dpi-mode", "SystemAware");

        // Plain HTTP/2 (prior knowledge), as the connector listens without TLS.
        _channel = GrpcChannel.ForAddress($"http://localhost:{port}");
        Client = new Evo.EvoClient(_channel);

        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (true)
        {
            if (_process.HasExited)
                throw new InvalidOperationException($"The connector exited with {_process.ExitCode}:\n{Output}");
            try
            {
                var reply = await Client.CommunicateWithConnectorAsync(new(), deadline: DateTime.UtcNow.AddSeconds(5));
                if (reply.Value)
                    return;
            }
            catch (Grpc.Core.RpcException) when (DateTime.UtcNow < deadline)
            {
            }
            await Task.Delay(200);
        }
    }

    /// <summary>Starts <c>dotnet &lt;dll&gt; args</c> in the dll's folder, collecting what it prints into output.</summary>
    public static Process StartDotnet(string dll, StringBuilder output, params string[] args)
    {
        dll = Path.GetFullPath(dll);
        var start = new ProcessStartInfo("dotnet", [dll, .. args])
        {
            WorkingDirectory = Path.GetDirectoryName(dll)!,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        var process = Process.Start(start)!;
        process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return process;
    }

    public static void Stop(Process? process)
    {
        if (process is { HasExited: false })
        {
            process.Kill(entireProcessTree: true);
            process.WaitForExit(10_000);
        }
        process?.Dispose();
    }

    public Task DisposeAsync()
    {
        _channel?.Dispose();
        Stop(_process);
        return Task.CompletedTask;
    }
}

/// <summary>Test classes marked [Collection(ConnectorCollection.Name)] share one running connector.</summary>
[CollectionDefinition(Name)]
public class ConnectorCollection : ICollectionFixture<ConnectorFixture>
{
    public const string Name = "Connector";
}
