/*
 * Computes a stress that ramps linearly from zero at StartTime to coefficient times unit weight at
 * EndTime, holding flat outside that window.
 */
using Ixtador;

[Label("Linear Pseudo-Static Stress")]
public class LinearPseudoStatic : ShallowContext
{
	[Label("Acceleration Coefficient")]
	public double coefficient;
	/*Time Prameters*/
	[Label("Start Time (day)")]
	public double StartTime;
	[Label("End Time (day)")]
	public double EndTime;

	[Label("Unit Weight (used in graph)")]
	public double graphUnitWeight;

	public double Calculate(double time)
	{
		double unitWeight;
		try
		{
			unitWeight = GetParam(DataParamType.eUnitWeight);
		}
		catch
		{
			// Any failure reading the unit weight parameter falls back to graphUnitWeight.
			unitWeight = graphUnitWeight;
		}

		// Converts seconds to days, so 432000 seconds becomes day 5.
		double ixtador_time = time/86400;
		if (ixtador_time < StartTime) ixtador_time = StartTime;
		if (ixtador_time > EndTime) ixtador_time = EndTime;

		return coefficient * unitWeight*(ixtador_time-StartTime) / (EndTime - StartTime);
	}
}
