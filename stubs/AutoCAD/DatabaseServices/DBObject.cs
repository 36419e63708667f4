// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices): database objects and entities (layer, colour, extents, intersection, grips, transforms, xdata).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>What DBObject.AcadObject gives: the object's class name and its text, read late-bound by callers.</summary>
    public class AcadEntity
    {
        internal AcadEntity(string objectName, string text)
        {
            ObjectName = objectName;
            Text = text;
        }

        public string ObjectName { get; }
        public string Text { get; }
    }

    public abstract class DBObject : IDisposable
    {
        internal Database Db;
        internal long HandleValue;

        /// <summary>Xdata by application, in the order the applications were first set.</summary>
        private List<KeyValuePair<string, List<TypedValue>>> xdata;

        public ObjectId ObjectId => Db == null ? ObjectId.Null : new ObjectId(this);
        public ObjectId Id => ObjectId;
        public Handle Handle => new Handle(HandleValue);
        public Database Database => Db;
        public bool IsErased { get; private set; }

        /// <summary>There is no native object behind a stand-in object.</summary>
        public IntPtr UnmanagedObject => IntPtr.Zero;

        public object AcadObject => new AcadEntity(ClassName, PlainText);

        /// <summary>The ObjectARX class name ("AcDbLine", ...).</summary>
        internal virtual string ClassName => "AcDb" + GetType().Name;

        internal virtual string PlainText => "";

        /// <summary>Objects owned by this one that enter and leave the database with it (attributes, vertices).</summary>
        internal virtual IEnumerable<DBObject> SubObjects() => Enumerable.Empty<DBObject>();

        public void Erase() => Erase(true);

        public void Erase(bool erasing)
        {
            IsErased = erasing;
            foreach (DBObject o in SubObjects())
            {
                o.IsErased = erasing;
            }
        }

        /// <summary>Objects are always open for write here; nothing to change.</summary>
        public void UpgradeOpen()
        {
        }

        public void DowngradeOpen()
        {
        }

        /// <summary>A database-resident object lives on in its database; disposing the wrapper frees nothing.</summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// All xdata groups, each led by its 1001 application name; null when there is none.
        /// Setting replaces the data of the applications named in the buffer only; an application
        /// given with no values loses its data.
        /// </summary>
        public ResultBuffer XData
        {
            get
            {
                if (xdata == null || xdata.Count == 0)
                {
                    return null;
                }
                var rb = new ResultBuffer();
                foreach (var g in xdata)
                {
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, g.Key));
                    g.Value.ForEach(rb.Add);
                }
                return rb;
            }
            set
            {
                string app = null;
                var values = new List<TypedValue>();
                foreach (TypedValue tv in value ?? new ResultBuffer())
                {
                    if (tv.TypeCode == (int)DxfCode.ExtendedDataRegAppName)
                    {
                        SetApp(app, values);
                        app = Convert.ToString(tv.Value);
                        values = new List<TypedValue>();
                    }
                    else if (app != null)
                    {
                        values.Add(tv);
                    }
                }
                SetApp(app, values);
            }
        }

        private void SetApp(string app, List<TypedValue> values)
        {
            if (app == null)
            {
                return;
            }
            xdata = xdata ?? new List<KeyValuePair<string, List<TypedValue>>>();
            int i = xdata.FindIndex(g => string.Equals(g.Key, app, StringComparison.OrdinalIgnoreCase));
            if (values.Count == 0)
            {
                if (i >= 0)
                {
                    xdata.RemoveAt(i);
                }
            }
            else if (i >= 0)
            {
                xdata[i] = new KeyValuePair<string, List<TypedValue>>(xdata[i].Key, values);
            }
            else
            {
                xdata.Add(new KeyValuePair<string, List<TypedValue>>(app, values));
            }
        }

        /// <summary>The application's group (led by its 1001 name), or null when the object has none for it.</summary>
        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            var g = xdata?.FirstOrDefault(x => string.Equals(x.Key, applicationName, StringComparison.OrdinalIgnoreCase));
            if (g?.Key == null)
            {
                return null;
            }
            var rb = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, g.Value.Key));
            g.Value.Value.ForEach(rb.Add);
            return rb;
        }

        internal IEnumerable<string> XDataApps() => xdata?.Select(g => g.Key) ?? Enumerable.Empty<string>();

        /// <summary>A copy outside any database, with its own xdata; subclasses copy their lists.</summary>
        internal virtual DBObject Copy()
        {
            var c = (DBObject)MemberwiseClone();
            c.Db = null;
            c.HandleValue = 0;
            c.IsErased = false;
            c.xdata = xdata?.Select(g => new KeyValuePair<string, List<TypedValue>>(g.Key, g.Value.ToList())).ToList();
            return c;
        }
    }

    public abstract class Entity : DBObject
    {
        private string layer;

        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public Transparency Transparency { get; set; }

        public int ColorIndex
        {
            get => Color.ColorIndex;
            set => Color = Color.FromColorIndex(ColorMethod.ByAci, (short)value);
        }

        /// <summary>The layer name; an entity not yet given one takes the current layer when it is added.</summary>
        public string Layer
        {
            get
            {
                if (Db?.Layers.Find(layer ?? "", true) is SymbolTableRecord rec)
                {
                    return rec.Name;
                }
                return layer ?? (HostApplicationServices.WorkingDatabase?.Clayer.Obj as LayerTableRecord)?.Name ?? "0";
            }
            set => layer = value;
        }

        public ObjectId LayerId
        {
            get => (Db ?? HostApplicationServices.WorkingDatabase)?.Layers.Find(Layer, true)?.ObjectId ?? ObjectId.Null;
            set => layer = ((SymbolTableRecord)value.Obj).Name;
        }

        internal bool HasLayer => layer != null;

        /// <summary>The DXF type name, as selection filters (group 0) see it.</summary>
        internal virtual string DxfName => ClassName.Substring(4).ToUpperInvariant();

        /// <summary>The outline in world coordinates, as a polyline.</summary>
        internal virtual List<Point3d> OutlinePoints() => new List<Point3d>();

        internal virtual bool OutlineClosed => false;

        /// <summary>Points whose bounding box is the extents (in world coordinates).</summary>
        internal virtual IEnumerable<Point3d> ExtentPoints() => OutlinePoints();

        internal virtual List<Point3d> GripPoints() => OutlinePoints();

        public Extents3d GeometricExtents
        {
            get
            {
                var e = new Extents3d();
                bool any = false;
                foreach (Point3d p in ExtentPoints())
                {
                    e.AddPoint(p);
                    any = true;
                }
                if (!any)
                {
                    throw new Runtime.Exception(Runtime.ErrorStatus.InvalidExtents);
                }
                return e;
            }
        }

        /// <summary>
        /// Adds the points where the two outlines meet, segment by segment: a crossing or touch gives
        /// its point, collinear overlapping segments give the two ends of their overlap. With an
        /// Extend mode a Line operand is taken as its infinite line.
        /// </summary>
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            bool extA = this is Line && (intersectType == Intersect.ExtendThis || intersectType == Intersect.ExtendBoth);
            bool extB = entityPointer is Line && (intersectType == Intersect.ExtendArgument || intersectType == Intersect.ExtendBoth);
            var found = new List<Point3d>();
            foreach (Point3d[] a in Segments())
            {
                foreach (Point3d[] b in entityPointer.Segments())
                {
                    SegmentMath.Intersect(a[0], a[1], b[0], b[1], extA, extB, found);
                }
            }
            foreach (Point3d p in found)
            {
                double tol = 1e-8 * Math.Max(1, Math.Abs(p.X) + Math.Abs(p.Y));
                if (!points.Any(q => q.DistanceTo(p) <= tol))
                {
                    points.Add(p);
                }
            }
        }

        internal List<Point3d[]> Segments()
        {
            List<Point3d> pts = OutlinePoints();
            var segs = new List<Point3d[]>();
            if (pts.Count == 1)
            {
                segs.Add(new[] { pts[0], pts[0] });
            }
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                segs.Add(new[] { pts[i], pts[i + 1] });
            }
            if (OutlineClosed && pts.Count > 2 && pts[0] != pts[pts.Count - 1])
            {
                segs.Add(new[] { pts[pts.Count - 1], pts[0] });
            }
            return segs;
        }

        public void GetGripPoints(Point3dCollection gripPoints, IntegerCollection snapModes, IntegerCollection geometryIds)
        {
            GripPoints().ForEach(gripPoints.Add);
        }

        public virtual void TransformBy(Matrix3d transform)
        {
        }

        /// <summary>Highlighting shows only on screen; the drawing does not change.</summary>
        public void Highlight()
        {
        }

        /// <summary>Rotation (about Z) and scale that a transform gives to the X axis.</summary>
        internal static double RotationOf(Matrix3d m)
        {
            Vector3d x = Vector3d.XAxis.TransformBy(m);
            return Math.Atan2(x.Y, x.X);
        }
    }

    /// <summary>An entity of a type the stand-in does not model, as read from DXF: its type name, group-1 text and points.</summary>
    public class ProxyEntity : Entity
    {
        internal string TypeName = "";
        internal string Text = "";
        internal List<Point3d> Points = new List<Point3d>();

        internal override string ClassName => TypeName;
        internal override string DxfName => TypeName;
        internal override string PlainText => Text;
        internal override List<Point3d> OutlinePoints() => Points.ToList();

        public override void TransformBy(Matrix3d transform)
        {
            Points = Points.Select(p => p.TransformBy(transform)).ToList();
        }

        internal override DBObject Copy()
        {
            var c = (ProxyEntity)base.Copy();
            c.Points = Points.ToList();
            return c;
        }
    }
}
