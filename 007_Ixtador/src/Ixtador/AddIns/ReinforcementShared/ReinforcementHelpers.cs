/*
 * Formatting and engineering helpers shared by reinforcement types: numbers become text with a
 * chosen count of decimals, and force-per-length capacities get a kN/m or lb/ft suffix picked by
 * whether the unit set is metric. Force orientation is kept only for concentrated force
 * distributions. The interface shear angle comes from a pullout coefficient and a friction angle.
 * ResetEnumDefaults sets every writable public enum property on an object, letting a constructor
 * give all its enum choices a known start.
 */
using System;
using System.Globalization;
using System.Reflection;
using Ixtador;

namespace Ixtador.AddIns.ReinforcementShared
{
    public static class ReinforcementHelpers
    {
        /// <summary>
        /// Builds a custom format of "0." plus one zero per decimal, so 3 gives "0.000" and 2.5
        /// prints as "2.500", using the current culture's decimal separator.
        /// </summary>
        public static string PrettyPrintString(this double value, uint decimals)
        {
            string decimalString = "0.";
            for (int i = 0; i < decimals; i++)
            {
                decimalString += "0";
            }
            return value.ToString(decimalString, CultureInfo.CurrentCulture);
        }

        public static string PrettyPrintString(this double value)
        {
            return PrettyPrintString(value, 2);
        }

        public static string TensileCapacityDisplay(double tensileCapacityMetric, UnitSet unit)
        {
            return PrettyPrintString(unit.Convert(UnitKind.ForcePerLength, tensileCapacityMetric, UnitSystem.Metric)) + 
                   (unit.IsMetric() ? " kN/m" : " lb/ft");
        }

        /// <summary>
        /// Takes a value that is already converted, unlike TensileCapacityDisplay, and only appends
        /// the unit suffix plus "/ FoS" when the capacity depends on the factor of safety.
        /// </summary>
        public static string FactoredTensileCapacityDisplay(double factoredTCComputational, bool isFOSDependent, UnitSet unit)
        {
            return PrettyPrintString(factoredTCComputational) + 
                   (unit.IsMetric() ? " kN/m" : " lb/ft") + 
                   (isFOSDependent ? " / FoS" : string.Empty);
        }

        public static UnitSet CreateUnitSet()
        {
            return new UnitSet(Document.Get("Units"));
        }

        public static double GetForceOrientation(ForceDistributionType forceDistribution, double forceOrientationValue)
        {
            return (forceDistribution == ForceDistributionType.Concentrated) ? forceOrientationValue : 0;
        }

        /// <summary>
        /// Concentrated loads are clamped into 0..1, so 1.4 is stored as 1 and -0.2 as 0; any other
        /// distribution stores 0.
        /// </summary>
        public static double SetForceOrientation(ForceDistributionType forceDistribution, double value)
        {
            return (forceDistribution == ForceDistributionType.Concentrated) ? Math.Max(0, Math.Min(1, value)) : 0;
        }

        /// <summary>
        /// Computes atan(coefficient × tan φ) in degrees: a coefficient of 0.8 with φ = 45° gives
        /// atan(0.8) ≈ 38.66°.
        /// </summary>
        public static double CalculateInterfaceShearAngleDegrees(double pulloutCoefficient, double internalFrictionAngleDegrees)
        {
            return Angles.Degrees(Math.Atan(pulloutCoefficient * Math.Tan(Angles.Radians(internalFrictionAngleDegrees))));
        }

        /// <summary>
        /// Enum.GetValues orders values by their underlying number, so index 0 is the lowest value,
        /// not necessarily the first declared.
        /// </summary>
        public static void ResetEnumDefaults(object instance)
        {
            if (instance == null) return;

            var properties = instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var property in properties)
            {
                if (property.PropertyType.IsEnum && property.CanWrite)
                {
                    try 
                    {
                        // Default to the first enum value
                        var values = Enum.GetValues(property.PropertyType);
                        if (values.Length > 0)
                        {
                            property.SetValue(instance, values.GetValue(0));
                        }
                    }
                    catch {}
                }
            }
        }
    }
}
