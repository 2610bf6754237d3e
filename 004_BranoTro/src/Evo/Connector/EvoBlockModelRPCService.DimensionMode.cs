using Grpc.Core;

using BranoTro.EvoService.V1;

namespace BranoTro.Evo.Connector;

/// <summary>
/// Dimension mode RPC function
/// </summary>
internal partial class EvoBlockModelRPCService
{
    /// <summary>
    /// Dimension mode request function
    /// D1, D2, D3 mode
    /// I,J,K mode
    /// </summary>
    /// <param name="request">Dimension mode request <see cref="DimensionModeRequest"/></param>
    /// <param name="context">Server context</param>
    /// <returns>Dimension mode response <see cref="DimensionModeReply"/></returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
    public override Task<DimensionModeReply>
        DimensionModeRequest(DimensionModeRequest request, ServerCallContext context)
    {
        // The stored flag is true for the ID mode, yet the reply reports true as 0, so these
        // numbers do not match the DimensionMode enum values (DI = 0, ID = 1).
        int previous = BlockExtensions.DimensionMode ? 0 : 1;
        // Any mode other than ID, including unknown values, sets the flag to false. The flag is
        // static, so the change applies to all callers.
        BlockExtensions.DimensionMode = request.Mode == DimensionMode.Id;
        int current = BlockExtensions.DimensionMode ? 0 : 1;
        return Task.FromResult(new DimensionModeReply
        {
            Request = request,
            PreviousValue = previous,
            CurrentValue = current
        });
    }
}
