/*
 * Formats numbers for display and builds unit-suffixed tensile capacity strings, picking kN/m or
 * lb/ft from the current unit set. It also stores a force orientation only for concentrated loads,
 * derives an interface shear angle from a pullout coefficient, and resets enum properties through
 * reflection.
 */
using System;
using System.Reflection;

namespace Ixtador.AddIns.ReinforcementShared
{
    public static class ReinforcementHelpers
    {
        public static string PrettyPrintString(double value, uint decimals)
        {
            // The pattern is "0." followed by one zero per decimal, so decimals 2 gives "0.00" and
            // 3.14159 prints as "3.14".
            string formatPrecision = "0.";
            for (int i = 0; i < decimals; i++)
            {
                formatPrecision += "0";
            }

            return value.ToString(formatPrecision, System.Globalization.CultureInfo.CurrentCulture);
        }

        public static string PrettyPrintString(double value)
        {
            const uint decimals = 2;
            return PrettyPrintString(value, decimals);
        }

        public static string TensileCapacityDisplay(double tensileCapacityMetric, UnitSet unit)
        {
            // The metric value is converted to the current units before formatting, so the suffix
            // matches the converted number.
            return PrettyPrintString(unit.Convert(UnitKind.ForcePerLength, tensileCapacityMetric,
                       UnitSystem.Metric)) + (unit.IsMetric() ? " kN/m" : " lb/ft");
        }

        public static string FactoredTensileCapacityDisplay(double factoredTCComputational, bool isFOSDependent, UnitSet unit)
        {
            // The value is expected to be in current units already and is not converted here.
            return PrettyPrintString(factoredTCComputational) + (unit.IsMetric() ? " kN/m" : " lb/ft") +
                   (isFOSDependent ? " (FOS Dependent)" : string.Empty);
        }

        public static UnitSet CreateUnitSet()
        {
            return new UnitSet(Ixtador.Document.Get("Units"));
        }

        public static double GetForceOrientation(ForceDistributionType forceDistribution, double forceOrientationValue)
        {
            if (forceDistribution == ForceDistributionType.Concentrated)
            {
                return forceOrientationValue;
            }
            return 0.0;
        }

        public static double SetForceOrientation(ForceDistributionType forceDistribution, double value)
        {
            if (forceDistribution == ForceDistributionType.Concentrated)
            {
                // Concentrated loads are clamped to the range 0 to 1, so 1.4 is stored as 1 and
                // -0.2 as 0; every other distribution stores 0.
                return Math.Max(0, Math.Min(1, value));
            }
            return 0.0;
        }

        public static double CalculateInterfaceShearAngleDegrees(double pulloutCoefficient, double internalFrictionAngleDegrees)
        {
            // Computes atan(coefficient × tan(friction angle)); a coefficient of 1 with 30°
            // returns 30°.
            return Angles.Degrees(Math.Atan(pulloutCoefficient * Math.Tan(Angles.Radians(internalFrictionAngleDegrees))));
        }

        public static void ResetEnumDefaults(object instance)
        {
            if (instance==null)
                return;
            PropertyInfo[] properties = instance.GetType()
                .GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // Each public, writable, enum-typed instance property is set to the first entry that
            // Enum.GetValues returns.
            for (int i = 0; i < properties.Length; ++i)
            {
                PropertyInfo property = properties[i];
                if (!property.PropertyType.IsEnum)
                    continue;
                if (!(property.CanWrite))
                    continue;
                
                // An exception on one property is swallowed, so the loop goes on to the remaining
                // properties.
                try
                {
                    Array values = Enum.GetValues(property.PropertyType);

                    object newValue = values.GetValue(0);
                    if (values.Length > 0)
                    {
                        property.SetValue(instance, newValue);
                    }
                    else
                    {
                        continue;
                    }
                }
                catch
                {
                }
            }
        }
    }
}
