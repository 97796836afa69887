/*
 * Static 2D geometry helpers built on WPF Point, Vector and PathGeometry: distance, slope, polygon
 * winding, line-circle and segment intersection, a QuickHull convex hull, and binary reading and
 * writing of path geometries. QuickHull and QuickHullFromBounds take the leftmost and rightmost
 * points as the first hull edge, split the other points with isLeft, and pass each side to the
 * recursive FindHull, which inserts points into one hull list shared by ref. The finished list
 * becomes a single closed PathFigure holding one PolyLineSegment. WritePathGeometry and
 * ReadPathGeometry share one field order per segment, marked by a type-name string, so a change to
 * one must be made in the other too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.IO;

namespace Zaldazo.Utilities
{
    public static class GeoTrigHelper
    {
        /// <summary>
        /// Assumes two 2D vectors with cartesian coords
        /// </summary>
        public static double Distance(Point a, Point b)
        {
            // Euclidean distance, for example (0,0) and (3,4) give sqrt(9 + 16) = 5.
            return Math.Sqrt(Math.Pow(a.X - b.X, 2) + Math.Pow(a.Y - b.Y, 2));
        }
        public static double Slope(Point a, Point b)
        {
            // Both differences use the same order, so swapping a and b gives the same result;
            // (1,1) and (3,5) give (1-5)/(1-3) = 2. Equal X values give an infinite slope under
            // double division, or NaN when the points coincide.
            return (a.Y - b.Y) / (a.X - b.X);
        }
        /// <summary>
        /// Winding test on a polygon given as a vertex list without a repeated closing vertex; the
        /// closing edge from the last point back to the first is added inside the loop.
        /// </summary>
        public static bool IsClockwise(List<Point> points)
        {
            // The sum of (x2-x1)(y2+y1) over every edge is minus twice the signed area. For
            // (0,0),(0,1),(1,1),(1,0) only the edge (0,1)->(1,1) adds anything, (1)(2) = 2, so the
            // sum is 2 and the result is true: clockwise when Y grows upward, counter-clockwise as
            // seen on a Y-down screen.
            double sum = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (i + 1 < points.Count)
                {
                    sum = sum + (points[i + 1].X - points[i].X) * (points[1 + i].Y + points[i].Y);
                }
                else
                {
                    // For the last vertex the next vertex wraps to index 0. With one or two points
                    // the edges cancel and the sum is 0.
                    sum = sum + (points[0].X - points[i].X) * (points[0].Y + points[i].Y);
                }
            }
            // A zero sum, from an empty, collinear or zero-area list, returns false.
            if ((sum > 0.0)) return true;
            return false;
        }
        /* Line: y = mx + b, h & k = point center, r = radius 
         *  */
        public static List<Point> LineCircleIntersection(double m, double b, double r, double h, double k)
        {
            // Quadratic: ax^2 + bx + c = 0
            double a = Math.Pow(m, 2) + 1;
            // From substituting y = mx + b into (x-h)^2 + (y-k)^2 = r^2, which gives (m^2+1)x^2 +
            // (-2h + 2m(b-k))x + h^2 + (b-k)^2 - r^2 = 0. The name _b keeps the quadratic
            // coefficient apart from the line intercept b.
            double _b = -2 * h + 2 * m * (b - k);
            double c = Math.Pow(h, 2) + Math.Pow(b - k, 2) - Math.Pow(r, 2);

            double discriminant = Math.Pow(_b, 2) - 4 * a * c;
            // A negative discriminant means the line misses the circle, and the result is null
            // rather than an empty list, so callers must check for null. Vertical lines cannot be
            // passed, because the line is given by its slope.
            if (discriminant < 0) return null;

            // Will give two roots
            double x1 = (-1 * _b + Math.Sqrt(Math.Pow(_b, 2) - 4 * a * c)) / (2 * a);
            double x2 = (-1 * _b - Math.Sqrt(Math.Pow(_b, 2) - 4 * a * c)) / (2 * a);
            // Each root is put back into the line equation to get its Y.
            double y1 = x1 * m + b;
            double y2 = x2 * m + b;
            List<Point> Intersections = new List<Point>();
            Intersections.Add(new Point(x1, y1));
            // A discriminant within 0.01 of zero counts as a tangent and returns only the first
            // root. For m = 0, b = 1, r = 1, h = k = 0: a = 1, _b = 0, c = 0, so the discriminant
            // is 0 and the result is [(0,1)]. With b = 0 instead, c = -1 and the discriminant is
            // 4, giving (1,0) and (-1,0).
            if (discriminant > -0.01 && discriminant < 0.01) return Intersections;
            Intersections.Add(new Point(x2, y2));
            return Intersections;
        }
        public static double VAdjustedSlopeAngle(Point a, Point b)
        {
            // Math.Atan returns radians in (-pi/2, pi/2); an infinite slope gives pi/2.
            double angle = Math.Atan(GeoTrigHelper.Slope(a, b));
            double absAngle = Math.Abs(angle);
            // True when angle is non-negative, or negative by less than about 0.005, so the angle
            // is equal to its absolute value. The result is the angle from vertical in degrees,
            // with the sign of the slope: slope 1 gives 90 - 45 = 45, slope -1 gives -(90 - 45) =
            // -45, slope 0 gives 90, and a vertical pair gives 0.
            if (angle + 0.01 > absAngle && angle - 0.01 < absAngle)
            {
                return 90 - (angle * 180 / Math.PI);
            }
            else
            {
                return (-1 * (90 - (absAngle * 180 / Math.PI)));
            }
        }

        /// <summary>
        /// Convex hull of the corners of every rectangle, using the same seed-and-split steps as
        /// QuickHull. The list must hold at least one Rect, because Bounds[0] is read first.
        /// </summary>
        public static PathGeometry QuickHullFromBounds(List<Rect> Bounds)
        {
            PathGeometry geo = new PathGeometry();
            PathFigure figure = new PathFigure();
            PolyLineSegment segment = new PolyLineSegment();
            List<Point> Points = new List<Point>();
            List<Point> hull = new List<Point>();
            Point min = Bounds[0].TopLeft;
            Point max = Bounds[0].TopLeft;
            for (int i = 0; i < Bounds.Count; i++)
            {
                // The <= lets a later rectangle with the same Left win, and min is always that
                // rectangle's TopLeft corner.
                if (Bounds[i].Left <= min.X)
                {
                    min = Bounds[i].TopLeft;
                }
                Points.Add(Bounds[i].TopLeft);
                Points.Add(Bounds[i].TopRight);
                Points.Add(Bounds[i].BottomLeft);
                // The rightmost rectangle supplies its BottomRight corner as max; with ties the
                // later rectangle wins.
                if (Bounds[i].Right >= max.X)
                {
                    max = Bounds[i].BottomRight;
                }
                Points.Add(Bounds[i].BottomRight);
            }
            // The seeds are already on the hull, so they are taken out of the candidates; Remove
            // drops only the first equal point.
            Points.Remove(min);
            Points.Remove(max);
            hull.Add(min);
            hull.Add(max);
            List<Point> left = new List<Point>();
            List<Point> right = new List<Point>();

            foreach (Point p in Points)
            {
                // The split is by side of the directed line min->max, and points on the line go to
                // the left list.
                if (isLeft(min, max, p))
                    left.Add(p);
                else
                    right.Add(p);
            }
            // The left side is processed against edge min->max and the right side against
            // max->min. FindHull uses the order of a and b in hull to decide where a new point
            // goes: it is placed between them, or appended after the last point when b is the
            // wrap-around back to min.
            FindHull(left, min, max, ref hull);
            FindHull(right, max, min, ref hull);
            // The first hull point becomes the figure start and the rest become the polyline;
            // IsClosed draws the last edge back to the start, so no closing point is stored.
            figure.StartPoint = hull[0];
            hull.RemoveAt(0);
            segment.Points = new PointCollection(hull);
            figure.IsClosed = true;
            figure.Segments.Add(segment);
            geo.Figures.Add(figure);
            return geo;
        }

        /// <summary>
        /// QuickHull on raw points: the leftmost and rightmost points seed the hull, and the rest
        /// are split by side of the line between them. Points must hold at least one point.
        /// </summary>
        public static PathGeometry QuickHull(List<Point> Points)
        {
            PathGeometry geo = new PathGeometry();
            PathFigure figure = new PathFigure();
            PolyLineSegment segment = new PolyLineSegment();
            List<Point> candidates = new List<Point>();
            List<Point> hull = new List<Point>();
            Point min = Points[0]; 
            Point max = Points[0];
            // The first point is entered in candidates before the loop, because the loop starts at
            // index 1.
            candidates.Add(Points[0]);
            for (int i = 1; i < Points.Count; i++)
            {
                // Later points with an equal X replace min, and the same is true for max; a point
                // that ends as min or max is removed from candidates below.
                if (Points[i].X <= min.X)
                {
                    min = Points[i];
                    candidates.Add(Points[i]);
                }
                else if (Points[i].X >= max.X)
                    max = Points[i];
                candidates.Add(Points[i]);
            }
            candidates.Remove(min);
            candidates.Remove(max);
            hull.Add(min);
            hull.Add(max);
            List<Point> left = new List<Point>();
            List<Point> right = new List<Point>();

            foreach (Point p in candidates)
            {
                if (isLeft(min, max, p))
                    left.Add(p);
                else
                    right.Add(p);
            }
            // Each side is handed to FindHull with an edge direction that fits how it inserts
            // points into hull.
            FindHull(left, min, max, ref hull);
            FindHull(right, max, min, ref hull);
            figure.StartPoint = hull[0];
            hull.RemoveAt(0);
            segment.Points = new PointCollection(hull);
            figure.IsClosed = true;
            figure.Segments.Add(segment);
            geo.Figures.Add(figure);
            return geo;
        }

        /// <summary>
        /// Recursive QuickHull step: it finds the point in subList farthest from the line a-b,
        /// inserts it into hull between a and b, drops the points inside triangle a, endPoint, b,
        /// and recurses on the two new edges a-endPoint and endPoint-b. Both a and b must already
        /// be in hull.
        /// </summary>
        public static void FindHull(List<Point> subList, Point a, Point b, ref List<Point> hull)
        {
           
            // An empty side adds nothing, which ends the recursion.
            if (subList.Count == 0)
            {
                return;
            }
            // Starting at -1 makes sure a point is picked even when every area is 0.
            double max = -1;
            Point endPoint = subList[0];
            foreach (Point p in subList)
            {
                // The absolute cross product (p-b) x (a-b) is twice the area of triangle a, b, p,
                // and so grows with p's distance from the line a-b. For a = (0,0), b = (4,0), p =
                // (2,3): (2-4)(0) - (0-4)(3) = 12, twice the area of 6.
                double trianlgeArea = Math.Abs((p.X - b.X) * (a.Y - b.Y) - (a.X - b.X) * (p.Y - b.Y));
                // With >= a later point of equal area replaces an earlier one.
                if (trianlgeArea >= max)
                {
                    max = trianlgeArea;
                    endPoint = p;
                }
            }
            // All remaining points lie on the line a-b, so none of them adds a hull vertex.
            if (max <= 0)
            {
                return;
            }
            // Hull is searched by Point value. When b comes after a, the new vertex goes right
            // after a; when b comes before a, as when the edge wraps from the last vertex back to
            // min, the vertex is appended at the end.
            int indexOfA = hull.IndexOf(a);
            if (hull.IndexOf(b) < indexOfA)
            {
                hull.Add(endPoint);
            }
            else
            {
                hull.Insert(indexOfA + 1, endPoint);
            }
            List<Point> newList = new List<Point>();

            //* Keep only the points outside the triangle formed by a, b and endPoint
            Vector vAB = new System.Windows.Vector(endPoint.X, endPoint.Y) - new System.Windows.Vector(a.X, a.Y);
            // These edge vectors from a span the triangle, with vAB toward endPoint and vAC toward
            // b.
            Vector vAC = new System.Windows.Vector(b.X, b.Y) - new System.Windows.Vector(a.X, a.Y);
            foreach (Point p in subList)
            {
                // Barycentric coordinates of p: u along a->endPoint and v along a->b. The point is
                // inside or on the triangle when u >= 0, v >= 0 and u + v <= 1; endPoint itself
                // gives u = 1, v = 0 and is dropped as well.
                Vector vAP = new System.Windows.Vector(p.X, p.Y) - new System.Windows.Vector(a.X, a.Y);

                double dotABAB = System.Windows.Vector.Multiply(vAB, vAB);
                double dotABAC = System.Windows.Vector.Multiply(vAB, vAC);
                double dotABAP = System.Windows.Vector.Multiply(vAB, vAP);
                double dotACAC = System.Windows.Vector.Multiply(vAC, vAC);
                double dotACAP = System.Windows.Vector.Multiply(vAC,vAP);

                // The denominator is the squared cross product of vAB and vAC. The max > 0 check
                // above rules out a collinear triangle, so it is not zero.
                double invDenom = 1.0 / (dotABAB * dotACAC - dotABAC * dotABAC);
                double u = (dotACAC * dotABAP - dotABAC * dotACAP) * invDenom;
                double v = (dotABAB * dotACAP - dotABAC * dotABAP) * invDenom;

                // Points inside or on the triangle cannot be hull vertices, so only those outside
                // it go on to the next step.
                if (!((u >= 0) && (v >= 0) && (u + v <= 1)))
                    newList.Add(p);
            }
            List<Point> leftP = new List<Point>();
            List<Point> rightP = new List<Point>();
            foreach (Point p in newList)
            {
                // Points left of or on the directed line a->endPoint go on against edge
                // a-endPoint, and all others against edge endPoint-b.
                if (isLeft(a, endPoint, p))
                    leftP.Add(p);
                else
                    rightP.Add(p);
            }
            FindHull(leftP, a, endPoint, ref hull);
            FindHull(rightP, endPoint, b, ref hull);
        }

        /// <summary>
        /// Only a bounding-box test: it tells whether q lies within the box of p and r. It is used
        /// only after an orientation of 0 has shown that the three points are collinear.
        /// </summary>
        private static bool IsOnSegment(Point p, Point q, Point r)
        {
            if (q.X <= Math.Max(p.X, r.X) && q.X >= Math.Min(p.X, r.X) &&
                q.Y <= Math.Max(p.Y, r.Y) && q.Y >= Math.Min(p.Y, r.Y))
                return true;
            return false;
        }

        /// <summary>
        /// Sign of the cross product of p-&gt;q and q-&gt;r: 0 for collinear, 1 for positive and 2
        /// for negative. For p = (0,0), q = (1,0), r = (1,1): 0*0 - 1*1 = -1, which gives 2, a
        /// counter-clockwise turn when Y grows upward.
        /// </summary>
        private static int LineOrientation(Point p, Point q, Point r)
        {
            double val = ((q.Y - p.Y) * (r.X - q.X) -
                    (q.X - p.X) * (r.Y - q.Y));
            if (val == 0) return 0;
            return (val <= 0) ? 2 : 1;
        }
        /// <summary>
        /// Segment test for p1-q1 against p2-q2.
        /// </summary>
        public static bool LinesIntersect(Point p1, Point q1, Point p2, Point q2)
        {
            int o1 = LineOrientation(p1, q1, p2);
            int o2 = LineOrientation(p1, q1, q2);
            int o3 = LineOrientation(p2, q2, p1);
            int o4 = LineOrientation(p2, q2, q1);
            // General case: each segment has its ends on opposite sides of the other. For
            // (0,0)-(2,2) and (0,2)-(2,0) the orientations are o1 = 2, o2 = 1, o3 = 1 and o4 = 2,
            // so the result is true.
            if (o1 != o2 && o3 != o4)
                return true;
            // Collinear cases: an end lying on the other segment counts as an intersection, so
            // touching ends and overlapping collinear segments return true.
            if (o1 == 0 && IsOnSegment(p1, p2, q1)) return true;
            if (o2 == 0 && IsOnSegment(p1, q2, q1)) return true;
            if (o3 == 0 && IsOnSegment(p2, p1, q2)) return true;
            if (o4 == 0 && IsOnSegment(p2, q1, q2)) return true;
            return false;
        }

        /// <summary>
        /// The average of the figure start points and the polyline vertices, not the area centroid.
        /// For the closed square (0,0),(2,0),(2,2),(0,2) it gives (1,1).
        /// </summary>
        public static Point GetPathGeometryCenter(PathGeometry pathGeo)
        {
            List<Point> points = new List<Point>();
            foreach (PathFigure figure in pathGeo.Figures)
            {
                points.Add(figure.StartPoint);
                foreach (PathSegment segment in figure.Segments)
                {
                    // The cast requires every segment to be a PolyLineSegment; any other segment
                    // type throws InvalidCastException.
                    points.AddRange(((PolyLineSegment)segment).Points);
                }
            }
            double xTotal = 0;
            double yTotal = 0;
            foreach (Point p in points)
            {
                xTotal = xTotal + p.X;
                yTotal = yTotal + p.Y;
            }
            // With no figures the count is 0 and both coordinates come out NaN.
            double centerX = xTotal / points.Count;
            double centerY = yTotal / points.Count;
            return new Point(centerX, centerY);
        }

        /// <summary>
        /// Cross product (b-a) x (c-a) is non-negative, so collinear points count as left. For a =
        /// (0,0), b = (1,0), c = (0,1) it is 1, which gives true.
        /// </summary>
        public static bool isLeft(Point a, Point b, Point c)
        {
            return ((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X)) >= 0;
        }
        /// <summary>
        /// Brings an angle in degrees into [0, 360] by whole turns; 0 and 360 are both kept as they
        /// are. For example -30 becomes 330, and 725 becomes 5.
        /// </summary>
        public static double NormalizeAngle(double angle)
        {
            double result = angle;
            while(result < 0)
            {
                result += 360;
            }
            while(result > 360)
            {
                result -= 360;
            }
            return result;
        }

        /// <summary>
        /// Moves every stored point of g through t in place, so the caller's geometry is changed
        /// and nothing new is returned.
        /// </summary>
        public static void TransformPathGeometry(PathGeometry g, Transform t)
        {
            foreach (PathFigure f in g.Figures)
            {
                f.StartPoint = t.Transform(f.StartPoint);
                foreach (PathSegment s in f.Segments)
                {
                    if (s is System.Windows.Media.LineSegment)
                    {
                        LineSegment l = s as LineSegment;
                        l.Point = t.Transform(l.Point);
                    }
                    else if (s is System.Windows.Media.ArcSegment)
                    {
                        ArcSegment a = s as ArcSegment;
                        // Only the arc's end point moves; Size and RotationAngle are kept as they
                        // are.
                        a.Point = t.Transform(a.Point);
                    }
                    else if (s is System.Windows.Media.PolyLineSegment)
                    {
                        PolyLineSegment poly = s as PolyLineSegment;
                        for (int i = 0; i < poly.Points.Count; i++)
                        {
                            // Point is a struct, so each point must be written back through the
                            // index; changing a loop copy would have no effect.
                            poly.Points[i] = t.Transform(poly.Points[i]);
                        }
                    }
                    else if (s is System.Windows.Media.BezierSegment)
                    {
                        BezierSegment bez = s as BezierSegment;
                        bez.Point1 = t.Transform(bez.Point1);
                        bez.Point2 = t.Transform(bez.Point2);
                        bez.Point3 = t.Transform(bez.Point3);
                    }
                    else if (s is System.Windows.Media.PolyBezierSegment)
                    {
                        PolyBezierSegment polyBez = s as PolyBezierSegment;
                        for (int i = 0; i < polyBez.Points.Count; i++)
                        {
                            polyBez.Points[i] = t.Transform(polyBez.Points[i]);
                        }
                    }
                    else if (s is System.Windows.Media.QuadraticBezierSegment)
                    {
                        QuadraticBezierSegment quad = s as QuadraticBezierSegment;
                        quad.Point1 = t.Transform(quad.Point1);
                        quad.Point2 = t.Transform(quad.Point2);
                    }
                    else if (s is System.Windows.Media.PolyQuadraticBezierSegment)
                    {
                        PolyQuadraticBezierSegment polyQuad = s as PolyQuadraticBezierSegment;
                        for (int i = 0; i < polyQuad.Points.Count; i++)
                        {
                            polyQuad.Points[i] = t.Transform(polyQuad.Points[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Layout: figure count, then per figure start X and Y, IsClosed, IsFilled and segment
        /// count; per segment IsStroked, then a length-prefixed type-name string, then that type's
        /// fields. ReadPathGeometry reads the values in this exact order.
        /// </summary>
        public static void WritePathGeometry(BinaryWriter writer, PathGeometry pathGeometry)
        {
            writer.Write(pathGeometry.Figures.Count);
            foreach (PathFigure figure in pathGeometry.Figures)
            {
                writer.Write(figure.StartPoint.X);
                writer.Write(figure.StartPoint.Y);
                writer.Write(figure.IsClosed);
                writer.Write(figure.IsFilled);
                writer.Write(figure.Segments.Count);
                foreach (PathSegment segment in figure.Segments)
                {
                    // IsStroked comes before the type tag, and the reader expects that order.
                    writer.Write(segment.IsStroked);
                    if (segment is LineSegment)
                    {
                        writer.Write("LineSegment");
                        LineSegment line = segment as LineSegment;
                        writer.Write(line.Point.X);
                        writer.Write(line.Point.Y);
                    }
                    else if (segment is ArcSegment)
                    {
                        writer.Write("ArcSegment");
                        ArcSegment arc = segment as ArcSegment;
                        writer.Write(arc.RotationAngle);
                        // SweepDirection is stored as its int value and cast back on reading.
                        writer.Write((int)(arc.SweepDirection));
                        writer.Write(arc.Point.X);
                        writer.Write(arc.Point.Y);
                        writer.Write(arc.Size.Width);
                        writer.Write(arc.Size.Height);
                        writer.Write(arc.IsLargeArc);
                    }
                    else if (segment is PolyLineSegment)
                    {
                        writer.Write("PolyLineSegment");
                        PolyLineSegment polyLine = segment as PolyLineSegment;
                        // Poly segments write a point count first, so the reader knows how many
                        // X,Y pairs come next.
                        writer.Write(polyLine.Points.Count);
                        foreach (Point p in polyLine.Points)
                        {
                            writer.Write(p.X);
                            writer.Write(p.Y);
                        }
                    }
                    else if (segment is BezierSegment)
                    {
                        writer.Write("BezierSegment");
                        BezierSegment bezier = segment as BezierSegment;
                        writer.Write(bezier.Point1.X);
                        writer.Write(bezier.Point1.Y);
                        writer.Write(bezier.Point2.X);
                        writer.Write(bezier.Point2.Y);
                        writer.Write(bezier.Point3.X);
                        writer.Write(bezier.Point3.Y);
                    }
                    else if (segment is PolyBezierSegment)
                    {
                        writer.Write("PolyBezierSegment");
                        PolyBezierSegment polyBezier = segment as PolyBezierSegment;
                        writer.Write(polyBezier.Points.Count);
                        foreach (Point p in polyBezier.Points)
                        {
                            writer.Write(p.X);
                            writer.Write(p.Y);
                        }
                    }
                    else if (segment is QuadraticBezierSegment)
                    {
                        writer.Write("QuadraticBezierSegment");
                        QuadraticBezierSegment quad = segment as QuadraticBezierSegment;
                        writer.Write(quad.Point1.X);
                        writer.Write(quad.Point1.Y);
                        writer.Write(quad.Point2.X);
                        writer.Write(quad.Point2.Y);
                    }
                    else if (segment is PolyQuadraticBezierSegment)
                    {
                        writer.Write("PolyQuadraticBezierSegment");
                        PolyQuadraticBezierSegment polyQuad = segment as PolyQuadraticBezierSegment;
                        writer.Write(polyQuad.Points.Count);
                        foreach(Point p in polyQuad.Points)
                        {
                            writer.Write(p.X);
                            writer.Write(p.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds a geometry from the layout WritePathGeometry produces, using the type-name
        /// string to choose how many fields each segment reads.
        /// </summary>
        public static PathGeometry ReadPathGeometry(BinaryReader reader, int versionNum)
        {
            int figureCount = reader.ReadInt32();
            // A count of zero or less returns null, so a geometry written with no figures reads
            // back as null rather than as an empty geometry.
            if(figureCount < 1)
            {
                return null;
            }
            PathGeometry geo = new PathGeometry();
            for (int i = 0; i < figureCount; i++)
            {
                PathFigure figure = new PathFigure();
                geo.Figures.Add(figure);
                // Object initializers run in source order, so X is read before Y, which matches
                // the write order.
                figure.StartPoint = new Point()
                {
                    X = reader.ReadDouble(),
                    Y = reader.ReadDouble()
                };
                figure.IsClosed = reader.ReadBoolean();
                figure.IsFilled = reader.ReadBoolean();
                int segCount = reader.ReadInt32();
                for (int j = 0; j < segCount; j++)
                {
                    bool isStroked = reader.ReadBoolean();
                    // A tag that matches no branch reads no more fields for that segment.
                    string segType = reader.ReadString();
                    int tempCount = 0;
                    int k = 0;
                    if(segType == "LineSegment")
                    {
                        LineSegment line = new LineSegment();
                        line.IsStroked = isStroked;
                        figure.Segments.Add(line);
                        line.Point = new Point()
                        {
                            X = reader.ReadDouble(),
                            Y = reader.ReadDouble()
                        };
                    }
                    else if (segType == "ArcSegment")
                    {
                        ArcSegment arc = new ArcSegment();
                        arc.IsStroked = isStroked;
                        figure.Segments.Add(arc);
                        arc.RotationAngle = reader.ReadDouble();
                        arc.SweepDirection = (SweepDirection)reader.ReadInt32();
                        arc.Point = new Point()
                        {
                            X = reader.ReadDouble(),
                            Y = reader.ReadDouble()
                        };
                        // Size is a struct, so it is built whole and then assigned to arc.Size.
                        System.Windows.Size s;
                        s = new System.Windows.Size();
                        s.Width = reader.ReadDouble();
                        s.Height = reader.ReadDouble();
                        arc.Size = s;
                        // IsLargeArc comes last, after the size, as in WritePathGeometry.
                        arc.IsLargeArc = reader.ReadBoolean();
                    }
                    else if (segType == "PolyLineSegment")
                    {
                        PolyLineSegment polyLine = new PolyLineSegment();
                        polyLine.IsStroked = isStroked;
                        figure.Segments.Add(polyLine);
                        // The point count comes before the X,Y pairs, as it was written.
                        tempCount = reader.ReadInt32();
                        for (k = 0; k < tempCount; k++)
                        {
                            polyLine.Points.Add(new Point()
                            {
                                X = reader.ReadDouble(),
                                Y = reader.ReadDouble()
                            });
                        }
                    }
                    else if (segType == "BezierSegment")
                    {
                        BezierSegment bezier = new BezierSegment();
                        bezier.IsStroked = isStroked;
                        figure.Segments.Add(bezier);
                        bezier.Point1 = new Point()
                        {
                            X = reader.ReadDouble(),
                            Y = reader.ReadDouble()
                        };
                        bezier.Point2 = new Point()
                        {
                            X = reader.ReadDouble(),
                            Y = reader.ReadDouble()
                        };
                        bezier.Point3 = new Point()
                        {
                            X = reader.ReadDouble(),
                            Y = reader.ReadDouble()
                        };
                    }
                    else if (segType == "PolyBezierSegment")
                    {
                        PolyBezierSegment polyBezier = new PolyBezierSegment();
                        polyBezier.IsStroked = isStroked;
                        figure.Segments.Add(polyBezier);
                        tempCount = reader.ReadInt32();
                        for (k = 0; k < tempCount; k++)
                        {
                            polyBezier.Points.Add(new Point()
                            {
                                X = reader.ReadDouble(),
                                Y = reader.ReadDouble()
                            });
                        }
                    }
                    else if (segType == "QuadraticBezierSegment")
                    {
                        QuadraticBezierSegment quad = new QuadraticBezierSegment();
                        quad.IsStroked = isStroked;
                        figure.Segments.Add(quad);
                        quad.Point1 = new Point()
                        {
                            X = reader.ReadDouble(),
                            Y = reader.ReadDouble()
                        };
                        quad.Point2 = new Point()
                        {
                            X = reader.ReadDouble(),
                            Y = reader.ReadDouble()
                        };
                    }
                    else if (segType == "PolyQuadraticBezierSegment")
                    {
                        PolyQuadraticBezierSegment polyQuad = new PolyQuadraticBezierSegment();
                        polyQuad.IsStroked = isStroked;
                        figure.Segments.Add(polyQuad);
                        tempCount = reader.ReadInt32();
                        for (k = 0; k < tempCount; k++)
                        {
                            polyQuad.Points.Add(new Point()
                            {
                                X = reader.ReadDouble(),
                                Y = reader.ReadDouble()
                            });
                        }
                    }
                }
            }
            return geo;
        }
    }
}
