/*
 * Evaluates a cubic curve from four control points and solves it for one coordinate given the
 * other. Coefficients are cached, and every public evaluation first calls CheckChg to refresh
 * them, so the point fields can be assigned directly between calls. Both solvers run Newton's
 * method on the curve parameter t, starting from 0.6.
 */
using UnityEngine;

/// <summary>
/// Cubic Bezier curve in polynomial form A t³ + B t² + C t + p0; coefficients are recomputed lazily
/// whenever a control point changes. p1 is an offset from p0 and p2 an offset from p3, as UICurve
/// passes them, so SetParam works with p0 + p1 and p3 + p2.
/// </summary>
internal class Bezier3
{
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;

    private float Ax, Ay, Az, Bx, By, Bz, Cx, Cy, Cz;
    private Vector3 b0 = Vector3.zero, b1 = Vector3.zero, b2 = Vector3.zero, b3 = Vector3.zero;

    public Bezier3(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        Set(v0, v1, v2, v3);
    }

    public void Set(Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
    {
        p0 = v0;
        p1 = v1;
        p2 = v2;
        p3 = v3;
        CheckChg();
    }

    public Vector3 Get(float t)
    {
        CheckChg();

        float t2 = t * t;
        float t3 = t * t * t;

        float x = Ax * t3 + Bx * t2 + Cx * t + p0.x;
        float y = Ay * t3 + By * t2 + Cy * t + p0.y;
        float z = Az * t3 + Bz * t2 + Cz * t + p0.z;

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Newton steps move t toward the y target until it is within tolerance or max_count steps have
    /// run. The method then returns x at the last t even if it has not converged, and t is not
    /// clamped to 0..1.
    /// </summary>
    public float GetXFromY(float target_y, float tolerance, int max_count = 500)
    {
        CheckChg();

        float x = 0.6f;
        float y = GetY(x);
        int count = 0;

        while (Mathf.Abs(y - target_y) > tolerance)
        {
            if (count >= max_count)
                break;
            ++count;

            x -= (y - target_y) / GetYDer(x);
            y = GetY(x);
        }

        return GetX(x);
    }

    /// <summary>
    /// Mirrors GetXFromY with the axes swapped; here the local y holds the current x value.
    /// </summary>
    public float GetYFromX(float target_x, float tolerance, int max_count = 500)
    {
        CheckChg();

        float x = 0.6f;
        float y = GetX(x);
        int count = 0;

        while (Mathf.Abs(y - target_x) > tolerance)
        {
            if (count >= max_count)
                break;
            ++count;

            x -= (y - target_x) / GetXDer(x);
            y = GetX(x);
        }

        return GetY(x);
    }


    private float GetX(float t)
    {
        return Ax * t * t * t + Bx * t * t + Cx * t + p0.x;
    }

    private float GetXDer(float t)
    {
        return Ax * t * t * 3f + Bx * t * 2f + Cx;
    }

    private float GetY(float t)
    {
        return Ay * t * t * t + By * t * t + Cy * t + p0.y;
    }

    private float GetYDer(float t)
    {
        return Ay * t * t * 3 + By * t * 2 + Cy;
    }

    /// <summary>
    /// Uses absolute control points P1 = p0 + p1 and P2 = p3 + p2: C = 3(P1 - p0), B = 3(P2 - P1) -
    /// C, A = p3 - p0 - C - B. Example on x with p0 0, p1 0.5, p2 -0.5, p3 1: C is 1.5, B is -1.5,
    /// A is 1, so x(0.5) = 0.125 - 0.375 + 0.75 = 0.5.
    /// </summary>
    public void SetParam()
    {
        Cx = 3f * (p0.x + p1.x - p0.x);
        Bx = 3f * (p3.x + p2.x - (p0.x + p1.x)) - Cx;
        Ax = p3.x - p0.x - Cx - Bx;

        Cy = 3f * (p0.y + p1.y - p0.y);
        By = 3f * (p3.y + p2.y - (p0.y + p1.y)) - Cy;
        Ay = p3.y - p0.y - Cy - By;

        Cz = 3f * (p0.z + p1.z - p0.z);
        Bz = 3f * (p3.z + p2.z - (p0.z + p1.z)) - Cz;
        Az = p3.z - p0.z - Cz - Bz;
    }

    /// <summary>
    /// Compares with the points seen at the last refresh. The cache starts at zero, which matches
    /// the zero coefficients of an all-zero curve.
    /// </summary>
    public void CheckChg()
    {
        if (p0 != b0 || p1 != b1 || p2 != b2 || p3 != b3)
        {
            SetParam();
            b0 = p0;
            b1 = p1;
            b2 = p2;
            b3 = p3;
        }
    }
}
