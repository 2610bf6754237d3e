using Grpc.Core;
using Xunit;

namespace Connector.Tests;

/// <summary>The RPCs that need no cloud service, through a gRPC client on loopback.</summary>
[Collection(ConnectorCollection.Name)]
public class ServiceTests(ConnectorFixture connector)
{
    [Fact]
    public async Task CommunicateWithConnector_answers_true()
    {
        var reply = await connector.Client.CommunicateWithConnectorAsync(new());
        Assert.True(reply.Value);
    }

    [Fact]
    public async Task Cancellation_tokens_are_kept_for_the_session()
    {
        var first = await connector.Client.CreateCancellationTokenAsync(new());
        var second = await connector.Client.CreateCancellationTokenAsync(new());
        Assert.NotEqual(0u, first.Value);
        Assert.NotEqual(first.Value, second.Value);

        await connector.Client.CancelOperationAsync(first);
        await connector.Client.DestroyCancellationTokenAsync(first);
        await connector.Client.CancelOperationAsync(second);
        await connector.Client.DestroyCancellationTokenAsync(second);

        // A destroyed index is unknown from then on, and a call on an unknown index fails.
        var ex = await Assert.ThrowsAsync<RpcException>(async () => await connector.Client.CancelOperationAsync(first));
        Assert.Equal(StatusCode.Unknown, ex.StatusCode);
    }
}
