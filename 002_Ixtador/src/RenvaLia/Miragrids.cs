/*
 * Models a geosynthetic grid product as a reinforcement. The chosen product, soil group and design
 * life each select a tabulated value, and these combine into an overall reduction factor, a
 * factored tensile capacity and an interface shear angle. Every derived value is recomputed from
 * the stored fields on each read, so the display properties always reflect the current inputs.
 * Initialize packs the current inputs into a GeosyntheticCalculatedProperties object and hands it
 * to the base class.
 */
using System;
using System.Globalization;
using Ixtador;
using Ixtador.AddIns.ReinforcementShared;
using Ixtador.Slope.Reinforcement;

namespace RenvaLia
{
	[Label("RenvaLia MiraGrids")]
	public class Miragrids : Geosynthetic
	{
		public enum MiragridProduct
		{
			[Label("MiraGrid 3XT")]
			Miragrid3XT,
			[Label("MiraGrid 5XT")]
			Miragrid5XT,
			[Label("MiraGrid 7XT")]
			Miragrid7XT,
			[Label("MiraGrid 8XT")]
			Miragrid8XT,
			[Label("MiraGrid 10XT")]
			Miragrid10XT,
			[Label("MiraGrid 20XT")]
			Miragrid20XT,
			[Label("MiraGrid 22XT")]
			Miragrid22XT,
			[Label("MiraGrid 24XT")]
			Miragrid24XT
		}

		public enum DesignLife
		{
			[Label("3 years")]
			year3,
			[Label("75 years")]
			year75,
			[Label("100 years")]
			year100,
			[Label("120 years")]
			year120
		}

		/// <summary>
		/// Built once from the document's "Units" entry. It chooses the unit suffixes and converts
		/// the tensile capacity.
		/// </summary>
		private readonly UnitSet m_unit;
		private MiragridProduct m_miragridModel;
		private SoilType m_soilType;
		private double m_internalFrictionAngle;
		private double m_pulloutResistanceReductionFactor = 1.0;

		private DesignLife m_designLife;
		private bool m_faceAnchorage;
		/// <summary>
		/// Fixed multiplier in the overall reduction factor. No property exposes it.
		/// </summary>
		private readonly double m_consequenceOfFailureFactor = 1.10;
		private bool m_isFofSDependent = false;
		private ForceDistributionType m_forceDistribution;
		private double m_forceOrientation = 0.0;
		private double m_interfaceAdhesion;


		/// <summary>
		/// m_unit is created before the reflection reset. The reset then sets MiragridModel,
		/// SoilGroup, DesignLifeDisplay and ForceDistribution to their lowest-valued members: 3XT,
		/// coarse gravel, 3 years and distributed.
		/// </summary>
		public Miragrids()
		{
			m_unit = ReinforcementHelpers.CreateUnitSet();
			ReinforcementHelpers.ResetEnumDefaults(this);
				
			m_pulloutResistanceReductionFactor = 1.0;
			m_isFofSDependent = false;
			m_internalFrictionAngle = 0.0;
			m_forceOrientation = 0.0;
			m_faceAnchorage = false;
		}

		[Label("MiraGrid Product")]
		public MiragridProduct MiragridModel
		{
			get { return m_miragridModel; }
			set { m_miragridModel = value; }
		}

		[Label(ReinforcementLabels.SoilType)]
		public SoilType SoilGroup
		{
			get { return m_soilType; }
			set { m_soilType = value;}
		}

		[Label(ReinforcementLabels.InternalFrictionAngle)]
		public double InternalFrictionAngle
		{
			get { return m_internalFrictionAngle; }
			set { m_internalFrictionAngle = value; }
		}

		[Label(ReinforcementLabels.PulloutCoefficient)]
		public double PulloutCoefficient
		{
			get
			{
				// All three declared soil types have a case, so the 2.0 default is reached only
				// for a value outside those members.
				switch (SoilGroup)
				{
					case SoilType.CoarseGravel:
						return 0.90;

					case SoilType.SandGravel:
						return 0.80;

					case SoilType.SiltySand:
						return 0.70;

					default:
						return 2.0;
				}
			}
		}

		/// <summary>
		/// With the default friction angle of 0 the tangent is 0, so the angle shows as 0.00 for
		/// every soil.
		/// </summary>
		private double interfaceShearAngle => ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);


		[Label(ReinforcementLabels.InterfaceShearAngle)]
		public string InterfaceShearAngleDisplay => ReinforcementHelpers.PrettyPrintString(interfaceShearAngle);

		[Label(ReinforcementLabels.PulloutResistanceReductionFactor)]
		public double ResRF
		{
			get { return m_pulloutResistanceReductionFactor; }
			set { m_pulloutResistanceReductionFactor = value;}
		}

		[Label(ReinforcementLabels.DesignLife)]
		public DesignLife DesignLifeDisplay
		{
			get { return m_designLife; }
			set { m_designLife = value; }
		}

		[Label(ReinforcementLabels.FaceAnchorage)]
		public bool Anchorage
		{
			get { return m_faceAnchorage; }
			set { m_faceAnchorage = value;}
		}

		[Label(ReinforcementLabels.TensileCapacity)]
		public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(tensileCapacity, m_unit);

		private double tensileCapacity
		{
			get
			{
				// These values are passed to m_unit.Convert with UnitSystem.Metric as the given
				// system before they are displayed or used in a calculation.
				switch (MiragridModel)
				{
					case MiragridProduct.Miragrid3XT:
					return 51.0787;
					case MiragridProduct.Miragrid5XT:
					return 68.5913;
					case MiragridProduct.Miragrid7XT:
					return 86.1040;
					case MiragridProduct.Miragrid8XT:
					return 107.9949;
					case MiragridProduct.Miragrid10XT:
					return 138.6421;
					case MiragridProduct.Miragrid20XT:
					return 200.0094;
					case MiragridProduct.Miragrid22XT:
					return 300.0361;
					case MiragridProduct.Miragrid24XT:
					return 400.0918;
					default:
					return 2.0;
				}
			}		
		}

		private double durabilityFactor
		{
			get
			{
				switch (DesignLifeDisplay)
				{
					case DesignLife.year3:
						return 1.36;

					case DesignLife.year75:
						return 1.44;

					case DesignLife.year100:
						return 1.45;

					case DesignLife.year120:
						return 1.46;

					default:
						return 2.0;
				}
			}
		}

		private double constructionReductionFactor
		{
			get
			{
				switch (SoilGroup)
				{
					case SoilType.CoarseGravel:
						return 1.25;

					case SoilType.SandGravel:
						return 1.10;

					case SoilType.SiltySand:
						return 1.05;

					default:
						return 2.0;
				}
			}
		}

		/// <summary>
		/// Multiplies three factors. For example, 3 years (1.36), coarse gravel (1.25) and the
		/// fixed 1.10 give 1.87, shown as "1.8700".
		/// </summary>
		private double overallReductionFactorComputational => durabilityFactor * constructionReductionFactor * m_consequenceOfFailureFactor;

		[Label(ReinforcementLabels.OverallReductionFactor)]
		public string OverallRFDisplay => ReinforcementHelpers.PrettyPrintString(overallReductionFactorComputational, 4);
		
		/// <summary>
		/// Factored Tensile Capacity In Computational Units
		/// </summary>
		private double ftcComputational => m_unit.Convert(UnitKind.ForcePerLength, tensileCapacity, UnitSystem.Metric) / overallReductionFactorComputational;

		/// <summary>
		/// Divides the converted capacity by the overall factor. For a 3XT grid in coarse gravel
		/// over 3 years, 51.0787 / 1.87 is about 27.31 when the conversion leaves the value
		/// unchanged.
		/// </summary>
		[Label(ReinforcementLabels.FactoredTensileCapacity)]
		public string FactoredTensileCapacityDisplay =>ReinforcementHelpers.FactoredTensileCapacityDisplay(ftcComputational, IsFofSDependent, m_unit);
		
		[Label(ReinforcementLabels.FOSDependent)]
		public bool IsFofSDependent
		{
			get { return m_isFofSDependent; }
			set { m_isFofSDependent = value; }
		}

		[Label(ReinforcementLabels.ForceDistribution)]
		public ForceDistributionType ForceDistribution
		{
			get { return m_forceDistribution; }
			set { m_forceDistribution = value; }
		}

		[Label(ReinforcementLabels.ForceOrientation)]
		public double ForceOrientation
		{
			// Reads back as 0 while the force is distributed, even if a nonzero value was stored
			// earlier.
			get { return ReinforcementHelpers.GetForceOrientation(ForceDistribution, m_forceOrientation); }
			// The stored value depends on ForceDistribution at the moment of assignment. While the
			// force is distributed the value is saved as 0, so set ForceDistribution to
			// Concentrated first to keep an orientation.
			set { m_forceOrientation = ReinforcementHelpers.SetForceOrientation(ForceDistribution, value); }
		}

		/// <summary>
		/// The value is printed with the culture's default number format rather than fixed
		/// decimals. It is followed by a non-breaking space and a unit chosen by the unit system.
		/// </summary>
		[Label("Interface Adhesion")]
		public string InterfaceAdhesionDisplay => m_interfaceAdhesion.ToString(CultureInfo.CurrentCulture) + (m_unit.IsMetric() ? "\u00a0kN/m²" : "\u00a0lbf/ft²");

		/// <summary>
		/// Constant 2.00 with no setter, which Initialize passes through unchanged.
		/// </summary>
		[Label(ReinforcementLabels.SurfaceAreaFactor)]
		public double SurfaceAreaFactor => 2.00;

		public void Initialize()
		{
			// All values are computed during this call, so input changes made later are not
			// carried into this object. A concentrated force maps to point integration and a
			// distributed one to average integration.
			GeosyntheticCalculatedProperties reinforcementCalculationInputs = new GeosyntheticCalculatedProperties
			{
				foSDependent = IsFofSDependent,
				integrationOption = ForceDistribution == ForceDistributionType.Concentrated ? IntegrationOption.Point : IntegrationOption.Average,
				surfaceAreaFactor = SurfaceAreaFactor,
				tensileCapacity = m_unit.Convert(UnitKind.ForcePerLength, tensileCapacity, UnitSystem.Metric),
				interfaceAdhesion = m_interfaceAdhesion,
				tensileCapacityReductionFactor = overallReductionFactorComputational,
				faceAnchorage = Anchorage,
				interfaceShearAngle = interfaceShearAngle,
				pulloutReductionFactor = ResRF,
				forceOrientation = ForceOrientation,
			};
			base.SetProperties(reinforcementCalculationInputs);
		}
	}
}
