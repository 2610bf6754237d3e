using System;
using Ixtador;
using Ixtador.AddIns.ReinforcementShared;
using Ixtador.Slope.Reinforcement;

namespace Weltavex
{
    /// <summary>
    /// The geosynthetic/reinforcement class for Fortrac T.
    /// </summary>
    [Label("Fortrac® T Geogrid")]
    public class FortracT : Geosynthetic
    {
        /// <summary>
        /// The unit class for unit conversions.
        /// </summary>
        private readonly UnitSet m_unit;

        /// <summary>
        /// A constant partial reduction factor.
        /// </summary>
        private double m_additionalReductionFactor1 = 1.0;

        /// <summary>
        /// A constant partial reduction factor.
        /// </summary>
        private double m_additionalReductionFactor2 = 1.0;

        /// <summary>
        /// Initializes a new instance of the <see cref="FortracT"/> class.
        /// </summary>
        public FortracT()
        {
            m_unit = ReinforcementHelpers.CreateUnitSet();

            ReinforcementHelpers.ResetEnumDefaults(this);
            InternalFrictionAngle = 0.0;
            m_forceOrientationValue = 0.0;
            ResRF = 1.0;
            PulloutCoefficient = 0.9;
            Anchorage = false;
            IsFofSDependent = false;
        }

        /* Inputs */

        /// <summary>
        /// The Fortrac T product.
        /// </summary>
        private FortracTProduct m_fortracTModel;
        [Label("Fortrac® T Product")] public FortracTProduct FortracTModel { get => m_fortracTModel; set => m_fortracTModel = value; }

        /// <summary>
        /// The particle size of the soil.
        /// </summary>
        private CommonA2 m_soilGroup;
        [Label("Particle Size (D50)")] public CommonA2 SoilGroup { get => m_soilGroup; set => m_soilGroup = value; }

        /// <summary>
        /// The internal friction angle of the soil structure.
        /// </summary>
        private double m_internalFrictionAngle;
        [Label("Internal Friction Angle of the Soil Structure (°)")] public double InternalFrictionAngle { get => m_internalFrictionAngle; set => m_internalFrictionAngle = value; }

        /// <summary>
        /// The pullout_tensile_capacity_coefficient.
        /// </summary>
        private double m_pulloutCoefficient;
        [Label("Pullout Coefficient")] public double PulloutCoefficient { get => m_pulloutCoefficient; set => m_pulloutCoefficient = value; }

        /// <summary>
        /// Calculates the interface shear angle (Degrees).
        /// </summary>
        /// <value>The interface shear angle (Degrees).</value>
        private double CalculatedInterfaceShearAngleDegrees =>
            ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);

        /// <summary>
        /// The interface shear angle (Degrees) as a display string.
        /// </summary>
        /// <returns>The interface shear angle (Degrees) display string.</returns>
        [Label("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay =>
            ReinforcementHelpers.PrettyPrintString(CalculatedInterfaceShearAngleDegrees);

        /// <summary>
        /// The pullout_resistance_reduction_factor.
        /// </summary>
        private double m_resRF;
        [Label("Pullout Resistance Reduction Factor")] public double ResRF { get => m_resRF; set => m_resRF = value; }

        /// <summary>
        /// The design life of the project.
        /// </summary>
        private CommonA1 m_designLife;
        [Label("Design Life")] public CommonA1 DesignLife { get => m_designLife; set => m_designLife = value; }

        /// <summary>
        /// The pH.
        /// </summary>
        private FortracT.A4pHrange m_ph;
        [Label("pH")] public A4pHrange SoilPh { get => m_ph; set => m_ph = value; }

        /// <summary>
        /// The face anchorage.
        /// </summary>
        private bool m_anchorage;
        [Label("Face Anchorage")] public bool Anchorage { get => m_anchorage; set => m_anchorage = value; }

        /// <summary>
        /// The tensile capacity display.
        /// </summary>
        /// <returns>The tensile capacity as a display string.</returns>
        [Label("Tensile Capacity")]
        public string TensileCapacityDisplay =>
            ReinforcementHelpers.TensileCapacityDisplay(TensileCapacityMetric, m_unit);

        /// <summary>
        /// Calculates the tensile capacity based on the Fortrac® T model selected (kN/m).
        /// </summary>
        /// <value>The tensile capacity double representing kN/m.</value>
        private double TensileCapacityMetric
        {
            get
            {
                switch (FortracTModel)
                {
                    case FortracTProduct.Fortrac35T:
                        return 35.0;
                    case FortracTProduct.Fortrac55T:
                        return 55.0;
                    case FortracTProduct.Fortrac65T:
                        return 65.0;
                    case FortracTProduct.Fortrac80T:
                        return 80.0;
                    case FortracTProduct.Fortrac110T:
                        return 110.0;
                    case FortracTProduct.Fortrac150T:
                        return 150.0;
                    case FortracTProduct.Fortrac200T:
                        return 200.0;
                    case FortracTProduct.Fortrac300T:
                        return 300.0;
                    case FortracTProduct.Fortrac400T:
                        return 400.0;
                    case FortracTProduct.Fortrac600T:
                        return 600.0;
                    case FortracTProduct.Fortrac800T:
                        return 800.0;
                    case FortracTProduct.Fortrac1000T:
                        return 1000.0;
                    case FortracTProduct.Fortrac1200T:
                        return 1200.0;
                    case FortracTProduct.Fortrac1400T:
                        return 1400.0;
                    case FortracTProduct.Fortrac1600T:
                        return 1600.0;
                    default:
                        return 2.0;
                }
            }
        }

        /// <summary>
        /// The overall durability reduction factor, CRd.
        /// </summary>
        /// <returns>The overall durability reduction factor.</returns>
        private double DurabilityReductionFactor
        {
            get
            {
                switch (DesignLife)
                {
                    case CommonA1.Year1:
                        return 1.39;
                    case CommonA1.Year2:
                        return 1.41;
                    case CommonA1.Year5:
                        return 1.43;
                    case CommonA1.Year10:
                        return 1.45;
                    case CommonA1.Year60:
                        return 1.50;
                    case CommonA1.Year120:
                        return 1.52;
                    default:
                        return 2.0;
                }
            }
        }

        /// <summary>
        /// The overall construction damage reduction factor, CRcr.
        /// </summary>
        /// <returns>The overall construction damage reduction factor.</returns>
        private double ConstructionDamageReductionFactor
        {
            get
            {
                if (SoilGroup == default(CommonA2))
                {
                    switch (FortracTModel)
                    {
                        case FortracTProduct.Fortrac35T:
                            return 1.10;
                        case FortracTProduct.Fortrac55T:
                            return 1.09;
                        case FortracTProduct.Fortrac65T:
                            return 1.06;
                        case FortracTProduct.Fortrac80T:
                        case FortracTProduct.Fortrac110T:
                        case FortracTProduct.Fortrac150T:
                        case FortracTProduct.Fortrac200T:
                        case FortracTProduct.Fortrac300T:
                        case FortracTProduct.Fortrac400T:
                        case FortracTProduct.Fortrac600T:
                        case FortracTProduct.Fortrac800T:
                        case FortracTProduct.Fortrac1000T:
                        case FortracTProduct.Fortrac1200T:
                        case FortracTProduct.Fortrac1400T:
                        case FortracTProduct.Fortrac1600T:
                            return 1.01;
                        default:
                            return 2.0;
                    }                    
                }
                else if (SoilGroup == CommonA2.MixedGrain)
                {
                    switch (FortracTModel)
                    {
                        case FortracTProduct.Fortrac35T:
                            return 1.12;
                        case FortracTProduct.Fortrac55T:
                            return 1.11;
                        case FortracTProduct.Fortrac65T:
                            return 1.07;
                        case FortracTProduct.Fortrac80T:
                        case FortracTProduct.Fortrac110T:
                        case FortracTProduct.Fortrac150T:
                        case FortracTProduct.Fortrac200T:
                        case FortracTProduct.Fortrac300T:
                        case FortracTProduct.Fortrac400T:
                        case FortracTProduct.Fortrac600T:
                        case FortracTProduct.Fortrac800T:
                        case FortracTProduct.Fortrac1000T:
                        case FortracTProduct.Fortrac1200T:
                        case FortracTProduct.Fortrac1400T:
                        case FortracTProduct.Fortrac1600T:
                            return 1.02;
                        default:
                            return 2.0;
                    }
                }
                else
                {
                    switch (FortracTModel)
                    {
                        case FortracTProduct.Fortrac35T:
                            return 1.20;
                        case FortracTProduct.Fortrac55T:
                            return 1.14;
                        case FortracTProduct.Fortrac65T:
                            return 1.11;
                        case FortracTProduct.Fortrac80T:
                        case FortracTProduct.Fortrac110T:
                        case FortracTProduct.Fortrac150T:
                        case FortracTProduct.Fortrac200T:
                        case FortracTProduct.Fortrac300T:
                        case FortracTProduct.Fortrac400T:
                        case FortracTProduct.Fortrac600T:
                        case FortracTProduct.Fortrac800T:
                        case FortracTProduct.Fortrac1000T:
                        case FortracTProduct.Fortrac1200T:
                        case FortracTProduct.Fortrac1400T:
                        case FortracTProduct.Fortrac1600T:
                            return 1.07;
                        default:
                            return 2.0;
                    }
                }
            }
        }

        /// <summary>
        /// The overall chemical reduction factor, CRch.
        /// </summary>
        /// <returns>The overall chemical reduction factor.</returns>
        private double ChemicalReductionFactor
        {
            get
            {
                switch (SoilPh)
                {
                    case A4pHrange.Acidic:
                        return 1.15;
                    case A4pHrange.Neutral1:
                        return 1.03;
                    default:
                        return 2.0; 
                }
            }
        }

        /// <summary>
        /// The overall reduction factor calculation.
        /// </summary>
        /// <value>The overall reduction factor, CD.</value>
        private double OverallReductionFactor =>
            DurabilityReductionFactor * ConstructionDamageReductionFactor * m_additionalReductionFactor1 * ChemicalReductionFactor * m_additionalReductionFactor2;

        /// <summary>
        /// The overall reduction factor, CD.
        /// </summary>
        /// <returns>The overall reduction factor as a display string.</returns>
        [Label("Overall Reduction Factor")]
        public string OverallRFDisplay =>
            ReinforcementHelpers.PrettyPrintString(OverallReductionFactor, 4);

        /// <summary>
        /// Converts the tensile capacity into current display units.
        /// </summary>
        /// <value>The tensile capacity converted to current display units.</value>
        private double TensileCapacityCurrentUnits =>
            m_unit.Convert(UnitKind.ForcePerLength, TensileCapacityMetric, UnitSystem.Metric);

        /// <summary>
        /// Calculates the factored tensile capacity based on CD.
        /// </summary>
        /// <value>The factored tensile capacity converted to current display units.</value>
        private double FactoredTensileCapacityComputational => TensileCapacityCurrentUnits / OverallReductionFactor;

        /// <summary>
        /// Displays the factored tensile capacity with units.
        /// </summary>
        /// <returns>The factored tensile capacity with units as a display string.</returns>
        [Label("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay =>
            ReinforcementHelpers.FactoredTensileCapacityDisplay(FactoredTensileCapacityComputational, IsFofSDependent, m_unit);

        /// <summary>
        /// The is f of s dependent.
        /// </summary>
        private bool m_isFofSDependent;

        /// <summary>
        /// Indicates if the factor of safety is dependent.
        /// </summary>
        /// <returns>True or false</returns>
        [Label("F of S Dependent")]
        public bool IsFofSDependent { get => m_isFofSDependent; set => m_isFofSDependent = value; }

        /// <summary>
        /// The force distribution type.
        /// </summary>
        private ForceDistributionType m_forceDistribution;

        /// <summary>
        /// A value indicating what the force distribution is.
        /// </summary>
        /// <returns>The force distribution.</returns>
        [Label("Force Distribution")] 
        public ForceDistributionType ForceDistribution { get => m_forceDistribution; set => m_forceDistribution = value; }

        /// <summary>
        /// The force orientation.
        /// </summary>
        private double m_forceOrientationValue;

        /// <summary>
        /// Gets or sets the force orientation.
        /// </summary>
        /// <value>
        /// The force orientation.
        /// </value>
        [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation { get => ReinforcementHelpers.GetForceOrientation(ForceDistribution, m_forceOrientationValue); set => m_forceOrientationValue = ReinforcementHelpers.SetForceOrientation(ForceDistribution, value); }

        /// <summary>
        /// The interface adhesion.
        /// </summary>
        private double m_interfaceAdhesion = 0.000;

        /// <summary>
        /// Interface adhesion.
        /// </summary>
        /// <returns>The interface adhesion double value in current units.</returns>
        [Label("Interface Adhesion")]
        public string InterfaceAdhesionDisplay
        {
            get
            {
                return m_interfaceAdhesion + (m_unit.IsMetric() ? " kPa" : " psf");
            }
        }
       
        [Label("Surface Area Factor")]
        public double SurfaceAreaFactor => 2.00;

        public void Initialize()
        {
            GeosyntheticCalculatedProperties props = new GeosyntheticCalculatedProperties();
            props.foSDependent = IsFofSDependent;
            props.integrationOption = ForceDistribution == ForceDistributionType.Concentrated ? IntegrationOption.Point : IntegrationOption.Average;
            props.interfaceAdhesion = m_interfaceAdhesion;
            props.interfaceShearAngle = CalculatedInterfaceShearAngleDegrees;
            props.surfaceAreaFactor = SurfaceAreaFactor;
            props.tensileCapacity = TensileCapacityCurrentUnits;
            props.faceAnchorage = Anchorage;
            props.pulloutReductionFactor = ResRF;
            props.tensileCapacityReductionFactor = OverallReductionFactor;
            props.forceOrientation = ForceOrientation;
            SetProperties(props);
        }

        /// <summary>
        /// The pH ranges of the soil.
        /// </summary>
        public enum A4pHrange
        {
            [Label("2.0 <= pH < 4.0")]
            Acidic = 0,
            [Label("4.0 <= pH <= 9.0")]
            Neutral1 = 1,
        }

        /// <summary>
        /// The Fortrac T products.
        /// </summary>
        public enum FortracTProduct
        {
            [Label("Fortrac 35T")]
            Fortrac35T = 0,
            [Label("Fortrac 55T")]
            Fortrac55T = 1,
            [Label("Fortrac 65T")]
            Fortrac65T = 2,
            [Label("Fortrac 80T")]
            Fortrac80T = 3,
            [Label("Fortrac 110T")]
            Fortrac110T = 4,
            [Label("Fortrac 150T")]
            Fortrac150T = 5,
            [Label("Fortrac 200T")]
            Fortrac200T = 6,
            [Label("Fortrac 300/50-30T")]
            Fortrac300T = 7,
            [Label("Fortrac 400/50-30T")]
            Fortrac400T = 8,
            [Label("Fortrac 600/50-30T")]
            Fortrac600T = 9,
            [Label("Fortrac 800/100-30T")]
            Fortrac800T = 10,
            [Label("Fortrac 1000/100-30T")]
            Fortrac1000T = 11,
            [Label("Fortrac 1200/100-30T")]
            Fortrac1200T = 12,
            [Label("Fortrac 1400/100-30T")]
            Fortrac1400T = 13,
            [Label("Fortrac 1600/100-30T")]
            Fortrac1600T = 14,
        }
    }
}
