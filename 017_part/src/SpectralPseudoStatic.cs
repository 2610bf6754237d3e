/*
 * Computes a pseudo-static seismic force on one slice from a horizontal coefficient that equals
 * kh0 below bedrock, grows as kh0·(1 + a·(z/ht)^b) between bedrock and height ht, and stays kh0·(1
 * + a) above ht. CalculateLocalizedForce reads the slice geometry through GetParam, has
 * SliceForceCalculator integrate that profile over the slice into a force and a moment about
 * bedrock, and writes the force components and their point of action into the caller's matrices.
 */
using System;
using Ixtador;

[Label("Spectral pseudo static procedure (Karray et al. 2017)")]
public class SpectralPseudoStatic : ShallowContext
{
    private double horizontalCoefficientAtBedrock;
    private double heightAboveBedrock;
    private double coefficientA;
    private double coefficientB;

    [Label("Vertical seismic coefficient (kv)")]
    public double VerticalSeismicCoefficient;

    [Label("Bedrock elevation (y coordinate)")]
    public double BedrockElevation;

    [Label("Horizontal seismic coefficient at bedrock (kh0)")]
    public double HorizontalCoefficientAtBedrock
    {
        get { return horizontalCoefficientAtBedrock; }
        set
        {
            // Only strictly positive values are stored; zero or a negative value throws and keeps
            // the previous value.
            if (value > 0.0)
            {
                horizontalCoefficientAtBedrock = value;
                return;
            }
            throw new Exception(ResourceHelper.GetResourceString("", 58830));
        }
    }

    [Label("Total height above bedrock (ht)")]
    public double HeightAboveBedrock
    {
        get { return heightAboveBedrock; }
        set
        {
            // ht must be strictly positive because the middle-region integrals divide by ht^b.
            if (value > 0.0)
            {
                heightAboveBedrock = value;
                return;
            }
            throw new Exception(ResourceHelper.GetResourceString("", 63582));
        }
    }

    [Label("Coefficient a")]
    public double coef_a
    {
        get { return coefficientA; }
        set
        {
            // Zero is accepted for a and b; a = 0 makes the coefficient a constant kh0 at every
            // height.
            if (value < 0.0)
            {
                throw new Exception(ResourceHelper.GetResourceString("", 63726));
            }
            coefficientA = value;
        }
    }

    [Label("Coefficient b")]
    public double coef_b
    {
        get { return coefficientB; }
        set
        {
            if (value < 0.0)
            {
                throw new Exception(ResourceHelper.GetResourceString("", 58278));
            }
            coefficientB = value;
        }
    }

    public SpectralPseudoStatic()
    {
        VerticalSeismicCoefficient = 0.0;
        // Defaults go through the setters, so they pass the same checks as user input.
        coef_a = 2.0;
        coef_b = 2.0;
    }

    public void Initialize()
    {
    }

    public void CalculateLocalizedForce(Matrix force, Matrix location, double unfactoredColumnWeight, double mobilizedShearDirection)
    {
        double num;
        double yCoord;
        try
        {
            // The value read with eSliceMidHeight is passed on as the slice's height and eYCoord
            // as its base elevation; a failure reading either becomes one generic exception.
            num = GetParam(DataParamType.eSliceMidHeight);
            yCoord = GetParam(DataParamType.eYCoord);
        }
        catch (Exception)
        {
            throw new Exception(ResourceHelper.GetResourceString("", 58018));
        }

        SliceForceCalculator.SliceResult force2 = SliceForceCalculator.ComputeSliceResult(num, yCoord, BedrockElevation, HeightAboveBedrock, HorizontalCoefficientAtBedrock, unfactoredColumnWeight, coef_a, coef_b);
        // Moment over force is the lever arm above bedrock; adding the bedrock elevation turns it
        // into an absolute y coordinate.
        double num2 = force2.ResultantMoment / force2.ResultantForce;
        location[0, 1] = num2 + BedrockElevation;
        // The horizontal magnitude is split between columns 0 and 2 by the mobilized shear
        // direction, while column 1 uses kv times the whole weight, independent of the height
        // profile.
        force[0, 0] = 0.0 - force2.ResultantForce * Math.Sin(mobilizedShearDirection);
        force[0, 2] = 0.0 - force2.ResultantForce * Math.Cos(mobilizedShearDirection);
        force[0, 1] = 0.0 - VerticalSeismicCoefficient * unfactoredColumnWeight;
    }

    internal static class SliceForceCalculator
    {
        public static SliceResult ComputeSliceResult(double sliceHeight, double yCoordinate, double bedrockElevation, double totalHeight, double horizontalCoefficient, double columnWeight, double coefficientA, double coefficientB)
        {
            // Heights are measured from bedrock; unit weight is weight per unit height, taken as
            // uniform over the slice.
            double bottom = yCoordinate - bedrockElevation;
            double top = bottom + sliceHeight;
            double unitWeight = columnWeight / sliceHeight;

            double upperForce;
            double upperMoment;
            // Each region clips the slice to its own band and integrates kh(z)·unitWeight for
            // force and z·kh(z)·unitWeight for moment; a band the slice misses adds zero.
            if (top <= totalHeight)
            {
                upperForce = 0.0;
                upperMoment = 0.0;
            }
            else
            {
                double start = Math.Max(totalHeight, bottom);
                double end = top;
                upperForce = (1.0 + coefficientA) * horizontalCoefficient * unitWeight * (end - start);
                upperMoment = 0.5 * (1.0 + coefficientA) * horizontalCoefficient * unitWeight * (end * end - start * start);
            }

            double middleForce;
            double middleMoment;
            if (bottom >= totalHeight || top <= 0.0)
            {
                middleForce = 0.0;
                middleMoment = 0.0;
            }
            else
            {
                double start = Math.Max(0.0, bottom);
                double end = Math.Min(totalHeight, top);
                // Integral of 1 + a(z/ht)^b over the band; kh0 = 0.1, unitWeight = 20, a = b = 2,
                // ht = 10 over 0..10 gives 2·(10 + 2/3/100·1000) ≈ 33.3.
                middleForce = horizontalCoefficient * unitWeight * (end - start + coefficientA / (1.0 + coefficientB) / Math.Pow(totalHeight, coefficientB) * (Math.Pow(end, 1.0 + coefficientB) - Math.Pow(start, 1.0 + coefficientB)));
                middleMoment = 0.5 * horizontalCoefficient * unitWeight * (end * end - start * start + 2.0 * coefficientA / (2.0 + coefficientB) / Math.Pow(totalHeight, coefficientB) * (Math.Pow(end, 2.0 + coefficientB) - Math.Pow(start, 2.0 + coefficientB)));
            }

            double lowerForce;
            double lowerMoment;
            if (bottom >= 0.0)
            {
                lowerForce = 0.0;
                lowerMoment = 0.0;
            }
            else
            {
                // Below bedrock the coefficient is plain kh0; bottom -4, top -1, kh0 0.1,
                // unitWeight 10 give force 3 and moment -7.5, a lever arm of -2.5 at the slice
                // midpoint.
                double start = bottom;
                double end = Math.Min(0.0, top);
                lowerForce = horizontalCoefficient * unitWeight * (end - start);
                lowerMoment = 0.5 * horizontalCoefficient * unitWeight * (end * end - start * start);
            }

            return new SliceResult
            {
                ResultantForce = upperForce + middleForce + lowerForce,
                ResultantMoment = upperMoment + middleMoment + lowerMoment
            };
        }

        public class SliceResult
        {
            public double ResultantForce { get; set; }
            public double ResultantMoment { get; set; }
        }
    }
}
