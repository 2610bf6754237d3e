/*
 * Models one geogrid reinforcement type as a set of labelled, editable settings (product, soil
 * group, design life, pH, friction and pullout values, force distribution) and derives design
 * values from them. Product, soil group, design life and pH each pick a factor from fixed tables,
 * and these factors are multiplied into one overall reduction factor that divides the tensile
 * capacity. The derived properties are recomputed on every read, so they always follow the current
 * settings. Initialize copies the current settings and derived values into a calculated-properties
 * object and hands it to the base class, so it should run once the settings are final.
 */
using System;
using Ixtador;
using Ixtador.Slope.Reinforcement;
using Ixtador.AddIns.ReinforcementShared;

namespace Weltavex
{
    [Label("Fortrac® MDT Geogrids (EBGEO 2010)")]
    public class FortracMDT : Geosynthetic
    {
        /// <summary>
        /// Each product member maps to a tensile capacity and a row of installation damage factors
        /// below, so adding a member means extending both switches, or it falls to their fallback
        /// value of 2.
        /// </summary>
        public enum FortracMDTProduct
        { 
            [Label("Fortrac 35 MDT")]
            Fortrac35MDT,
            [Label("Fortrac 55 MDT")]
            Fortrac55MDT,
            [Label("Fortrac 80 MDT")]
            Fortrac80MDT,
            [Label("Fortrac 110 MDT")]
            Fortrac110MDT,
            [Label("Fortrac 150 MDT")]
            Fortrac150MDT,
            [Label("Fortrac 200 MDT")]
            Fortrac200MDT,
            [Label("Fortrac R 300/50-30 MDT")]
            Fortrac300MDT,
            [Label("Fortrac R 400/50-30 MDT")]
            Fortrac400MDT,
            [Label("Fortrac R 600/50/30 MDT")]
            Fortrac600MDT,
            [Label("Fortrac R 800/100-30 MDT")]
            Fortrac800MDT,
            [Label("Fortrac R 1000/100-30 MDT")]
            Fortrac1000MDT
        }

        /// <summary>
        /// Soil groups choose the installation damage column; only CrushedGravel and SandyGravel
        /// have their own cases, and Sand is served by the default branch.
        /// </summary>
        public enum MDTSoilGroup
        {
            [Label("Sand 0/2 mm")]
            Sand,
            [Label("Sandy Gravel 0/63 mm")]
            SandyGravel,
            [Label("Crushed Gravel 0/63 mm")]
            CrushedGravel,
        }

        public enum MDTDesignLife
        {
            [Label("1 year")]
            Year1,
            [Label("5 years")]
            Year5,
            [Label("10 years")]
            Year10,
            [Label("60 years")]
            Year60,
            [Label("120 years")]
            Year120
        }

        /// <summary>
        /// Has a single member, so chemBioDamageFactor yields 1.03 unless some other integer is
        /// cast into this type.
        /// </summary>
        public enum MDTpHrange
        {
            [Label("4 <= pH <= 12.5")]
            FillMaterial
        }

        /// <summary>
        /// Each instance has its own unit set, used both to convert capacities and to choose
        /// display unit suffixes.
        /// </summary>
        private UnitSet units = ReinforcementHelpers.CreateUnitSet();

        /// <summary>
        /// Both constant factors are 1.0, so they leave overallReductionFactor unchanged while
        /// still taking part in its product.
        /// </summary>
        private readonly double PulloutCapacityFactor = 1.0;

        private readonly double JumboInteractionFactor = 1.0;

        private FortracMDTProduct fortracMDTProduct;
        private MDTSoilGroup soilGroup;
        private double internalFrictionAngle = 0;//friction angle of the soil structure
        private double pulloutCoefficient = 0; // shear coefficient between soil and reinforcement
        private double pulloutResistanceReductionFactor; //pull out resistance reduction factor
        private MDTDesignLife designLife;
        private MDTpHrange pH;
        private bool faceAnchorage;
        private bool isFofSDependent;
        private ForceDistributionType forceDistribution;
        /// <summary>
        /// Holds the raw stored orientation; readers should go through ForceOrientation, which
        /// reinterprets it against the current ForceDistribution.
        /// </summary>
        private double forceOrientation = 0;
        private double interfaceAdhesion = 0;

        /// <summary>
        /// Enum fields start at their zero members by language rule before the helper runs; the
        /// assignments that follow set the numeric and flag defaults.
        /// </summary>
        public FortracMDT() : base()
        {
            ReinforcementHelpers.ResetEnumDefaults(this);
            InternalFrictionAngle = 0;
            PulloutCoefficient = 0.9;
            ResRF = 1;
            Anchorage = false;
            // Writes the field directly instead of using the ForceOrientation setter, so no
            // ForceDistribution-based adjustment is applied to this initial 0.
            forceOrientation = 0;
            IsFofSDependent = false;
        }

        [Label("Fortrac® T Product")]
        public FortracMDTProduct FortracMDTModel { get { return fortracMDTProduct; } set { fortracMDTProduct = value; } }

        //Basic design properties
        [Label("Particle Size (D50)")]
        public MDTSoilGroup SoilGroup { get { return soilGroup; } set { soilGroup = value; } }
        [Label("Internal Friction Angle of the Soil Structure (°)")]
        public double InternalFrictionAngle { get { return internalFrictionAngle; } set { internalFrictionAngle = value; } }
        [Label("Pullout Coefficient")]
        public double PulloutCoefficient { get { return pulloutCoefficient; } set { pulloutCoefficient = value; } }

        /// <summary>
        /// Not stored; it is recalculated from PulloutCoefficient and InternalFrictionAngle
        /// whenever it is read, so the display and Initialize both see current values.
        /// </summary>
        private double InterfaceShearAngle => ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);

        [Label("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay => ReinforcementHelpers.PrettyPrintString(InterfaceShearAngle);

        [Label("Pullout Resistance Reduction Factor")]
        public double ResRF { get { return pulloutResistanceReductionFactor; } set { pulloutResistanceReductionFactor = value; } }

        // Related properties
        [Label("Design Life")]
        public MDTDesignLife DesignLife { get { return designLife; } set { designLife = value; } }
        [Label("pH")]
        public MDTpHrange PH { get { return pH; } set { pH = value; } }

        [Label("Face Anchorage")]
        public bool Anchorage { get { return faceAnchorage; } set { faceAnchorage = value; } }

        /// <summary>
        /// Returns the number in the product label, such as 80 for Fortrac80MDT, in metric force
        /// per length; any value outside the enum falls to 2.
        /// </summary>
        private double TensileCapacity
        {
            get
            {
                switch (FortracMDTModel)
                {
                    case FortracMDTProduct.Fortrac35MDT:
                        return 35;
                    case FortracMDTProduct.Fortrac55MDT:
                        return 55;
                    case FortracMDTProduct.Fortrac80MDT:
                        return 80;
                    case FortracMDTProduct.Fortrac110MDT:
                        return 110;
                    case FortracMDTProduct.Fortrac150MDT:
                        return 150;
                    case FortracMDTProduct.Fortrac200MDT:
                        return 200;
                    case FortracMDTProduct.Fortrac300MDT:
                        return 300;
                    case FortracMDTProduct.Fortrac400MDT:
                        return 400;
                    case FortracMDTProduct.Fortrac600MDT:
                        return 600;
                    case FortracMDTProduct.Fortrac800MDT:
                        return 800;
                    case FortracMDTProduct.Fortrac1000MDT:
                        return 1000;
                    default:
                        return 2;
                }
            }
        }

        [Label("Tensile Capacity")]
        public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(TensileCapacity, units);


        /// <summary>
        /// Depends only on DesignLife and grows with it, from 1.32 at one year to 1.40 at 120
        /// years; an undefined design life gives 2.
        /// </summary>
        private double serviceabilityImpairmentFactor
        {
            get
            {
                switch (DesignLife)
                {
                    case MDTDesignLife.Year1:
                        return 1.32;
                    case MDTDesignLife.Year5:
                        return 1.35;
                    case MDTDesignLife.Year10:
                        return 1.36;
                    case MDTDesignLife.Year60:
                        return 1.39;
                    case MDTDesignLife.Year120:
                        return 1.40;
                    default:
                        return 2;
                }
            }
        }

        /// <summary>
        /// Outer switch picks the soil column, inner switch picks the product row; for example
        /// SandyGravel with Fortrac80MDT gives 1.18, and Sand (the default branch) with
        /// Fortrac300MDT gives 1.03.
        /// </summary>
        private double installationDamageFactor
        {
            get
            {
                switch (SoilGroup)
                {
                    case MDTSoilGroup.CrushedGravel:
                        switch (FortracMDTModel)
                        {
                            case FortracMDTProduct.Fortrac35MDT:
                                return 1.35;
                            case FortracMDTProduct.Fortrac55MDT:
                                return 1.31;
                            case FortracMDTProduct.Fortrac80MDT:
                                return 1.24;
                            case FortracMDTProduct.Fortrac110MDT:
                                return 1.15;
                            case FortracMDTProduct.Fortrac150MDT:
                                return 1.14;
                            case FortracMDTProduct.Fortrac200MDT:
                            case FortracMDTProduct.Fortrac300MDT:
                                return 1.12;
                            case FortracMDTProduct.Fortrac400MDT:
                                return 1.06;
                            case FortracMDTProduct.Fortrac600MDT:
                            case FortracMDTProduct.Fortrac800MDT:
                            case FortracMDTProduct.Fortrac1000MDT:
                                return 1.02;
                            default:
                                return 2;
                        }
                    case MDTSoilGroup.SandyGravel:
                        switch (FortracMDTModel)
                        {
                            case FortracMDTProduct.Fortrac35MDT:
                                return 1.31;
                            case FortracMDTProduct.Fortrac55MDT:
                                return 1.25;
                            case FortracMDTProduct.Fortrac80MDT:
                                return 1.18;
                            case FortracMDTProduct.Fortrac110MDT:
                            case FortracMDTProduct.Fortrac150MDT:
                                return 1.09;
                            case FortracMDTProduct.Fortrac200MDT:
                                return 1.08;
                            case FortracMDTProduct.Fortrac300MDT:
                                return 1.07;
                            case FortracMDTProduct.Fortrac400MDT:
                                return 1.05;
                            case FortracMDTProduct.Fortrac600MDT:
                            case FortracMDTProduct.Fortrac800MDT:
                            case FortracMDTProduct.Fortrac1000MDT:
                                return 1.04;
                            default:
                                return 2;
                        }
                    default:
                        switch (FortracMDTModel)
                        {
                            case FortracMDTProduct.Fortrac35MDT:
                                return 1.24;
                            case FortracMDTProduct.Fortrac55MDT:
                                return 1.18;
                            case FortracMDTProduct.Fortrac80MDT:
                                return 1.11;
                            case FortracMDTProduct.Fortrac110MDT:
                            case FortracMDTProduct.Fortrac150MDT:
                            case FortracMDTProduct.Fortrac200MDT:
                                return 1.02;
                            case FortracMDTProduct.Fortrac300MDT:
                                return 1.03;
                            case FortracMDTProduct.Fortrac400MDT:
                                return 1.05;
                            case FortracMDTProduct.Fortrac600MDT:
                            case FortracMDTProduct.Fortrac800MDT:
                            case FortracMDTProduct.Fortrac1000MDT:
                                return 1.06;
                            default:
                                return 2;
                        }
                }
            }
        }
        private double chemBioDamageFactor
        {
            get
            {
                    return (PH == MDTpHrange.FillMaterial) ? 1.03 : 2;
            }
        }

        /// <summary>
        /// Worked case: Year60, SandyGravel, Fortrac80MDT gives 1.39 × 1.18 × 1.0 × 1.03 × 1.0 ≈
        /// 1.6894.
        /// </summary>
        private double overallReductionFactor => serviceabilityImpairmentFactor * installationDamageFactor * PulloutCapacityFactor * chemBioDamageFactor * JumboInteractionFactor;

        [Label("Overall Reduction Factor")]
        public string OverallRFDisplay => ReinforcementHelpers.PrettyPrintString(overallReductionFactor, 4);

        /// <summary>
        /// Converts the metric capacity into the unit set before dividing; with the example above,
        /// 80 / 1.6894 ≈ 47.35 before conversion.
        /// </summary>
        private double FactoredResistance => units.Convert(UnitKind.ForcePerLength, TensileCapacity, UnitSystem.Metric) / overallReductionFactor;

        [Label("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay => ReinforcementHelpers.FactoredTensileCapacityDisplay(FactoredResistance, IsFofSDependent, units);

        [Label("F of S Dependent")]
        public bool IsFofSDependent { get { return isFofSDependent; } set { isFofSDependent = value; } }

        [Label("Force Distribution")]
        public ForceDistributionType ForceDistribution { get { return forceDistribution; } set { forceDistribution = value; } }

        /// <summary>
        /// The label describes 0 as axial and 1 as parallel to the slice base; values in between
        /// are passed on unchanged by this class.
        /// </summary>
        [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation
        {
            // Because the getter reapplies the helper to the stored value using ForceDistribution,
            // changing ForceDistribution after setting an orientation can change what this
            // returns.
            get { return ReinforcementHelpers.GetForceOrientation(ForceDistribution, forceOrientation); }
            set { forceOrientation = ReinforcementHelpers.SetForceOrientation(ForceDistribution, value); }
        }

        [Label("Interface Adhesion")]
        public string InterfaceAdhesionDisplay => interfaceAdhesion.ToString(System.Globalization.CultureInfo.CurrentCulture) + (units.IsMetric() ? " kN/m" : " lbs/ft");

        /// <summary>
        /// Fixed at 2 for every product and soil setting, and passed unchanged into Initialize.
        /// </summary>
        [Label("Surface Area Factor")]
        public double SurfaceAreaFactor => 2;

        /// <summary>
        /// Builds a fresh properties object on each call, so settings changed afterwards are not
        /// reflected in that object until Initialize runs again.
        /// </summary>
        public void Initialize()
        {
            var properties = new GeosyntheticCalculatedProperties();
            properties.foSDependent = IsFofSDependent;
            // Only Distributed maps to Average; every other ForceDistributionType value maps to
            // Point.
            properties.integrationOption = ForceDistribution == ForceDistributionType.Distributed ? IntegrationOption.Average : IntegrationOption.Point;
            properties.interfaceAdhesion = interfaceAdhesion;
            properties.interfaceShearAngle = InterfaceShearAngle;
            properties.surfaceAreaFactor = SurfaceAreaFactor;
            // Passes the unfactored converted capacity, together with the overall factor on the
            // next lines, rather than FactoredResistance.
            properties.tensileCapacity = units.Convert(UnitKind.ForcePerLength, TensileCapacity, UnitSystem.Metric);
            properties.faceAnchorage = Anchorage;
            properties.pulloutReductionFactor = ResRF;//Don't apply factor to the PULLOUT, the reduction factor should be applied to the TENSILE capacity by decreasing the capacity used.
            properties.tensileCapacityReductionFactor = overallReductionFactor;
            properties.forceOrientation = ForceOrientation;
            SetProperties(properties);
        }
    }
}
