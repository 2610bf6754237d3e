/*
 * Describes the triangles component: a vertices block and an indices block, each naming its array
 * data by the string in its data field and describing its shape with length, width and data_type.
 * Static WidthValue and DataTypeValue fields hold the expected width and element type, but the
 * constructors never apply them, so callers pass them in, for example new VerticesClass(data, n,
 * VerticesClass.WidthValue, VerticesClass.DataTypeValue). Static members are not serialized, so
 * only instance fields appear in JSON.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0 {

public class Triangles : ISchema {

public static string SchemaID { get { return "/components/triangles/1.2.0/triangles.schema.json"; } }
public static System.Version SchemaVersion { get { return new System.Version("1.2.0"); } }
public static string SchemaName { get { return "triangles"; } }

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.Triangles.VerticesClass
// </summary>
public class VerticesClass {
    /// <summary>
    /// Serialized even when null because of Condition=Never.
    /// </summary>
    [JsonInclude, JsonPropertyName("data"), JsonIgnore(Condition=JsonIgnoreCondition.Never)]
    public required string Data;

    public static readonly string DataTypeValue = "float64";
    [JsonInclude, JsonPropertyName("length")]
    public required System.Nullable<long> Length;

    /// <summary>
    /// Declared int while Width is long?, so passing WidthValue to the constructor widens
    /// implicitly.
    /// </summary>
    public static readonly int WidthValue = 3;
    [JsonInclude, JsonPropertyName("width")]
    public required System.Nullable<long> Width;
    [JsonInclude, JsonPropertyName("data_type")]
    public required string DataType;
    [JsonInclude, JsonPropertyName("attributes")]
    public JsonArray Attributes;

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public VerticesClass
    (
        string data,
        System.Nullable<long> length,
        System.Nullable<long> width,
        string dataType
    )
    {
        Data = data;
        Length = length;
        Width = width;
        DataType = dataType;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.Triangles.VerticesClass
// </summary>

// <summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.Triangles.IndicesClass
// </summary>
public class IndicesClass {
    [JsonInclude, JsonPropertyName("data"), JsonIgnore(Condition=JsonIgnoreCondition.Never)]
    public required string Data;

    public static readonly int WidthValue = 3;
    [JsonInclude, JsonPropertyName("length")]
    public required System.Nullable<long> Length;
    /// <summary>
    /// Unlike VerticesClass, Width here is a plain int, so a JSON null for this property fails to
    /// deserialize instead of producing null.
    /// </summary>
    [JsonInclude, JsonPropertyName("width")]
    public required int Width;

    public static readonly string DataTypeValue = "uint64";
    [JsonInclude, JsonPropertyName("data_type")]
    public required string DataType;
    /// <summary>
    /// Optional and outside the constructor, so null until assigned.
    /// </summary>
    [JsonInclude, JsonPropertyName("attributes")]
    public JsonArray Attributes;

    [System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
    public IndicesClass
    (
        string data,
        System.Nullable<long> length,
        int width,
        string dataType
    )
    {
        Data = data;
        Length = length;
        Width = width;
        DataType = dataType;
    }
}
// </summary>
// BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0.Triangles.IndicesClass
// </summary>

[JsonInclude, JsonPropertyName("vertices")]
public required VerticesClass Vertices;

[JsonInclude, JsonPropertyName("indices")]
public required IndicesClass Indices;

/// <summary>
/// Both blocks are required; the constructor stores the given references without checking that they
/// are non-null.
/// </summary>
[System.Diagnostics.CodeAnalysis.SetsRequiredMembers]
public Triangles
(
    VerticesClass vertices,
    IndicesClass indices
)
{
    Vertices = vertices;
    Indices = indices;
}
}
} // end namespace
