/*
 * Models the triangle-mesh object at schema 2.2.0 with the same identity fields as
 * GeologicalSections (name, uuid, description, extensions, tags, lineage, bounding box, coordinate
 * system), a V1_2_0 Triangles component, triangle parts and an edges block. Edges pair an
 * IndexArray2 of indices with EdgePartsClass chunks, mirroring how PartsClass groups triangles
 * through chunks and triangle_indices. The nested ExtensionsClass, TagsClass and PartsClass are
 * distinct types from same-named classes in other namespaces, so values cannot be passed across
 * without conversion. Required fields come from the SetsRequiredMembers constructor or an
 * initializer, and the attributes arrays are left null.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0 {

public class TriangleMesh : ISchema {

public static string SchemaID { get { return "/objects/triangle-mesh/2.2.0/triangle-mesh.schema.json"; } }
public static System.Version SchemaVersion { get { return new System.Version("2.2.0"); } }
public static string SchemaName { get { return "triangle-mesh"; } }

[JsonInclude, JsonPropertyName("name")]
public required string Name;
/// <summary>
/// Condition=Never keeps uuid in the output even when null, regardless of serializer options.
/// </summary>
[JsonInclude, JsonPropertyName("uuid"), JsonIgnore(Condition=JsonIgnoreCondition.Never)]
public required string Uuid;
[JsonInclude, JsonPropertyName("description")]
public required string Description;
[JsonInclude, JsonPropertyName("extensions")]
public required ExtensionsClass Extensions;
[JsonInclude, JsonPropertyName("tags")]
public required TagsClass Tags;
[JsonInclude, JsonPropertyName("lineage")]
public required Goose.V1_0_0.Lineage Lineage;
[JsonInclude, JsonPropertyName("bounding_box")]
public required Goose.V1_0_1.BoundingBox BoundingBox;
[JsonInclude, JsonPropertyName("coordinate_reference_system")]
public required Goose.V1_0_1.Crs CoordinateReferenceSystem;
/// <summary>
/// Reuses the V1_2_0 Triangles type directly, so the vertex and index blocks serialize exactly as
/// in that component.
/// </summary>
[JsonInclude, JsonPropertyName("triangles")]
public required Goose.V1_2_0.Triangles Triangles;
[JsonInclude, JsonPropertyName("parts")]
public required PartsClass Parts;
/// <summary>
/// Set from the constructor argument without comparison; SchemaValue below holds the matching path
/// to pass in.
/// </summary>
[JsonInclude, JsonPropertyName("schema")]
public required string Schema;
[JsonInclude, JsonPropertyName("edges")]
public required EdgesClass Edges;

/// <summary>
/// Static, so it is never written to JSON; it equals SchemaID.
/// </summary>
public static readonly string SchemaValue = "/objects/triangle-mesh/2.2.0/triangle-mesh.schema.json";

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.EdgesClass
// </summary>
public class EdgesClass {
    /// <summary>
    /// Optional edge attributes, null after construction because the constructor takes only indices
    /// and parts.
    /// </summary>
    [JsonInclude, JsonPropertyName("attributes")]
    public JsonArray Attributes;
    [JsonInclude, JsonPropertyName("indices")]
    public required Goose.V1_0_1.IndexArray2 Indices;
    [JsonInclude, JsonPropertyName("parts")]
    public required EdgePartsClass Parts;

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public EdgesClass
    (
        Goose.V1_0_1.IndexArray2 indices,
        EdgePartsClass parts
    )
    {
        Indices = indices;
        Parts = parts;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.EdgesClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.EdgePartsClass
// </summary>
public class EdgePartsClass {
    /// <summary>
    /// Has chunks but no index array of its own, unlike PartsClass, which adds triangle_indices.
    /// </summary>
    [JsonInclude, JsonPropertyName("attributes")]
    public JsonArray Attributes;
    [JsonInclude, JsonPropertyName("chunks")]
    public required Goose.V1_0_1.IndexArray2 Chunks;

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public EdgePartsClass
    (
        Goose.V1_0_1.IndexArray2 chunks
    )
    {
        Chunks = chunks;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.EdgePartsClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.ExtensionsClass
// </summary>
public class ExtensionsClass {
    /// <summary>
    /// Every JSON member of extensions lands here because the class declares none; empty by
    /// default, so an untouched instance serializes as {}.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude, System.Text.Json.Serialization.JsonExtensionData]
    public System.Collections.Generic.Dictionary<string, object?> Data = new System.Collections.Generic.Dictionary<string, object?>();
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.ExtensionsClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.TagsClass
// </summary>
public class TagsClass {
    /// <summary>
    /// Same open-dictionary pattern as ExtensionsClass, kept as a separate type for tags.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude, System.Text.Json.Serialization.JsonExtensionData]
    public System.Collections.Generic.Dictionary<string, object?> Data = new System.Collections.Generic.Dictionary<string, object?>();
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.TagsClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.PartsClass
// </summary>
public class PartsClass {
    /// <summary>
    /// Same shape as EmbeddedTriangulatedMesh.PartsClass in V2_1_0 but a distinct type, so one
    /// cannot be assigned to the other.
    /// </summary>
    [JsonInclude, JsonPropertyName("attributes")]
    public JsonArray Attributes;
    [JsonInclude, JsonPropertyName("chunks")]
    public required Goose.V1_0_1.IndexArray2 Chunks;
    [JsonInclude, JsonPropertyName("triangle_indices")]
    public required Goose.V1_0_1.IndexArray1 TriangleIndices;

    /// <summary>
    /// Attributes is not a parameter, so it stays null after construction.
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
// BranoTro.Evo.ConnectorRestLib.Goose.V2_2_0.TriangleMesh.PartsClass
// </summary>

[System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
public TriangleMesh
(
    string name,
    string uuid,
    string description,
    ExtensionsClass extensions,
    TagsClass tags,
    Goose.V1_0_0.Lineage lineage,
    Goose.V1_0_1.BoundingBox boundingBox,
    Goose.V1_0_1.Crs coordinateReferenceSystem,
    Goose.V1_2_0.Triangles triangles,
    PartsClass parts,
    string schema,
    EdgesClass edges
)
{
    // Assigns each of the twelve parameters to its field without null checks; referenced objects
    // and arrays are shared with the caller, not copied.
    Name = name;
    Uuid = uuid;
    Description = description;
    Extensions = extensions;
    Tags = tags;
    Lineage = lineage;
    BoundingBox = boundingBox;
    CoordinateReferenceSystem = coordinateReferenceSystem;
    Triangles = triangles;
    Parts = parts;
    Schema = schema;
    Edges = edges;
}
}
} // end namespace
