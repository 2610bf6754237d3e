using BranoTro.Evo.ConnectorRestLib.Goose.V1;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using Microsoft.Extensions.Logging;
using System;

namespace BranoTro.Evo.ConnectorRestLib.UiModel;

/// <summary>
/// One row of the import picker, built from a content listing entry. Id is never null when built by
/// ImportModel, because objects without an ObjectId are dropped; Version holds the listing's
/// version id and LastPublished its modified time.
/// </summary>
public record ImportData(
    /// <summary>
    /// This is sometimes called the 'Path', sometimes the 'Data Location' as in the application itself. In the API the path refers to 'this is the object that I am
    /// currently running over without altering the Goose object', and the  'Data Location' is where the file is located in who knows where.
    /// </summary>
    string DataLocation,
    string Name,
    string Schema,
    string Version,
    string LastPublished,
    /// <summary>
    /// This is the object ID of the Geoscience Object. It is used to get the Geoscience Object details and get previous versions.
    /// </summary>
    string Id
);
