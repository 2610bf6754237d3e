/*
 * Defines the JSON bodies of the v1 workspace service for System.Text.Json, as public fields
 * mapped to snake_case names. All classes but WorkspacesResults mark their fields required and
 * give a SetsRequiredMembers constructor, so code can build instances positionally without object
 * initializers. ErrorResponse and Workspace gather undeclared JSON properties into extension
 * dictionaries.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;

namespace BranoTro.Evo.ConnectorRestLib.Workspaces.V1;

public class CreateWorkspaceRequest
{
  /// <summary>
  /// JsonInclude is needed because System.Text.Json skips fields by default.
  /// </summary>
  [JsonInclude, JsonPropertyName("name")]
  public required string Name;

  [JsonInclude, JsonPropertyName("description")]
  public required string Description;

  [JsonInclude, JsonPropertyName("labels")]
  public required List<string>? Labels;

  [JsonInclude, JsonPropertyName("default_coordinate_system")]
  public required string DefaultCoordinateSystem;

  /// <summary>
  /// Held as nested string lists, so any numeric values are sent as JSON strings.
  /// </summary>
  [JsonInclude, JsonPropertyName("bounding_box")]
  public required List<List<string>>? BoundingBox;

  /// <summary>
  /// Only the name is mandatory here. The description and coordinate system default to empty
  /// strings, and the labels and bounding box default to null.
  /// </summary>
  [SetsRequiredMembers]
  public CreateWorkspaceRequest(string name, string description = "", List<string>? labels = null, string defaultCoordinateSystem = "", List<List<string>>? boundingBox = null)
  {
    Name = name;
    Description = description;
    Labels = labels;
    DefaultCoordinateSystem = defaultCoordinateSystem;
    BoundingBox = boundingBox;
  }
}

public class InvalidParam
{
  [JsonInclude, JsonPropertyName("name")]
  public required string Name;

  [JsonInclude, JsonPropertyName("reason")]
  public required string Reason;

  [SetsRequiredMembers]
  public InvalidParam(string name, string reason)
  {
    Name = name;
    Reason = reason;
  }
}

public class ErrorResponse
{
  [JsonInclude, JsonPropertyName("status")]
  public required int Status;

  [JsonInclude, JsonPropertyName("title")]
  public required string Title;

  [JsonInclude, JsonPropertyName("detail")]
  public required string Detail;

  /// <summary>
  /// Collects every property of the error body beyond status, title and detail, and starts as an
  /// empty dictionary rather than null.
  /// </summary>
  [JsonInclude, JsonExtensionData]
  public Dictionary<string, JsonElement> Extension = [];

  [SetsRequiredMembers]
  public ErrorResponse(int status, string title, string detail)
  {
    Status = status;
    Title = title;
    Detail = detail;
  }
}

public class UserItem
{
  [JsonInclude, JsonPropertyName("email")]
  public required string Email;

  [JsonInclude, JsonPropertyName("full_name")]
  public required string FullName;

  [JsonInclude, JsonPropertyName("role")]
  public required string Role;

  [JsonInclude, JsonPropertyName("user_id")]
  public required string UserId;  
  
  [SetsRequiredMembers]
  public UserItem(string email, string fullName, string role, string userId)
  {
    Email = email;
    FullName = fullName;
    Role = role;
    UserId = userId;
  }
}

public class ListUserRoleResponse
{
  [JsonInclude, JsonPropertyName("results")]
  public required List<UserItem> Results;

  [SetsRequiredMembers]
  public ListUserRoleResponse(List<UserItem> results)
  {
    Results = results;      
  }
}

public class UserRole
{
  [JsonInclude, JsonPropertyName("role")]
  public required string Role;

  [JsonInclude, JsonPropertyName("user_id")]
  public required string UserId;

  [SetsRequiredMembers]
  public UserRole(string role, string userId)
  {
    Role = role;
    UserId = userId;
  }
}

public class Workspace
{
  /// <summary>
  /// Deserialization succeeds only when the JSON value is a string in GUID form.
  /// </summary>
  [JsonInclude, JsonPropertyName("id")]
  public required Guid Id;

  [JsonInclude, JsonPropertyName("name")]
  public required string Name;

  [JsonInclude, JsonPropertyName("description")]
  public required string Description;

  [JsonInclude, JsonPropertyName("default_coordinate_system")]
  public required string DefaultCoordinateSystem;

  /// <summary>
  /// Unmapped workspace properties land here, and with object values the serializer stores each one
  /// as a JsonElement, so callers must read them as such.
  /// </summary>
  [JsonInclude, JsonExtensionData]
  public Dictionary<string, object> Extensions = [];

  [SetsRequiredMembers]
  public Workspace(Guid id, string name, string description, string defaultCoordinateSystem)
  {
    Id = id;
    Name = name;
    Description = description;
    DefaultCoordinateSystem = defaultCoordinateSystem;
  }
}

/// <summary>
/// Wraps the "results" array of a workspace listing, and unlike the other classes its field is not
/// required.
/// </summary>
public class WorkspacesResults {

  [JsonInclude, JsonPropertyName("results")]
  public List<Workspace> Workspaces;

  [SetsRequiredMembers]
  public WorkspacesResults(List<Workspace> workspaces) {
    this.Workspaces = workspaces;
  }
}
