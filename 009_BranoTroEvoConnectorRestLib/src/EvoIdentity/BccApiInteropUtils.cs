/*
 * Reads the client's version through the native API in two calls and parses it into a Version. The
 * first call passes a null buffer to get the length, and the second passes a buffer one char
 * longer for the terminator. Any failed call, oversized length or unparsable text yields null
 * instead of an exception.
 */
using System;

namespace BranoTro.Evo.ConnectorRestLib.EvoIdentity;
public static class BccApiInteropUtils
{
    public static Version? GetClientVersion(IntPtr apiHandle)
    {
        var versionString = GetClientVersionString(apiHandle);
        if (versionString == null) return null;

        return Version.TryParse(versionString, out var version) ? version : null;
    }

    private static string? GetClientVersionString(IntPtr apiHandle)
    {
        var bufferLength = GetClientVersionBufferLength(apiHandle);
        if (bufferLength == null) return null;

        var internalBufferLength = bufferLength.Value + 1; // Room for null terminator
        var returnStringBuffer = new char[internalBufferLength];

        var result = BccApiInterop.CCApi_GetClientVersion(
            apiHandle, returnStringBuffer, ref internalBufferLength);
        if (result != ApiErrorCodes.APIERR_SUCCESS) return null;

        return new string(returnStringBuffer, 0, (int)bufferLength.Value);
    }

    private static uint? GetClientVersionBufferLength(IntPtr apiHandle)
    {
        const uint MaxBufferLength = 256;

        uint length = 0;
        var result = BccApiInterop.CCApi_GetClientVersion(apiHandle, null, ref length);
        if (result != ApiErrorCodes.APIERR_SUCCESS) return null;

        // A length above 256 is refused before any buffer is allocated.
        if (length > MaxBufferLength) return null;

        return length;
    }
}
