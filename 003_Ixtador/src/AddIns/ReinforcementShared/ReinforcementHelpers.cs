/*
 * Static, stateless helpers shared by reinforcement add-ins: text formatting with unit suffixes, a
 * unit set built from the document's Units entry, force orientation rules tied to
 * ForceDistributionType, the interface shear angle, and a reflection pass that resets enum
 * properties; call order does not matter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;


namespace Ixtador.AddIns.ReinforcementShared
{
    public static class ReinforcementHelpers
    {
        /// <summary>
        /// Builds a custom format of "0." followed by one zero per decimal, so decimals 2 gives
        /// "0.00" and 3.14159 prints as 3.14, using the current culture's decimal separator.
        /// </summary>
        public static string PrettyPrintString(double value, uint decimals)
        {
            string format = "0.";
            for (int i = 0; i < decimals; i++)
                format += ('0');
            return value.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
        }

        public static string PrettyPrintString(double value)
        {
            return PrettyPrintString(value, 2);
        }

        /// <summary>
        /// Converts the metric force-per-length value into the unit set's system before formatting
        /// to two decimals, then appends kN/m or lb/ft.
        /// </summary>
        public static string TensileCapacityDisplay(double tensileCapacityMetric, UnitSet unit)
        {
            return PrettyPrintString(unit.Convert(UnitKind.ForcePerLength, tensileCapacityMetric, UnitSystem.Metric)) +
                  (unit.IsMetric() ? " kN/m" : " lb/ft");
        }
        /// <summary>
        /// No conversion happens here, so the caller passes a value already in display units;
        /// 65.5774 with a metric set and the flag on gives "65.58 kN/m/FOS".
        /// </summary>
        public static string FactoredTensileCapacityDisplay(double factoredTCComputational, bool isFOSDependent, UnitSet unit)
        {
            return PrettyPrintString(factoredTCComputational) + (unit.IsMetric() ? " kN/m" : " lb/ft") + (isFOSDependent ? "/FOS" : string.Empty);
        }
        public static UnitSet CreateUnitSet()
        {
            return new UnitSet(Document.Get("Units"));
        }

        /// <summary>
        /// Distributed forces always read and store 0; otherwise the setter clamps to 0..1, so 1.7
        /// becomes 1 and -0.2 becomes 0.
        /// </summary>
        public static double GetForceOrientation(ForceDistributionType forceDistribution, double forceOrientationValue)
        {
            if (forceDistribution != ForceDistributionType.Distributed)
                return forceOrientationValue;
            else
                return 0.0;
        }
        public static double SetForceOrientation(ForceDistributionType forceDistribution, double value)
        {
            if (forceDistribution != ForceDistributionType.Distributed)
                return System.Math.Max(0.0, System.Math.Min(1.0, value));
            else
                return 0.0;
        }

        /// <summary>
        /// Computes atan(coefficient × tan φ) in degrees; coefficient 0.8 with φ 45° gives
        /// atan(0.8), about 38.66°, and φ 0 gives 0.
        /// </summary>
        public static double CalculateInterfaceShearAngleDegrees(double pulloutCoefficient, double internalFrictionAngleDegrees)
        {
            return Angles.Degrees(System.Math.Atan(pulloutCoefficient * System.Math.Tan(Angles.Radians(internalFrictionAngleDegrees))));
        }

        /// <summary>
        /// Sets each public writable instance enum property, inherited ones included, to the first
        /// entry of Enum.GetValues; a property that throws is skipped and the rest still run, and
        /// null does nothing.
        /// </summary>
        public static void ResetEnumDefaults(object instance)
        {
            if (instance == null) return;
            PropertyInfo[] properties = instance.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            for (int i = 0; i < properties.Length; i++)
            {
                var property = properties[i];
                if (!property.PropertyType.IsEnum || !property.CanWrite) continue;
                try
                {
                    Array values = Enum.GetValues(property.PropertyType);
                    if (values.Length > 0)
                    {
                        property.SetValue(instance, values.GetValue(0));
                    }
                }
                catch
                {
                    // Ignore that property if anything unexpected happens
                }
            }
        }



    }
}
