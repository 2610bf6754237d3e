using Ixtador;

namespace Weltavex;

/// <summary>
/// Lookup values for A @ 1% Strain - Appendix A1.
/// </summary>
public enum CommonA1
{
    /// <summary>
    /// 1 year design life.
    /// </summary>
    [Label("1 year")]
    Year1,

    /// <summary>
    /// 2 year design life.
    /// </summary>
    [Label("2 years")]
    Year2,

    /// <summary>
    /// 5 year design life.
    /// </summary>
    [Label("5 years")]
    Year5,

    /// <summary>
    /// 10 year design life.
    /// </summary>
    [Label("10 years")]
    Year10,

    /// <summary>
    /// 60 year design life.
    /// </summary>
    [Label("60 years")]
    Year60,

    /// <summary>
    /// 120 year design life.
    /// </summary>
    [Label("120 years")]
    Year120
}

/// <summary>
/// Lookup values for A @ 1% Strain - Appendix A2.
/// </summary>
public enum CommonA2
{
    /// <summary>
    /// Fine grain soil type.
    /// </summary>
    [Label("Fine Grain, D90 < 2mm")]
    FineGrain,

    /// <summary>
    /// Mixed grain soil type.
    /// </summary>
    [Label("Mixed Grain, D90 < 32mm")]
    MixedGrain,

    /// <summary>
    /// Coarse grain soil type.
    /// </summary>
    [Label("Coarse Grain, D90 < 63mm")]
    CoarseGrain
}
