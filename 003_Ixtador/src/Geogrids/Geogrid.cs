/*
 * Models a geogrid reinforcement whose user inputs drive read-only computed values. The product
 * picks a metric tensile capacity, the design life picks two reduction factors that are multiplied
 * with fixed factors, and the display strings format these in the unit set created by the
 * constructor. Initialize packs the current values into a GeosyntheticCalculatedProperties and
 * passes it to SetProperties.
 */
using System;
using System.Text;
using Ixtador;

namespace Ixtador.Geogrids
{
    [Label("Northwind GG-I Geogrids")]
    public class Geogrid : Ixtador.Slope.Reinforcement.Geosynthetic
    {
        #region Input Properties
        [Label("GG-I Product")]
        public GGIProduct GGIModel { get; set; }
        [Label("Soil Type")]
        public SoilType SoilGroup { get; set; }
        [Label("Internal Friction Angle of the Soil Structure (°)")]
        public double InternalFrictionAngle { get; set; }
        [Label("Pullout Resistance Reduction Factor")]
        public double ResRF { get; set; }
        [Label("Design Life")]
        public DesignLife DesignLifeDisplay { get; set; }
        
        [Label("Face Anchorage")]
        public bool Anchorage { get; set; }
        [Label("F of S Dependent")]
        public bool IsFofSDependent { get; set; }
        [Label("Force Distribution")]
        public Ixtador.AddIns.ReinforcementShared.ForceDistributionType ForceDistribution { get; set; }
        /// <summary>
        /// Written directly only by the constructor; every other write goes through the
        /// ForceOrientation setter.
        /// </summary>
        private double force_orientation;
        /// <summary>
        /// The setter checks ForceDistribution at assignment time, so a value set while Distributed
        /// is stored as 0 and still reads 0 after switching to Concentrated; set ForceDistribution
        /// first.
        /// </summary>
        [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation
        {
            get { return Ixtador.AddIns.ReinforcementShared.ReinforcementHelpers.GetForceOrientation(ForceDistribution, force_orientation); }
            set { force_orientation = Ixtador.AddIns.ReinforcementShared.ReinforcementHelpers.SetForceOrientation(ForceDistribution, value);}
        }




        /// <summary>
        /// Created once in the constructor and used by every conversion and unit suffix below.
        /// </summary>
        private readonly UnitSet unit;
        private readonly double pulloutIndex = 1.05;
        private readonly double factorSafetyColumb = 1.0;
        private readonly double factorSafety = 1.0;
        #endregion

        #region Constructor
        public Geogrid()
        {
            unit = AddIns.ReinforcementShared.ReinforcementHelpers.CreateUnitSet();
            ResRF = 1.0;
            InternalFrictionAngle = 0.0;
            Anchorage = false;
            IsFofSDependent = false;
            // Runs after the plain assignments and sets GGIModel to GG40I, SoilGroup to
            // SandyGravel, DesignLifeDisplay to Year60 and ForceDistribution to Distributed, the
            // first member of each; ForceDistribution is then set explicitly anyway.
            AddIns.ReinforcementShared.ReinforcementHelpers.ResetEnumDefaults(this);
            ForceDistribution = AddIns.ReinforcementShared.ForceDistributionType.Distributed;
            // Assigned to the field, bypassing the setter's clamp; 0 is in range either way.
            force_orientation = 0.0;

        }
        #endregion

        #region Computed Properties
        [Label("Pullout Coefficient")]
        public double PulloutCoefficient => 0.8;

        /// <summary>
        /// Recomputed on every read; φ 30° gives tan 0.5774 × 0.8 = 0.4619, about 24.79°.
        /// </summary>
        private double interfaceShearAngle => AddIns.ReinforcementShared.ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);
        
      
        [Label("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay => AddIns.ReinforcementShared.ReinforcementHelpers.PrettyPrintString(interfaceShearAngle);

        private double TensileCapacityMetric
        {
            get
            {
                // The default branch is reached only for a value outside the named members.
                switch (GGIModel)
                {
                    case GGIProduct.GG40I:
                        return 40.0;
                    case GGIProduct.GG60I:
                        return 60.0;
                    case GGIProduct.GG80I:
                        return 80.0;
                    case GGIProduct.GG100I:
                        return 100.0;
                    case GGIProduct.GG120I:
                        return 120.0;
                    case GGIProduct.GG150I:
                        return 150.0;
                    case GGIProduct.GG200I:
                        return 200.0;
                    case GGIProduct.GG400I:
                        return 400.0;
                    case GGIProduct.GG800I:
                        return 800.0;
                    default:
                        return 2.0;
                }
            }
        }
        [Label("Tensile Capacity")]
        public string TensileCapacityDisplay =>
            AddIns.ReinforcementShared.ReinforcementHelpers.TensileCapacityDisplay(TensileCapacityMetric, unit);


        private double OverallRFFactorDesignLife
        {
            get
            {
                // Design life selects this factor and the installation damage factor below; any
                // other value gives 2.0 in both.
                switch (DesignLifeDisplay)
                {
                    case DesignLife.Year60:
                        return 1.41;
                    case DesignLife.Year120:
                        return 1.43;
                    default:
                        return 2.0;
                }
            }
        }
        private double OverallRFFactorInstallationDamages
        {
            get
            {
                switch (DesignLifeDisplay)
                {
                    case DesignLife.Year60:
                        return 1.03;
                    case DesignLife.Year120:
                        return 1.05;
                    default:
                        return 2.0;
                }
            }
        }
        /// <summary>
        /// Year60 gives 1.41 × 1.03 × 1.05 = 1.524915, shown as 1.5249; Year120 gives 1.43 × 1.05 ×
        /// 1.05 = 1.576575, shown as 1.5766.
        /// </summary>
        private double OverallRFFactor => OverallRFFactorDesignLife * OverallRFFactorInstallationDamages * pulloutIndex * factorSafetyColumb * factorSafety;

        [Label("Overall Reduction Factor")]
        public string OverallRFDisplay => AddIns.ReinforcementShared.ReinforcementHelpers.PrettyPrintString(OverallRFFactor, 4);

        /// <summary>
        /// GG100I with Year60 in metric gives 100 / 1.524915 ≈ 65.58, already in display units as
        /// FactoredTensileCapacityDisplay expects.
        /// </summary>
        private double factoredTensileCapacityComputational => unit.Convert(UnitKind.ForcePerLength, TensileCapacityMetric, UnitSystem.Metric)/OverallRFFactor;

        [Label("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay =>
            AddIns.ReinforcementShared.ReinforcementHelpers.FactoredTensileCapacityDisplay(factoredTensileCapacityComputational, IsFofSDependent, unit);

        /// <summary>
        /// Fixed zero text, matching the 0.0 adhesion passed in Initialize.
        /// </summary>
        [Label("Interface Adhesion")]
        public string InterfaceAdhesionDisplay => "0"+(unit.IsMetric() ? " kPa" : " psf");

        [Label("Surface Area Factor")]
        public double SurfaceAreaFactor => 2.0;

        #endregion
        #region Initialize
        /// <summary>
        /// Values are read when this runs, so inputs changed afterwards are not in that properties
        /// object until Initialize runs again.
        /// </summary>
        public void Initialize()
        {
            Ixtador.Slope.Reinforcement.GeosyntheticCalculatedProperties properties = new Ixtador.Slope.Reinforcement.GeosyntheticCalculatedProperties();
            properties.foSDependent = IsFofSDependent;
            // Distributed maps to Average integration and Concentrated to Point.
            properties.integrationOption = ForceDistribution == AddIns.ReinforcementShared.ForceDistributionType.Distributed ? Ixtador.Slope.Reinforcement.IntegrationOption.Average : Ixtador.Slope.Reinforcement.IntegrationOption.Point;

            // Capacity and reduction factor are passed separately rather than divided, and the
            // capacity is in the unit set's system.
            properties.tensileCapacityReductionFactor = OverallRFFactor;


            properties.tensileCapacity = unit.Convert(UnitKind.ForcePerLength, TensileCapacityMetric, UnitSystem.Metric);

            properties.surfaceAreaFactor = SurfaceAreaFactor;
            properties.interfaceShearAngle = interfaceShearAngle; /*degrees*/
            properties.pulloutReductionFactor = ResRF;
            // Read through the getter, so a Distributed grid always sends 0.
            properties.forceOrientation = ForceOrientation;
            properties.interfaceAdhesion = 0.0;
            properties.faceAnchorage = Anchorage;
            SetProperties(properties);
        }
        #endregion
        #region Enum
        public enum DesignLife
        {
            [Label("60 years")]
            Year60,
            [Label("120 years")]
            Year120
        }

        /// <summary>
        /// GG40I is first and becomes the constructor's default product.
        /// </summary>
        public enum GGIProduct
        {
            [Label("GG40-I")]
            GG40I,
            [Label("GG60-I")]
            GG60I,
            [Label("GG80-I")]
            GG80I, 
            [Label("GG100-I")]
            GG100I,
            [Label("GG120-I")]
            GG120I,
            [Label("GG150-I")]
            GG150I,
            [Label("GG200-I")]
            GG200I, 
            [Label("GG400-I")]
            GG400I,
            [Label("GG800-I")]
            GG800I

        }
        #endregion

    }
}
