/*
 * A JSON schema element that pairs a nullable long index with a nullable reversed flag. The
 * constructor assigns both required fields, so a null from the caller is stored and serialized as
 * given.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;

public class ReversibleIndex : ISchema
{
    public static string SchemaID => "/elements/reversible-index/1.0.0/reversible-index.schema.json";
    public static Version SchemaVersion => new Version("1.0.0");
    public static string SchemaName => "reversible-index";

    /// <summary>
    /// Empty schema object. </summary>
    [SetsRequiredMembers]
    public ReversibleIndex(
        long? index,
        bool? reversed
        )
    {
        Index = index;
        Reversed = reversed;
    }

    /// <summary>
    /// The field is required but nullable, so it must be set, though null is an allowed value.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("index")]
    public required long? Index;

    [JsonInclude]
    [JsonPropertyName("reversed")]
    public required bool? Reversed;


}
