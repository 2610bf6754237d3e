/*
 * Describes the JSON shape of an attribute list component as one untyped JsonArray, serialized as
 * "attributes", plus static schema identifiers.
 */
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_2_0 {

public class AttributeListProperty : ISchema {

public static string SchemaID { get { return "/components/attribute-list-property/1.2.0/attribute-list-property.schema.json"; } }
public static System.Version SchemaVersion { get { return new System.Version("1.2.0"); } }
public static string SchemaName { get { return "attribute-list-property"; } }

/// <summary>
/// Not required and not set anywhere here, so it stays null unless assigned.
/// </summary>
[JsonInclude, JsonPropertyName("attributes")]
public JsonArray Attributes;
}
} // end namespace
