// Stand-in for Rhino's SDK (RhinoCommon): planar points, boxes, polylines and curves. Curve
// intersection hands the work to Clipper2.
using Clipper2Lib;

namespace Rhino.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }

    public struct BoundingBox
    {
        public BoundingBox(Point3d min, Point3d max)
        {
            Min = min;
            Max = max;
        }

        public Point3d Min { get; set; }

        public Point3d Max { get; set; }

        // A box on the edge counts as inside.
        public bool Contains(BoundingBox box)
        {
            return box.Min.X >= Min.X && box.Min.Y >= Min.Y && box.Min.Z >= Min.Z
                && box.Max.X <= Max.X && box.Max.Y <= Max.Y && box.Max.Z <= Max.Z;
        }
    }

    public class Polyline : List<Point3d>
    {
        public Polyline()
        {
        }

        public Polyline(IEnumerable<Point3d> points) : base(points)
        {
        }

        public bool IsClosed => Count > 2 && this[0].Equals(this[Count - 1]);

        public NurbsCurve ToNurbsCurve()
        {
            return new NurbsCurve(this);
        }
    }

    public abstract class Curve
    {
        public abstract BoundingBox GetBoundingBox(bool accurate);

        // Returns the closed regions both curves enclose; none when they do not overlap.
        public static Curve[] CreateBooleanIntersection(Curve curveA, Curve curveB, double tolerance)
        {
            // 8 decimals keeps coordinates in degrees exact to about a millimetre.
            var regions = Clipper.Intersect(ToPaths(curveA), ToPaths(curveB), FillRule.NonZero, 8);
            // The tolerance argument is ignored here, and Clipper rounds to 8 decimals instead.
            // RhinoCommon's intersection works to the given tolerance.
            return regions.Select(path =>
            {
                var ring = new Polyline(path.Select(p => new Point3d(p.x, p.y, 0)));
                ring.Add(ring[0]);
                return (Curve)ring.ToNurbsCurve();
            }).ToArray();
        }

        private static PathsD ToPaths(Curve curve)
        {
            var points = ((NurbsCurve)curve).Points;
            return new PathsD { new PathD(points.Select(p => new PointD(p.X, p.Y))) };
        }
    }

    public class NurbsCurve : Curve
    {
        internal NurbsCurve(IEnumerable<Point3d> points)
        {
            Points = points.ToList();
        }

        public IReadOnlyList<Point3d> Points { get; }

        public override BoundingBox GetBoundingBox(bool accurate)
        {
            return new BoundingBox(
                new Point3d(Points.Min(p => p.X), Points.Min(p => p.Y), Points.Min(p => p.Z)),
                new Point3d(Points.Max(p => p.X), Points.Max(p => p.Y), Points.Max(p => p.Z)));
        }
    }
}
