/*
 * Exposes the import model's two queries, items importable from Evo given the supported schemas
 * and an object's earlier versions, both failing with ImportError.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib.Goose.V1;

namespace BranoTro.Evo.ConnectorRestLib.UiModel
{
    public interface IImportModel
    {
        Task<Result<List<ImportData>, ImportError>> GetImportableItemsFromEvo(List<string> supportedSchemas);

        Task<Result<GeoscienceObjectVersion[], ImportError>> GetPreviousVersionIds(string objectId);

    }
}
