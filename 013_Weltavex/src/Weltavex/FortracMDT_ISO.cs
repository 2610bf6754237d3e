using Ixtador;
using Ixtador.AddIns.ReinforcementShared;
using Ixtador.Slope.Reinforcement;
using System.Globalization;

namespace Weltavex;

/// <summary>
/// GeosSlice reinforcement model for Fortrac® MDT geogrids per ISO/TR 20432 assessment rules.
/// </summary>
[Label("Fortrac® MDT Geogrids (ISO/TR 20432)")]
public class FortracMDT_ISO : Geosynthetic
{
    /// <summary>
    /// Default unit set captured for caption/tool-tip formatting.
    /// </summary>
    private readonly UnitSet _unitSet;

    /// <summary>
    /// Backing field for <see cref="FortracMDTModel"/>.
    /// </summary>
    private FortracMDTProduct_ISO _fortracMDTModel;

    /// <summary>
    /// Backing field for <see cref="SoilGroup"/>.
    /// </summary>
    private MDTSoilGroup_ISO _soilGroup;

    /// <summary>
    /// Backing field for <see cref="InternalFrictionAngle"/>.
    /// </summary>
    private double _internalFrictionAngle_φ;

    /// <summary>
    /// Backing field for <see cref="PulloutCoefficient"/>.
    /// </summary>
    private double _pulloutCoefficient_Cp;

    /// <summary>
    /// Backing field for <see cref="ResRF"/>.
    /// </summary>
    private double _resRF;

    /// <summary>
    /// Backing field for <see cref="DesignLife"/>.
    /// </summary>
    private MDTDesignLife_ISO _designLife;

    /// <summary>
    /// Backing field for <see cref="PH"/>.
    /// </summary>
    private MDTpHrange_ISO _pH;

    /// <summary>
    /// Backing field for <see cref="Anchorage"/>.
    /// </summary>
    private bool _anchorage;

    /// <summary>
    ///  Backing field for <see cref="IsFofSDependent"/>.
    /// </summary>
    private bool _fofSDependent;

    /// <summary>
    ///  Backing field for <see cref="ForceDistribution"/>.
    /// </summary>
    private ForceDistributionType _forceDistribution;

    /// <summary>
    ///  Backing field for <see cref="ForceOrientation"/>.
    /// </summary>
    private double _forceOrientation;

    /// <summary>
    ///  Backing field for <see cref="InterfaceAdhesionDisplay"/>.
    /// </summary>
    private double _interfaceAdhesion;

    /// <summary>
    /// Abrasion Factor F_A.
    /// </summary>
    private readonly double _abrasionFactor = 1.0;

    /// <summary>
    /// Initializes a new instance of the <see cref="FortracMDT_ISO"/> class.
    /// </summary>
    public FortracMDT_ISO()
    {
        _unitSet = ReinforcementHelpers.CreateUnitSet();

        // Reapply the model-specific defaults for ISO/TR 20432.
        ReinforcementHelpers.ResetEnumDefaults(this);
        InternalFrictionAngle = 0.0;
        _forceOrientation = 0.0;
        ResRF = 1.0;
        PulloutCoefficient = 0.9;
        Anchorage = false;
        IsFofSDependent = false;
    }

    /// <summary>
    /// Selected Fortrac® MDT product.
    /// </summary>
    [Label("Fortrac® T Product")]
    public FortracMDTProduct_ISO FortracMDTModel { get => _fortracMDTModel; set => _fortracMDTModel = value; }

    /// <summary>
    /// Selected soil group.
    /// </summary>
    [Label("Particle Size (D50)")]
    public MDTSoilGroup_ISO SoilGroup { get => _soilGroup; set => _soilGroup = value; }

    /// <summary>
    /// Internal friction angle φ of the soil (degrees).
    /// </summary>
    [Label("Internal Friction Angle of the Soil Structure (°)")]
    public double InternalFrictionAngle { get => _internalFrictionAngle_φ; set => _internalFrictionAngle_φ = value; }

    /// <summary>
    /// Pullout interaction coefficient used for interface shear angle.
    /// </summary>
    [Label("Pullout Coefficient")]
    public double PulloutCoefficient { get => _pulloutCoefficient_Cp; set => _pulloutCoefficient_Cp = value; }

    /// <summary>
    /// Gets the derived interface shear angle in degrees.
    /// </summary>
    private double InterfaceShearAngle_δ_deg => ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);

    /// <summary>
    /// Gets the interface shear angle for display.
    /// </summary>
    [Label("Interface Shear Angle (°)")]
    public string InterfaceShearAngleDisplay => ReinforcementHelpers.PrettyPrintString(InterfaceShearAngle_δ_deg);

    /// <summary>
    /// Pullout Resistance Reduction Factor
    /// F_POT - BS 8006-1:2010 - Table 4.3
    /// </summary>
    [Label("Pullout Resistance Reduction Factor")]
    public double ResRF { get => _resRF; set => _resRF = value; }

    /// <summary>
    /// Selected design life.
    /// </summary>
    [Label("Design Life")]
    public MDTDesignLife_ISO DesignLife { get => _designLife; set => _designLife = value; }

    /// <summary>
    /// Selected pH range.
    /// </summary>
    [Label("pH")]
    public MDTpHrange_ISO PH { get => _pH; set => _pH = value; }

    /// <summary>
    /// Whether the reinforcement is anchored at the face.
    /// </summary>
    [Label("Face Anchorage")]
    public bool Anchorage { get => _anchorage; set => _anchorage = value; }

    /// <summary>
    /// Gets the tensile capacity.
    /// </summary>
    [Label("Tensile Capacity")]
    public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(TC_kN_per_m, _unitSet);

    /// <summary>
    /// Gets the rated tensile capacity in kN/m for the selected product.
    /// </summary>
    private double TC_kN_per_m
    {
        get
        {
            switch (FortracMDTModel)
            {
                case FortracMDTProduct_ISO.Fortrac35MDT:
                    return 35.0;
                case FortracMDTProduct_ISO.Fortrac55MDT:
                    return 55.0;
                case FortracMDTProduct_ISO.Fortrac80MDT:
                    return 80.0;
                case FortracMDTProduct_ISO.Fortrac110MDT:
                    return 110.0;
                case FortracMDTProduct_ISO.Fortrac150MDT:
                    return 150.0;
                case FortracMDTProduct_ISO.Fortrac200MDT:
                    return 200.0;
                case FortracMDTProduct_ISO.Fortrac300MDT:
                    return 300.0;
                case FortracMDTProduct_ISO.Fortrac400MDT:
                    return 400.0;
                case FortracMDTProduct_ISO.Fortrac600MDT:
                    return 600.0;
                case FortracMDTProduct_ISO.Fortrac800MDT:
                    return 800.0;
                case FortracMDTProduct_ISO.Fortrac1000MDT:
                    return 1000.0;
                default:
                    // Should never be hit - unknown product
                    return 2;
            }
        }
    }

    /// <summary>
    /// Creep Reduction Factor (F_CR) - BS 8006-1:2010 - Table 4.4
    /// </summary>
    private double F_CR
    {
        get
        {
            switch (DesignLife)
            {
                case MDTDesignLife_ISO.Year10:
                    return 1.36;

                case MDTDesignLife_ISO.Year60:
                    return 1.39;

                case MDTDesignLife_ISO.Year120:
                    return 1.40;

                default:
                    //should never hit this
                    return 2;
            }
        }
    }

    /// <summary>
    /// Mechanical Damage Reduction Factor (F_D) - Accounting for damaging during installation, by soil group and product.
    /// </summary>
    private double F_D
    {
        get
        {
            switch (SoilGroup)
            {
                case MDTSoilGroup_ISO.Sand:
                    switch (FortracMDTModel)
                    {
                        case FortracMDTProduct_ISO.Fortrac35MDT:
                            return 1.24;
                        case FortracMDTProduct_ISO.Fortrac55MDT:
                            return 1.18;
                        case FortracMDTProduct_ISO.Fortrac80MDT:
                            return 1.11;
                        case FortracMDTProduct_ISO.Fortrac110MDT:
                        case FortracMDTProduct_ISO.Fortrac150MDT:
                        case FortracMDTProduct_ISO.Fortrac200MDT:
                            return 1.02;
                        case FortracMDTProduct_ISO.Fortrac300MDT:
                            return 1.03;
                        case FortracMDTProduct_ISO.Fortrac400MDT:
                            return 1.05;
                        case FortracMDTProduct_ISO.Fortrac600MDT:
                        case FortracMDTProduct_ISO.Fortrac800MDT:
                        case FortracMDTProduct_ISO.Fortrac1000MDT:
                            return 1.06;
                        default:
                            // Should never be hit - unknown product
                            return 2;
                    }

                case MDTSoilGroup_ISO.SandyGravel:
                    switch (FortracMDTModel)
                    {
                        case FortracMDTProduct_ISO.Fortrac35MDT:
                            return 1.31;
                        case FortracMDTProduct_ISO.Fortrac55MDT:
                            return 1.25;
                        case FortracMDTProduct_ISO.Fortrac80MDT:
                            return 1.18;
                        case FortracMDTProduct_ISO.Fortrac110MDT:
                            return 1.09;
                        case FortracMDTProduct_ISO.Fortrac150MDT:
                            return 1.09;
                        case FortracMDTProduct_ISO.Fortrac200MDT:
                            return 1.08;
                        case FortracMDTProduct_ISO.Fortrac300MDT:
                            return 1.07;
                        case FortracMDTProduct_ISO.Fortrac400MDT:
                            return 1.05;
                        case FortracMDTProduct_ISO.Fortrac600MDT:
                        case FortracMDTProduct_ISO.Fortrac800MDT:
                        case FortracMDTProduct_ISO.Fortrac1000MDT:
                            return 1.04;
                        default:
                            // Should never be hit - unknown product
                            return 2;
                    }

                default:
                    switch (FortracMDTModel)
                    {
                        case FortracMDTProduct_ISO.Fortrac35MDT:
                            return 1.35;
                        case FortracMDTProduct_ISO.Fortrac55MDT:
                            return 1.31;
                        case FortracMDTProduct_ISO.Fortrac80MDT:
                            return 1.24;
                        case FortracMDTProduct_ISO.Fortrac110MDT:
                            return 1.15;
                        case FortracMDTProduct_ISO.Fortrac150MDT:
                            return 1.14;
                        case FortracMDTProduct_ISO.Fortrac200MDT:
                        case FortracMDTProduct_ISO.Fortrac300MDT:
                            return 1.12;
                        case FortracMDTProduct_ISO.Fortrac400MDT:
                            return 1.06;
                        case FortracMDTProduct_ISO.Fortrac600MDT:
                        case FortracMDTProduct_ISO.Fortrac800MDT:
                        case FortracMDTProduct_ISO.Fortrac1000MDT:
                            return 1.02;
                        default:
                            // Should never be hit - unknown product
                            return 2;
                    }
            }
        }
    }

    /// <summary>
    /// Durability Reduction Factor (F_DU) - Pollution/Chemical Influence - BS 8006-1:2010 - Table 4.4
    /// </summary>
    private double F_DU
    {
        get
        {
            switch (PH)
            {
                case MDTpHrange_ISO.Acidic:
                    // 2 <= pH < 3
                    return 1.0;

                case MDTpHrange_ISO.Neutral:
                    // 3 <= pH <= 10
                    return 1.0;

                case MDTpHrange_ISO.Alkaline:
                    // 10 < pH <= 12.5
                    return 1.0;
                default:
                    // Shouldn't hit this
                    return 2;
            }
        }
    }

    /// <summary>
    /// Temperature Reduction Factor (F_T) - BS 8006-1:2010 - Table 4.5
    /// </summary>
    private double F_T
    {
        get
        {
            if (PH == MDTpHrange_ISO.Neutral)
            {
                // Independent of design life if pH is between 3 and 10.
                return 1.0;
            }

            switch (DesignLife)
            {
                case MDTDesignLife_ISO.Year10:
                    return 1.0;

                case MDTDesignLife_ISO.Year60:
                    return 1.04;

                case MDTDesignLife_ISO.Year120:
                    return 1.26;

                default:
                    // Shouldn't hit this
                    return 2;
            }
        }
    }

    /// <summary>
    /// Overall Reduction Factor (Combined) - BS 8006-1:2010
    /// </summary>
    private double RF
    {
        get
        {
            return F_CR * F_D * _abrasionFactor * F_DU * F_T;
        }
    }

    /// <summary>
    /// Gets the overall reduction factor for display.
    /// </summary>
    [Label("Overall Reduction Factor")]
    public string OverallRFDisplay => ReinforcementHelpers.PrettyPrintString(RF, 4u);

    /// <summary>
    /// Factored tensile capacity (capacity / RF).
    /// </summary>
    private double FactoredTensileCapacity
    {
        get
        {
            // Convert capacity from base unit kN/m to current display units before applying Reduction factors.
            return _unitSet.Convert(UnitKind.ForcePerLength, TC_kN_per_m, UnitSystem.Metric) / RF;
        }
    }

    /// <summary>
    /// Gets the factored tensile capacity for display.
    /// </summary>
    [Label("Factored Tensile Capacity")]
    public string FactoredTensileCapacityDisplay => ReinforcementHelpers.FactoredTensileCapacityDisplay(FactoredTensileCapacity, IsFofSDependent, _unitSet);

    /// <summary>
    /// Indicates whether this reinforcement is F of S dependent.
    /// </summary>
    [Label("F of S Dependent")]
    public bool IsFofSDependent { get => _fofSDependent; set => _fofSDependent = value; }

    /// <summary>
    /// The distribution type for this reinforcement.
    /// </summary>
    [Label("Force Distribution")]
    public ForceDistributionType ForceDistribution { get => _forceDistribution; set => _forceDistribution = value; }

    /// <summary>
    /// Orientation of the reinforcement force with respect to the slice base.
    /// </summary>
    [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
    public double ForceOrientation
    {
        get => ReinforcementHelpers.GetForceOrientation(ForceDistribution, _forceOrientation);
        set => _forceOrientation = ReinforcementHelpers.SetForceOrientation(ForceDistribution, value);
    }

    /// <summary>
    /// Interface adhesion used in the pullout calculation.
    /// </summary>
    [Label("Interface Adhesion")]
    public string InterfaceAdhesionDisplay => _interfaceAdhesion.ToString(CultureInfo.CurrentCulture) + (_unitSet.IsMetric() ? " kPa" : " psf");

    /// <summary>
    /// Surface area factor used for the calculation of pullout forces.
    /// </summary>
    [Label("Surface Area Factor")]
    public double SurfaceAreaFactor => 2.0;

    /// <summary>
    /// Initializes the reinforcement model from the current user inputs.
    /// </summary>
    public void Initialize()
    {
        GeosyntheticCalculatedProperties props = new GeosyntheticCalculatedProperties
        {
            foSDependent = IsFofSDependent,
            integrationOption = (ForceDistribution == ForceDistributionType.Distributed) ? IntegrationOption.Average : IntegrationOption.Point,
            interfaceAdhesion = _interfaceAdhesion,
            interfaceShearAngle = InterfaceShearAngle_δ_deg,
            surfaceAreaFactor = SurfaceAreaFactor,
            tensileCapacity = _unitSet.Convert(UnitKind.ForcePerLength, TC_kN_per_m, UnitSystem.Metric),
            faceAnchorage = Anchorage,
            pulloutReductionFactor = ResRF,
            tensileCapacityReductionFactor = RF,
            forceOrientation = ForceOrientation
        };
        SetProperties(props);
    }

    /// <summary>
    /// Available Fortrac® MDT products.
    /// </summary>
    public enum FortracMDTProduct_ISO
    {
        [Label("Fortrac 35 MDT")]
        Fortrac35MDT = 0,
        [Label("Fortrac 55 MDT")]
        Fortrac55MDT = 1,
        [Label("Fortrac 80 MDT")]
        Fortrac80MDT = 2,
        [Label("Fortrac 110 MDT")]
        Fortrac110MDT = 3,
        [Label("Fortrac 150 MDT")]
        Fortrac150MDT = 4,
        [Label("Fortrac 200 MDT")]
        Fortrac200MDT = 5,
        [Label("Fortrac R 300/50-30 MDT")]
        Fortrac300MDT = 6,
        [Label("Fortrac R 400/50-30 MDT")]
        Fortrac400MDT = 7,
        [Label("Fortrac R 600/50/30 MDT")]
        Fortrac600MDT = 8,
        [Label("Fortrac R 800/100-30 MDT")]
        Fortrac800MDT = 9,
        [Label("Fortrac R 1000/100-30 MDT")]
        Fortrac1000MDT = 10
    }

    /// <summary>
    /// Available design lives.
    /// </summary>
    public enum MDTDesignLife_ISO
    {
        [Label("10 years")]
        Year10 = 0,
        [Label("60 years")]
        Year60 = 1,
        [Label("120 years")]
        Year120 = 2
    }

    /// <summary>
    /// Available soil groups.
    /// </summary>
    public enum MDTSoilGroup_ISO
    {
        [Label("Sand 0/2 mm")]
        Sand = 0,
        [Label("Sandy Gravel 0/63 mm")]
        SandyGravel = 1,
        [Label("Crushed Gravel 0/63 mm")]
        CrushedGravel = 2
    }

    /// <summary>
    /// Available pH ranges.
    /// </summary>
    public enum MDTpHrange_ISO
    {
        [Label("2 <= pH < 3")]
        Acidic = 0,
        [Label("3<= pH <= 10")]
        Neutral = 1,
        [Label("10 < pH <= 12.5")]
        Alkaline = 2
    }
}
