/*
 * Models a geosynthetic grid reinforcement for slope analysis, turning user-chosen inputs into the
 * capacity and reduction values the solver consumes. Those inputs are product, sheath, soil,
 * particle size, analysis, temperature, design life, pH and spacing. Lookup tables give a tensile
 * strength, which is divided by horizontal spacing to get a per-length capacity. Five reduction
 * factors are multiplied into one overall factor, and the factored capacity is the unit-converted
 * capacity divided by that product. Display strings are formatted through ReinforcementHelpers
 * using the unit set built in the constructor. Initialize copies the current values into a
 * GeosyntheticCalculatedProperties object, so it must run after the inputs are final.
 */
using Ixtador;
using Ixtador.AddIns.ReinforcementShared;
using Ixtador.Slope.Reinforcement;

namespace Norrovan
{
    [Label("ParaWeb GeoGrid")]
    public class ParaWeb : Geosynthetic
    {
        #region Private Fields
        /// <summary>
        /// Built once in the constructor before anything else and used for every unit conversion
        /// and display suffix.
        /// </summary>
        private readonly UnitSet units;
        private ParaWebProduct paraWebModel;
        private ParticleSizeType particleSize;
        private CommonSoil soilType;
        private double internalFrictionAngle;
        private double resRF;
        private SheathType sheath;
        private double horizontalSpacing;
        private CommonAnalysis analysis;
        private CommonTemperature temperature;
        private CommonDesignLife designLife;
        private CommonPHOption ph;
        private bool isFofSDependent;
        private ForceDistributionType forceDistribution;
        /// <summary>
        /// Raw backing value; the public ForceOrientation property filters it through helpers that
        /// depend on ForceDistribution.
        /// </summary>
        private double forceOrientation;
        /// <summary>
        /// Has no public setter; the constructor sets it to 0, and it is only shown and copied into
        /// the calculated properties.
        /// </summary>
        private double interfaceAdhesion;
        /// <summary>
        /// Fixed at 1.0 and multiplied into the overall factor, so today it leaves the product
        /// unchanged.
        /// </summary>
        private double baseReductionFactor = 1.0;
        #endregion

        /// <summary>
        /// Every lookup below switches on these member names, not on their order. A new member
        /// needs a case in each table, or it falls through to the fallback value 2.
        /// </summary>
        public enum ParaWebProduct
        {
            [Label("ParaWeb 30")]
            PW30,

            [Label("ParaWeb 40")]
            PW40,

            [Label("ParaWeb 50")]
            PW50,

            [Label("ParaWeb 70")]
            PW70,

            [Label("ParaWeb 75")]
            PW75,

            [Label("ParaWeb 100")]
            PW100,

            [Label("ParaWeb 27")]
            PW27,

            [Label("ParaWeb 36")]
            PW36,

            [Label("ParaWeb 37.5")]
            PW375,

            [Label("ParaWeb 45")]
            PW45,

            [Label("ParaWeb 54")]
            PW54,

            [Label("ParaWeb 63")]
            PW63
        };

        /// <summary>
        /// Drives only the installation damage factor, where SiltySand and ConcreteSand share one
        /// row and MistoGranular takes the final table.
        /// </summary>
        public enum ParticleSizeType
        {
            [Label("<0.1mm (Silty Sand)")]
            SiltySand,

            [Label("<1.0 mm (Concrete Sand)")]
            ConcreteSand,

            [Label("<15 mm (Coarse Gravel)")]
            CoarseGravel,

            [Label(">15mm (Misto Granular)")]
            MistoGranular
        };

        /// <summary>
        /// Sheath2E selects the first tensile strength table, and any other value selects the
        /// second.
        /// </summary>
        public enum SheathType
        {
            [Label("2E/2D or ME/MD")]
            Sheath2E,

            [Label("2S or MS")]
            Sheath2S
        };

        #region Public Properties

        [Label("ParaWeb Product")]
        public ParaWebProduct ParaWebModel
        {
            get => paraWebModel;
            set => paraWebModel = value;
        }
        [Label("Particle Size (D50)")]
        public ParticleSizeType ParticleSize
        {
            get => particleSize;
            set => particleSize = value;
        }
        [Label("Soil Type")]
        public CommonSoil SoilType
        {
            get => soilType;
            set => soilType = value;
        }
        [Label("Internal Friction Angle of the Soil Structure (°)")]
        public double InternalFrictionAngle
        {
            get => internalFrictionAngle;
            set => internalFrictionAngle = value;
        }
        /// <summary>
        /// Derived from SoilType only, for example Sand or Silt give 0.7 and Clay gives 0.4. Any
        /// soil not listed returns 2.
        /// </summary>
        [Label("Pullout Coefficient")]
        public double PulloutCoefficient
        {
            get
            {
                switch (SoilType)
                {
                    case CommonSoil.Clay:
                        return 0.4;
                    case CommonSoil.Gravel:
                        return 0.9;
                    case CommonSoil.Silt:
                    case CommonSoil.Sand:
                        return 0.7;
                }

                return 2;
            }
        }

        /// <summary>
        /// Recomputed on every read from the pullout coefficient and the friction angle, so
        /// changing SoilType also changes this angle.
        /// </summary>
        double InterfaceShearAngle => ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);

        [Label("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay => ReinforcementHelpers.PrettyPrintString(InterfaceShearAngle);
        [Label("Pullout Resistance Reduction Factor")]
        public double ResRF
        {
            get => resRF;
            set => resRF = value;
        }
        [Label("Sheath Type")]
        public SheathType Sheath
        {
            get => sheath;
            set => sheath = value;
        }
        [Label("Horizontal Spacing (m)")]
        public double HorizontalSpacing
        {
            get => horizontalSpacing;
            set => horizontalSpacing = value;
        }
        [Label("Analysis")]
        public CommonAnalysis Analysis
        {
            get => analysis;
            set => analysis = value;
        }
        [Label("Temperature")]
        public CommonTemperature Temperature
        {
            get => temperature;
            set => temperature = value;
        }
        [Label("Design Life")]
        public CommonDesignLife DesignLife
        {
            get => designLife;
            set => designLife = value;
        }
        [Label("pH")]
        public CommonPHOption PH
        {
            get => ph;
            set => ph = value;
        }

        /// <summary>
        /// Constant true, passed to the solver as faceAnchorage.
        /// </summary>
        [Label("Face Anchorage")]
        public bool Anchorage => true;

        /// <summary>
        /// Two tables keyed by sheath then product. PW27, PW36, PW375, PW45, PW54 and PW63 have
        /// equal values in both, while the others are higher in the second table. For example PW100
        /// gives 100.54 with Sheath2E and 112.5 otherwise.
        /// </summary>
        double TensileStrength
        {
            get
            {
                if (Sheath == SheathType.Sheath2E)
                {
                    switch (ParaWebModel)
                    {
                        case ParaWebProduct.PW30:
                            return 30.16;
                        case ParaWebProduct.PW40:
                            return 40.2;
                        case ParaWebProduct.PW50:
                            return 50.27;
                        case ParaWebProduct.PW70:
                            return 70.38;
                        case ParaWebProduct.PW75:
                            return 75.4;
                        case ParaWebProduct.PW100:
                            return 100.54;
                        case ParaWebProduct.PW27:
                            return 27.14;
                        case ParaWebProduct.PW36:
                            return 36.18;
                        case ParaWebProduct.PW375:
                            return 37.7;
                        case ParaWebProduct.PW45:
                            return 45.22;
                        case ParaWebProduct.PW54:
                            return 54.27;
                        case ParaWebProduct.PW63:
                            return 63.31;
                    }

                    return 2;
                }

                switch (ParaWebModel)
                {
                    case ParaWebProduct.PW100:
                        return 112.5;
                    case ParaWebProduct.PW27:
                        return 27.14;
                    case ParaWebProduct.PW30:
                        return 33.75;
                    case ParaWebProduct.PW36:
                        return 36.18;
                    case ParaWebProduct.PW375:
                        return 37.7;
                    case ParaWebProduct.PW40:
                        return 45d;
                    case ParaWebProduct.PW45:
                        return 45.22;
                    case ParaWebProduct.PW50:
                        return 56.25;
                    case ParaWebProduct.PW54:
                        return 54.27;
                    case ParaWebProduct.PW63:
                        return 63.31;
                    case ParaWebProduct.PW70:
                        return 78.78;
                    case ParaWebProduct.PW75:
                        return 84.35;
                }

                return 2;
            }
        }

        /// <summary>
        /// Formats the per-length capacity before any reduction; the factored display below applies
        /// the conversion and the overall factor.
        /// </summary>
        [Label("Tensile Capacity")]
        public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(PerpendicularTensileCapacity, units);

        /// <summary>
        /// Strength per metre of spacing, for example PW50 with Sheath2E at spacing 0.5 gives
        /// 100.54. The constructor default of 1 keeps the strength unchanged, and a spacing of 0
        /// makes the double division yield infinity rather than throw.
        /// </summary>
        double PerpendicularTensileCapacity => TensileStrength / HorizontalSpacing;

        /// <summary>
        /// Only Static analysis uses the table; every other analysis returns 1. Within Static, C20
        /// and any other temperature have separate rows. For example Static, C20, Year60 gives
        /// 1.37, and Static at another temperature with Year120 gives 1.43.
        /// </summary>
        double CreepReductionFactor
        {
            get
            {
                switch (Analysis)
                {
                    case CommonAnalysis.Static:
                        if (Temperature == CommonTemperature.C20)
                        {
                            switch (DesignLife)
                            {
                                case CommonDesignLife.Year2:
                                    return 1.29;
                                case CommonDesignLife.Year60:
                                    return 1.37;
                                case CommonDesignLife.Year120:
                                    return 1.38;
                            }

                            return 2;
                        }

                        switch (DesignLife)
                        {
                            case CommonDesignLife.Year2:
                                return 1.33;
                            case CommonDesignLife.Year60:
                                return 1.41;
                            case CommonDesignLife.Year120:
                                return 1.43;
                        }

                        return 2;
                    default:
                        return 1;
                }
            }
        }

        /// <summary>
        /// Nested by temperature, then design life, then pH. Any design life other than Year2 or
        /// Year60 uses the last table of its branch. For example a non-C20 temperature with Year60
        /// and PH91To95 gives 1.1.
        /// </summary>
        double DurabilityReductionFactor
        {
            get
            {
                if (Temperature == CommonTemperature.C20)
                {
                    if (DesignLife == CommonDesignLife.Year2)
                    {
                        switch (PH)
                        {
                            case CommonPHOption.PH4To9:
                            case CommonPHOption.PH91To95:
                                return 1;
                            case CommonPHOption.PH96To11:
                                return 1.01;
                        }

                        return 2;
                    }

                    if (DesignLife == CommonDesignLife.Year60)
                    {
                        switch (PH)
                        {
                            case CommonPHOption.PH4To9:
                                return 1.02;
                            case CommonPHOption.PH91To95:
                                return 1.03;
                            case CommonPHOption.PH96To11:
                                return 1.07;
                        }

                        return 2;
                    }

                    switch (PH)
                    {
                        case CommonPHOption.PH4To9:
                            return 1.03;
                        case CommonPHOption.PH91To95:
                            return 1.05;
                        case CommonPHOption.PH96To11:
                            return 1.11;
                    }

                    return 2;
                }

                if (DesignLife == CommonDesignLife.Year2)
                {
                    switch (PH)
                    {
                        case CommonPHOption.PH4To9:
                        case CommonPHOption.PH91To95:
                            return 1.01;
                        case CommonPHOption.PH96To11:
                            return 1.02;
                    }

                    return 2;
                }

                if (DesignLife == CommonDesignLife.Year60)
                {
                    switch (PH)
                    {
                        case CommonPHOption.PH4To9:
                            return 1.06;
                        case CommonPHOption.PH91To95:
                            return 1.1;
                        case CommonPHOption.PH96To11:
                            return 1.14;
                    }

                    return 2;
                }

                switch (PH)
                {
                    case CommonPHOption.PH4To9:
                        return 1.15;
                    case CommonPHOption.PH91To95:
                        return 1.17;
                    case CommonPHOption.PH96To11:
                        return 1.25;
                }

                return 2;
            }
        }

        /// <summary>
        /// Chosen by particle size, then product. Any size other than the first three, in practice
        /// MistoGranular, uses the final table. For example CoarseGravel with PW30 gives 1.1, and
        /// MistoGranular with PW100 gives 1.06.
        /// </summary>
        double InstallationDamageReductionFactor
        {
            get
            {
                if (ParticleSize == ParticleSizeType.SiltySand || ParticleSize == ParticleSizeType.ConcreteSand)
                {
                    switch (ParaWebModel)
                    {
                        case ParaWebProduct.PW30:
                        case ParaWebProduct.PW40:
                        case ParaWebProduct.PW50:
                        case ParaWebProduct.PW70:
                        case ParaWebProduct.PW75:
                        case ParaWebProduct.PW100:
                        case ParaWebProduct.PW36:
                        case ParaWebProduct.PW375:
                        case ParaWebProduct.PW45:
                        case ParaWebProduct.PW54:
                        case ParaWebProduct.PW63:
                            return 1.05;
                        case ParaWebProduct.PW27:
                            return 1.1;
                    }

                    return 2;
                }

                if (ParticleSize == ParticleSizeType.CoarseGravel)
                {
                    switch (ParaWebModel)
                    {
                        case ParaWebProduct.PW50:
                        case ParaWebProduct.PW70:
                        case ParaWebProduct.PW75:
                        case ParaWebProduct.PW100:
                        case ParaWebProduct.PW54:
                        case ParaWebProduct.PW63:
                            return 1.05;
                        case ParaWebProduct.PW30:
                        case ParaWebProduct.PW40:
                        case ParaWebProduct.PW27:
                        case ParaWebProduct.PW36:
                        case ParaWebProduct.PW375:
                        case ParaWebProduct.PW45:
                            return 1.1;
                    }

                    return 2;
                }

                switch (ParaWebModel)
                {
                    case ParaWebProduct.PW50:
                    case ParaWebProduct.PW70:
                        return 1.05;
                    case ParaWebProduct.PW100:
                    case ParaWebProduct.PW63:
                        return 1.06;
                    case ParaWebProduct.PW27:
                    case ParaWebProduct.PW36:
                    case ParaWebProduct.PW375:
                        return 1.1;
                    case ParaWebProduct.PW30:
                    case ParaWebProduct.PW40:
                        return 1.07;
                    case ParaWebProduct.PW75:
                    case ParaWebProduct.PW45:
                    case ParaWebProduct.PW54:
                        return 1.08;
                }

                return 2;
            }
        }

        /// <summary>
        /// Any design life other than Year2 or Year60 gives 1.05.
        /// </summary>
        double DesignLifeReductionFactor
        {
            get
            {
                if (DesignLife == CommonDesignLife.Year2)
                    return 1;
                if (DesignLife == CommonDesignLife.Year60)
                    return 1.02;
                return 1.05;
            }
        }
        /// <summary>
        /// A plain product of the five factors. For example Static, C20, Year60, PH4To9, SiltySand
        /// and PW50 give 1.37 × 1 × 1.02 × 1.05 × 1.02 ≈ 1.4966.
        /// </summary>
        private double OverallReductionFactor => CreepReductionFactor * baseReductionFactor * DurabilityReductionFactor * InstallationDamageReductionFactor * DesignLifeReductionFactor;

        [Label("Overall Reduction Factor")]
        public string OverallRFDisplay => ReinforcementHelpers.PrettyPrintString(OverallReductionFactor, 4);

        /// <summary>
        /// The capacity passes through units.Convert with UnitSystem.Metric and is then divided by
        /// the overall factor. With the example above, 50.27 / 1.4966 ≈ 33.59, before any
        /// conversion effect.
        /// </summary>
        double PerpendicularFactoredCapacity => units.Convert(UnitKind.ForcePerLength, PerpendicularTensileCapacity, UnitSystem.Metric) / OverallReductionFactor;

        [Label("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay => ReinforcementHelpers.FactoredTensileCapacityDisplay(PerpendicularFactoredCapacity, IsFofSDependent, units);

        [Label("F of S Dependent")]
        public bool IsFofSDependent
        {
            get => isFofSDependent;
            set => isFofSDependent = value;
        }
        [Label("Force Distribution")]
        public ForceDistributionType ForceDistribution
        {
            get => forceDistribution;
            set => forceDistribution = value;
        }
        /// <summary>
        /// Both accessors pass the value through helpers keyed on ForceDistribution. What the
        /// getter returns can therefore change when the distribution changes, even if the stored
        /// value does not.
        /// </summary>
        [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation
        {
            get => ReinforcementHelpers.GetForceOrientation(ForceDistribution, forceOrientation);
            set => forceOrientation = ReinforcementHelpers.SetForceOrientation(ForceDistribution, value);
        }

        [Label("Interface Adhesion")]
        public string InterfaceAdhesionDisplay => interfaceAdhesion + (units.IsMetric() ? " kN/h" : " psf");
        [Label("Surface Area Factor")]
        public double SurfaceAreaFactor => 2;

        /// <summary>
        /// The unit set is created before ResetEnumDefaults, and the numeric defaults follow. ResRF
        /// of 1 and HorizontalSpacing of 1 leave pullout resistance and strength unscaled until the
        /// user edits them.
        /// </summary>
        public ParaWeb()
        {
            units = ReinforcementHelpers.CreateUnitSet();
            ReinforcementHelpers.ResetEnumDefaults(this);
            InternalFrictionAngle = 0;
            forceOrientation = 0;
            ResRF = 1;
            HorizontalSpacing = 1;
            IsFofSDependent = false;
            interfaceAdhesion = 0;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Takes a one-time snapshot, so later property edits reach the solver only if this is
        /// called again.
        /// </summary>
        public void Initialize()
        {
            GeosyntheticCalculatedProperties properties = new GeosyntheticCalculatedProperties();
            properties.foSDependent = IsFofSDependent;
            // Distributed force maps to average integration, and every other distribution maps to
            // point integration.
            properties.integrationOption = ForceDistribution == ForceDistributionType.Distributed ? IntegrationOption.Average : IntegrationOption.Point;
            properties.interfaceShearAngle = InterfaceShearAngle;
            properties.interfaceAdhesion = interfaceAdhesion;
            properties.pulloutReductionFactor = ResRF;
            properties.faceAnchorage = Anchorage;
            properties.surfaceAreaFactor = SurfaceAreaFactor;
            properties.forceOrientation = ForceOrientation;
            // The capacity sent here is unfactored; the overall reduction factor travels in its
            // own field, so the factored value is not passed directly.
            properties.tensileCapacity = units.Convert(UnitKind.ForcePerLength, PerpendicularTensileCapacity, UnitSystem.Metric);
            properties.tensileCapacityReductionFactor = OverallReductionFactor;
            SetProperties(properties);
        }
        #endregion
    }
}
