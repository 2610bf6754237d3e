/*
 * Defines a geogrid reinforcement whose editable settings drive a set of derived values. Those
 * settings are product, particle size, soil temperature, friction and pullout values, anchorage
 * and force distribution. Tensile capacity comes from a per-product table. The overall reduction
 * factor is the product of a temperature factor, a product-by-particle-size factor and three fixed
 * factors. Display properties format these derived values as strings, while Initialize gathers raw
 * and derived values into a GeosyntheticCalculatedProperties object and passes it to the base
 * class. Setters only store values, so Initialize must run after edits for the base class to see
 * them.
 */
using Ixtador;
using Ixtador.AddIns.ReinforcementShared;
using Ixtador.Slope.Reinforcement;

namespace Lanvizo;

/// <summary>
/// This class defines a soil reinforcement added to the Ixtador.Slope model externally.
/// </summary>
[Label("RE Geogrids (Africa, Asia, Australia, Europe)")]
public class REGrid : Geosynthetic
{
    /// <summary>
    /// Created once in the constructor and used both to convert the kN table values and to pick
    /// metric or imperial units in the display strings.
    /// </summary>
    private readonly UnitSet _unitSet;

    #region Variables

    #region Ixtador Exposed Properties

    private REGridProduct _gridModel;
    private ParticleSizeType _particleSize;

    private double _internalFrictionAngle;
    private double _pulloutCoefficient;

    private double _pulloutResistanceRF;
    private Temperature _soilTemp;

    private REDesignLife _designLife;

    private bool _anchorage;
    private bool _isFofSDependent;

    private ForceDistributionType _forceDistribution = ForceDistributionType.Distributed;

    private double _forceOrientationParm;
    private double _interfaceAdhesion;

    /// <summary>
    /// These three start at 1.0 and are multiplied into OverallReductionFactor; at 1.0 they leave
    /// that product unchanged.
    /// </summary>
    private double _creepReductionFactor = 1.0;
    private double _durabilityReductionFactor = 1.0;
    private double _installationReductionFactor = 1.0;

    #endregion

    #endregion

    /// <summary>
    /// Constructor for the REGrid class.
    /// Sets the default reinforcement properties.
    /// </summary>
    public REGrid()
    {
        // The unit set is created first because every conversion and display property reads it.
        _unitSet = ReinforcementHelpers.CreateUnitSet();

        // Enum defaults are reset before the numeric defaults below, so these explicit assignments
        // are applied after the helper has run.
        ReinforcementHelpers.ResetEnumDefaults(this);

        PulloutResistanceRF = 1.0;
        InternalFrictionAngle = 0.0;
        PulloutCoefficient = 0.8;
        Anchorage = false;
        IsFofSDependent = false;
        // The backing field is written directly, skipping the ForceOrientation setter and its
        // dependence on ForceDistribution.
        _forceOrientationParm = 0.0;
    }

    #region Ixtador Exposed Properties

    [Label("RE500 Series Product")]
    public REGridProduct GridModel { get => _gridModel; set => _gridModel = value; }
    [Label("Particle Size (D50)")]
    public ParticleSizeType ParticleSize { get => _particleSize; set => _particleSize = value; }
    [Label("Internal Friction Angle of the Soil Structure (°)")]
    public double InternalFrictionAngle { get => _internalFrictionAngle; set => _internalFrictionAngle = value; }
    [Label("Pullout Coefficient")]
    public double PulloutCoefficient { get => _pulloutCoefficient; set => _pulloutCoefficient = value; }
    [Label("Pullout Resistance Reduction Factor")]
    public double PulloutResistanceRF { get => _pulloutResistanceRF; set => _pulloutResistanceRF = value; }
    [Label("Temperature")]
    public Temperature SoilTemp { get => _soilTemp; set => _soilTemp = value; }
    [Label("Design Life")]
    public REDesignLife DesignLife { get => _designLife; set => _designLife = value; }
    [Label("Face Anchorage")]
    public bool Anchorage { get => _anchorage; set => _anchorage = value; }
    [Label("F of S Dependent")]
    public bool IsFofSDependent { get => _isFofSDependent; set => _isFofSDependent = value; }
    [Label("Force Distribution")]
    public ForceDistributionType ForceDistribution { get => _forceDistribution; set => _forceDistribution = value; }
    [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
    public double ForceOrientation
    {
        // Both accessors pass the current ForceDistribution to the helper, so the stored parameter
        // is read against whatever distribution is set at read time; changing ForceDistribution
        // after setting ForceOrientation may change the value read back.
        get => ReinforcementHelpers.GetForceOrientation(ForceDistribution, _forceOrientationParm);
        set => _forceOrientationParm = ReinforcementHelpers.SetForceOrientation(ForceDistribution, value);
    }
    /// <summary>
    /// Recomputed on every read from the current PulloutCoefficient and InternalFrictionAngle, so
    /// it follows both inputs; with constructor defaults those are 0.8 and 0°.
    /// </summary>
    private double InterfaceShearAngle => ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient,
        InternalFrictionAngle);

    [Label("Interface Shear Angle (°)")]
    public string InterfaceShearAngleDisplay => InterfaceShearAngle.PrettyPrintString();
    #endregion Ixtador Exposed Properties

    #region Logic

    /// <summary>
    /// C10 gives 1.9313 and C20 gives 2.1037; any other value, which among the listed members is
    /// only C30, gives 2.3202.
    /// </summary>
    private double TemperatureReductionFactor => SoilTemp switch
    {
        Temperature.C10 => 1.9313,
        _ => SoilTemp == Temperature.C20 ? 2.1037 : 2.3202
    };
    /// <summary>
    /// Looked up by particle size first, then by product, with PS125mm handled by the last arm. For
    /// example, PS75mm with RE540 gives 1.20, while PS2mm gives 1.0 for each listed product. Any
    /// product value outside the five listed members gets 2.0.
    /// </summary>
    private double ParticleSizeReductionFactor => ParticleSize switch
    {
        ParticleSizeType.PS2mm => GridModel switch
        {
            REGridProduct.RE520 => 1.0,
            REGridProduct.RE540 => 1.0,
            REGridProduct.RE560 => 1.0,
            REGridProduct.RE570 => 1.0,
            REGridProduct.RE580 => 1.0,
            _ => 2.0
        },
        ParticleSizeType.PS375mm => GridModel switch
        {
            REGridProduct.RE520 => 1.07,
            REGridProduct.RE540 => 1.07,
            REGridProduct.RE560 => 1.07,
            REGridProduct.RE570 => 1.07,
            REGridProduct.RE580 => 1.00,
            _ => 2.0
        },
        ParticleSizeType.PS75mm => GridModel switch
        {
            REGridProduct.RE520 => 1.25,
            REGridProduct.RE540 => 1.20,
            REGridProduct.RE560 => 1.15,
            REGridProduct.RE570 => 1.12,
            REGridProduct.RE580 => 1.06,
            _ => 2.0
        },
        _ => GridModel switch
        {
            REGridProduct.RE520 => 1.48,
            REGridProduct.RE540 => 1.36,
            REGridProduct.RE560 => 1.25,
            REGridProduct.RE570 => 1.19,
            REGridProduct.RE580 => 1.12,
            _ => 2.0
        }
    };

    [Label("Tensile Capacity")]
    public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(TensileCapacityKn, _unitSet);
    /// <summary>
    /// Values are kN figures, which FactoredTensileCapacity and Initialize mark as metric before
    /// converting; a product value outside the listed five gives 2.0.
    /// </summary>
    private double TensileCapacityKn => GridModel switch
    {
        REGridProduct.RE520 => 52.8,
        REGridProduct.RE540 => 64.5,
        REGridProduct.RE560 => 88.7,
        REGridProduct.RE570 => 118.4,
        REGridProduct.RE580 => 137.3,
        _ => 2.0,
    };
    /// <summary>
    /// Example: C20 with PS75mm and RE540 gives 2.1037 × 1.20 × 1.0 × 1.0 × 1.0 = 2.52444.
    /// </summary>
    private double OverallReductionFactor => TemperatureReductionFactor * ParticleSizeReductionFactor * _installationReductionFactor *
        _durabilityReductionFactor * _creepReductionFactor;

    [Label("Overall Reduction Factor")]
    public string OverallRFDisplay => OverallReductionFactor.PrettyPrintString(4);
    /// <summary>
    /// Passes the kN table value through the unit set's conversion, marked as metric, then divides
    /// by the overall factor. If the conversion leaves the metric value unchanged, RE540 at factor
    /// 2.52444 gives 64.5 / 2.52444 ≈ 25.55.
    /// </summary>
    private double FactoredTensileCapacity => _unitSet.Convert(UnitKind.ForcePerLength, TensileCapacityKn,
        UnitSystem.Metric) / OverallReductionFactor;

    [Label("Factored Tensile Capacity")]
    public string FactoredTensileCapacityDisplay =>
        ReinforcementHelpers.FactoredTensileCapacityDisplay(FactoredTensileCapacity, IsFofSDependent, _unitSet);

    [Label("Interface Adhesion")]
    public string InterfaceAdhesionDisplay => _interfaceAdhesion +
        (_unitSet.IsMetric() ? " kPa" : " psf");

    /// <summary>
    /// Constant 2.0, passed unchanged to the base class in Initialize.
    /// </summary>
    [Label("Surface Area Factor")]
    public double SurfaceAreaFactor { get => 2.0; }

    #endregion

    // Call whenever you want to refresh data in Ixtador
    public void Initialize()
    {
        // The capacity sent here is converted but unfactored, with OverallReductionFactor sent
        // alongside it; FactoredTensileCapacity is used only for display.
        GeosyntheticCalculatedProperties properties = new()
        {
            foSDependent = IsFofSDependent,

            integrationOption =
                ForceDistribution == ForceDistributionType.Distributed
                    ? IntegrationOption.Average
                    : IntegrationOption.Point,

            pulloutReductionFactor = PulloutResistanceRF,
            interfaceAdhesion = _interfaceAdhesion,

            tensileCapacity =
                _unitSet.Convert(UnitKind.ForcePerLength, TensileCapacityKn, UnitSystem.Metric),
            tensileCapacityReductionFactor = OverallReductionFactor,

            forceOrientation = ForceOrientation,
            surfaceAreaFactor = SurfaceAreaFactor,

            faceAnchorage = Anchorage,
            interfaceShearAngle = InterfaceShearAngle
        };

        // Hands the assembled values to the Geosynthetic base; until this runs, edits to the
        // properties above are not passed on.
        base.SetProperties(properties);
    }

    /// <summary>
    /// Selects the outer branch of ParticleSizeReductionFactor; PS125mm is not named there and is
    /// served by its final default arm.
    /// </summary>
    public enum ParticleSizeType
    {
        [Label("< 2 mm")]
        PS2mm,

        [Label("< 37.5 mm")]
        PS375mm,

        [Label("< 75 mm")]
        PS75mm,

        [Label("< 125 mm")]
        PS125mm
    }

    /// <summary>
    /// Has a single member and is not read by any reduction-factor calculation in REGrid.
    /// </summary>
    public enum REDesignLife
    {
        [Label("120 years")]
        Year120
    }

    /// <summary>
    /// Keys both the tensile capacity table and the particle-size table; a new member added without
    /// extending those switches falls to their 2.0 default arms.
    /// </summary>
    public enum REGridProduct
    {
        RE520,
        RE540,
        RE560,
        RE570,
        RE580
    }

    /// <summary>
    /// C30 has no arm of its own in TemperatureReductionFactor and is reached through the final
    /// else branch.
    /// </summary>
    public enum Temperature
    {
        [Label("10°C (Mild Climates)")]
        C10,

        [Label("20°C (Warm Climates)")]
        C20,

        [Label("30°C (Hot Climates)")]
        C30
    }
}
