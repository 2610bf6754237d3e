/*
 * Holds the display text for reinforcement inputs as constants, so the Label attributes on
 * reinforcement properties such as those of Terramesh share one wording. The enum at the end
 * selects how a reinforcement force is spread. Editing a string here changes the label for every
 * property that refers to it.
 */
using Ixtador;

namespace Ixtador.AddIns.ReinforcementShared
{
    public static class ReinforcementLabels
    {
        /// <summary>
        /// These are constants rather than read-only fields so that they can be used as attribute
        /// arguments.
        /// </summary>
        public const string SoilType = "Soil Type";
        public const string InternalFrictionAngle = "Internal Friction Angle of the Soil Structure (°)";
        public const string PulloutResistanceReductionFactor = "Pullout Resistance Reduction Factor";
        public const string DesignLife = "Design Life";
        public const string FaceAnchorage = "Face Anchorage";
        public const string FOSDependent = "F of S Dependent";
        public const string ForceDistribution = "Force Distribution";
        public const string ForceOrientation = "Force Orientation (0 - Axial, 1 - Parallel to Slice Base)";
        public const string PulloutCoefficient = "Pullout Coefficient";
        public const string InterfaceShearAngle = "Interface Shear Angle (°)";
        public const string TensileCapacity = "Tensile Capacity";
        public const string OverallReductionFactor = "Overall Reduction Factor";
        public const string FactoredTensileCapacity = "Factored Tensile Capacity";
        public const string InterfaceAdhesion = "Interface Adhesion";
        public const string SurfaceAreaFactor = "Surface Area Factor";
        public const string ParticleSize = "Particle Size (D50)";
        public const string Temperature = "Temperature";
        public const string PH = "pH";
        public const string Analysis = "Analysis";
    }

    /// <summary>
    /// Terramesh maps Distributed to average integration and Concentrated to point integration when
    /// it builds its calculated properties. It also passes this value to the force orientation
    /// helpers.
    /// </summary>
    public enum ForceDistributionType
    {
        Distributed,
        Concentrated
    }
}
