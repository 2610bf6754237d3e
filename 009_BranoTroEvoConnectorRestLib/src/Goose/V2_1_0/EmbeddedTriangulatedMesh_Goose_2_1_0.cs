/*
 * Describes an embedded triangulated mesh: a V1_2_0 Triangles component plus a PartsClass that
 * groups triangles through a chunks IndexArray2 and a triangle_indices IndexArray1 from V1_0_1.
 * Both top-level members are required and set by the constructor.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V2_1_0 {

public class EmbeddedTriangulatedMesh : ISchema {

public static string SchemaID { get { return "/components/embedded-triangulated-mesh/2.1.0/embedded-triangulated-mesh.schema.json"; } }
public static System.Version SchemaVersion { get { return new System.Version("2.1.0"); } }
public static string SchemaName { get { return "embedded-triangulated-mesh"; } }

[JsonInclude, JsonPropertyName("triangles")]
public required Goose.V1_2_0.Triangles Triangles;
[JsonInclude, JsonPropertyName("parts")]
public required PartsClass Parts;

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_1_0.EmbeddedTriangulatedMesh.PartsClass
// </summary>
public class PartsClass {
    /// <summary>
    /// Optional; not set by the constructor, so it stays null unless assigned.
    /// </summary>
    [JsonInclude, JsonPropertyName("attributes")]
    public JsonArray Attributes;
    [JsonInclude, JsonPropertyName("chunks")]
    public required Goose.V1_0_1.IndexArray2 Chunks;
    [JsonInclude, JsonPropertyName("triangle_indices")]
    public required Goose.V1_0_1.IndexArray1 TriangleIndices;

    /// <summary>
    /// Only chunks and triangle indices are required, so Attributes is left out of the parameters.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public PartsClass
    (
        Goose.V1_0_1.IndexArray2 chunks,
        Goose.V1_0_1.IndexArray1 triangleIndices
    )
    {
        Chunks = chunks;
        TriangleIndices = triangleIndices;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_1_0.EmbeddedTriangulatedMesh.PartsClass
// </summary>

[System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
public EmbeddedTriangulatedMesh
(
    Goose.V1_2_0.Triangles triangles,
    PartsClass parts
)
{
    // Stores the given references directly; nothing here checks Parts against the size of
    // Triangles.
    Triangles = triangles;
    Parts = parts;
}
}
} // end namespace
