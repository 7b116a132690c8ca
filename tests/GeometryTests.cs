/*
 * Checks the value types of the geometry model, covering boxes, lines, points and sizes. The tests
 * go through their arithmetic, rotation, mirroring and intersection, and the NaN-filled Empty
 * values.
 */
using EltaZo.Libraries.GeometryModel;
using Xunit;

namespace EltaZo.Tests;

public class GeometryTests
{
    /// <summary>
    /// Trigonometric results are compared to four decimal places instead of exactly.
    /// </summary>
    private static void Near(PointF2D expected, PointF2D actual)
    {
        Assert.Equal(expected.X, actual.X, 4);
        Assert.Equal(expected.Y, actual.Y, 4);
    }

    [Fact]
    public void BoxesContainIntersectCombineRotateAndInflate()
    {
        var box = new Box2D(0, 0, 10, 5);
        // Contains includes the edges, and (10, 5) is the far corner.
        Assert.True(box.Contains(new PointF2D(10, 5)));
        Assert.False(box.Contains(new PointF2D(10.1f, 5)));
        Assert.True(box.Contains(3, 4));
        Assert.Equal(new PointF2D(5, 5), box.TopCenter);

        // Boxes that only touch at a corner intersect; a 0.5 gap, or a box spanning y −4 to −1,
        // does not.
        Assert.True(box.Intersects(new Box2D(10, 5, 3, 3)));
        Assert.False(box.Intersects(new Box2D(10.5f, 0, 3, 3)));
        Assert.False(box.Intersects(new Box2D(0, -4, 3, 3)));

        // The result spans x 0 to 16 and y −1 to 5.
        Assert.Equal(new Box2D(0, -1, 16, 6), box.Combine(new Box2D(15, -1, 1, 3)));
        // Inflate grows width and height by the given amounts and keeps the position.
        Assert.Equal(new Box2D(0, 0, 12, 8), box.Inflate(2, 3));
        Assert.Equal(new Box2D(2, 2, 10, 5), box.Move(new SizeF2D(2, 2)));
        // Multiplying scales position and size alike.
        Assert.Equal(new Box2D(4, 6, 20, 10), new Box2D(2, 3, 10, 5) * 2);

        // A quarter turn about the origin turns the 2 by 1 box into a 1 by 2 box at x −1.
        var rotated = box.Rotate((float)(Math.PI / 2), new Box2D(0, 0, 2, 1), PointF2D.Zero);
        Near(new PointF2D(-1, 0), rotated.Position);
        Near(new PointF2D(1, 2), new PointF2D(rotated.Width, rotated.Height));
    }

    [Fact]
    public void EmptyBoxesSpreadNaN()
    {
        // Combining with Empty yields NaN coordinates instead of ignoring the empty box.
        var combined = new Box2D(0, 0, 1, 1).Combine(Box2D.Empty);
        Assert.True(float.IsNaN(combined.X));
        Assert.False(Box2D.Empty.Contains(PointF2D.Zero));
        // Equality is exact, with no tolerance.
        Assert.NotEqual(new Box2D(0, 0, 1, 1), new Box2D(0, 0, 1, 1.01f));
    }

    [Fact]
    public void LinesMoveMirrorRotateAndMeasure()
    {
        var line = new Line2D(3, 0, 4, 1);
        Assert.Equal(new Line2D(4, 2, 5, 3), line.Move(new SizeF2D(1, 2)));
        // Mirroring at 5 maps x to 10 − x, so 3 becomes 7 and 4 becomes 6.
        Assert.Equal(new Line2D(7, 0, 6, 1), line.MirrorAt(5));

        var rotated = new Line2D(1, 1, 3, 1).RotateTo(Math.PI / 2);
        // RotateTo keeps the start point and turns the end about it.
        Near(new PointF2D(1, 1), rotated.Start);
        Near(new PointF2D(1, -1), rotated.End);
        var sloped = new Line2D(1, 1, 4, 3);
        Near(sloped.End, sloped.RotateTo(sloped.Angle).End);

        Assert.Equal(5, new Line2D(0, 0, 3, 4).Length, 4);
        // A line whose end lies at y −1 has the positive angle π/4, so angles grow as y falls.
        Assert.Equal(Math.PI / 4, new Line2D(0, 0, 1, -1).Angle, 4);
        Assert.Equal(-Math.PI / 4, new Line2D(0, 0, -1, -1).Angle, 4);
    }

    [Fact]
    public void SegmentsIntersectOnlyWithinTheirEnds()
    {
        Near(new PointF2D(1, 1), new Line2D(0, 0, 2, 2).Intersect(new Line2D(0, 2, 2, 0)));
        // Parallel lines have no intersection.
        Assert.True(float.IsNaN(new Line2D(0, 0, 2, 2).Intersect(new Line2D(0, 1, 2, 3)).X));
        // The lines would meet at (2, 2), beyond the end of the first segment, so the result is
        // NaN.
        Assert.True(float.IsNaN(new Line2D(0, 0, 1, 1).Intersect(new Line2D(0, 4, 4, 0)).X));
    }

    [Fact]
    public void PointsAndSizesCalculate()
    {
        var point = new PointF2D(3, 4);
        Assert.Equal(5, point.Distance(PointF2D.Zero), 4);
        // A quarter turn about the origin maps (3, 4) to (−4, 3).
        Near(new PointF2D(-4, 3), PointF2D.Rotate(point, PointF2D.Zero, Math.PI / 2));
        Assert.Equal(new PointF2D(7, 4), PointF2D.MirrorAt(point, 5));
        Assert.Equal(new PointF2D(4, 6), point + new SizeF2D(1, 2));
        // Subtracting one point from another gives a size.
        Assert.Equal(new SizeF2D(2, 2), point - new PointF2D(1, 2));
        Assert.Equal(new PointF2D(6, 8), point * 2);
        Assert.True(PointF2D.Empty == PointF2D.Empty);

        var size = new SizeF2D(6, 8);
        Assert.Equal(10, size.Diagonal, 4);
        Assert.True(new SizeF2D(3, 4) == size / 2);
        Assert.True(new SizeF2D(-2, 8) == new SizeF2D(2, 8).MirrorAt(0));
        Assert.True(new SizeF2D(7, 9) == size + new SizeF2D(1, 1));
        Assert.True(SizeF2D.Empty == SizeF2D.Empty);
        Assert.False(SizeF2D.Empty != SizeF2D.Empty);
        // Empty and Zero are distinct values.
        Assert.True(SizeF2D.Empty != SizeF2D.Zero);

        var scaled = new Size2D(2, 3) * 3;
        Assert.Equal((6, 9), (scaled.X, scaled.Y));
        var moved = new Point2D(5, 5) - new Size2D(2, 3);
        Assert.Equal((3, 2), (moved.X, moved.Y));
        // 2 × 5 − 3 = 7.
        Assert.Equal(7, 3f.MirrorAt(5));
    }
}
