/*
 * Shared tests for whether converter inputs count as absent: null or empty collections, null
 * references, blank strings and inverted bounding boxes.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BranoTro.EvoService.V1;

namespace BranoTro.Evo.Connector.Converters;

public static class Utilities
{
    public static bool IsMissing<T>([NotNullWhen(false)] ICollection<T>? value)
    {
        return value == null || value.Count == 0;
    }

    public static bool IsMissing<T>([NotNullWhen(false)] T? value) where T : class
    {
        return value == null;
    }

    /// <summary>
    /// S cannot be inferred from the argument, so callers must supply both type arguments.
    /// </summary>
    public static T? NullIfMissing<T, S>(T? value) where T : ICollection<S>
    {
        return IsMissing<S>(value) ? default(T) : value;
    }

    public static bool IsMissing([NotNullWhen(false)] this string? value)
    {
        return string.IsNullOrWhiteSpace(value);
    }

    public static string? NullIfMissing(this string? value)
    {
        return IsMissing(value) ? null : value;
    }

    /// <summary>
    /// A box is missing when it is inverted on any axis, e.g. MinX 5 with MaxX 2; a flat box whose
    /// max equals its min still counts as present.
    /// </summary>
    public static bool IsMissing(BoundingBox bb)
    {
        return bb.MaxX < bb.MinX || bb.MaxY < bb.MinY || bb.MaxZ < bb.MinZ;
    }
}
