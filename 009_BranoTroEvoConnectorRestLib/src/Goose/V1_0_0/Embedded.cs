/*
 * Defines two JSON schema components, a mesh and a polyline, each with static schema id, version
 * and name members and a named, described array of ReversibleIndex parts. The mesh also carries a
 * MeshQuality. Constructors marked SetsRequiredMembers assign every required field, so objects can
 * be built without an initializer. JsonInclude makes System.Text.Json serialize these public
 * fields under the given names.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

public class EmbeddedMeshObject : ISchema
{
    public static string SchemaID => "/components/embedded-mesh-object/1.0.0/embedded-mesh-object.schema.json";
    /// <summary>
    /// Each read creates a new Version instance.
    /// </summary>
    public static Version SchemaVersion => new Version("1.0.0");
    public static string SchemaName => "embedded-mesh-object";

    /// <summary>
    /// Empty schema object. </summary>
    [SetsRequiredMembers]
    public EmbeddedMeshObject(
        string name,
        string description,
        MeshQuality quality,
        ReversibleIndex[] parts
        )
    {
        Name = name;
        Description = description;
        Quality = quality;
        Parts = parts;
    }

    [JsonInclude]
    [JsonPropertyName("name")]
    public required string Name;

    [JsonInclude]
    [JsonPropertyName("description")]
    public required string Description;

    [JsonInclude]
    [JsonPropertyName("quality")]
    public required MeshQuality Quality;

    /// <summary>
    /// The constructor keeps the caller's array reference, so later changes to that array appear
    /// when the object is serialized.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("parts")]
    public required ReversibleIndex[] Parts;


}

public class EmbeddedPolylineObject : ISchema
{
    public static string SchemaID => "/components/embedded-polyline-object/1.0.0/embedded-polyline-object.schema.json";
    public static Version SchemaVersion => new Version("1.0.0");
    public static string SchemaName => "embedded-polyline-object";

    /// <summary>
    /// Empty schema object. </summary>
    [SetsRequiredMembers]
    public EmbeddedPolylineObject(
        string name,
        string description,
        ReversibleIndex[] parts
        )
    {
        Name = name;
        Description = description;
        Parts = parts;
    }

    [JsonInclude]
    [JsonPropertyName("name")]
    public required string Name;

    [JsonInclude]
    [JsonPropertyName("description")]
    public required string Description;

    [JsonInclude]
    [JsonPropertyName("parts")]
    public required ReversibleIndex[] Parts;


}
