using System;
using Ixtador;

/// <summary>
/// SeismicColumnForce provides the generalized force system of the column for the calculation of stress distributions due to seismic loads.
/// </summary>
[LabelAttribute("Seismic Column Force")]
public class SeismicColumnForce : ShallowContext
{
    [LabelAttribute("Vertical seismic coefficient (kv)")]
    public double kv;

    [LabelAttribute("Horizontal seismic coefficient (kh)")]
    public double kh
    {
        get { return this._kh; }

        set
        {
            if (value >= 0) { this._kh = value; }
            else { throw new ArgumentOutOfRangeException("value", "Seismic coefficient kh of must be non-negative"); }
        }
    }

    [LabelAttribute("Trend in degrees")]
    public double trend
    {
        get { return this._trend; }

        set
        {
            if (value >= 0 && value < 360) { this._trend = value; }
            else { throw new ArgumentOutOfRangeException("value", "Slope trend must be between 0 and 360 degrees"); }
        }
    }

    
    private double _kh;
    private double _trend;

    private const int XCASE = 0;


    /// <summary>
    /// The default constructor initializes the vertical and horizontal seismic coefficients to zero.
    /// </summary>
    public SeismicColumnForce()
    {
        this.kv = 0;
        this.kh = 0;
    }

    public void Initialize()
    {

    }

    public void CalculateLocalizedForce(Matrix force, Matrix location, double unfactoredColumnWeight, double mobilizedShearDirection)
    {
        force[XCASE, 0] = this.kh * unfactoredColumnWeight * Math.Sin(Angles.Radians(this.trend));
        force[XCASE, 1] = -this.kv * unfactoredColumnWeight;
        force[XCASE, 2] = -this.kh * unfactoredColumnWeight * Math.Cos(Angles.Radians(this.trend));
        
    }
}
