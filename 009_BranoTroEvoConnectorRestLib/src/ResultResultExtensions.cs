/*
 * A two-case result type: Ok carries a value and Err carries an error. Extension methods test
 * which case a result is and unwrap it. BinaryBlobs.Upload calls IsErr, then AsErr or AsOk.
 */
using System;

namespace BranoTro.Evo.ConnectorRestLib;

public abstract record Result<TResult, TError>
{
    public record Ok(TResult Value) : Result<TResult, TError>;

    public record Err(TError Value) : Result<TResult, TError>;
}

public static class ResultExtensions
{
    public static bool IsOk<TResult, TError>(this Result<TResult, TError> result)
    {
        // This compares exact runtime types, so only Ok itself counts, not a record derived from
        // it.
        return result.GetType() == typeof(Result<TResult, TError>.Ok);
    }

    public static bool IsErr<TResult, TError>(this Result<TResult, TError> result)
    {
        return result.GetType() == typeof(Result<TResult, TError>.Err);
    }

    public static Result<TResult, TError>.Ok AsOk<TResult, TError>(this Result<TResult, TError> result)
    {
        // Unwrapping the wrong case throws InvalidOperationException rather than returning null.
        return result as Result<TResult, TError>.Ok
            ?? throw new InvalidOperationException("Result is an error.");
    }

    public static Result<TResult, TError>.Err AsErr<TResult, TError>(this Result<TResult, TError> result)
    {
        return result as Result<TResult, TError>.Err
            ?? throw new InvalidOperationException("Result is Ok.");
    }

    public static TError? GetErrorIfExists<TResult, TError>(this Result<TResult, TError> result)
    {
        // For an Ok result this returns default(TError), which is null for reference types.
        return result.IsErr() ? result.AsErr().Value : default;
    }
}
