using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Ixtador.AddIns.ReinforcementShared {
	/// <summary>
	/// Class containing static helper functions for outputting reinforcement elements
	/// </summary>
	public static class ReinforcementHelpers {
		#region Messaging Helpers

		/// <summary>
		/// Helper function to produce a formatted string representation of a double, given a requested number of output decimals.
		/// </summary>
		/// <param name="value">double value to print</param>
		/// <param name="decimals">number of decimal places to include</param>
		/// <returns>formatted string</returns>
		public static string PrettyPrintString(this double value, uint decimals) {
			string numDecimals = "0.";
			for (uint i = 0; i < decimals; i++) {
				numDecimals += "0";
			}
			return value.ToString(numDecimals, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Helper function to produce a formatted string representation of a double
		/// <param name="value">double value to print (two decimal places are used)</param>
		/// <returns>formatted string</returns>
		/// </summary>
		public static string PrettyPrintString(this double value) {
			return PrettyPrintString(value, 2);
		}

		/// <summary>
		/// get an output string of internal tensionK for a reinforcement element
		/// </summary>
		/// <param name="tensileCapacityMetric">tension to be displayed (must be in N/m)</param>
		/// <param name="unit">the current document's unit</param>
		/// <returns> formated string of tensionK for reinforcement element</returns>
		public static string TensileCapacityDisplay(double tensileCapacityMetric, UnitSet unit) {
			return PrettyPrintString(unit.Convert(UnitKind.ForcePerLength, tensileCapacityMetric, UnitSystem.Metric)) + (unit.IsMetric() ? " kN/m" : " lb/ft");
		}


		/// <summary>
		/// get an output string of tensile capacity factored by both the factor of safety and FOS type
		/// </summary>
		/// <param name="factoredTCComputational">computed with the factorf of safety</param>
		/// <param name="isFOSDependent">flag to indicate if result is FOS dependent</param>
		/// <param name="unit">current document's unit</param>
		/// <returns>formatted string representing factored tensile capacity</returns>
		public static string FactoredTensileCapacityDisplay(double factoredTCComputational, bool isFOSDependent, UnitSet unit) {
			return PrettyPrintString(factoredTCComputational) + (unit.IsMetric() ? " kN/m" : " lb/ft") + (isFOSDependent ? " / FoS" : String.Empty);
		}

		/// <summary>
		/// helper function to create a unit set
		/// </summary>
		/// <returns>a unit set based on this add in/document</returns>
		public static UnitSet CreateUnitSet() {
			return new UnitSet(Document.Get("Units"));
		}
		#endregion

		#region Calculation Helpers

		/// <summary>
		/// helper function to get the current force orientation based on the force distribution type
		/// </summary>
		/// <param name="forceDistribution">force distribution type of the object</param>
		/// <param name="forceOrientationValue">the force orientation value of the object</param>
		/// <returns>the current force orientation value based on the force distribution</returns>
		public static double GetForceOrientation(ForceDistributionType forceDistribution, double forceOrientationValue) {
			// when the force distribution is not distributed then we return the property value
			if (forceDistribution != ForceDistributionType.Distributed) {
				return forceOrientationValue;
			}

			// the force distribution is distributed, we always return 0 from this function
			return 0.0;
		}

		/// <summary>
		/// helper function to set the orientation of force with input validation
		/// </summary>
		/// <param name="forceDistribution">the current force distribution method of the object</param>
		/// <param name="value">the incoming value for force orientation</param>
		/// <returns>the set value that will be stored in the object (can be notify propert changed)</returns>
		public static double SetForceOrientation(ForceDistributionType forceDistribution, double value) {
			// when force distribution is not distributed, we can have a data input for force orientation
			if (forceDistribution != ForceDistributionType.Distributed) {

				// we clamp the value between 0 and 1 here
				return Math.Max(0.0, Math.Min(1.0, value));
			}

			// we always set the force orientation to 0 when the distribution is distributed
			return 0.0;
		}

		/// <summary>
		/// helper function to calculate the interface angle between reinforcement and soil
		/// </summary>
		/// <param name="pulloutCoefficient">F* pullout coefficient</param>
		/// <param name="internalFrictionAngleDegrees">internal friction angle of the scheme soil</param>
		/// <returns>the interface angle that should exist between reinforcement and soil</returns>
		public static double CalculateInterfaceShearAngleDegrees(double pulloutCoefficient, double internalFrictionAngleDegrees) {
			return Angles.Degrees(Math.Atan(pulloutCoefficient * Math.Tan(Angles.Radians(internalFrictionAngleDegrees))));
		}


		/// <summary>
		/// helper function to reset enum default types
		/// </summary>
		public static void ResetEnumDefaults(object instance) {
			if (instance == null) return;

			var properties = instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
			foreach (var prop in properties) {
				if (prop.PropertyType.IsEnum && prop.CanWrite) {
					try {
						var values = Enum.GetValues(prop.PropertyType);
						if (values.Length > 0) {
							prop.SetValue(instance, values.GetValue(0));
						}
					} catch { /* Silent catch */ }
				}
			}
		}


		#endregion
	}
}
