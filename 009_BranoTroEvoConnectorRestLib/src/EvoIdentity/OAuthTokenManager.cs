/*
 * Attaches an OAuth Authorization header to each outgoing request from one cached token bundle
 * that all callers share, guarded by a one-slot semaphore. SendAsync gets the header under the
 * semaphore. On first use the bundle is fetched, when its access token is stale it is refreshed
 * through the refresh token, and if the refresh returns null it is fetched again. The request is
 * then sent, and a 401 response clears the cache. Every member ending in _Unsafe reads or writes
 * the shared bundle and is reached only through the semaphore. A client event listener registered
 * in the constructor also clears the bundle on login, logout, startup and shutdown events, and
 * Dispose removes that listener.
 */
using BranoTro.Evo.Utilities;
using Microsoft.Extensions.Logging;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity
{
    public class OAuthTokenManager : IOAuthTokenManager, IDisposable
    {
        /// <summary>
        /// The listener registered here stays attached until Dispose removes it.
        /// </summary>
        public OAuthTokenManager(EvoEnvironment env)
        {
            _environment = env;
            BccApiInterop.CCApi_AddClientEventListener(_bccApiHandler.ApiHandle, BccHandleEventAsync);
        }

        public async Task<HttpResponseMessage> SendAsync(IEvoHttpClient evoHttpClient, HttpRequestMessage request, ILogger logger, CancellationToken? cancellationToken = null)
        {
            var requestHeaders = request.Headers;
            // Running under the semaphore makes concurrent callers wait, so a second caller sees
            // the bundle the first one fetched or refreshed instead of requesting its own.
            requestHeaders.Authorization = await _oAuthtokenBundleSemaphore.ExecuteWithSemaphoreAsync(RetrieveAuthHeaderValue_Unsafe, logger);

            var response = await evoHttpClient.SendAsync(request, cancellationToken);

            // If the request is made with an expired access token, we need to clear the stale token bundle.
            if (response.StatusCode is HttpStatusCode.Unauthorized)
            {
                logger.LogInformation($"Anauthorized server error: status = {response.StatusCode}. Clearing the stale token bundle.");
                // The request is not retried here and the 401 response is still returned, so only
                // the next SendAsync starts with a full bundle fetch.
                await _oAuthtokenBundleSemaphore.ExecuteWithSemaphoreAsync(ResetOAuthTokenBundle_Unsafe);
            }

            return response;
        }

        #region Helpers
        /// <summary>
        /// Any exception thrown while no bundle can be obtained propagates out of SendAsync to the
        /// caller.
        /// </summary>
        private async Task<AuthenticationHeaderValue> RetrieveAuthHeaderValue_Unsafe(ILogger logger)
        {
            await EnsureValidAuthTokenBundle_Unsafe(logger);
            return ConvertToAuthHeaderValue(_oAuthTokenBundle);
        }

        private async Task EnsureValidAuthTokenBundle_Unsafe(ILogger logger)
        {
            // First time a token bundle is retrieved
            if (_oAuthTokenBundle == null)
            {
                // A newly fetched bundle still goes through the staleness check below.
                _oAuthTokenBundle = await RequestOrThrowTokenBundle_Unsafe(logger);
            }

            // If the access token is not stale, we can continue to use it
            if (!OAuthTokenBundleHelper.HasStaleAccessToken(_oAuthTokenBundle))
            {
                return;
            }

            // The access token is stale, we can either try to retrieve using the refresh token...
            logger.LogInformation("Access token is stale; attempting to retrieve a new token bundle using the refresh token.");
            // A null result replaces the cached bundle, so the fallback below must succeed or the
            // request throws.
            _oAuthTokenBundle = await BccAuthUtils.RequestTokenBundleFromRefreshToken(refreshToken: _oAuthTokenBundle.RefreshToken, env: _environment);
            if (_oAuthTokenBundle != null)
            {
                return;
            }

            // ... or we can retrieve a new token bundle
            logger.LogInformation("Couldn't retrieve access token using the refresh token; attempting to retrieve a new token bundle");
            _oAuthTokenBundle = await RequestOrThrowTokenBundle_Unsafe(logger);
        }

        private Task ResetOAuthTokenBundle_Unsafe()
        {
            // Setting the field to null sends the next EnsureValidAuthTokenBundle_Unsafe down its
            // first-fetch path.
            return Task.Run(() => _oAuthTokenBundle = null);
        }

        private async Task<OAuthTokenBundle> RequestOrThrowTokenBundle_Unsafe(ILogger logger)
        {
            logger.LogInformation("Attempting to retrieve the token bundle using BCC.");
            // This assigns the shared field directly as well as returning it, so each caller's own
            // assignment stores the same value.
            _oAuthTokenBundle = await BccAuthUtils.RequestTokenBundle(_environment, _bccApiHandler);
            if (_oAuthTokenBundle == null)
            {
                logger.LogError("Failed to retrieve the token bundle containing the access token");
                // The field is already null at this point, so a later call retries the whole
                // fetch.
                throw new Exception("Failed to retrieve an access token");
            }

            logger.LogInformation("The token bundle was successfully retrieved");
            return _oAuthTokenBundle;
        }

        /// <summary>
        /// For example, TokenType "Bearer" produces the header "Bearer &lt;AccessToken&gt;".
        /// </summary>
        private static AuthenticationHeaderValue ConvertToAuthHeaderValue(OAuthTokenBundle tokenBundle)
        {
            if (tokenBundle == null)
            {
                return null;
            }
            return new AuthenticationHeaderValue(tokenBundle.TokenType, tokenBundle.AccessToken);
        }
        #endregion

        #region Bcc Events
        /// <summary>
        /// Waiting on the semaphore keeps a reset from interleaving with a fetch or refresh already
        /// running inside SendAsync.
        /// </summary>
        private async void BccHandleEventAsync(int eventId, string data)
        {
            // When the auth state changes, we need to make sure the available token bundle information is cleared to ensure consistent state.
            switch (eventId)
            {
                // Login, logout, startup and shutdown each drop the cached bundle so the next
                // request starts from a fresh login. Other ids are ignored.
                case (int)EVENT_IDS.EVENT_LOGIN:
                case (int)EVENT_IDS.EVENT_LOGOUT:
                case (int)EVENT_IDS.EVENT_STARTUP:
                case (int)EVENT_IDS.EVENT_SHUTDOWN:
                    await _oAuthtokenBundleSemaphore.ExecuteWithSemaphoreAsync(ResetOAuthTokenBundle_Unsafe);
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// The listener is removed on both paths, including from the finalizer, but the handler and
        /// semaphore are disposed only when disposing is true; _disposedValue turns repeat calls
        /// into no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                BccApiInterop.CCApi_RemoveClientEventListener(_bccApiHandler.ApiHandle, BccHandleEventAsync);
                if (disposing)
                {
                    _bccApiHandler.Dispose();
                    _oAuthtokenBundleSemaphore.Dispose();
                }

                _disposedValue = true;
            }
        }

        ~OAuthTokenManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Members
        private EvoEnvironment _environment;

        private BccApiHandler _bccApiHandler = new BccApiHandler();

        private bool _disposedValue;

        /// <summary>
        /// Null means no bundle has been fetched yet or the bundle was cleared.
        /// </summary>
        private OAuthTokenBundle _oAuthTokenBundle;
        /// <summary>
        /// With an initial and maximum count of 1, the semaphore works as an async mutual-exclusion
        /// lock.
        /// </summary>
        private SemaphoreSlim _oAuthtokenBundleSemaphore = new SemaphoreSlim(1, 1);
        #endregion
    }

    public static class OAuthTokenManagerFactory
    {
        public static IOAuthTokenManager CreateDefault(EvoEnvironment env)
        {
            return new OAuthTokenManager(env);
        }

        /// <summary>
        /// Assigning another function here changes what every later Create call returns; it
        /// defaults to CreateDefault.
        /// </summary>
        public static Func<EvoEnvironment, IOAuthTokenManager> Create = CreateDefault;
    }
}
