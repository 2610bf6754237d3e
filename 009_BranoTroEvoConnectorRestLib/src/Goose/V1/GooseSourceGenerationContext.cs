using System.Text.Json.Serialization;

namespace BranoTro.Evo.ConnectorRestLib.Goose.V1
{
    [JsonSourceGenerationOptions(WriteIndented = true)]
    [JsonSerializable(typeof(Dependencies))]
    [JsonSerializable(typeof(HealthCheck))]
    [JsonSerializable(typeof(ListObjectsResponseLinks))]
    [JsonSerializable(typeof(ListedObjectLinks))]
    [JsonSerializable(typeof(Author))]
    [JsonSerializable(typeof(Object))]
    [JsonSerializable(typeof(ListObjectsResponse))]
    [JsonSerializable(typeof(DataDownloadUrl))]
    [JsonSerializable(typeof(ObjectResponseLinks))]
    [JsonSerializable(typeof(ObjectVersionResponseLinks))]
    [JsonSerializable(typeof(GeoscienceObjectVersion))]
    [JsonSerializable(typeof(GetObjectResponse))]
    [JsonSerializable(typeof(DataUploadUrl))]
    [JsonSerializable(typeof(LatestObjectVersionIdResponse))]
    [JsonSerializable(typeof(ErrorResponse))]
    [JsonSerializable(typeof(PostResponseLinks))]
    [JsonSerializable(typeof(PostObjectResponse))]
    public partial class GooseSourceGenerationContext : JsonSerializerContext
    {
    }
}
