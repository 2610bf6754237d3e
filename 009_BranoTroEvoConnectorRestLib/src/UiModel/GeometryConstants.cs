namespace BranoTro.Evo.ConnectorRestLib.UiModel
{
    /// <summary>
    /// Shared geometry helpers to keep tolerance values consistent across strip-log filtering logic.
    /// </summary>
    internal static class GeometryConstants
    {
        /// <summary>
        /// Default tolerance for point coincidence and planar comparisons (metres).
        /// </summary>
        public const double Tolerance = 1e-12;
    }
}
