/*
 * Static helpers for reinforcement add-ins that format numbers with unit suffixes, build a unit
 * set from the document, constrain force orientation by distribution type, derive the interface
 * shear angle, and reset enum properties by reflection. None of them keeps state, so callers pass
 * in the unit set and the values to show.
 */
using System;
using System.Reflection;
using Ixtador;

namespace Ixtador.AddIns.ReinforcementShared
{
	public static partial class ReinforcementHelpers
	{
		private const string MetricForceSuffix = " kN/m";
		private const string UsForceSuffix = " lb/ft";
		private const string FosDependentSuffix = " / FoS";
		private const string UnitSetDocumentKey = "Units";

		public static string PrettyPrintString(double value)
		{
			return PrettyPrintString(value, 2u);
		}

		/// <summary>
		/// Builds a custom format such as "0.00" for 2 decimals, so 1.87 with 4 decimals prints
		/// "1.8700". The decimal separator follows the current culture.
		/// </summary>
		public static string PrettyPrintString(double value, uint decimals)
		{
			return value.ToString("0." + new string('0', (int)decimals), System.Globalization.CultureInfo.CurrentCulture);
		}

		public static string TensileCapacityDisplay(double tensileCapacityMetric, UnitSet unit)
		{
			return PrettyPrintString(unit.Convert(UnitKind.ForcePerLength, tensileCapacityMetric, UnitSystem.Metric))
				+ (unit.IsMetric() ? MetricForceSuffix : UsForceSuffix);
		}

		/// <summary>
		/// The value is printed as passed, and the unit set only chooses the suffix. " / FoS" is
		/// appended when the capacity depends on the factor of safety.
		/// </summary>
		public static string FactoredTensileCapacityDisplay(double factoredTCComputational, bool isFOSDependent, UnitSet unit)
		{
			return string.Concat(
				PrettyPrintString(factoredTCComputational) + (unit.IsMetric() ? MetricForceSuffix : UsForceSuffix),
				isFOSDependent ? FosDependentSuffix : string.Empty);
		}

		public static UnitSet CreateUnitSet()
		{
			return new UnitSet(Document.Get(UnitSetDocumentKey));
		}

		public static double GetForceOrientation(ForceDistributionType forceDistribution, double forceOrientationValue)
		{
			if (forceDistribution == ForceDistributionType.Distributed)
			{
				return 0.0;
			}
			return forceOrientationValue;
		}

		/// <summary>
		/// Clamps to the range 0 to 1, so 1.5 becomes 1.0 and -0.2 becomes 0.0. A distributed force
		/// always stores 0.
		/// </summary>
		public static double SetForceOrientation(ForceDistributionType forceDistribution, double value)
		{
			if (forceDistribution == ForceDistributionType.Distributed)
			{
				return 0.0;
			}
			return Math.Max(0.0, Math.Min(1.0, value));
		}

		/// <summary>
		/// Scales the tangent of the friction angle by the pullout coefficient and turns the result
		/// back into an angle. For example, a coefficient of 0.9 and 30° give about 27.46°.
		/// </summary>
		public static double CalculateInterfaceShearAngleDegrees(double pulloutCoefficient, double internalFrictionAngleDegrees)
		{
			return Angles.Degrees(Math.Atan(pulloutCoefficient * Math.Tan(Angles.Radians(internalFrictionAngleDegrees))));
		}

		/// <summary>
		/// Sets every writable public enum property of the instance to the first value of its enum.
		/// </summary>
		public static void ResetEnumDefaults(object instance)
		{
			if (instance == null)
			{
				return;
			}

			PropertyInfo[] properties = instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			for (int index = 0; index < properties.Length; index++)
			{
				PropertyInfo property = properties[index];
				if (!property.PropertyType.IsEnum || !property.CanWrite)
				{
					continue;
				}

				try
				{
					// Enum.GetValues orders members by underlying value, so the value applied is
					// the lowest one, not necessarily the first one declared.
					Array values = Enum.GetValues(property.PropertyType);
					if (values.Length > 0)
					{
						property.SetValue(instance, values.GetValue(0));
					}
				}
				catch
				{
					// A property that cannot be set keeps its current value.
				}
			}
		}
	}
}
