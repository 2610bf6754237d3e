using BranoTro.Evo.ConnectorRestLib;
using BranoTro.Evo.ConnectorRestLib.EvoIdentity;
using BranoTro.EvoService.V1;
using System;
using System.Collections.Generic;

namespace BranoTro.Evo.Connector.Services
{ 
    /// <summary>
    /// Owns the token manager created in the constructor; disposing the session disposes it, so the
    /// manager must not be used after Dispose.
    /// </summary>
    public sealed class UserSessionData : IDisposable
    {
        public List<SupportedSchema> supportedSchemas { get; set; } = new();

        public List<GeologicalSections> ImportedGeologicalSections { get; } = new();

        /// <summary>
        /// The last cancellation token index handed out; gRPC creates EvoService for each call,
        /// so the counter, the token map and the hub-data cache live here for the session.
        /// </summary>
        public uint LastToken { get; set; }

        public Dictionary<uint, CancellationTokenSource> CancellationSources { get; } = new();

        public Dictionary<Guid, HubData> HubDataByInstance { get; } = new();

        public UserSessionData(EvoEnvironment env)
        {
            OAuthTokenManager = new OAuthTokenManager(env);
        }

        public DimensionMode currentDimensionMode { get; set; }
        
        public OAuthTokenManager OAuthTokenManager { get; } 

        /// <summary>
        /// A plain delegate property, not an event, so assigning replaces any earlier handler and
        /// callers may invoke it directly.
        /// </summary>
        public EventHandler<WinHandleEventArgs>? ParentFormClosingObservable { get; set; }

        public EventHandler<WinHandleEventArgs>? ParentFormResizeObservable { get; set; }

        public void Dispose()
        {
            OAuthTokenManager.Dispose();
        }
    }

    public class WinHandleEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the native window handle of the host form that raised the callback.
        /// </summary>
        public IntPtr WinHandle { get; }

        public WinHandleEventArgs(IntPtr winHandle)
        {
            WinHandle = winHandle;
        }
    }
}
