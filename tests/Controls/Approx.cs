using UnityEngine;
using Xunit;

/// <summary>Comparisons of engine values within a small tolerance (frames and float maths round).</summary>
static class Approx
{
    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
    }

    public static void Near(Color expected, Color actual)
    {
        string text = actual.r + "," + actual.g + "," + actual.b;
        Assert.True(Mathf.Abs(expected.r - actual.r) + Mathf.Abs(expected.g - actual.g) + Mathf.Abs(expected.b - actual.b) < 0.3f, "got " + text);
    }
}
