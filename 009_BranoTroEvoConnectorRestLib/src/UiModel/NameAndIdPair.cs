using System;

namespace BranoTro.Evo.ConnectorRestLib.UiModel;

/// <summary>
/// A simple struct to hold names and corresponding ids together.
/// </summary>
public struct NameAndIdPair
{
    /// <summary>
    /// Public mutable fields; as a struct, each assignment copies both.
    /// </summary>
    public string Name;
    public Guid Id;

    public NameAndIdPair(string name, Guid id)
    {
        Name = name;
        Id = id;
    }
}
