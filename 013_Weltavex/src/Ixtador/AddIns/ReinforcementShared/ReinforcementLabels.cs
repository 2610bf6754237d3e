using Ixtador;
using Ixtador.AddIns;

namespace Ixtador.AddIns.ReinforcementShared
{
    /// <summary>
    /// Defines how reinforcement force is distributed along the reinforcement length.
    /// </summary>
    public enum ForceDistributionType
    {
        /// <summary>
        /// Force is distributed evenly along the reinforcement.
        /// </summary>
        Distributed,
        /// <summary>
        /// Force is concentrated at a single point or location.
        /// </summary>
        Concentrated
    }

    /// <summary>
    /// Provides labels for the Geogrid Add In.
    /// </summary>
    public static class ReinforcementLabels
    {
        /// <summary>Soil type label.</summary>
        public const string SoilType = "Soil Type";

        /// <summary>Internal friction angle label.</summary>
        public const string InternalFrictionAngle = "Internal Friction Angle of the Soil Structure (°)";

        /// <summary>Pullout resistance reduction label.</summary>
        public const string PulloutResistanceReductionFactor = "Pullout Resistance Reduction Factor";

        /// <summary>Design life label.</summary>
        public const string DesignLife = "Design Life";

        /// <summary>Face anchorage label.</summary>
        public const string FaceAnchorage = "Face Anchorage";

        /// <summary>FOS dependent label.</summary>
        public const string FOSDependent = "F of S Dependent";
        /// <summary>Force distribution label.</summary>
        public const string ForceDistribution = "Force Distribution";
        /// <summary>Force orientation label.</summary>
        public const string ForceOrientation = "Force Orientation (0 - Axial, 1 - Parallel to Slice Base)";
        /// <summary>Pullout coefficient label.</summary>
        public const string PulloutCoefficient = "Pullout Coefficient";
        /// <summary>Interface shear angle label.</summary>
        public const string InterfaceShearAngle = "Interface Shear Angle (°)";
        /// <summary>Tensile capacity label.</summary>
        public const string TensileCapacity = "Tensile Capacity";
        /// <summary>Overall reduction factor label.</summary>
        public const string OverallReductionFactor = "Overall Reduction Factor";
        /// <summary>Factored tensile capacity label.</summary>
        public const string FactoredTensileCapacity = "Factored Tensile Capacity";
        /// <summary>Interface adhesion label.</summary>
        public const string InterfaceAdhesion = "Interface Adhesion";
        /// <summary>Surface area factor label.</summary>
        public const string SurfaceAreaFactor = "Surface Area Factor";
        /// <summary>Particle size label.</summary>
        public const string ParticleSize = "Particle Size (D50)";
        /// <summary>Temperature label.</summary>
        public const string Temperature = "Temperature";
        /// <summary>Ph label.</summary>
        public const string PH = "pH";
        /// <summary>Analysis label.</summary>
        public const string Analysis = "Analysis";

    }
}
