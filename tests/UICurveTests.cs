/*
 * Checks UICurve, a cubic Bezier from a start to an end anchor with two control anchors: points
 * along it, moving objects onto it by x or y, an unset anchor, and what Start does to the
 * LineRenderer.
 */
using Assistant;
using UnityEngine;
using Xunit;

public class UICurveTests
{
    /// <summary>
    /// Returns a new transform at (x, y, 0), used as an anchor or as an object to move.
    /// </summary>
    static Transform Anchor(float x, float y)
    {
        GameObject go = new GameObject("Anchor");
        go.transform.position = new Vector3(x, y, 0f);
        return go.transform;
    }

    static UICurve Curve()
    {
        UICurve curve = new GameObject("Curve").AddComponent<UICurve>();
        curve.currentCamera = new GameObject("Camera").AddComponent<Camera>();
        return curve;
    }

    [Fact]
    public void PointsLieOnTheCubicThroughTheAnchorsAndObjectsAreMovedOntoIt()
    {
        UICurve curve = Curve();
        curve.gameObject.AddComponent<LineRenderer>();
        curve.currentCamera.transform.position = new Vector3(1f, 1f, -10f);
        curve.SetParameter(Anchor(0f, 0f), Anchor(3f, 2f), Anchor(0f, 2f), Anchor(3f, 0f));
        // In play mode Start removes the LineRenderer.
        curve.gameObject.BroadcastMessage("Start");
        Assert.Null(curve.GetComponent<LineRenderer>());

        // The cubic Bezier at t = 0.5 is (p0 + 3 p1 + 3 p2 + p3) / 8.
        Vector3 middle = curve.GetPointAtTime(0.5f);
        // Start (0,0), end (3,2), controls (0,2) and (3,0): x = (0 + 0 + 9 + 3) / 8 = 1.5 and y =
        // (0 + 6 + 0 + 2) / 8 = 1.
        Assert.Equal(1.5f, middle.x, 3);
        Assert.Equal(1f, middle.y, 3);

        Transform onX = Anchor(1.5f, 5f);
        // The curve passes (1.5, 1), so an object at x 1.5 is moved to height 1, and one at height
        // 1 to x 1.5.
        curve.SetPointAtX(onX);
        Assert.Equal(1f, onX.position.y, 2);
        Transform onY = Anchor(-4f, 1f);
        curve.SetPointAtY(onY);
        Assert.Equal(1.5f, onY.position.x, 2);
    }

    [Fact]
    public void EvenlySpacedAnchorsGiveTheMiddleOfTheSegment()
    {
        UICurve curve = Curve();
        curve.SetParameter(Anchor(0f, 0f), Anchor(3f, 0f), Anchor(1f, 0f), Anchor(2f, 0f));

        // Controls at 1 and 2 between ends 0 and 3 make an even straight line: (0 + 3 + 6 + 3) / 8
        // = 1.5, and t = 1 gives the end anchor at 3.
        Vector3 middle = curve.GetPointAtTime(0.5f);
        Assert.Equal(1.5f, middle.x, 3);
        Assert.Equal(3f, curve.GetPointAtTime(1f).x, 3);
    }

    [Fact]
    public void WithAReferenceMissingNothingIsComputed()
    {
        UICurve curve = Curve();
        RuntimeHelper.FieldValue(curve, "start_pos", Anchor(0f, 0f));
        RuntimeHelper.FieldValue(curve, "end_pos", Anchor(3f, 0f));
        curve.p3 = Anchor(1f, 0f);

        // One of the four anchors is left unset, so CanUse is false and GetPointAtTime returns
        // zero without computing.
        Assert.False(curve.CanUse());
        Assert.Equal(Vector3.zero, curve.GetPointAtTime(0.5f));
    }

    [Fact]
    public void SetPointAtYMovesOnlyObjectsBetweenTheEndHeights()
    {
        UICurve curve = Curve();
        curve.SetParameter(Anchor(0f, 0f), Anchor(2f, 2f), Anchor(0f, 1f), Anchor(2f, 1f));
        Transform above = Anchor(5f, 3f);

        // The end anchors sit at heights 0 and 2, so an object at height 3 keeps its position.
        curve.SetPointAtY(above);
        Assert.Equal(new Vector3(5f, 3f, 0f), above.position);
    }

    [Fact]
    public void TheLineRendererStaysInTheEditor()
    {
        UICurve curve = Curve();
        LineRenderer line = curve.gameObject.AddComponent<LineRenderer>();
        // Outside play mode Start keeps the LineRenderer and leaves it enabled.
        Application.isPlaying = false;
        try
        {
            curve.gameObject.BroadcastMessage("Start");
        }
        finally
        {
            Application.isPlaying = true;
        }
        Assert.Same(line, curve.GetComponent<LineRenderer>());
        Assert.True(line.enabled);
    }
}
