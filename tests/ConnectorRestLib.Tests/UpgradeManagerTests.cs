/*
 * Checks that upgrading a geological-model-meshes document from 1.1.0 to 2.2.0 gathers the vertex
 * and index blobs of every nested mesh into one shared triangle geometry. Each mesh's blobs go
 * into the same BinaryBlobs store that Upgrade reads and writes, so the test can fetch the packed
 * blobs by the hashes in the output. Folder items keep their place but point into the new volumes
 * or surfaces lists by index.
 */
using System.Text.Json.Nodes;
using BranoTro.Evo.ConnectorRestLib;

namespace ConnectorRestLib.Tests;

public class UpgradeManagerTests
{
    private const string V1 = "/objects/geological-model-meshes/1.1.0/geological-model-meshes.schema.json";
    private const string V2 = "/objects/geological-model-meshes/2.2.0/geological-model-meshes.schema.json";

    /// <summary>
    /// Three ulong columns, so an index blob reads back as Get&lt;ulong, ulong, ulong&gt;.
    /// </summary>
    public class Triangle
    {
        public ulong A { get; set; }
        public ulong B { get; set; }
        public ulong C { get; set; }
    }

    private static async Task<JsonObject> Mesh(BinaryBlobs bin, string name, string feature, int vertexCount, params Triangle[] triangles)
    {
        // Vertex i is (i, 10i, 0.5); the test checks only how many there are.
        var vertices = Enumerable.Range(0, vertexCount).Select(i => new BinaryBlobsTests.Vertex { X = i, Y = 10 * i, Z = 0.5 }).ToList();
        return new JsonObject
        {
            ["name"] = name,
            ["feature"] = feature,
            ["material_key"] = name + "-material",
            ["vertices"] = new JsonObject { ["data"] = await bin.Add(vertices), ["length"] = vertexCount },
            ["indices"] = new JsonObject { ["data"] = await bin.Add(triangles), ["length"] = triangles.Length },
        };
    }

    [Fact]
    public async Task Embedded_meshes_of_1_1_0_are_packed_into_the_triangle_geometry_of_2_2_0()
    {
        using var bin = new BinaryBlobs();
        var document = new JsonObject
        {
            ["schema"] = V1,
            ["name"] = "model",
            ["folders"] = new JsonArray(new JsonObject
            {
                ["name"] = "top",
                ["items"] = new JsonArray(
                    await Mesh(bin, "fault", "Fault", 3, new Triangle { A = 0, B = 1, C = 2 }),
                    new JsonObject
                    {
                        ["name"] = "inner",
                        ["items"] = new JsonArray(await Mesh(bin, "void", "Void", 4,
                            new Triangle { A = 0, B = 1, C = 2 }, new Triangle { A = 1, B = 2, C = 3 })),
                    }),
            }),
        };

        var upgraded = JsonNode.Parse(UpgradeManager.Upgrade(document.ToJsonString(), V2, bin))!;

        Assert.Equal(V2, (string?)upgraded["schema"]);
        Assert.Equal(0, (int?)upgraded["folders"]![0]!["items"]![0]!["surface_index"]);
        // The fault becomes a surface and the void a volume, each at index 0 of its own list.
        Assert.Equal(0, (int?)upgraded["folders"]![0]!["items"]![1]!["items"]![0]!["volume_index"]);
        // Volumes are packed first, so the fault's part and vertex indices come after the void's.
        Assert.Equal("void-material", (string?)upgraded["volumes"]![0]!["material_key"]);
        Assert.Equal(0, (int?)upgraded["volumes"]![0]!["parts"]![0]!["index"]);
        Assert.Equal("fault", (string?)upgraded["surfaces"]![0]!["name"]);
        Assert.Equal(1, (int?)upgraded["surfaces"]![0]!["parts"]![0]!["index"]);

        var geometry = upgraded["triangle_geometry"]!;
        // The void's 4 vertices plus the fault's 3.
        Assert.Equal(7, (int?)geometry["triangles"]!["vertices"]!["length"]);
        var indices = await bin.Get<ulong, ulong, ulong>((string)geometry["triangles"]!["indices"]!["data"]!);
        // The fault's triangle (0,1,2) is shifted by the void's 4 vertices to (4,5,6).
        Assert.Equal([(0UL, 1UL, 2UL), (1UL, 2UL, 3UL), (4UL, 5UL, 6UL)], indices);
        var parts = await bin.Get<ulong, ulong>((string)geometry["parts"]!["chunks"]!["data"]!);
        // Each chunk is (first triangle, triangle count): the void's 2 triangles start at 0, and
        // the fault's 1 starts at 2.
        Assert.Equal([(0UL, 2UL), (2UL, 1UL)], parts);
    }

    [Fact]
    public void Another_schema_name_is_refused()
    {
        using var bin = new BinaryBlobs();
        var json = new JsonObject { ["schema"] = V1 }.ToJsonString();
        // The target names triangle-mesh rather than geological-model-meshes, which Upgrade
        // refuses with ArgumentException.
        Assert.Throws<ArgumentException>(() =>
            UpgradeManager.Upgrade(json, "/objects/triangle-mesh/2.2.0/triangle-mesh.schema.json", bin));
    }
}
