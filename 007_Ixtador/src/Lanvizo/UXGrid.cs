/*
 * Models a uniaxial geogrid reinforcement whose design values come from lookup tables keyed by the
 * chosen product, soil type and design life. The product sets the base tensile capacity. Product
 * and design life pick a coefficient that is multiplied by a soil factor into an overall reduction
 * factor. Soil type also fixes the pullout coefficient, which together with the friction angle
 * gives the interface shear angle. Display properties format these values for the user in the
 * active unit system. Initialize gathers everything into one calculated-properties object for the
 * base class, so it has to run after the user's choices are final.
 */
using System;
using System.Globalization;
using Ixtador.Slope.Reinforcement;
using Ixtador;
using Ixtador.AddIns.ReinforcementShared;

namespace Lanvizo
{
    [LabelAttribute("Uniaxial (UX) Geogrids (Americas)")]
    public class UXGrid : Geosynthetic
    {
        private readonly UnitSet _unit;
        private double _forceOrientationValue;
        private double _interfaceAdhesion;
        private double _damageReductionFactor = 1;
        private double _installationReductionFactor = 1;

        /// <summary>
        /// The unit set is created first because display properties need it. ResetEnumDefaults then
        /// puts product, soil type, design life and force distribution on their lowest enum values
        /// before the numeric and flag defaults are assigned.
        /// </summary>
        public UXGrid()
        {
            _unit = ReinforcementHelpers.CreateUnitSet();
            ReinforcementHelpers.ResetEnumDefaults(this);
            InternalFrictionAngle = 0;
            PulloutResistanceRF = 1;
            _forceOrientationValue = 0;
            Anchorage = false;
            IsFofSDependent = false;
        }

        #region public enums
        public enum UXGridProduct
        {
            UX1100,
            UX1400,
            UX1500,
            UX1600,
            UX1700,
            UX1800,
            UX1900
        }

        public enum UXSoilType
        {
            [LabelAttribute("GW & GM Classification")]
            SoilA,
            [LabelAttribute("SW & SM Classification")]
            SoilB,
            [LabelAttribute("SC & ML Classification")]
            SoilC
        }

        public enum UXDesignLife
        {
            [LabelAttribute("75 years")]
            Year75,
            [LabelAttribute("100 years")]
            Year100
        }
        #endregion

        #region public properties
        [LabelAttribute("Uniaxial (UX) Product")]
        public UXGridProduct GridModel { get; set; }

        [LabelAttribute("Soil Type")]
        public UXSoilType SoilType { get; set; }

        [LabelAttribute("Internal Friction Angle of the Soil Structure (°)")]
        public double InternalFrictionAngle { get; set; }

        [LabelAttribute("Pullout Resistance Reduction Factor")]
        public double PulloutResistanceRF { get; set; }

        [LabelAttribute("Design Life")]
        public UXDesignLife DesignLife { get; set; }

        [LabelAttribute("Face Anchorage")]
        public bool Anchorage { get; set; }

        [LabelAttribute("F of S Dependent")]
        public bool IsFofSDependent { get; set; }

        [LabelAttribute("Force Distribution")]
        public ForceDistributionType ForceDistribution { get; set; }

        /// <summary>
        /// The setter reads ForceDistribution when it runs, so the distribution must be set before
        /// the orientation. The getter also returns 0 for non-concentrated distributions even if a
        /// value was stored earlier.
        /// </summary>
        [LabelAttribute("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation
        {
            get => ReinforcementHelpers.GetForceOrientation(ForceDistribution, _forceOrientationValue);
            set => _forceOrientationValue = ReinforcementHelpers.SetForceOrientation(ForceDistribution, value);
        }

        [LabelAttribute("Pullout Coefficient")]
        public double PulloutCoefficient
        {
            // Each soil type maps to one fixed coefficient, and any unlisted value falls to the
            // SoilC figure.
            get
            {
                switch (SoilType)
                {
                    case UXSoilType.SoilA:
                        return 0.8;
                    case UXSoilType.SoilB:
                        return 0.75;
                    case UXSoilType.SoilC:
                    default:
                        return 0.58;
                }
            }
        }

        [LabelAttribute("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay => ReinforcementHelpers.PrettyPrintString(InterfaceShearAngle);
        #endregion

        #region Private functions
        private double InterfaceShearAngle => ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);

        /// <summary>
        /// The UX1100 to UX1700 products share one pair of values, and each product group has one
        /// value per design life. A model outside the enum gets 2.0.
        /// </summary>
        private double CoefficientOfVariation
        {
            get
            {
                switch (GridModel)
                {
                    case UXGridProduct.UX1100:
                    case UXGridProduct.UX1400:
                    case UXGridProduct.UX1500:
                    case UXGridProduct.UX1600:
                    case UXGridProduct.UX1700:
                        switch (DesignLife)
                        {
                            case UXDesignLife.Year75:
                                return 2.58;
                            case UXDesignLife.Year100:
                            default:
                                return 2.56;
                        }
                    case UXGridProduct.UX1800:
                        switch (DesignLife)
                        {
                            case UXDesignLife.Year75:
                                return 2.73;
                            case UXDesignLife.Year100:
                            default:
                                return 2.71;
                        }
                    case UXGridProduct.UX1900:
                        switch (DesignLife)
                        {
                            case UXDesignLife.Year75:
                                return 2.46;
                            case UXDesignLife.Year100:
                            default:
                                return 2.44;
                        }
                    default:
                        return 2.0;
                }
            }
        }

        /// <summary>
        /// Enters the overall reduction factor as a multiplier, so coarser soil classes give a
        /// larger reduction.
        /// </summary>
        private double SoilFactor
        {
            get
            {
                switch (SoilType)
                {
                    case UXSoilType.SoilA:
                        return 1.25;
                    case UXSoilType.SoilB:
                        return 1.1;
                    case UXSoilType.SoilC:
                    default:
                        return 1.05;
                }
            }
        }

        [LabelAttribute("Tensile Capacity")]
        public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(TensileCapacity, _unit);

        /// <summary>
        /// Kept in metric force per length; display and Initialize convert it through the unit set.
        /// </summary>
        private double TensileCapacity
        {
            get
            {
                switch (GridModel)
                {
                    case UXGridProduct.UX1100:
                        return 58.0;
                    case UXGridProduct.UX1400:
                        return 70.0;
                    case UXGridProduct.UX1500:
                        return 114.0;
                    case UXGridProduct.UX1600:
                        return 144.0;
                    case UXGridProduct.UX1700:
                        return 175.0;
                    case UXGridProduct.UX1800:
                        return 210.0;
                    case UXGridProduct.UX1900:
                        return 230.0;
                    default:
                        return 2.0;
                }
            }
        }

        /// <summary>
        /// The damage and installation factors both start at 1, so they leave the product
        /// unchanged. For example, UX1500 with a 75-year life and SoilA gives 2.58 × 1.25 = 3.225,
        /// shown by OverallRFDisplay as "3.2250".
        /// </summary>
        private double TensileCapacityReductionFactor => CoefficientOfVariation * SoilFactor * _damageReductionFactor * _installationReductionFactor;

        [LabelAttribute("Overall Reduction Factor")]
        public string OverallRFDisplay => ReinforcementHelpers.PrettyPrintString(TensileCapacityReductionFactor, 4);

        /// <summary>
        /// The converted capacity is divided by the overall reduction factor: with UX1500 and the
        /// factor above, 114 / 3.225 ≈ 35.35 in metric.
        /// </summary>
        private double FactoredTensileCapacityComputational => _unit.Convert(UnitKind.ForcePerLength, TensileCapacity, UnitSystem.Metric) / TensileCapacityReductionFactor;

        [LabelAttribute("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay => ReinforcementHelpers.FactoredTensileCapacityDisplay(FactoredTensileCapacityComputational, IsFofSDependent, _unit);

        /// <summary>
        /// Printed with default formatting rather than PrettyPrintString, with the suffix chosen by
        /// the unit system.
        /// </summary>
        [LabelAttribute("Interface Adhesion")]
        public string InterfaceAdhesionDisplay => _interfaceAdhesion.ToString(CultureInfo.CurrentCulture) + (_unit.IsMetric() ? " kPa" : " psf");

        [LabelAttribute("Surface Area Factor")]
        public double SurfaceAreaFactor => 2;
        #endregion

        #region public functions
        /// <summary>
        /// Takes a snapshot of every derived value at call time, so changes made later to the
        /// product, soil or design life do not reach the base class until Initialize runs again.
        /// </summary>
        public void Initialize()
        {
            // A concentrated distribution uses point integration and all others use average
            // integration. The capacity and its reduction factor are passed separately rather than
            // as the factored quotient.
            var geoProperties = new GeosyntheticCalculatedProperties
            {
                foSDependent = IsFofSDependent,
                integrationOption = ForceDistribution == ForceDistributionType.Concentrated ? IntegrationOption.Point : IntegrationOption.Average,
                pulloutReductionFactor = PulloutResistanceRF,
                interfaceAdhesion = _interfaceAdhesion,
                forceOrientation = ForceOrientation,
                tensileCapacity = _unit.Convert(UnitKind.ForcePerLength, TensileCapacity, UnitSystem.Metric),
                tensileCapacityReductionFactor = TensileCapacityReductionFactor,
                surfaceAreaFactor = SurfaceAreaFactor,
                faceAnchorage = Anchorage,
                interfaceShearAngle = InterfaceShearAngle
            };

            SetProperties(geoProperties);
        }
        #endregion
    }
}
