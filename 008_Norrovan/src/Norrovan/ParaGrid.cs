/*
 * Defines a geosynthetic reinforcement whose editable inputs (product, soil type, particle size,
 * temperature, design life, pH, analysis, force distribution) feed computed read-only properties,
 * and through Initialize, a property block handed to the base class. The product's long-term
 * tensile capacity is looked up from the model and then divided by an overall reduction factor.
 * That factor multiplies creep, compound-durability, installation-damage and abrasion factors,
 * each picked from small tables by the current settings. Display strings format these values with
 * the helper methods and the unit set created in the constructor. Initialize copies the values as
 * they are at the moment it is called, so it belongs after all inputs are set.
 */
using System;
using System.Globalization;
using Ixtador.AddIns.ReinforcementShared;
using Ixtador.Slope.Reinforcement;

namespace Norrovan
{
	[Ixtador.Label("ParaGrid/ParaDrain GeoGrid")]
	public class ParaGrid : Geosynthetic
	{
		private readonly Ixtador.UnitSet Units;
		/// <summary>
		/// Multiplied into OverallReductionFactor; it starts at 1, so it leaves that product
		/// unchanged unless reassigned.
		/// </summary>
		private double _capacityReductionFactor = 1;
		private double _forceOrientation;
		private double _interfaceAdhesion;

		/// <summary>
		/// The unit set comes first because the display properties and Initialize convert and
		/// format through it. The defaults below repeat the property initializers, and
		/// ResetEnumDefaults runs only after the scalar defaults are set.
		/// </summary>
		public ParaGrid()
		{
			//Always do this first
			Units = ReinforcementHelpers.CreateUnitSet();

			//Set default values here
			IsFofSDependent = false;
			InternalFrictionAngle = 0;
			ResRF = 1;
			Anchorage = false;
			ReinforcementHelpers.ResetEnumDefaults(this);
			_forceOrientation = 0;
			_interfaceAdhesion = 0;
		}

		/// <summary>
		/// LongTermTensileCapacity maps each member to the number in its label before unit
		/// conversion; for example, PG65 maps to 65.
		/// </summary>
		public enum ParaGridProduct
		{
			[Ixtador.Label("ParaGrid 30")]
			PG30,
			[Ixtador.Label("ParaGrid 40")]
			PG40,
			[Ixtador.Label("ParaGrid 50")]
			PG50,
			[Ixtador.Label("ParaGrid 65")]
			PG65,
			[Ixtador.Label("ParaGrid 80")]
			PG80,
			[Ixtador.Label("ParaGrid 90")]
			PG90,
			[Ixtador.Label("ParaGrid 100")]
			PG100,
			[Ixtador.Label("ParaGrid 110")]
			PG110,
			[Ixtador.Label("ParaGrid 120")]
			PG120,
			[Ixtador.Label("ParaGrid 135")]
			PG135,
			[Ixtador.Label("ParaGrid 150")]
			PG150,
			[Ixtador.Label("ParaGrid 160")]
			PG160,
			[Ixtador.Label("ParaGrid 175")]
			PG175,
			[Ixtador.Label("ParaGrid 200")]
			PG200
		}

		[Ixtador.Label("ParaGrid/ParaDrain Product")]
		public ParaGridProduct ParaGridModel { get; set; }

		public enum ParticleSizeType
		{
			[Ixtador.Label("0.15 mm (Silty Sand)")]
			SiltySand,
			[Ixtador.Label("0.70 mm (Concrete Sand)")]
			ConcreteSand,
			[Ixtador.Label("13 mm (Coarse Gravel)")]
			CoarseGravel
		}

		[Ixtador.Label("Particle Size (D50)")]
		public ParticleSizeType ParticleSize { get; set; }

		[Ixtador.Label("Soil Type")]
		public CommonSoil SoilType { get; set; }

		[Ixtador.Label("Internal Friction Angle of the Soil Structure (°)")]
		public double InternalFrictionAngle { get; set; } = 0;

		[Ixtador.Label("Pullout Coefficient")]
		public double PulloutCoefficient => SoilType switch
		{
			CommonSoil.Clay => 0.4,
			CommonSoil.Sand or CommonSoil.Gravel => 0.9,
			CommonSoil.Silt => 0.7,
			_ => 2.0,
		};

		/// <summary>
		/// Recomputed on every read from the current pullout coefficient and friction angle, so
		/// changing SoilType or InternalFrictionAngle changes both the display and the value
		/// Initialize passes on.
		/// </summary>
		private double InterfaceShearAngle => 
			ReinforcementHelpers.CalculateInterfaceShearAngleDegrees(PulloutCoefficient, InternalFrictionAngle);

		[Ixtador.Label("Interface Shear Angle (°)")]
		public string InterfaceShearAngleDisplay => ReinforcementHelpers.PrettyPrintString(this.InterfaceShearAngle);

		[Ixtador.Label("Pullout Resistance Reduction Factor")]
		public double ResRF { get; set; } = 1;

		[Ixtador.Label("Analysis")]
		public CommonAnalysis Analysis { get; set; }

		[Ixtador.Label("Temperature")]
		public CommonTemperature Temperature { get; set; }

		public enum ParaGridDesignLife
		{
			[Ixtador.Label("60 years")]
			Year60 = 0,
			[Ixtador.Label("120 years")]
			Year120 = 1
		}

		[Ixtador.Label("Design Life")]
		public ParaGridDesignLife DesignLife { get; set; }

		[Ixtador.Label("pH")]
		public CommonPHOption PH { get; set; }

		[Ixtador.Label("Face Anchorage")]
		public bool Anchorage { get; set; } = false;

		[Ixtador.Label("Tensile Capacity")]
		public string TensileCapacityDisplay => ReinforcementHelpers.TensileCapacityDisplay(this.LongTermTensileCapacity, Units);

		/// <summary>
		/// Values are in metric force-per-length; every use converts them with Units.Convert from
		/// UnitSystem.Metric.
		/// </summary>
		private double LongTermTensileCapacity => this.ParaGridModel switch
		{
			ParaGridProduct.PG30 => 30,
			ParaGridProduct.PG40 => 40,
			ParaGridProduct.PG50 => 50,
			ParaGridProduct.PG65 => 65,
			ParaGridProduct.PG80 => 80,
			ParaGridProduct.PG90 => 90,
			ParaGridProduct.PG100 => 100,
			ParaGridProduct.PG110 => 110,
			ParaGridProduct.PG120 => 120,
			ParaGridProduct.PG135 => 135,
			ParaGridProduct.PG150 => 150,
			ParaGridProduct.PG160 => 160,
			ParaGridProduct.PG175 => 175,
			ParaGridProduct.PG200 => 200,
			_ => 2.0,
		};

		private double CreepReductionFactor
		{
			get
			{
				// Any Analysis value other than the enum's default returns 1.0 at once, ignoring
				// temperature and design life.
				if (this.Analysis != default(CommonAnalysis))
				{
					return 1.0;
				}

				// With the default Temperature, creep is 1.37 for 60 years or 1.38 for 120 years;
				// any other temperature gives 1.41 or 1.43.
				if (this.Temperature == default(CommonTemperature))
				{
					return this.DesignLife switch
					{
						ParaGridDesignLife.Year60 => 1.37,
						ParaGridDesignLife.Year120 => 1.38,
						_ => 2.0
					};
				}

				return this.DesignLife switch
				{
					ParaGridDesignLife.Year60 => 1.41,
					ParaGridDesignLife.Year120 => 1.43,
					_ => 2.0
				};
			}
		}

		/// <summary>
		/// Chosen in three levels: temperature (default or not), then design life (Year60 or
		/// anything else), then pH band. For example, a non-default temperature with Year120 and
		/// PH96To11 gives 1.25.
		/// </summary>
		private double DurabilityOfCompoundReductionFactor
		{
			get
			{
				if (this.Temperature == default(CommonTemperature))
				{
					if (this.DesignLife == ParaGridDesignLife.Year60)
					{
						return this.PH switch
						{
							CommonPHOption.PH4To9 => 1.02,
							CommonPHOption.PH91To95 => 1.03,
							CommonPHOption.PH96To11 => 1.07,
							_ => 2.0
						};
					}

					return this.PH switch
					{
						CommonPHOption.PH4To9 => 1.03,
						CommonPHOption.PH91To95 => 1.05,
						CommonPHOption.PH96To11 => 1.12,
						_ => 2.0
					};
				}

				if (this.DesignLife == ParaGridDesignLife.Year60)
				{
					return this.PH switch
					{
						CommonPHOption.PH4To9 => 1.06,
						CommonPHOption.PH91To95 => 1.1,
						CommonPHOption.PH96To11 => 1.14,
						_ => 2.0
					};
				}

				return this.PH switch
				{
					CommonPHOption.PH4To9 => 1.15,
					CommonPHOption.PH91To95 => 1.17,
					CommonPHOption.PH96To11 => 1.25,
					_ => 2.0
				};
			}
		}

		/// <summary>
		/// Particle size picks the table (SiltySand, ConcreteSand, or else the coarse table), and
		/// then the product group picks the value. PG30 and PG40 always take the largest value; in
		/// the coarse table that is 1.1, against 1.03 for PG50 to PG135 and 1.02 for PG150 to
		/// PG200.
		/// </summary>
		private double DurabilityAgainstInstallationReductionFactor
		{
			get
			{
				if (this.ParticleSize == ParticleSizeType.SiltySand)
				{
					return this.ParaGridModel switch
					{
						ParaGridProduct.PG30 or ParaGridProduct.PG40 => 1.04,
						ParaGridProduct.PG50 or ParaGridProduct.PG65 or ParaGridProduct.PG80 or ParaGridProduct.PG90 or
							ParaGridProduct.PG100 or ParaGridProduct.PG110 or ParaGridProduct.PG120 or ParaGridProduct.PG135 or
							ParaGridProduct.PG150 or ParaGridProduct.PG160 or ParaGridProduct.PG175 or ParaGridProduct.PG200 => 1.01,
						_ => 2.0
					};
				}
				else if (this.ParticleSize == ParticleSizeType.ConcreteSand)
				{
					return this.ParaGridModel switch
					{
						ParaGridProduct.PG30 or ParaGridProduct.PG40 => 1.08,
						ParaGridProduct.PG50 or ParaGridProduct.PG65 or ParaGridProduct.PG80 or ParaGridProduct.PG90 or
							ParaGridProduct.PG100 or ParaGridProduct.PG110 or ParaGridProduct.PG120 or ParaGridProduct.PG135 => 1.02,
						ParaGridProduct.PG150 or ParaGridProduct.PG160 or ParaGridProduct.PG175 or ParaGridProduct.PG200 => 1.01,
						_ => 2.0
					};
				}
				else
				{
					return this.ParaGridModel switch
					{
						ParaGridProduct.PG30 or ParaGridProduct.PG40 => 1.1,
						ParaGridProduct.PG50 or ParaGridProduct.PG65 or ParaGridProduct.PG80 or ParaGridProduct.PG90 or
							ParaGridProduct.PG100 or ParaGridProduct.PG110 or ParaGridProduct.PG120 or ParaGridProduct.PG135 => 1.03,
						ParaGridProduct.PG150 or ParaGridProduct.PG160 or ParaGridProduct.PG175 or ParaGridProduct.PG200 => 1.02,
						_ => 2.0
					};
				}
			}
		}

		/// <summary>
		/// Only the 120-year life raises abrasion to 1.05; every other design life gives 1.02.
		/// </summary>
		private double AbrasionOfCoverSoilReductionFactor => this.DesignLife == ParaGridDesignLife.Year120 ? 1.05 : 1.02;

		/// <summary>
		/// Worked example: PG100 with SiltySand, default Temperature and Analysis, Year60 and
		/// PH4To9 gives 1.37 × 1 × 1.02 × 1.01 × 1.02 ≈ 1.4396.
		/// </summary>
		private double OverallReductionFactor => 
			this.CreepReductionFactor * _capacityReductionFactor * this.DurabilityOfCompoundReductionFactor * 
				this.DurabilityAgainstInstallationReductionFactor * this.AbrasionOfCoverSoilReductionFactor;

		[Ixtador.Label("Overall Reduction Factor")]
		public string OverallRFDisplay => ReinforcementHelpers.PrettyPrintString(this.OverallReductionFactor, 4);

		/// <summary>
		/// Continuing the example with a metric unit set, 100 / 1.4396 gives about 69.46; the
		/// helper then formats it with the F of S flag and units.
		/// </summary>
		private double FactoredTensileCapacity =>
			this.Units.Convert(Ixtador.UnitKind.ForcePerLength, this.LongTermTensileCapacity, Ixtador.UnitSystem.Metric) / this.OverallReductionFactor;

		[Ixtador.Label("Factored Tensile Capacity")]
		public string FactoredTensileCapacityDisplay =>
			ReinforcementHelpers.FactoredTensileCapacityDisplay(this.FactoredTensileCapacity, this.IsFofSDependent, this.Units);

		[Ixtador.Label("F of S Dependent")]
		public bool IsFofSDependent { get; set; } = false;

		[Ixtador.Label("Force Distribution")]
		public ForceDistributionType ForceDistribution { get; set; }

		[Ixtador.Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
		public double ForceOrientation
		{
			get => ReinforcementHelpers.GetForceOrientation(ForceDistribution, _forceOrientation);
			set => _forceOrientation = ReinforcementHelpers.SetForceOrientation(ForceDistribution, value);
		}

		[Ixtador.Label("Interface Adhesion")]
		public string InterfaceAdhesionDisplay => this._interfaceAdhesion.ToString(CultureInfo.CurrentCulture) + (this.Units.IsMetric() ? " kPa" : " psf");

		[Ixtador.Label("Surface Area Factor")]
		public double SurfaceAreaFactor => 2.0;

		/// <summary>
		/// Builds a fresh property block from the current inputs and derived values and passes it
		/// to SetProperties. The doubles and bools are copied as they stand at the moment of the
		/// call.
		/// </summary>
		public void Initialize()
		{
			//Always put this in
			GeosyntheticCalculatedProperties properties = new();

			properties.foSDependent = IsFofSDependent;
			// Concentrated maps to Point integration; every other distribution maps to Average.
			properties.integrationOption = ForceDistribution == ForceDistributionType.Concentrated ? IntegrationOption.Point : IntegrationOption.Average;
			properties.surfaceAreaFactor = SurfaceAreaFactor;
			properties.faceAnchorage = Anchorage;
			properties.pulloutReductionFactor = ResRF;

			// Unlike FactoredTensileCapacity, this value is not divided by the reduction factor,
			// which is sent separately in tensileCapacityReductionFactor below.
			properties.tensileCapacity = Units.Convert(Ixtador.UnitKind.ForcePerLength, this.LongTermTensileCapacity, Ixtador.UnitSystem.Metric);
			properties.interfaceShearAngle = InterfaceShearAngle;

			properties.forceOrientation = ForceOrientation;

			properties.tensileCapacityReductionFactor = this.OverallReductionFactor;
			properties.interfaceAdhesion = _interfaceAdhesion;

			SetProperties(properties);
		}
	}
}
