/*
 * Declares the Evo identity client calls; each takes an OAuthTokenManager and returns a Result
 * whose error type depends on the call.
 */
using System.Threading.Tasks;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity.V2;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity
{
    public interface IClient
    {
        /// <summary>
        /// User info failures come back as a plain string.
        /// </summary>
        Task<Result<UserInfo, string>> UserInfo(OAuthTokenManager tokenManager);
        Task<Result<Discovery, EntitlementError>> DiscoverInstances(OAuthTokenManager tokenManager, string service);
        Task<Result<HubData, GetHubError>> GetHubData(OAuthTokenManager tokenManager, Guid instanceId, string service);
    }
}
