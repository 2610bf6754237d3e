/*
 * Maps one attribute's description to and from JSON with System.Text.Json: four strings
 * (discipline, type, unit, scale) plus two open-ended objects under "extensions" and "tags".
 * Public fields are serialized only because each carries JsonInclude, and their JSON keys come
 * from JsonPropertyName, not from the field names. SchemaID, SchemaVersion and SchemaName are
 * static, so they describe the schema without being written into the JSON.
 */
using BranoTro.Evo.ConnectorRestLib.Interfaces;
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text.Json.Serialization;
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;

/// <summary>
/// Detailed information of a single key-value-attribute in a 3D model
/// </summary>
public class AttributeDescription : ISchema
{
    [JsonInclude][JsonPropertyName("discipline")]
    public required string Discipline;

    [JsonInclude][JsonPropertyName("type")]
    public required string Type;

    [JsonInclude][JsonPropertyName("unit")]
    public required string Unit;

    [JsonInclude][JsonPropertyName("scale")]
    public required string Scale;

    [JsonInclude][JsonPropertyName("extensions")]
    public required ExtensionsClass Extensions;

    /// <summary>
    /// JsonExtensionData sends every JSON member under "extensions" into Data on read and writes
    /// Data's entries back as ordinary properties, so an empty dictionary serializes as {}.
    /// </summary>
    public class ExtensionsClass
    {
        [JsonInclude, JsonExtensionData] public Dictionary<string, object?> Data = new Dictionary<string, object?>();

    }

    [JsonInclude][JsonPropertyName("tags")]
    public required TagsClass Tags;

    public class TagsClass
    {
        [JsonInclude, JsonExtensionData] public Dictionary<string, object?> Data = new Dictionary<string, object?>();

    }

    [SetsRequiredMembers] public AttributeDescription(string discipline, string type, string unit, string scale, ExtensionsClass extensions, TagsClass tags)
    {
        this.Discipline = discipline;
        this.Type = type;
        this.Unit = unit;
        this.Scale = scale;
        this.Extensions = extensions;
        this.Tags = tags;
    }

    public static string SchemaID => "/components/attribute-description/1.0.1/attribute-description.schema.json";
    public static Version SchemaVersion => new Version("1.0.1");
    public static string SchemaName => "attribute-description";
}
