/*
 * Triangulates a concave L-shaped polygon in both windings, and also checks too few points. Area
 * is the signed triangle area from the 2D cross product, negative for clockwise corners in a y-up
 * plane.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GeometryTests
{
    private static float Area(Vector2 a, Vector2 b, Vector2 c)
    {
        return ((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2f;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AConcavePolygonBecomesClockwiseTrianglesCoveringIt(bool clockwiseInput)
    {
        // An L shape of area 3; its notch at (1,1) must not be cut across.
        var points = new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) };
        if (clockwiseInput)
        {
            points = points.Reverse().ToArray();
        }

        int[] indices = new Triangulator(points).Triangulate();

        // Six vertices give four triangles, so twelve indices. The unit square above and to the
        // right of (1, 1) is the notch, so no triangle's centre may lie in it.
        Assert.Equal(12, indices.Length);
        float total = 0f;
        for (int i = 0; i < indices.Length; i += 3)
        {
            float area = Area(points[indices[i]], points[indices[i + 1]], points[indices[i + 2]]);
            Assert.True(area < 0f);
            Vector2 centre = (points[indices[i]] + points[indices[i + 1]] + points[indices[i + 2]]) / 3f;
            Assert.False(centre.x > 1f && centre.y > 1f);
            total -= area;
        }
        Assert.Equal(3f, total, 4);
    }

    [Fact]
    public void FewerThanThreePointsGiveNoTriangles()
    {
        Assert.Empty(new Triangulator(new[] { Vector2.zero, Vector2.one }).Triangulate());
    }
}
