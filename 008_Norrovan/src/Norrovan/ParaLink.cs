/*
 * Models a geogrid reinforcement whose inputs (product, soil, particle size, analysis,
 * temperature, design life, pH, force settings) sit in plain fields, while read-only properties
 * recompute every derived value on each read with no caching. TensileCapacity looks up a base
 * capacity per product, and five lookup factors multiply into OverallRF, which divides the
 * unit-converted capacity. Initialize copies the current inputs and derived values into a
 * GeosyntheticCalculatedProperties object and passes it to SetProperties, so it should be called
 * once the inputs are final.
 */
using Ixtador;
using Ixtador.AddIns.ReinforcementShared;
using Ixtador.Slope.Reinforcement;
using System;

namespace Norrovan;

[Label("ParaLink GeoGrid")]
public class ParaLink : Geosynthetic
{
    /// <summary>
    /// Built once in the constructor and then used for every unit conversion, for both tensile
    /// displays, and for choosing the adhesion suffix.
    /// </summary>
    private readonly UnitSet m_unitSet;
    private ParaLinkProduct m_paraLinkModel;
    private ParticleSizeType m_particleSize;
    private CommonSoil m_soilType;
    private double m_internalFrictionAngle;
    private double m_ResRF;
    /// <summary>
    /// Starts at 1 and only this initializer assigns it, so it leaves the OverallRF product
    /// unchanged.
    /// </summary>
    private double m_capacityReductionFactor = 1;
    private CommonAnalysis m_analysis;
    private CommonTemperature m_temperature;
    private CommonDesignLife m_designLife;
    private CommonPHOption m_pHOption;
    private bool m_Anchorage;
    private bool m_fOfSDependent;
    private ForceDistributionType m_forceDistribution;
    private double m_forceOrientation;
    /// <summary>
    /// Only the constructor assigns it. It is read by InterfaceAdhesionDisplay and Initialize.
    /// </summary>
    private double m_interfaceAdhesion;
    public ParaLink()
    {
        // The unit set is created first because later members rely on m_unitSet. The assignments
        // after the enum reset give the numeric and boolean inputs their starting values: a
        // friction angle of 0, a pullout factor of 1, and anchorage and F of S dependence off.
        m_unitSet = ReinforcementHelpers.CreateUnitSet();
        ReinforcementHelpers.ResetEnumDefaults(this);
        InternalFrictionAngle = 0;
        m_forceOrientation = 0;
        ResRF = 1;
        Anchorage = false;
        IsFofSDependent = false;
        m_interfaceAdhesion = 0;
    }

    [Label("ParaLink Product")]
    public ParaLinkProduct ParaLinkModel
    {
        get => m_paraLinkModel;
        set => m_paraLinkModel = value;
    }

    [Label("Particle Size (D50)")]
    public ParticleSizeType ParticleSize
    {
        get => m_particleSize;
        set => m_particleSize = value;
    }

    [Label("Soil Type")]
    public CommonSoil SoilType
    {
        get => m_soilType;
        set => m_soilType = value;
    }

    [Label("Internal Friction Angle of the Soil Structure (°)")]
    public double InternalFrictionAngle
    {
        get => m_internalFrictionAngle;
        set => m_internalFrictionAngle = value;
    }

    /// <summary>
    /// Maps the chosen soil to a fixed coefficient. For example, Sand and Gravel share 0.9, and any
    /// soil value not listed yields 2. Changing SoilType therefore changes the interface shear
    /// angle as well.
    /// </summary>
    [Label("Pullout Coefficient")]
    public double PulloutCoefficient => SoilType switch
    {
        CommonSoil.Clay => 0.4,
        CommonSoil.Sand or
        CommonSoil.Gravel => 0.9,
        CommonSoil.Silt => 0.7,
        _ => 2,
    };

    /// <summary>
    /// Recomputed on every read from the pullout coefficient and the current friction angle.
    /// Initialize passes this unrounded value on, while InterfaceShearAngleDisplay shows it
    /// formatted.
    /// </summary>
    private double InterfaceShearAngleDegrees => ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(
        PulloutCoefficient,
        InternalFrictionAngle);

    [Label("Interface Shear Angle (°)")]
    public string InterfaceShearAngleDisplay
    {
        get => ReinforcementHelpers.PrettyPrintString(InterfaceShearAngleDegrees);
    }

    [Label("Pullout Resistance Reduction Factor")]
    public double ResRF
    {
        get => m_ResRF;
        set => m_ResRF = value;
    }

    [Label("Analysis")]
    public CommonAnalysis Analysis
    {
        get => m_analysis;
        set => m_analysis = value;
    }

    [Label("Temperature")]
    public CommonTemperature Temperature
    {
        get => m_temperature;
        set => m_temperature = value;
    }

    [Label("Design Life")]
    public CommonDesignLife DesignLife
    {
        get => m_designLife;
        set => m_designLife = value;
    }

    [Label("pH")]
    public CommonPHOption PH
    {
        get => m_pHOption;
        set => m_pHOption = value;
    }

    [Label("Face Anchorage")]
    public bool Anchorage
    {
        get => m_Anchorage;
        set => m_Anchorage = value;
    }

    [Label("Tensile Capacity")]
    public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(TensileCapacity, m_unitSet);

    /// <summary>
    /// Base capacity per product, keyed on member names. The figure can differ from the name, for
    /// example PL200 gives 201 and PL1000 gives 1013. Any value not listed gives 2. Callers treat
    /// these figures as metric and convert them through m_unitSet.
    /// </summary>
    private double TensileCapacity => ParaLinkModel switch
    {
        ParaLinkProduct.PL100 => 100,
        ParaLinkProduct.PL150 => 150,
        ParaLinkProduct.PL200 => 201,
        ParaLinkProduct.PL250 => 251,
        ParaLinkProduct.PL300 => 301,
        ParaLinkProduct.PL350 => 351,
        ParaLinkProduct.PL400 => 402,
        ParaLinkProduct.PL450 => 452,
        ParaLinkProduct.PL500 => 502,
        ParaLinkProduct.PL550 => 553,
        ParaLinkProduct.PL600 => 603,
        ParaLinkProduct.PL650 => 653,
        ParaLinkProduct.PL700 => 703,
        ParaLinkProduct.PL750 => 754,
        ParaLinkProduct.PL800 => 804,
        ParaLinkProduct.PL850 => 854,
        ParaLinkProduct.PL900 => 904,
        ParaLinkProduct.PL950 => 956,
        ParaLinkProduct.PL1000 => 1013,
        ParaLinkProduct.PL1050 => 1055,
        ParaLinkProduct.PL1100 => 1105,
        ParaLinkProduct.PL1150 => 1156,
        ParaLinkProduct.PL1200 => 1206,
        ParaLinkProduct.PL1250 => 1257,
        ParaLinkProduct.PL1300 => 1307,
        ParaLinkProduct.PL1350 => 1357,
        ParaLinkProduct.PL1500 => 1508,
        ParaLinkProduct.PL1600 => 1608,
        _ => 2,
    };

    /// <summary>
    /// Seismic analysis is checked first and forces 1.00 whatever the temperature or design life.
    /// Otherwise C20 selects the first table and every other temperature the second. For example, a
    /// static C20 case with Year60 gives 1.37, and the same case at another temperature gives 1.41.
    /// </summary>
    private double DesignLifeFactor => DesignLife switch
    {
        _ when Analysis == CommonAnalysis.Seismic => 1.00,
        _ when Temperature == CommonTemperature.C20
            => DesignLife switch
            {
                CommonDesignLife.Year2 => 1.29,
                CommonDesignLife.Year60 => 1.37,
                CommonDesignLife.Year120 => 1.38,
                _ => 2,
            },
        _
            => DesignLife switch
            {
                CommonDesignLife.Year2 => 1.33,
                CommonDesignLife.Year60 => 1.41,
                CommonDesignLife.Year120 => 1.43,
                _ => 2,
            },
    };

    /// <summary>
    /// The tuple is matched only through guards, so the arms are chosen by Temperature, then
    /// DesignLife, then PH. Analysis plays no part here, unlike DesignLifeFactor. In the C20 branch
    /// the final arm covers Year120 and any other design life.
    /// </summary>
    private double PHFactor => (DesignLife, PH) switch
    {
        _ when Temperature == CommonTemperature.C20
            => DesignLife switch
        {
            _ when DesignLife == CommonDesignLife.Year2
            => PH switch
            {
                CommonPHOption.PH4To9 or
                CommonPHOption.PH91To95 => 1.00,
                CommonPHOption.PH96To11 => 1.01,
                _ => 2,
            },
            _ when DesignLife == CommonDesignLife.Year60
            => PH switch
            {
                CommonPHOption.PH4To9 => 1.02,
                CommonPHOption.PH91To95 => 1.03,
                CommonPHOption.PH96To11 => 1.07,
                _ => 2,
            },
            _
            => PH switch
            {
                CommonPHOption.PH4To9 => 1.03,
                CommonPHOption.PH91To95 => 1.05,
                CommonPHOption.PH96To11 => 1.12,
                _ => 2,
            },
        },
        _
            => DesignLife switch
            {
                CommonDesignLife.Year2
                => PH switch
                {
                    CommonPHOption.PH4To9 or
                    CommonPHOption.PH91To95 => 1.01,
                    CommonPHOption.PH96To11 => 1.02,
                    _ => 2,
                },
                CommonDesignLife.Year60
                => PH switch
                {
                    CommonPHOption.PH4To9 => 1.06,
                    CommonPHOption.PH91To95 => 1.10,
                    CommonPHOption.PH96To11 => 1.14,
                    _ => 2,
                },
                _
                => PH switch
                {
                    CommonPHOption.PH4To9 => 1.15,
                    CommonPHOption.PH91To95 => 1.17,
                    CommonPHOption.PH96To11 => 1.25,
                    _ => 2,
                },
            },
    };

    /// <summary>
    /// Chooses a row by ParticleSize and a column by product band. Silty and concrete sand split
    /// the products at PL650/PL700, and coarse gravel splits them at PL450/PL500 and PL650/PL700.
    /// The final arm covers MistoGranular and any other particle size, with 1.25 for the smallest
    /// band.
    /// </summary>
    private double ParticleSizeFactor => (ParticleSize, ParaLinkModel) switch
    {
        _ when
        ParticleSize == ParticleSizeType.SiltySand
        => ParaLinkModel switch
        {
            ParaLinkProduct.PL100 or
            ParaLinkProduct.PL150 or
            ParaLinkProduct.PL200 or
            ParaLinkProduct.PL250 or
            ParaLinkProduct.PL300 or
            ParaLinkProduct.PL350 or
            ParaLinkProduct.PL400 or
            ParaLinkProduct.PL450 or
            ParaLinkProduct.PL500 or
            ParaLinkProduct.PL550 or
            ParaLinkProduct.PL600 or
            ParaLinkProduct.PL650 => 1.01,
            ParaLinkProduct.PL700 or
            ParaLinkProduct.PL750 or
            ParaLinkProduct.PL800 or
            ParaLinkProduct.PL850 or
            ParaLinkProduct.PL900 or
            ParaLinkProduct.PL950 or
            ParaLinkProduct.PL1000 or
            ParaLinkProduct.PL1050 or
            ParaLinkProduct.PL1100 or
            ParaLinkProduct.PL1150 or
            ParaLinkProduct.PL1200 or
            ParaLinkProduct.PL1250 or
            ParaLinkProduct.PL1300 or
            ParaLinkProduct.PL1350 or
            ParaLinkProduct.PL1500 or
            ParaLinkProduct.PL1600 => 1.00,
            _ => 2,
        },
        _ when
        ParticleSize == ParticleSizeType.ConcreteSand
        => ParaLinkModel switch
        {
            ParaLinkProduct.PL100 or
            ParaLinkProduct.PL150 or
            ParaLinkProduct.PL200 or
            ParaLinkProduct.PL250 or
            ParaLinkProduct.PL300 or
            ParaLinkProduct.PL350 or
            ParaLinkProduct.PL400 or
            ParaLinkProduct.PL450 or
            ParaLinkProduct.PL500 or
            ParaLinkProduct.PL550 or
            ParaLinkProduct.PL600 or
            ParaLinkProduct.PL650 => 1.02,
            ParaLinkProduct.PL700 or
            ParaLinkProduct.PL750 or
            ParaLinkProduct.PL800 or
            ParaLinkProduct.PL850 or
            ParaLinkProduct.PL900 or
            ParaLinkProduct.PL950 or
            ParaLinkProduct.PL1000 or
            ParaLinkProduct.PL1050 or
            ParaLinkProduct.PL1100 or
            ParaLinkProduct.PL1150 or
            ParaLinkProduct.PL1200 or
            ParaLinkProduct.PL1250 or
            ParaLinkProduct.PL1300 or
            ParaLinkProduct.PL1350 or
            ParaLinkProduct.PL1500 or
            ParaLinkProduct.PL1600 => 1.01,
            _ => 2,
        },
        _ when
        ParticleSize == ParticleSizeType.CoarseGravel
        => ParaLinkModel switch
        {
            ParaLinkProduct.PL100 or
            ParaLinkProduct.PL150 or
            ParaLinkProduct.PL200 or
            ParaLinkProduct.PL250 or
            ParaLinkProduct.PL300 or
            ParaLinkProduct.PL350 or
            ParaLinkProduct.PL400 or
            ParaLinkProduct.PL450 => 1.05,
            ParaLinkProduct.PL500 or
            ParaLinkProduct.PL550 or
            ParaLinkProduct.PL600 or
            ParaLinkProduct.PL650 => 1.03,
            ParaLinkProduct.PL700 or
            ParaLinkProduct.PL750 or
            ParaLinkProduct.PL800 or
            ParaLinkProduct.PL850 or
            ParaLinkProduct.PL900 or
            ParaLinkProduct.PL950 or
            ParaLinkProduct.PL1000 or
            ParaLinkProduct.PL1050 or
            ParaLinkProduct.PL1100 or
            ParaLinkProduct.PL1150 or
            ParaLinkProduct.PL1200 or
            ParaLinkProduct.PL1250 or
            ParaLinkProduct.PL1300 or
            ParaLinkProduct.PL1350 or
            ParaLinkProduct.PL1500 or
            ParaLinkProduct.PL1600 => 1.02,
            _ => 2,
        },
        _ => ParaLinkModel switch
        {
            ParaLinkProduct.PL100 or
            ParaLinkProduct.PL150 or
            ParaLinkProduct.PL200 or
            ParaLinkProduct.PL250 or
            ParaLinkProduct.PL300 or
            ParaLinkProduct.PL350 or
            ParaLinkProduct.PL400 or
            ParaLinkProduct.PL450 => 1.25,
            ParaLinkProduct.PL500 or
            ParaLinkProduct.PL550 or
            ParaLinkProduct.PL600 or
            ParaLinkProduct.PL650 => 1.05,
            ParaLinkProduct.PL700 or
            ParaLinkProduct.PL750 or
            ParaLinkProduct.PL800 or
            ParaLinkProduct.PL850 or
            ParaLinkProduct.PL900 or
            ParaLinkProduct.PL950 or
            ParaLinkProduct.PL1000 or
            ParaLinkProduct.PL1050 or
            ParaLinkProduct.PL1100 or
            ParaLinkProduct.PL1150 or
            ParaLinkProduct.PL1200 or
            ParaLinkProduct.PL1250 or
            ParaLinkProduct.PL1300 or
            ParaLinkProduct.PL1350 or
            ParaLinkProduct.PL1500 or
            ParaLinkProduct.PL1600 => 1.01,
            _ => 2,
        },
    };

    /// <summary>
    /// Year120 and any design life other than Year2 or Year60 fall to 1.05.
    /// </summary>
    private double InstallationDamageFactor => DesignLife switch
    {
        CommonDesignLife.Year2 => 1.00,
        CommonDesignLife.Year60 => 1.02,
        _ => 1.05,
    };

    /// <summary>
    /// Product of the five factors. For example, static analysis, C20, Year60, PH4To9, ConcreteSand
    /// and PL700 give 1.37 × 1 × 1.02 × 1.01 × 1.02 ≈ 1.4396.
    /// </summary>
    private double OverallRF =>
        DesignLifeFactor *
        m_capacityReductionFactor *
        PHFactor *
        ParticleSizeFactor *
        InstallationDamageFactor;

    [Label("Overall Reduction Factor")]
    public string OverallRFDisplay => ReinforcementHelpers.PrettyPrintString(OverallRF, 4u);

    /// <summary>
    /// Conversion happens before division, so the result is in the unit set's system. In the PL700
    /// example, the metric figure is 703 / 1.4396 ≈ 488.3.
    /// </summary>
    private double FactoredTensileCapacity =>
        m_unitSet.Convert(
            UnitKind.ForcePerLength,
            TensileCapacity,
            UnitSystem.Metric)
        / OverallRF;

    [Label("Factored Tensile Capacity")]
    public string FactoredTensileCapacityDisplay =>
        ReinforcementHelpers.FactoredTensileCapacityDisplay(
            FactoredTensileCapacity,
            IsFofSDependent,
            m_unitSet);

    [Label("F of S Dependent")]
    public bool IsFofSDependent
    {
        get => m_fOfSDependent;
        set => m_fOfSDependent = value;
    }

    [Label("Force Distribution")]
    public ForceDistributionType ForceDistribution
    {
        get => m_forceDistribution;
        set => m_forceDistribution = value;
    }

    /// <summary>
    /// Both accessors pass the current ForceDistribution to the helpers. Set ForceDistribution
    /// before ForceOrientation, because changing the distribution afterwards can change what the
    /// getter returns for the same stored value.
    /// </summary>
    [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
    public double ForceOrientation
    {
        get => ReinforcementHelpers.GetForceOrientation(
            ForceDistribution,
            m_forceOrientation);

        set => m_forceOrientation = ReinforcementHelpers.SetForceOrientation(
            ForceDistribution,
            value);
    }

    [Label("Interface Adhesion")]
    public string InterfaceAdhesionDisplay =>
        m_interfaceAdhesion.ToString(System.Globalization.CultureInfo.CurrentCulture)
        + (m_unitSet.IsMetric()
            ? "kPa"
            : "psf");

    [Label("Surface Area Factor")]
    public double SurfaceAreaFactor => 2;

    /// <summary>
    /// Values are implicit and sequential from 0, so inserting a member renumbers every member
    /// after it. The switches match on member names, so their results do not shift.
    /// </summary>
    public enum ParaLinkProduct : int
    {
        [Label("ParaLink 100")]
        PL100 = 0,

        [Label("ParaLink 150")]
        PL150,

        [Label("ParaLink 200")]
        PL200,

        [Label("ParaLink 250")]
        PL250,

        [Label("ParaLink 300")]
        PL300,

        [Label("ParaLink 350")]
        PL350,

        [Label("ParaLink 400")]
        PL400,

        [Label("ParaLink 450")]
        PL450,

        [Label("ParaLink 500")]
        PL500,

        [Label("ParaLink 550")]
        PL550,

        [Label("ParaLink 600")]
        PL600,

        [Label("ParaLink 650")]
        PL650,

        [Label("ParaLink 700")]
        PL700,

        [Label("ParaLink 750")]
        PL750,

        [Label("ParaLink 800")]
        PL800,

        [Label("ParaLink 850")]
        PL850,

        [Label("ParaLink 900")]
        PL900,

        [Label("ParaLink 950")]
        PL950,

        [Label("ParaLink 1000")]
        PL1000,

        [Label("ParaLink 1050")]
        PL1050,

        [Label("ParaLink 1100")]
        PL1100,

        [Label("ParaLink 1150")]
        PL1150,

        [Label("ParaLink 1200")]
        PL1200,

        [Label("ParaLink 1250")]
        PL1250,

        [Label("ParaLink 1300")]
        PL1300,

        [Label("ParaLink 1350")]
        PL1350,

        [Label("ParaLink 1500")]
        PL1500,

        [Label("ParaLink 1600")]
        PL1600,
    }

    /// <summary>
    /// Values are implicit and sequential from 0. ParticleSizeFactor tests the first three members
    /// by name and treats all others like MistoGranular.
    /// </summary>
    public enum ParticleSizeType
    {
        [Label("0.15 mm (Silty Sand)")]
        SiltySand = 0,

        [Label("1 mm (Concrete Sand)")]
        ConcreteSand,

        [Label("13 mm (Coarse Gravel)")]
        CoarseGravel,

        [Label("75 mm (Misto Granular)")]
        MistoGranular,
    }

    public void Initialize()
    {
        // Reads every derived property at this moment, so later input changes are not reflected in
        // this object unless Initialize runs again. The tensile capacity is converted but
        // unfactored, and OverallRF travels separately as the reduction factor. Only Concentrated
        // maps to point integration, and every other distribution maps to average.
        var properties = new GeosyntheticCalculatedProperties()
        {
            foSDependent = IsFofSDependent,
            tensileCapacity = m_unitSet.Convert(
                        UnitKind.ForcePerLength,
                        TensileCapacity,
                        UnitSystem.Metric),
            integrationOption =
                ForceDistribution is ForceDistributionType.Concentrated
                    ? IntegrationOption.Point
                    : IntegrationOption.Average,
            tensileCapacityReductionFactor = OverallRF,
            pulloutReductionFactor = ResRF,
            interfaceShearAngle = InterfaceShearAngleDegrees,
            forceOrientation = ForceOrientation,
            interfaceAdhesion = m_interfaceAdhesion,
            surfaceAreaFactor = SurfaceAreaFactor,
            faceAnchorage = Anchorage,
        };
        // Hands the assembled properties to the base class method.
        SetProperties(properties);
    }
}
