// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices): the entity types (lines, polylines, circles, texts, points, block references, leaders, hatches).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class Curve : Entity
    {
        /// <summary>Area enclosed by the outline (closed or not), in its own plane.</summary>
        public virtual double Area => Math.Abs(PlaneArea(OutlinePoints()));

        public Point3d GetClosestPointTo(Point3d givenPoint, bool extend)
        {
            if (extend && this is Line l && l.Length > 0)
            {
                Vector3d d = l.Delta;
                return l.StartPoint + d * ((givenPoint - l.StartPoint).DotProduct(d) / d.DotProduct(d));
            }
            return Segments().Select(s => SegmentMath.ClosestOnSegment(s[0], s[1], givenPoint)).OrderBy(p => p.DistanceTo(givenPoint)).FirstOrDefault();
        }

        /// <summary>Adds a vertex object to a heavy polyline (and to its database when the polyline is in one).</summary>
        internal ObjectId AddVertex<T>(List<T> vertices, T vertex) where T : Entity
        {
            vertices.Add(vertex);
            if (Db != null)
            {
                Db.Register(vertex);
            }
            return vertex.ObjectId;
        }

        /// <summary>Newell's vector area of a closed point loop (its length is the area).</summary>
        internal static double PlaneArea(IList<Point3d> p)
        {
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < p.Count; i++)
            {
                Point3d a = p[i], b = p[(i + 1) % p.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            return Math.Sqrt(x * x + y * y + z * z) / 2;
        }

        /// <summary>Vertices with each bulged segment replaced by 5° chords of its arc.</summary>
        internal static List<Point3d> BulgeOutline(IList<Point3d> pts, IList<double> bulges, bool closed)
        {
            var r = new List<Point3d>();
            for (int i = 0; i < pts.Count; i++)
            {
                r.Add(pts[i]);
                if (bulges[i] == 0 || (i == pts.Count - 1 && !closed))
                {
                    continue;
                }
                Point3d p = pts[i], q = pts[(i + 1) % pts.Count];
                Arc(p, q, bulges[i], out Point3d c, out double radius, out double theta);
                int n = Math.Max(2, (int)Math.Ceiling(Math.Abs(theta) / (Math.PI / 36)));
                double a0 = Math.Atan2(p.Y - c.Y, p.X - c.X);
                for (int k = 1; k < n; k++)
                {
                    double a = a0 + theta * k / n;
                    r.Add(new Point3d(c.X + radius * Math.Cos(a), c.Y + radius * Math.Sin(a), p.Z));
                }
            }
            return r;
        }

        /// <summary>Area by the shoelace rule, plus or minus the circular segment of each bulged side.</summary>
        internal static double BulgeArea(IList<Point3d> pts, IList<double> bulges, bool closed)
        {
            double s = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                Point3d p = pts[i], q = pts[(i + 1) % pts.Count];
                s += (p.X * q.Y - q.X * p.Y) / 2;
                if (bulges[i] != 0 && (closed || i < pts.Count - 1))
                {
                    Arc(p, q, bulges[i], out Point3d c, out double radius, out double theta);
                    s += Math.Sign(theta) * radius * radius / 2 * (Math.Abs(theta) - Math.Sin(Math.Abs(theta)));
                }
            }
            return Math.Abs(s);
        }

        /// <summary>Centre, radius and signed sweep of the arc from p to q with the given bulge (tan of a quarter of the sweep).</summary>
        private static void Arc(Point3d p, Point3d q, double bulge, out Point3d center, out double radius, out double theta)
        {
            theta = 4 * Math.Atan(bulge);
            double chord = Math.Sqrt((q.X - p.X) * (q.X - p.X) + (q.Y - p.Y) * (q.Y - p.Y));
            double ux = (q.X - p.X) / chord, uy = (q.Y - p.Y) / chord, d = chord / 2 * (1 - bulge * bulge) / (2 * bulge);
            center = new Point3d((p.X + q.X) / 2 - uy * d, (p.Y + q.Y) / 2 + ux * d, p.Z);
            radius = Math.Sqrt((p.X - center.X) * (p.X - center.X) + (p.Y - center.Y) * (p.Y - center.Y));
        }
    }

    public class Line : Curve
    {
        public Line()
        {
        }

        public Line(Point3d pointer1, Point3d pointer2)
        {
            StartPoint = pointer1;
            EndPoint = pointer2;
        }

        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        public Vector3d Delta => EndPoint - StartPoint;
        public double Length => Delta.Length;

        /// <summary>Angle of the line in the XY plane, 0..2π.</summary>
        public double Angle => new Vector2d(Delta.X, Delta.Y).Angle;

        internal override List<Point3d> OutlinePoints() => new List<Point3d> { StartPoint, EndPoint };

        public override void TransformBy(Matrix3d transform)
        {
            StartPoint = StartPoint.TransformBy(transform);
            EndPoint = EndPoint.TransformBy(transform);
        }
    }

    /// <summary>A lightweight polyline: 2D vertices with bulges and widths at one elevation.</summary>
    public class Polyline : Curve
    {
        private class Vertex
        {
            public Point2d P;
            public double Bulge;
        }

        private List<Vertex> vertices = new List<Vertex>();

        public Polyline()
        {
        }

        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public int NumberOfVertices => vertices.Count;
        internal override string DxfName => "LWPOLYLINE";
        internal override bool OutlineClosed => Closed;

        /// <summary>Inserts a vertex; the stand-in keeps no segment widths.</summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            vertices.Insert(index, new Vertex { P = pt, Bulge = bulge });
        }

        public Point2d GetPoint2dAt(int index) => vertices[index].P;
        public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index].P.X, vertices[index].P.Y, Elevation);
        public void SetPointAt(int index, Point2d pt) => vertices[index].P = pt;
        public void SetBulgeAt(int index, double bulge) => vertices[index].Bulge = bulge;

        private List<Point3d> Vertices3d() => Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt).ToList();
        public override double Area => BulgeArea(Vertices3d(), vertices.Select(v => v.Bulge).ToList(), Closed);
        internal override List<Point3d> OutlinePoints() => BulgeOutline(Vertices3d(), vertices.Select(v => v.Bulge).ToList(), Closed);
        internal override List<Point3d> GripPoints() => Vertices3d();

        public override void TransformBy(Matrix3d transform)
        {
            bool mirrored = Vector3d.XAxis.TransformBy(transform).CrossProduct(Vector3d.YAxis.TransformBy(transform)).Z < 0;
            for (int i = 0; i < vertices.Count; i++)
            {
                Point3d p = GetPoint3dAt(i).TransformBy(transform);
                vertices[i].P = new Point2d(p.X, p.Y);
                vertices[i].Bulge = mirrored ? -vertices[i].Bulge : vertices[i].Bulge;
                if (i == 0)
                {
                    Elevation = p.Z;
                }
            }
        }

        internal override DBObject Copy()
        {
            var c = (Polyline)base.Copy();
            c.vertices = vertices.Select(v => new Vertex { P = v.P, Bulge = v.Bulge }).ToList();
            return c;
        }
    }

    /// <summary>A vertex of a 2D polyline (owned by it).</summary>
    public class Vertex2d : Entity
    {
        /// <summary>
        /// Only position and bulge are kept. The start width, end width and tangent arguments are
        /// dropped, unlike AutoCAD, whose Vertex2d stores them.
        /// </summary>
        public Vertex2d(Point3d position, double bulge, double startWidth, double endWidth, double tangent)
        {
            Position = position;
            Bulge = bulge;
        }

        public Point3d Position { get; set; }
        public double Bulge { get; set; }
        internal override string ClassName => "AcDb2dVertex";
        internal override string DxfName => "VERTEX";
        internal override List<Point3d> OutlinePoints() => new List<Point3d> { Position };
        public override void TransformBy(Matrix3d transform) => Position = Position.TransformBy(transform);
    }

    /// <summary>A vertex of a 3D polyline (owned by it).</summary>
    public class PolylineVertex3d : Entity
    {
        public PolylineVertex3d(Point3d position)
        {
            Position = position;
        }

        public Point3d Position { get; set; }
        internal override string ClassName => "AcDb3dPolylineVertex";
        internal override string DxfName => "VERTEX";
        internal override List<Point3d> OutlinePoints() => new List<Point3d> { Position };
        public override void TransformBy(Matrix3d transform) => Position = Position.TransformBy(transform);
    }

    public class Polyline2d : Curve, IEnumerable<ObjectId>
    {
        internal List<Vertex2d> Vertices = new List<Vertex2d>();

        public Polyline2d()
        {
        }

        public bool Closed { get; set; }
        public double Elevation { get; set; }
        internal override string ClassName => "AcDb2dPolyline";
        internal override string DxfName => "POLYLINE";
        internal override bool OutlineClosed => Closed;
        internal override IEnumerable<DBObject> SubObjects() => Vertices;
        public ObjectId AppendVertex(Vertex2d vertexToAppend) => AddVertex(Vertices, vertexToAppend);
        private List<Vertex2d> Live() => Vertices.Where(v => !v.IsErased).ToList();
        public override double Area => BulgeArea(GripPoints(), Live().Select(v => v.Bulge).ToList(), Closed);
        internal override List<Point3d> OutlinePoints() => BulgeOutline(GripPoints(), Live().Select(v => v.Bulge).ToList(), Closed);
        internal override List<Point3d> GripPoints() => Live().Select(v => v.Position).ToList();
        public override void TransformBy(Matrix3d transform) => Vertices.ForEach(v => v.TransformBy(transform));

        internal override DBObject Copy()
        {
            var c = (Polyline2d)base.Copy();
            c.Vertices = Live().Select(v => (Vertex2d)v.Copy()).ToList();
            return c;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Live().Select(v => v.ObjectId).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Polyline3d : Curve, IEnumerable<ObjectId>
    {
        internal List<PolylineVertex3d> Vertices = new List<PolylineVertex3d>();

        public Polyline3d()
        {
        }

        /// <summary>
        /// The type argument is ignored, so the curve is always a plain chain of its vertices. In
        /// AutoCAD, the type sets PolyType, and quadratic or cubic types make a spline-fit
        /// polyline.
        /// </summary>
        public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed)
        {
            Closed = closed;
            foreach (Point3d p in vertices)
            {
                AppendVertex(new PolylineVertex3d(p));
            }
        }

        public bool Closed { get; set; }
        internal override string ClassName => "AcDb3dPolyline";
        internal override string DxfName => "POLYLINE";
        internal override bool OutlineClosed => Closed;
        internal override IEnumerable<DBObject> SubObjects() => Vertices;
        public ObjectId AppendVertex(PolylineVertex3d vertexToAppend) => AddVertex(Vertices, vertexToAppend);
        private List<PolylineVertex3d> Live() => Vertices.Where(v => !v.IsErased).ToList();
        internal override List<Point3d> OutlinePoints() => Live().Select(v => v.Position).ToList();
        public override void TransformBy(Matrix3d transform) => Vertices.ForEach(v => v.TransformBy(transform));

        internal override DBObject Copy()
        {
            var c = (Polyline3d)base.Copy();
            c.Vertices = Live().Select(v => (PolylineVertex3d)v.Copy()).ToList();
            return c;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Live().Select(v => v.ObjectId).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Circle : Curve
    {
        public Circle()
        {
        }

        public Circle(Point3d center, Vector3d normal, double radius)
        {
            Center = center;
            Normal = normal;
            Radius = radius;
        }

        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public override double Area => Math.PI * Radius * Radius;
        internal override bool OutlineClosed => true;

        /// <summary>The circle as a 72-gon in its plane, starting at angle 0.</summary>
        internal override List<Point3d> OutlinePoints()
        {
            Matrix3d toWorld = Matrix3d.PlaneToWorld(Normal);
            return Enumerable.Range(0, 72).Select(i => Center + new Vector3d(Radius * Math.Cos(i * Math.PI / 36), Radius * Math.Sin(i * Math.PI / 36), 0).TransformBy(toWorld)).ToList();
        }

        internal override List<Point3d> GripPoints()
        {
            List<Point3d> o = OutlinePoints();
            return new List<Point3d> { Center, o[0], o[18], o[36], o[54] };
        }

        public override void TransformBy(Matrix3d transform)
        {
            Center = Center.TransformBy(transform);
            Radius *= transform.GetScale();
            Normal = Normal.TransformBy(transform).GetNormal();
        }
    }

    /// <summary>Single-line text. Its outline is the box the characters fill (full width for CJK, 0.7 of the height for others).</summary>
    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public string TextString { get; set; } = "";
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public bool IsDefaultAlignment => HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase;
        internal override string ClassName => "AcDbText";
        internal override string PlainText => TextString;
        internal override bool OutlineClosed => true;

        internal static double TextWidth(string s) => s.Sum(c => c >= 0x2E80 ? 1.0 : 0.7);

        internal override List<Point3d> OutlinePoints()
        {
            double w = TextWidth(TextString) * Height * WidthFactor, h = Height, x0 = 0, y0 = 0, rot = Rotation;
            Point3d at = IsDefaultAlignment ? Position : AlignmentPoint;
            if (HorizontalMode == TextHorizontalMode.TextAlign || HorizontalMode == TextHorizontalMode.TextFit)
            {
                at = Position;
                w = Position.DistanceTo(AlignmentPoint);
                rot = new Vector2d(AlignmentPoint.X - Position.X, AlignmentPoint.Y - Position.Y).Angle;
            }
            else if (HorizontalMode == TextHorizontalMode.TextMid)
            {
                x0 = -w / 2;
                y0 = -h / 2;
            }
            else
            {
                x0 = HorizontalMode == TextHorizontalMode.TextCenter ? -w / 2 : HorizontalMode == TextHorizontalMode.TextRight ? -w : 0;
                y0 = VerticalMode == TextVerticalMode.TextVerticalMid ? -h / 2 : VerticalMode == TextVerticalMode.TextTop ? -h : 0;
            }
            return Box(at, x0, y0, w, h, rot);
        }

        /// <summary>Corners of a w×h box whose lower left is (x0, y0) from the anchor, turned by rot about it.</summary>
        internal static List<Point3d> Box(Point3d at, double x0, double y0, double w, double h, double rot)
        {
            double c = Math.Cos(rot), s = Math.Sin(rot);
            return new[] { new[] { x0, y0 }, new[] { x0 + w, y0 }, new[] { x0 + w, y0 + h }, new[] { x0, y0 + h } }
                .Select(p => new Point3d(at.X + p[0] * c - p[1] * s, at.Y + p[0] * s + p[1] * c, at.Z)).ToList();
        }

        internal override List<Point3d> GripPoints() => IsDefaultAlignment ? new List<Point3d> { Position } : new List<Point3d> { Position, AlignmentPoint };

        public override void TransformBy(Matrix3d transform)
        {
            Position = Position.TransformBy(transform);
            AlignmentPoint = AlignmentPoint.TransformBy(transform);
            Height *= transform.GetScale();
            Rotation += RotationOf(transform);
        }
    }

    public class AttributeDefinition : DBText
    {
        public string Tag { get; set; } = "";
        public bool Constant { get; set; }
        public bool Invisible { get; set; }
        internal override string ClassName => "AcDbAttributeDefinition";
        internal override string DxfName => "ATTDEF";
    }

    public class AttributeReference : DBText
    {
        public string Tag { get; set; } = "";
        public bool Invisible { get; set; }
        internal override string ClassName => "AcDbAttribute";
        internal override string DxfName => "ATTRIB";
    }

    /// <summary>Multiline text; Text is Contents without its format codes.</summary>
    public class MText : Entity
    {
        public string Contents { get; set; } = "";
        public Point3d Location { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public double Width { get; set; }
        public double Rotation { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        internal override string PlainText => Contents;
        internal override bool OutlineClosed => true;

        public string Text
        {
            get
            {
                string s = Contents.Replace("\\P", "\n").Replace("\\~", " ");
                s = Regex.Replace(s, @"\\S([^;]*)[\^#/]([^;]*);", "$1/$2");
                s = Regex.Replace(s, @"\\[ACcFfHhQqTtWwp][^;]*;|\\[LlOoKk]", "");
                return Regex.Replace(s, @"(?<!\\)[{}]", "").Replace("\\{", "{").Replace("\\}", "}").Replace("\\\\", "\\");
            }
        }

        /// <summary>The text's box: Width (or the longest line) wide, lines 1.667 heights apart.</summary>
        internal override List<Point3d> OutlinePoints()
        {
            int a = (int)Attachment - 1;
            string[] lines = Text.Split('\n');
            double w = Width > 0 ? Width : lines.Max(l => DBText.TextWidth(l)) * TextHeight, h = TextHeight * (1 + (lines.Length - 1) * 1.667);
            return DBText.Box(Location, -(a % 3) * w / 2, -h + (a / 3) * h / 2, w, h, Rotation);
        }

        internal override List<Point3d> GripPoints() => new List<Point3d> { Location };

        public override void TransformBy(Matrix3d transform)
        {
            double s = transform.GetScale();
            Location = Location.TransformBy(transform);
            TextHeight *= s;
            Width *= s;
            Rotation += RotationOf(transform);
        }
    }

    public class DBPoint : Entity
    {
        public DBPoint()
        {
        }

        public DBPoint(Point3d position)
        {
            Position = position;
        }

        public Point3d Position { get; set; }
        internal override string ClassName => "AcDbPoint";
        internal override List<Point3d> OutlinePoints() => new List<Point3d> { Position };
        public override void TransformBy(Matrix3d transform) => Position = Position.TransformBy(transform);
    }

    /// <summary>The attribute references of a block reference.</summary>
    public class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly BlockReference owner;
        internal List<AttributeReference> Items = new List<AttributeReference>();

        internal AttributeCollection(BlockReference owner)
        {
            this.owner = owner;
        }

        public ObjectId AppendAttribute(AttributeReference attributeToAdd)
        {
            Items.Add(attributeToAdd);
            if (owner.Db != null)
            {
                owner.Db.Register(attributeToAdd);
            }
            return attributeToAdd.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Items.Where(a => !a.IsErased).Select(a => a.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }

        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        public double Rotation { get; set; }
        public AttributeCollection AttributeCollection { get; private set; }
        public string Name => (BlockTableRecord.Obj as BlockTableRecord)?.Name ?? "";
        internal override string DxfName => "INSERT";
        internal override bool OutlineClosed => true;
        internal override IEnumerable<DBObject> SubObjects() => AttributeCollection.Items;

        /// <summary>Block coordinates (from the block's origin) to world: scaled, rotated, then moved to Position.</summary>
        public Matrix3d BlockTransform
        {
            get
            {
                Point3d o = (BlockTableRecord.Obj as BlockTableRecord)?.Origin ?? Point3d.Origin;
                var scale = new Matrix3d(new double[] { ScaleFactors.X, 0, 0, 0, 0, ScaleFactors.Y, 0, 0, 0, 0, ScaleFactors.Z, 0, 0, 0, 0, 1 });
                return Matrix3d.Displacement(Position.GetAsVector()) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin) * scale * Matrix3d.Displacement(-o.GetAsVector());
            }
        }

        /// <summary>The block's entities (not its attribute definitions) placed by BlockTransform, and the attributes.</summary>
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            Matrix3d m = BlockTransform;
            var btr = BlockTableRecord.Obj as BlockTableRecord;
            var inner = btr == null ? Enumerable.Empty<Point3d>() : btr.Entities
                .Where(e => !e.IsErased && !(e is AttributeDefinition d && !d.Constant))
                .SelectMany(e => e.ExtentPoints()).Select(p => p.TransformBy(m));
            return inner.Concat(AttributeCollection.Items.Where(a => !a.IsErased && !a.Invisible).SelectMany(a => a.ExtentPoints())).ToList();
        }

        internal override List<Point3d> OutlinePoints()
        {
            var pts = ExtentPoints().ToList();
            if (pts.Count == 0)
            {
                return new List<Point3d> { Position };
            }
            Extents3d e = GeometricExtents;
            Point3d a = e.MinPoint, b = e.MaxPoint;
            return new List<Point3d> { a, new Point3d(b.X, a.Y, a.Z), new Point3d(b.X, b.Y, a.Z), new Point3d(a.X, b.Y, a.Z) };
        }

        internal override List<Point3d> GripPoints() => new List<Point3d> { Position };

        public override void TransformBy(Matrix3d transform)
        {
            var local = transform * Matrix3d.Displacement(Position.GetAsVector()) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin);
            Vector3d x = Vector3d.XAxis.TransformBy(local), y = Vector3d.YAxis.TransformBy(local), z = Vector3d.ZAxis.TransformBy(local);
            Position = Point3d.Origin.TransformBy(local);
            Rotation = new Vector2d(x.X, x.Y).Angle;
            ScaleFactors = new Scale3d(ScaleFactors.X * x.Length, ScaleFactors.Y * y.Length * Math.Sign(x.CrossProduct(y).Z), ScaleFactors.Z * z.Length);
            AttributeCollection.Items.ForEach(a => a.TransformBy(transform));
        }

        internal override DBObject Copy()
        {
            var c = (BlockReference)base.Copy();
            c.AttributeCollection = new AttributeCollection(c);
            return c;
        }
    }

    public class Leader : Curve
    {
        private List<Point3d> vertices = new List<Point3d>();

        public double Dimasz { get; set; } = 2.5;
        public double Dimgap { get; set; } = 0.625;
        public bool HasArrowHead { get; set; } = true;
        public ObjectId Annotation { get; set; }

        public void AppendVertex(Point3d vertex) => vertices.Add(vertex);
        public void RemoveLastVertex() => vertices.RemoveAt(vertices.Count - 1);
        public void SetVertexAt(int index, Point3d vertex) => vertices[index] = vertex;
        public Point3d VertexAt(int index) => vertices[index];

        /// <summary>The leader's geometry is its vertices; there is nothing to recompute.</summary>
        public void EvaluateLeader()
        {
        }

        internal override List<Point3d> OutlinePoints() => vertices.ToList();
        public override void TransformBy(Matrix3d transform) => vertices = vertices.Select(v => v.TransformBy(transform)).ToList();

        internal override DBObject Copy()
        {
            var c = (Leader)base.Copy();
            c.vertices = vertices.ToList();
            return c;
        }
    }

    /// <summary>A hatch: its pattern and its boundary loops (the outlines of the boundary objects when they were appended).</summary>
    public class Hatch : Entity
    {
        private List<List<Point3d>> loops = new List<List<Point3d>>();

        public string PatternName { get; private set; } = "";
        public bool Associative { get; set; }
        public int NumberOfLoops => loops.Count;
        internal override bool OutlineClosed => true;

        /// <summary>
        /// Only the name is stored and patType is ignored. AutoCAD also records the pattern type
        /// (predefined, user-defined or custom).
        /// </summary>
        public void SetHatchPattern(HatchPatternType patType, string patName)
        {
            PatternName = patName;
        }

        /// <summary>
        /// The loop type is ignored, and the loop keeps only a snapshot of the boundary objects'
        /// outline points. AutoCAD records the loop type and builds the loop from the boundary
        /// curves' geometry.
        /// </summary>
        public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds)
        {
            loops.Add(dbObjIds.SelectMany(id => ((Entity)id.Obj).OutlinePoints()).ToList());
        }

        /// <summary>The first loop's area less the areas of the other loops.</summary>
        public double Area => Math.Abs(loops.Select((l, i) => (i == 0 ? 1 : -1) * Curve.PlaneArea(l)).Sum());

        /// <summary>The fill is drawn from the loops as they are; there is nothing to compute.</summary>
        public void EvaluateHatch(bool underEstimateNumLines)
        {
        }

        internal override List<Point3d> OutlinePoints() => loops.Count == 0 ? new List<Point3d>() : loops[0].ToList();
        internal override IEnumerable<Point3d> ExtentPoints() => loops.SelectMany(l => l).ToList();
        public override void TransformBy(Matrix3d transform) => loops = loops.Select(l => l.Select(p => p.TransformBy(transform)).ToList()).ToList();

        internal override DBObject Copy()
        {
            var c = (Hatch)base.Copy();
            c.loops = loops.Select(l => l.ToList()).ToList();
            return c;
        }
    }
}
