/*
 * Finds where two line segments cross, using each segment's parametric position. Returns
 * PointF2D.Empty when the segments are parallel or do not meet within both of them.
 */
namespace EltaZo.Libraries.GeometryModel
{
    public static class Intersection
    {
        public static PointF2D Intersect(this Line2D line1, Line2D line2)
        {
            // Cross product of the two directions; zero means the lines are parallel or collinear,
            // so there is no single crossing point.
            float denominator = ((line2.End.Y - line2.Start.Y) * (line1.End.X - line1.Start.X)) - ((line2.End.X - line2.Start.X) * (line1.End.Y - line1.Start.Y));

            if (denominator == 0f)
            {
                return PointF2D.Empty;
            }

            // calculate the distance to intersection point
	        float uA = ((line2.End.X - line2.Start.X) * (line1.Start.Y - line2.Start.Y) - (line2.End.Y - line2.Start.Y) * (line1.Start.X - line2.Start.X)) / denominator;
	        float uB = ((line1.End.X - line1.Start.X) * (line1.Start.Y - line2.Start.Y) - (line1.End.Y - line1.Start.Y) * (line1.Start.X - line2.Start.X)) / denominator;

            // if uA and uB are between 0-1, lines are colliding
            if (uA < 0 || uA > 1 || uB < 0 || uB > 1)
            {
                return PointF2D.Empty;
            }
            
            // Both parameters run from 0 at Start to 1 at End inclusive, so touching endpoints
            // count. For example, (0,0)-(2,2) against (0,2)-(2,0) gives denominator -8, uA and uB
            // 0.5, and the point (1, 1).
            return new PointF2D
            {   X = line1.Start.X + (uA * (line1.End.X - line1.Start.X)),
				Y = line1.Start.Y + (uA * (line1.End.Y - line1.Start.Y))
            };
        }
    }
}
