using UnityEngine;
using Xunit;

public class UICurveTests
{
    static Transform Anchor(float x, float y)
    {
        GameObject go = new GameObject("Anchor");
        go.transform.position = new Vector3(x, y, 0f);
        return go.transform;
    }

    [Fact]
    public void EvenlySpacedAnchorsGiveTheMiddleOfTheSegment()
    {
        UICurve curve = new GameObject("Curve").AddComponent<UICurve>();
        curve.currentCamera = new GameObject("Camera").AddComponent<Camera>();
        curve.SetParameter(Anchor(0f, 0f), Anchor(3f, 0f), Anchor(1f, 0f), Anchor(2f, 0f));

        Vector3 middle = curve.GetPointAtTime(0.5f);
        Assert.Equal(1.5f, middle.x, 3);
        Assert.Equal(3f, curve.GetPointAtTime(1f).x, 3);
    }
}
