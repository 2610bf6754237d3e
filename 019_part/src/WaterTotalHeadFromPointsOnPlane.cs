/*
 * Gives the elevation of a plane, treated as water total head, at the current X and Z by solving
 * the plane equation through three user-entered points for Y.
 */
using Ixtador;
using MathNet.Spatial.Euclidean;
using System;
using System.Linq;

[Label("Water Total Head from Points on Plane")]
public class WaterTotalHeadFromPointsOnPlane : ShallowContext
{
    [Label("Coordinates of first coplanar point (Format: x1 y1 z1, Units: m, ft)")]
    public string coordinatesFirstPoint;

    [Label("Coordinates of second coplanar point (Format: x2 y2 z2, Units: m, ft)")]
    public string coordinatesSecondPoint;

    [Label("Coordinates of third coplanar point (Format: x3 y3 z3, Units: m, ft)")]
    public string coordinatesThirdPoint;

    public double Calculate(double time)
    {
        double x,z;

        try
        {
            x = GetParam(DataParamType.eXCoord);
            z = GetParam(DataParamType.eZCoord);
        }
        catch (Exception ex)
        {
            // Any failure reading the coordinates is rethrown as InvalidOperationException, with
            // the original exception kept as the inner exception.
            throw new InvalidOperationException("", ex);
        }

        var firstPoint = Vector3D.Parse(coordinatesFirstPoint);
        var secondPoint = Vector3D.Parse(coordinatesSecondPoint);
        var thirdPoint = Vector3D.Parse(coordinatesThirdPoint);

        var vectorPQ = secondPoint - firstPoint;
        var vectorPR = thirdPoint - firstPoint;

        // If the three points are collinear, the normal is zero and the result is NaN.
        var normalVector = vectorPQ.CrossProduct(vectorPR);

        var a = normalVector.X;
        var b = normalVector.Y;
        var c = normalVector.Z;

        var d = -normalVector.DotProduct(firstPoint);

        // This solves ax + by + cz + d = 0 for y, so a vertical plane (b = 0) divides by zero; for
        // points (0,0,0), (1,0,0) and (0,0,1), the normal is (0,-1,0) and y is 0.
        var y = -(a * x + c * z + d) / b;

        return y;
    }
}
