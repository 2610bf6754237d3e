/*
 * Holds an orientation as three angles (dip azimuth, dip and pitch), stored as nullable doubles
 * and serialized by System.Text.Json under snake_case names.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_0;
using BranoTro.Evo.ConnectorRestLib.Goose.V1_0_1;
using BranoTro.Evo.ConnectorRestLib.Interfaces;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1_1_0;
/// <summary>
/// Generated from goosefile: /components/rotation/1.1.0/rotation.schema.json
/// </summary>
public class Rotation : ISchema
{
    public static string SchemaID => "/components/rotation/1.1.0/rotation.schema.json";

    /// <summary>
    /// Each angle is required but nullable: it must be assigned, and a null is written out as JSON
    /// null unless the serializer options skip nulls.
    /// </summary>
    [JsonInclude]
    [JsonPropertyName("dip_azimuth")]
    public required double? DipAzimuth;

    [JsonInclude]
    [JsonPropertyName("dip")]
    public required double? Dip;

    [JsonInclude]
    [JsonPropertyName("pitch")]
    public required double? Pitch;

    public static Version SchemaVersion => new("1.1.0");

    public static string SchemaName => "rotation";



    [SetsRequiredMembers]
    public Rotation(double? dipAzimuth, double? dip, double? pitch)
    {
        DipAzimuth = dipAzimuth;
        Dip = dip;
        Pitch = pitch;
    }


}
