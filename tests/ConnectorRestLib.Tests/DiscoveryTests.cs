using System.Text.Json;
using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;

namespace ConnectorRestLib.Tests;

public class DiscoveryTests
{
    [Fact]
    public void Discovery_reply_is_read_through_the_entitlements_context()
    {
        // The "discovery" element of the reply, read the way EntitlementsHttpClient.DiscoveryAsync reads it.
        using var document = JsonDocument.Parse("""
            {"hubs": [{"code": "h1", "display_name": "Hub one", "url": "https://127.0.0.1:5001/"}],
             "organizations": [{"id": "0b7b4c5e-4b8a-4f3e-9d1e-3f2a1c0d9e8f", "display_name": "Org"}],
             "services": [{"code": "evo", "display_name": "Evo"}],
             "service_access": [{"hub_code": "h1", "org_id": "0b7b4c5e-4b8a-4f3e-9d1e-3f2a1c0d9e8f", "services": ["evo"]}]}
            """);

        var discovery = Utilities.Deserialize(document.RootElement, EntitlementsSourceGenerationContext.Default.Discovery)!;

        Assert.Equal(new Uri("https://127.0.0.1:5001/"), discovery.Hubs.Single().Url);
        Assert.Equal("Org", discovery.Instances.Single().DisplayName);
        Assert.Equal(discovery.Instances[0].Uuid, discovery.ServiceAccesses.Single().InstanceId);
        Assert.Equal(["evo"], discovery.ServiceAccesses[0].ServiceCodes);
        Assert.False(discovery.IsEmpty());
    }
}
