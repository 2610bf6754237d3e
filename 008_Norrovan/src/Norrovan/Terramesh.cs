/*
 * Models a Terramesh geosynthetic reinforcement. The user picks soil, product and particle size
 * and enters the friction angle, pullout reduction factor, distribution and orientation. Read-only
 * properties derive the pullout coefficient, interface shear angle, tensile capacity and an
 * overall reduction factor from lookup tables, and display properties format these through the
 * object's unit set. Initialize copies the derived values into a calculated-properties object and
 * hands it to the base Geosynthetic, so it must run after the inputs are final.
 */
using System.Globalization;
using Ixtador;
using Ixtador.Slope.Reinforcement;
using Ixtador.AddIns.ReinforcementShared;
using static Ixtador.AddIns.ReinforcementShared.ReinforcementHelpers;

namespace Norrovan
{
    [Label("Terramesh Products")]
    public class Terramesh : Geosynthetic
    {
        #region Variables and Constructors
        /// <summary>
        /// The tensile capacity conversion and the unit suffixes in the display properties read
        /// this.
        /// </summary>
        private readonly UnitSet unitSet;
        private double interfaceAdhesion;
        /// <summary>
        /// These four factors are multiplied into OverallRF together with the particle size factor;
        /// at their starting values they contribute 1.0 × 1.0 × 1.05 × 1.04 = 1.092.
        /// </summary>
        private double designLifeFactor = 1.0;
        private double analysisFactor = 1.0;
        private double temperatureFactor = 1.05;
        private double pHFactor = 1.04;

        public Terramesh()
        {
            // The field is readonly, so the constructor is the only place it can be assigned.
            unitSet = CreateUnitSet();
            // Enum defaults are reset before the scalar inputs below get their own starting
            // values.
            ResetEnumDefaults(this);
            ResRF = 1.0;
            InternalFrictionAngle = 0.0;
            // The backing field is set directly, bypassing the helper that the ForceOrientation
            // setter applies.
            forceOrientation = 0.0;
            interfaceAdhesion = 0.0;
            IsFofSDependent = false;
        }
        #endregion

        // Common inputs
        [Label(ReinforcementLabels.SoilType)]
        public CommonSoil SoilType { get; set; }

        #region Properties
        // Terramesh specific
        [Label("Terramesh Product")]
        public TerrameshProduct TerrameshModel { get; set; }

        [Label("Maximum Particle Size")]
        public ParticleSizeType ParticleSize { get; set; }

        /// <summary>
        /// Given in degrees and combined with the soil's pullout coefficient to derive the
        /// interface shear angle.
        /// </summary>
        [Label(ReinforcementLabels.InternalFrictionAngle)]
        public double InternalFrictionAngle { get; set; }

        // Terramesh Pullout Coefficient:
        [Label(ReinforcementLabels.PulloutCoefficient)]
        public double PulloutCoefficient =>
            SoilType switch
            {
                CommonSoil.Clay => 0.3,
                CommonSoil.Gravel => 0.9,
                CommonSoil.Sand => 0.65,
                CommonSoil.Silt => 0.5,
                _ => 2.0                         // Error
            };

        // Terramesh Interface Shear Angle:
        private double InterfaceShearAngle => CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);

        /// <summary>
        /// The shared helper derives the angle from the pullout coefficient (for Sand, 0.65) and
        /// InternalFrictionAngle; this shows it as a string, while Initialize passes on the raw
        /// value.
        /// </summary>
        [Label(ReinforcementLabels.InterfaceShearAngle)]
        public string InterfaceShearAngleDisplay => InterfaceShearAngle.PrettyPrintString();

        /// <summary>
        /// Passed unchanged to the base as the pullout reduction factor; starts at 1.0.
        /// </summary>
        [Label(ReinforcementLabels.PulloutResistanceReductionFactor)]
        public double ResRF { get; set; }          // Terramesh Pullout Resistance Reduction Factor

        /// <summary>
        /// Static and fixed at true, so every Terramesh reports face anchorage to the base.
        /// </summary>
        [Label(ReinforcementLabels.FaceAnchorage)]
        public static bool Anchorage => true;  // Terramesh Face Anchorage Parameter

        // Tensile Capacity:
        [Label(ReinforcementLabels.TensileCapacity)]
        public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(TensileCapacity, unitSet);

        // Terramesh Tensile Capacity:
        private double TensileCapacity => TerrameshModel switch
        {
            TerrameshProduct.TerrameshSystem => 50.0,
            TerrameshProduct.GreenTerramesh => 50.0,
            TerrameshProduct.GreenTerrameshLight => 35.0,
            _ => 2.0                             // Error
        };

        // Particle Size Option:
        private double ParticleSizeFactor => ParticleSize switch
        {
            ParticleSizeType.SiltsClays => 1.0,
            ParticleSizeType.Sands => 1.0,
            ParticleSizeType.SandyGravels => 1.05,
            ParticleSizeType.CoarseGravels => 1.15,
            ParticleSizeType.CrushedStones => 1.22,
            _ => 2.0
        };

        // Terramesh Overall Reduction Factor:
        private double OverallRF => designLifeFactor * analysisFactor * temperatureFactor * ParticleSizeFactor * pHFactor;

        /// <summary>
        /// With the starting factors and SandyGravels this is 1.05 × 1.05 × 1.04 = 1.1466, printed
        /// through PrettyPrintString with 4 as its argument.
        /// </summary>
        [Label(ReinforcementLabels.OverallReductionFactor)]
        public string OverallRFDisplay => OverallRF.PrettyPrintString(4u);

        // Terramesh Factored Tensile Capacity:
        private double FactoredTensileCapacity => unitSet.Convert(UnitKind.ForcePerLength, TensileCapacity, UnitSystem.Metric) / OverallRF;

        /// <summary>
        /// The factored capacity converts the product's metric tensile capacity into the unit set
        /// and divides it by OverallRF. For a capacity of 50 in a metric set with the 1.1466 factor
        /// above, this gives about 43.61.
        /// </summary>
        [Label(ReinforcementLabels.FactoredTensileCapacity)]
        public string FactoredTensileCapacityDisplay => ReinforcementHelpers.FactoredTensileCapacityDisplay(FactoredTensileCapacity, IsFofSDependent, unitSet);

        /// <summary>
        /// Backing field of IsFofSDependent; the flag is also read by the factored capacity display
        /// and sent to the base properties.
        /// </summary>
        private bool isFofSDependent;
        [Label(ReinforcementLabels.FOSDependent)]
        public bool IsFofSDependent
        {
            get => isFofSDependent;
            set => isFofSDependent = value;
        }

        // Force Distribution:
        private ForceDistributionType forceDistribution;
        private double forceOrientation;

        [Label(ReinforcementLabels.ForceDistribution)]
        public ForceDistributionType ForceDistribution
        {
            get => forceDistribution;
            set => forceDistribution = value;
        }

        /// <summary>
        /// Both the getter and the setter go through the shared helpers with the current
        /// ForceDistribution, so set ForceDistribution before ForceOrientation. A later change of
        /// distribution can alter what the getter returns from the same stored value.
        /// </summary>
        [Label(ReinforcementLabels.ForceOrientation)]
        public double ForceOrientation
        {
            get => GetForceOrientation(ForceDistribution, forceOrientation);
            set => forceOrientation = SetForceOrientation(ForceDistribution, value);
        }
        // Interface Adhesion:
        [Label(ReinforcementLabels.InterfaceAdhesion)]
        public string InterfaceAdhesionDisplay => interfaceAdhesion.ToString(CultureInfo.CurrentCulture) + (unitSet.IsMetric() ? " kPa" : " psf");

        // Terramesh Surface Area Factor
        [Label(ReinforcementLabels.SurfaceAreaFactor)]
        public double SurfaceAreaFactor => 2.0;
        #endregion

        /// <summary>
        /// Takes a snapshot of the current inputs, so call it after all inputs are set; later
        /// changes reach the base only through another call.
        /// </summary>
        public void Initialize()
        {
            var properties = new GeosyntheticCalculatedProperties();
            // The capacity reaches the base unit-converted but unfactored, with the reduction
            // factor in the next field, whereas FactoredTensileCapacity divides one by the other.
            properties.tensileCapacity = unitSet.Convert(UnitKind.ForcePerLength, TensileCapacity, UnitSystem.Metric);
            properties.tensileCapacityReductionFactor = OverallRF;
            properties.interfaceShearAngle = InterfaceShearAngle;
            properties.pulloutReductionFactor = ResRF;
            properties.surfaceAreaFactor = SurfaceAreaFactor;
            properties.faceAnchorage = Anchorage;
            properties.forceOrientation = ForceOrientation;
            // Distributed maps to average integration and Concentrated to point integration.
            properties.integrationOption = ForceDistribution == ForceDistributionType.Distributed ? IntegrationOption.Average : IntegrationOption.Point;
            properties.interfaceAdhesion = interfaceAdhesion;
            properties.foSDependent = IsFofSDependent;
            base.SetProperties(properties);

        }

        /// <summary>
        /// Each maximum particle size class maps to a particle size factor in OverallRF, from 1.0
        /// for silts, clays and sands up to 1.22 for crushed stones.
        /// </summary>
        public enum ParticleSizeType
        {
            [Label("<0.06 mm (Silts and Clays)")]
            SiltsClays,
            [Label("<2 mm (Sands)")]
            Sands,
            [Label("<9.5 mm (Sandy Gravels)")]
            SandyGravels,
            [Label("<38 mm (Coarse Gravels)")]
            CoarseGravels,
            [Label("<200 mm (Crushed Stones)")]
            CrushedStones
        }

        /// <summary>
        /// The product choice sets the tensile capacity: 50 for the first two members and 35 for
        /// the last.
        /// </summary>
        public enum TerrameshProduct
        {
            [Label("Terramesh System")]
            TerrameshSystem,
            [Label("Green Terramesh")]
            GreenTerramesh,
            [Label("Green Terramesh Light")]
            GreenTerrameshLight
        }
    }
}
