// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.Geometry): line segments, composite curves, bounding blocks and curve intersection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.Geometry
{
    public abstract class Curve3d
    {
        /// <summary>The curve as straight pieces; line segments and composites of them are what callers build.</summary>
        internal abstract List<Point3d[]> Pieces();

        public BoundBlock3d BoundBlock
        {
            get
            {
                var b = new BoundBlock3d();
                foreach (Point3d[] s in Pieces())
                {
                    b.Extend(s[0]);
                    b.Extend(s[1]);
                }
                return b;
            }
        }

        public PointOnCurve3d GetClosestPointTo(Point3d point)
        {
            return new PointOnCurve3d(Pieces().Select(s => SegmentMath.ClosestOnSegment(s[0], s[1], point)).OrderBy(p => p.DistanceTo(point)).First());
        }

        /// <summary>The pair of mutually closest points: [0] on this curve, [1] on the other.</summary>
        public PointOnCurve3d[] GetClosestPointTo(Curve3d other)
        {
            Point3d bestA = default(Point3d), bestB = default(Point3d);
            double best = double.MaxValue;
            foreach (Point3d[] s in Pieces())
            {
                foreach (Point3d[] t in other.Pieces())
                {
                    SegmentMath.ClosestBetweenSegments(s[0], s[1], t[0], t[1], out Point3d pa, out Point3d pb);
                    if (pa.DistanceTo(pb) < best)
                    {
                        best = pa.DistanceTo(pb);
                        bestA = pa;
                        bestB = pb;
                    }
                }
            }
            return new[] { new PointOnCurve3d(bestA), new PointOnCurve3d(bestB) };
        }

        public double GetDistanceTo(Point3d point) => GetClosestPointTo(point).Point.DistanceTo(point);
        /// <summary>
        /// Always uses the fixed 1e-10 distance; AutoCAD's IsOn also has overloads that take a
        /// Tolerance.
        /// </summary>
        public bool IsOn(Point3d point) => GetDistanceTo(point) <= SegmentMath.EqualPoint;
    }

    /// <summary>
    /// Holds only its two ends; AutoCAD's LineSegment3d also exposes StartPoint, EndPoint, Length
    /// and more, none of which exist here.
    /// </summary>
    public class LineSegment3d : Curve3d
    {
        private readonly Point3d start, end;

        public LineSegment3d(Point3d start, Point3d end)
        {
            this.start = start;
            this.end = end;
        }

        internal override List<Point3d[]> Pieces() => new List<Point3d[]> { new[] { start, end } };
    }

    public class CompositeCurve3d : Curve3d
    {
        private readonly Curve3d[] curves;

        public CompositeCurve3d(Curve3d[] curves)
        {
            this.curves = (Curve3d[])curves.Clone();
        }

        internal override List<Point3d[]> Pieces() => curves.SelectMany(c => c.Pieces()).ToList();
    }

    /// <summary>
    /// Keeps only the point; AutoCAD's PointOnCurve3d also carries the curve and the parameter of
    /// the point on it.
    /// </summary>
    public class PointOnCurve3d
    {
        internal PointOnCurve3d(Point3d point)
        {
            Point = point;
        }

        public Point3d Point { get; }
    }

    public class BoundBlock3d
    {
        private Point3d min, max;
        private bool empty = true;

        internal void Extend(Point3d p)
        {
            min = empty ? p : new Point3d(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
            max = empty ? p : new Point3d(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
            empty = false;
        }

        public bool Contains(Point3d p)
        {
            double t = SegmentMath.EqualPoint;
            return !empty && p.X >= min.X - t && p.Y >= min.Y - t && p.Z >= min.Z - t && p.X <= max.X + t && p.Y <= max.Y + t && p.Z <= max.Z + t;
        }
    }

    /// <summary>Intersects two curves as seen along the plane normal. A collinear overlap is not an intersection point (touching ends are).</summary>
    public class CurveCurveIntersector3d
    {
        private readonly List<Point3d> points = new List<Point3d>();

        public CurveCurveIntersector3d(Curve3d curve1, Curve3d curve2, Vector3d planeNormal)
        {
            Matrix3d toPlane = Matrix3d.WorldToPlane(planeNormal), back = toPlane.Inverse();
            foreach (Point3d[] s in curve1.Pieces())
            {
                foreach (Point3d[] t in curve2.Pieces())
                {
                    var found = new List<Point3d>();
                    if (SegmentMath.Intersect(s[0].TransformBy(toPlane), s[1].TransformBy(toPlane), t[0].TransformBy(toPlane), t[1].TransformBy(toPlane), false, false, found) == 2)
                    {
                        // A collinear overlap is dropped, its ends too; AutoCAD's intersector
                        // instead reports such overlaps through its overlap count and ranges.
                        continue;
                    }
                    foreach (Point3d w in found.Select(p => p.TransformBy(back)).Where(w => !points.Any(q => q.IsEqualTo(w))))
                    {
                        points.Add(w);
                    }
                }
            }
        }

        public int NumberOfIntersectionPoints => points.Count;
        public Point3d GetIntersectionPoint(int index) => points[index];
    }

    /// <summary>Segment arithmetic shared by the curves here and by entity intersection.</summary>
    internal static class SegmentMath
    {
        /// <summary>Distance within which two points are taken as equal (AutoCAD's default point tolerance).</summary>
        internal const double EqualPoint = 1e-10;

        internal static double Cross(Vector3d a, Vector3d b) => a.X * b.Y - a.Y * b.X;
        internal static double Dot2(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y;

        internal static Point3d ClosestOnSegment(Point3d a, Point3d b, Point3d p)
        {
            Vector3d d = b - a;
            double dd = d.DotProduct(d);
            double t = dd == 0 ? 0 : Math.Max(0, Math.Min(1, (p - a).DotProduct(d) / dd));
            return a + d * t;
        }

        internal static void ClosestBetweenSegments(Point3d p1, Point3d q1, Point3d p2, Point3d q2, out Point3d c1, out Point3d c2)
        {
            Vector3d d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
            double a = d1.DotProduct(d1), e = d2.DotProduct(d2), f = d2.DotProduct(r), s, t;
            if (a == 0 && e == 0)
            {
                s = t = 0;
            }
            else if (a == 0)
            {
                s = 0;
                t = Clamp(f / e);
            }
            else
            {
                double c = d1.DotProduct(r);
                if (e == 0)
                {
                    t = 0;
                    s = Clamp(-c / a);
                }
                else
                {
                    double b = d1.DotProduct(d2), den = a * e - b * b;
                    s = den > 1e-14 * a * e ? Clamp((b * f - c * e) / den) : 0;
                    t = (b * s + f) / e;
                    if (t < 0)
                    {
                        t = 0;
                        s = Clamp(-c / a);
                    }
                    else if (t > 1)
                    {
                        t = 1;
                        s = Clamp((b - c) / a);
                    }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        private static double Clamp(double v) => Math.Max(0, Math.Min(1, v));

        /// <summary>
        /// Intersects segments a and b in the XY plane (Z taken along a), adding what they share to pts.
        /// Returns 0 for nothing, 1 for one point, 2 for a collinear overlap (its two ends are added).
        /// An extended operand is taken as its infinite line.
        /// </summary>
        internal static int Intersect(Point3d a1, Point3d a2, Point3d b1, Point3d b2, bool extA, bool extB, List<Point3d> pts)
        {
            Vector3d d = a2 - a1, e = b2 - b1, w = b1 - a1;
            double scale = new[] { a1.X, a1.Y, a2.X, a2.Y, b1.X, b1.Y, b2.X, b2.Y }.Max(v => Math.Abs(v));
            double eps = 1e-9 * Math.Max(1, scale);
            double dl = Math.Sqrt(Dot2(d, d)), el = Math.Sqrt(Dot2(e, e));
            if (dl <= eps || el <= eps)
            {
                Point3d p = dl <= eps ? a1 : b1;
                Point3d s1 = dl <= eps ? b1 : a1, s2 = dl <= eps ? b2 : a2;
                Point3d c = ClosestOnSegment(new Point3d(s1.X, s1.Y, 0), new Point3d(s2.X, s2.Y, 0), new Point3d(p.X, p.Y, 0));
                if (c.DistanceTo(new Point3d(p.X, p.Y, 0)) > eps)
                {
                    return 0;
                }
                pts.Add(dl <= eps ? a1 : PointAlong(a1, a2, Dot2(b1 - a1, d) / (dl * dl)));
                return 1;
            }
            double den = Cross(d, e);
            if (Math.Abs(den) > 1e-12 * dl * el)
            {
                double t = Cross(w, e) / den, u = Cross(w, d) / den;
                double tt = eps / dl, tu = eps / el;
                if ((extA || (t >= -tt && t <= 1 + tt)) && (extB || (u >= -tu && u <= 1 + tu)))
                {
                    pts.Add(PointAlong(a1, a2, extA ? t : Clamp(t)));
                    return 1;
                }
                return 0;
            }
            if (Math.Abs(Cross(d, w)) / dl > eps)
            {
                return 0;
            }
            if (extA && extB)
            {
                return 0;
            }
            double s0 = Dot2(w, d) / (dl * dl), sE = Dot2(b2 - a1, d) / (dl * dl);
            double lo = extB ? 0 : Math.Min(s0, sE), hi = extB ? 1 : Math.Max(s0, sE);
            if (!extA)
            {
                lo = Math.Max(lo, 0);
                hi = Math.Min(hi, 1);
            }
            double tol = eps / dl;
            if (lo > hi + tol)
            {
                return 0;
            }
            pts.Add(PointAlong(a1, a2, lo));
            if (hi - lo <= tol)
            {
                return 1;
            }
            pts.Add(PointAlong(a1, a2, hi));
            return 2;
        }

        private static Point3d PointAlong(Point3d a, Point3d b, double t) => t == 1 ? b : a + (b - a) * t;
    }
}
