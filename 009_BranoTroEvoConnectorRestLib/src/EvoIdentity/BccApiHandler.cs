/*
 * Owns one native API handle, created in the constructor with the multi-threaded COM setting and
 * freed at most once by Dispose or the finalizer; the disposed flag and the zeroed handle stop a
 * second call from freeing it again.
 */
using System;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;
public sealed class BccApiHandler : IDisposable
{
    public BccApiHandler()
    {
        ApiHandle = BccApiInterop.CCApi_InitializeApi(COM_THREADING.COM_THREADING_Multi);
    }

    ~BccApiHandler()
    {
        DisposeUnmanagedResources();
    }

    public IntPtr ApiHandle { get; private set; }

    public void Dispose()
    {
        DisposeUnmanagedResources();
        GC.SuppressFinalize(this);
    }

    private void DisposeUnmanagedResources()
    {
        if (_disposedValue) return;

        if (ApiHandle != IntPtr.Zero)
        {
            BccApiInterop.CCApi_FreeApi(ApiHandle);
            ApiHandle = IntPtr.Zero;
        }

        _disposedValue = true;
    }

    private bool _disposedValue;
}
