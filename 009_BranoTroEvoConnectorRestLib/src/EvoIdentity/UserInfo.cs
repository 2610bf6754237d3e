namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;

/// <summary>
/// Record type containing all user information
/// </summary>
/// <param name="Email"></param>
/// <param name="Id"></param>
public record UserInfo(
    string Email,
    string Id);
