namespace BranoTro.Evo.ConnectorRestLib.Workspaces.V1
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Source generator context for JSON serialization and deserialization of the Geoscience API workspace models.
    /// </summary>
    /// <remarks>Generates type-information to deserialise user inputted workspace API JSON responses into the classes located in <see cref="Workspace"/>.cs >
    /// </remarks>
    [JsonSourceGenerationOptions(WriteIndented = true)]
    [JsonSerializable(typeof(Workspace))]
    [JsonSerializable(typeof(WorkspacesResults))]
    [JsonSerializable(typeof(ErrorResponse))]
    [JsonSerializable(typeof(UserRole))]
    [JsonSerializable(typeof(InvalidParam))]
    [JsonSerializable(typeof(UserItem))]
    [JsonSerializable(typeof(ListUserRoleResponse))]

    public partial class WorkspaceGenerationContext : JsonSerializerContext
    {
    }
}
