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
        public virtual Point3d StartPoint => OutlinePoints().FirstOrDefault();
        public virtual Point3d EndPoint => OutlineClosed ? StartPoint : OutlinePoints().LastOrDefault();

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
                Db.Register(vertex, this);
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

        public new Point3d StartPoint { get; set; }
        public new Point3d EndPoint { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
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
            public double Bulge, StartWidth, EndWidth;
        }

        private List<Vertex> vertices = new List<Vertex>();

        public Polyline()
        {
        }

        public Polyline(int vertices)
        {
        }

        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public double ConstantWidth { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public int NumberOfVertices => vertices.Count;
        internal override string DxfName => "LWPOLYLINE";
        internal override bool OutlineClosed => Closed;

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            vertices.Insert(index, new Vertex { P = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        }

        public void RemoveVertexAt(int index) => vertices.RemoveAt(index);
        public Point2d GetPoint2dAt(int index) => vertices[index].P;
        public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index].P.X, vertices[index].P.Y, Elevation);
        public void SetPointAt(int index, Point2d pt) => vertices[index].P = pt;
        public double GetBulgeAt(int index) => vertices[index].Bulge;
        public void SetBulgeAt(int index, double bulge) => vertices[index].Bulge = bulge;
        public double GetStartWidthAt(int index) => vertices[index].StartWidth;
        public double GetEndWidthAt(int index) => vertices[index].EndWidth;

        private List<Point3d> Vertices3d() => Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt).ToList();
        public override double Area => BulgeArea(Vertices3d(), vertices.Select(v => v.Bulge).ToList(), Closed);
        public double Length => Segments().Sum(s => s[0].DistanceTo(s[1]));
        internal override List<Point3d> OutlinePoints() => BulgeOutline(Vertices3d(), vertices.Select(v => v.Bulge).ToList(), Closed);
        internal override List<Point3d> GripPoints() => Vertices3d();

        public override void TransformBy(Matrix3d transform)
        {
            bool mirrored = Vector3d.XAxis.TransformBy(transform).CrossProduct(Vector3d.YAxis.TransformBy(transform)).Z < 0;
            double s = transform.GetScale();
            for (int i = 0; i < vertices.Count; i++)
            {
                Point3d p = GetPoint3dAt(i).TransformBy(transform);
                vertices[i].P = new Point2d(p.X, p.Y);
                vertices[i].Bulge = mirrored ? -vertices[i].Bulge : vertices[i].Bulge;
                vertices[i].StartWidth *= s;
                vertices[i].EndWidth *= s;
                if (i == 0)
                {
                    Elevation = p.Z;
                }
            }
            ConstantWidth *= s;
        }

        internal override DBObject Copy()
        {
            var c = (Polyline)base.Copy();
            c.vertices = vertices.Select(v => new Vertex { P = v.P, Bulge = v.Bulge, StartWidth = v.StartWidth, EndWidth = v.EndWidth }).ToList();
            return c;
        }
    }

    /// <summary>A vertex of a 2D polyline (owned by it).</summary>
    public class Vertex2d : Entity
    {
        public Vertex2d()
        {
        }

        public Vertex2d(Point3d position, double bulge, double startWidth, double endWidth, double tangent)
        {
            Position = position;
            Bulge = bulge;
            StartWidth = startWidth;
            EndWidth = endWidth;
        }

        public Point3d Position { get; set; }
        public double Bulge { get; set; }
        public double StartWidth { get; set; }
        public double EndWidth { get; set; }
        internal override string ClassName => "AcDb2dVertex";
        internal override string DxfName => "VERTEX";
        internal override List<Point3d> OutlinePoints() => new List<Point3d> { Position };
        public override void TransformBy(Matrix3d transform) => Position = Position.TransformBy(transform);
    }

    /// <summary>A vertex of a 3D polyline (owned by it).</summary>
    public class PolylineVertex3d : Entity
    {
        public PolylineVertex3d()
        {
        }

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

        public Polyline2d(Poly2dType type, Point3dCollection vertices, double elevation, bool closed, double startWidth, double endWidth, DoubleCollection bulges)
        {
            PolyType = type;
            Elevation = elevation;
            Closed = closed;
            for (int i = 0; i < vertices.Count; i++)
            {
                AppendVertex(new Vertex2d(vertices[i], bulges != null && i < bulges.Count ? bulges[i] : 0, startWidth, endWidth, 0));
            }
        }

        public bool Closed { get; set; }
        public Poly2dType PolyType { get; set; }
        public double Elevation { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public double Length => Segments().Sum(s => s[0].DistanceTo(s[1]));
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

        public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed)
        {
            PolyType = type;
            Closed = closed;
            foreach (Point3d p in vertices)
            {
                AppendVertex(new PolylineVertex3d(p));
            }
        }

        public bool Closed { get; set; }
        public Poly3dType PolyType { get; set; }
        public double Length => Segments().Sum(s => s[0].DistanceTo(s[1]));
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
        public double Diameter => 2 * Radius;
        public double Circumference => 2 * Math.PI * Radius;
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
        public double Oblique { get; set; }
        public string TextString { get; set; } = "";
        public string TextStyleName { get; set; } = "Standard";
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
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
        public AttributeDefinition()
        {
        }

        public AttributeDefinition(Point3d position, string text, string tag, string prompt, ObjectId style)
        {
            Position = position;
            TextString = text;
            Tag = tag;
            Prompt = prompt;
        }

        public string Tag { get; set; } = "";
        public string Prompt { get; set; } = "";
        public bool Constant { get; set; }
        public bool Invisible { get; set; }
        public bool Preset { get; set; }
        public bool Verifiable { get; set; }
        internal override string ClassName => "AcDbAttributeDefinition";
        internal override string DxfName => "ATTDEF";
    }

    public class AttributeReference : DBText
    {
        public AttributeReference()
        {
        }

        public AttributeReference(Point3d position, string text, string tag, ObjectId style)
        {
            Position = position;
            TextString = text;
            Tag = tag;
        }

        public string Tag { get; set; } = "";
        public bool Invisible { get; set; }
        internal override string ClassName => "AcDbAttribute";
        internal override string DxfName => "ATTRIB";

        /// <summary>Takes the definition's tag, text and placement, moved by the block transform.</summary>
        public void SetAttributeFromBlock(AttributeDefinition attributeDefinition, Matrix3d blockTransform)
        {
            Tag = attributeDefinition.Tag;
            TextString = attributeDefinition.TextString;
            Invisible = attributeDefinition.Invisible;
            Position = attributeDefinition.Position;
            AlignmentPoint = attributeDefinition.AlignmentPoint;
            Height = attributeDefinition.Height;
            Rotation = attributeDefinition.Rotation;
            WidthFactor = attributeDefinition.WidthFactor;
            HorizontalMode = attributeDefinition.HorizontalMode;
            VerticalMode = attributeDefinition.VerticalMode;
            Layer = attributeDefinition.Layer;
            TransformBy(blockTransform);
        }
    }

    /// <summary>Multiline text; Text is Contents without its format codes.</summary>
    public class MText : Entity
    {
        public string Contents { get; set; } = "";
        public Point3d Location { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public double Width { get; set; }
        public double Rotation { get; set; }
        public double LineSpacingFactor { get; set; } = 1;
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public string TextStyleName { get; set; } = "Standard";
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

        public double ActualWidth => Width > 0 ? Width : Text.Split('\n').Max(l => DBText.TextWidth(l)) * TextHeight;
        public double ActualHeight => TextHeight * (1 + (Text.Split('\n').Length - 1) * 1.667 * LineSpacingFactor);

        internal override List<Point3d> OutlinePoints()
        {
            int a = (int)Attachment - 1;
            double w = ActualWidth, h = ActualHeight;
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

        public int Count => Items.Count(a => !a.IsErased);
        public ObjectId this[int index] => Items.Where(a => !a.IsErased).ElementAt(index).ObjectId;

        public ObjectId AppendAttribute(AttributeReference attributeToAdd)
        {
            Items.Add(attributeToAdd);
            if (owner.Db != null)
            {
                owner.Db.Register(attributeToAdd, owner);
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
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public AttributeCollection AttributeCollection { get; private set; }
        public string Name => (BlockTableRecord.Obj as BlockTableRecord)?.Name ?? "";
        public ObjectId DynamicBlockTableRecord => BlockTableRecord;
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

        public int NumVertices => vertices.Count;
        public double Dimasz { get; set; } = 2.5;
        public double Dimgap { get; set; } = 0.625;
        public bool HasArrowHead { get; set; } = true;
        public ObjectId Annotation { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;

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
        private class Loop
        {
            public HatchLoopTypes Type;
            public List<Point3d> Points;
            public List<ObjectId> Ids;
        }

        private List<Loop> loops = new List<Loop>();

        public string PatternName { get; private set; } = "";
        public HatchPatternType PatternType { get; private set; }
        public double PatternScale { get; set; } = 1;
        public double PatternAngle { get; set; }
        public double PatternSpace { get; set; } = 1;
        public bool Associative { get; set; }
        public double Elevation { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public int NumberOfLoops => loops.Count;
        internal override bool OutlineClosed => true;

        public void SetHatchPattern(HatchPatternType patType, string patName)
        {
            PatternType = patType;
            PatternName = patName;
        }

        public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds)
        {
            var ents = dbObjIds.Select(id => (Entity)id.Obj).ToList();
            loops.Add(new Loop { Type = loopType, Points = ents.SelectMany(e => e.OutlinePoints()).ToList(), Ids = dbObjIds.ToList() });
        }

        public void AppendLoop(HatchLoopTypes loopType, Point2dCollection vertices, DoubleCollection bulges)
        {
            var pts = vertices.Select(v => new Point3d(v.X, v.Y, Elevation)).ToList();
            var b = pts.Select((p, i) => bulges != null && i < bulges.Count ? bulges[i] : 0).ToList();
            loops.Add(new Loop { Type = loopType, Points = Curve.BulgeOutline(pts, b, true), Ids = new List<ObjectId>() });
        }

        public HatchLoopTypes LoopTypeAt(int loopIndex) => loops[loopIndex].Type;
        public ObjectIdCollection GetAssociatedObjectIdsAt(int loopIndex) => new ObjectIdCollection(loops[loopIndex].Ids.ToArray());

        /// <summary>The first loop's area less the areas of the other loops.</summary>
        public double Area => Math.Abs(loops.Select((l, i) => (i == 0 ? 1 : -1) * Curve.PlaneArea(l.Points)).Sum());

        /// <summary>The fill is drawn from the loops as they are; there is nothing to compute.</summary>
        public void EvaluateHatch(bool underEstimateNumLines)
        {
        }

        internal override List<Point3d> OutlinePoints() => loops.Count == 0 ? new List<Point3d>() : loops[0].Points.ToList();
        internal override IEnumerable<Point3d> ExtentPoints() => loops.SelectMany(l => l.Points).ToList();

        public override void TransformBy(Matrix3d transform)
        {
            loops.ForEach(l => l.Points = l.Points.Select(p => p.TransformBy(transform)).ToList());
        }

        internal override DBObject Copy()
        {
            var c = (Hatch)base.Copy();
            c.loops = loops.Select(l => new Loop { Type = l.Type, Points = l.Points.ToList(), Ids = new List<ObjectId>() }).ToList();
            return c;
        }
    }
}
