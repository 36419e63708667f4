// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.EditorInput): a document's editor: prompts answered from the command line, selections judged on the entities' geometry, messages and the current view.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public sealed class Editor
    {
        const double Eps = 1e-6;
        readonly Document document;
        ObjectId[] implied = new ObjectId[0];
        Point2d center;
        double width, height;

        /// <summary>
        /// The first view is centred on the drawing extents with a 4:3 width to height, or is a
        /// fixed area when the extents are empty. In AutoCAD the view comes from the active
        /// viewport window instead.
        /// </summary>
        internal Editor(Document document)
        {
            this.document = document;
            Point3d min = document.Database.Extmin, max = document.Database.Extmax;
            bool empty = min.X > max.X;
            center = empty ? new Point2d(210, 148.5) : new Point2d((min.X + max.X) / 2, (min.Y + max.Y) / 2);
            height = empty ? 297 : Math.Max(max.Y - min.Y, (max.X - min.X) * 3 / 4);
            if (height <= 0)
                height = 1;
            width = height * 4 / 3;
        }

        public Document Document => document;

        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        public void WriteMessage(string message, params object[] parameter)
        {
            CommandLine.Write(parameter.Length == 0 ? message : string.Format(message, parameter));
        }

        /// <summary>
        /// Does nothing in this stub, whereas AutoCAD redraws the display here.
        /// </summary>
        public void UpdateScreen()
        {
        }

        /// <summary>
        /// Only the center, width and height are filled in, while the view AutoCAD returns also
        /// carries direction, target and twist.
        /// </summary>
        public ViewTableRecord GetCurrentView()
        {
            return new ViewTableRecord { CenterPoint = center, Width = width, Height = height };
        }

        public void SetCurrentView(ViewTableRecord value)
        {
            center = value.CenterPoint;
            width = value.Width;
            height = value.Height;
        }

        #region 提示

        /// <summary>
        /// Writes the prompt and reads answers until one is accepted. An answer in the keyword list gives
        /// Keyword; Enter gives enterValue (OK), else the default keyword, else None when AllowNone, else
        /// asks again; the end of input gives Cancel.
        /// </summary>
        PromptStatus Ask(PromptOptions o, string enterValue, Func<string, bool> accept, out string answer)
        {
            string m = (o.Message ?? "").TrimStart('\n');
            if (o.AppendKeywordsToMessage && o.Keywords.Count > 0)
                m += " [" + string.Join("/", o.Keywords.Names) + "]" + (o.Keywords.Default != null ? " <" + o.Keywords.Default + ">" : "");
            if (!string.IsNullOrEmpty(enterValue))
                m += " <" + enterValue + ">";
            m = "\n" + m + (m.EndsWith(":") || m.EndsWith("：") ? " " : ": ");
            while (true)
            {
                CommandLine.Write(m);
                answer = CommandLine.Next(true);
                if (answer == null)
                {
                    CommandLine.Write("*Cancel*");
                    return PromptStatus.Cancel;
                }
                CommandLine.Write(answer);
                if (answer.Length == 0)
                {
                    if (enterValue != null && accept(enterValue))
                    {
                        answer = enterValue;
                        return PromptStatus.OK;
                    }
                    if (o.Keywords.Default != null)
                    {
                        answer = o.Keywords.Default;
                        return PromptStatus.Keyword;
                    }
                    if (o.AllowNone)
                        return PromptStatus.None;
                }
                else
                {
                    string k = o.Keywords.Match(answer);
                    if (k != null)
                    {
                        answer = k;
                        return PromptStatus.Keyword;
                    }
                    if (accept(answer))
                        return PromptStatus.OK;
                }
                CommandLine.Write("\nInvalid input.");
            }
        }

        static bool Number(string s, out double value)
        {
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>"x,y" or "x,y,z".</summary>
        static bool ParsePoint(string s, out Point3d p)
        {
            p = new Point3d();
            string[] parts = s.Split(',');
            double[] v = new double[3];
            if (parts.Length < 2 || parts.Length > 3)
                return false;
            for (int i = 0; i < parts.Length; i++)
                if (!Number(parts[i], out v[i]))
                    return false;
            p = new Point3d(v[0], v[1], v[2]);
            return true;
        }

        public PromptResult GetString(string message)
        {
            string a;
            PromptStatus s = Ask(new PromptKeywordOptions(message), "", x => true, out a);
            return new PromptResult(s, s == PromptStatus.OK ? a : "");
        }

        /// <summary>Enter gives the default keyword; an answer not in the list asks again.</summary>
        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            string a;
            PromptStatus s = Ask(options, null, x => false, out a);
            return new PromptResult(s == PromptStatus.Keyword ? PromptStatus.OK : s, s == PromptStatus.Keyword ? a : "");
        }

        public PromptPointResult GetPoint(string message)
        {
            return GetPoint(new PromptPointOptions(message));
        }

        /// <summary>
        /// Answers must be typed as "x,y" or "x,y,z", whereas AutoCAD also takes mouse picks and
        /// relative "@" or polar "&lt;" entries.
        /// </summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            Point3d p = new Point3d();
            string a;
            PromptStatus s = Ask(options, null, x => ParsePoint(x, out p), out a);
            return new PromptPointResult(s, a ?? "", s == PromptStatus.OK ? p : new Point3d());
        }

        public PromptPointResult GetCorner(PromptCornerOptions options)
        {
            return GetPoint(options);
        }

        public PromptDoubleResult GetDouble(string message)
        {
            return GetDouble(new PromptDoubleOptions(message));
        }

        public PromptDoubleResult GetDouble(PromptDoubleOptions options)
        {
            double v = 0;
            string a;
            PromptStatus s = Ask(options, options.UseDefaultValue ? options.DefaultValue.ToString(CultureInfo.InvariantCulture) : null, x => Number(x, out v), out a);
            return new PromptDoubleResult(s, a ?? "", s == PromptStatus.OK ? v : 0);
        }

        public PromptIntegerResult GetInteger(string message)
        {
            int v = 0;
            string a;
            PromptStatus s = Ask(new PromptKeywordOptions(message), null, x => int.TryParse(x, NumberStyles.Integer, CultureInfo.InvariantCulture, out v), out a);
            return new PromptIntegerResult(s, a ?? "", s == PromptStatus.OK ? v : 0);
        }

        /// <summary>A number, or two points (the distance between them).</summary>
        public PromptDoubleResult GetDistance(string message)
        {
            return Measure(message, (a, b) => a.DistanceTo(b), 1);
        }

        /// <summary>In radians: a number of degrees, or two points (the direction from the first to the second).</summary>
        public PromptDoubleResult GetAngle(string message)
        {
            return Measure(message, (a, b) => (Math.Atan2(b.Y - a.Y, b.X - a.X) + 2 * Math.PI) % (2 * Math.PI), Math.PI / 180);
        }

        PromptDoubleResult Measure(string message, Func<Point3d, Point3d, double> between, double unit)
        {
            double v = 0;
            Point3d p = new Point3d();
            bool isPoint = false;
            string a;
            PromptStatus s = Ask(new PromptDoubleOptions(message), null, x => Number(x, out v) || (isPoint = ParsePoint(x, out p)), out a);
            if (s != PromptStatus.OK)
                return new PromptDoubleResult(s, a ?? "", 0);
            if (!isPoint)
                return new PromptDoubleResult(s, a, v * unit);
            PromptPointResult r = GetPoint("Specify second point");
            return new PromptDoubleResult(r.Status, r.StringResult, r.Status == PromptStatus.OK ? between(p, r.Value) : 0);
        }

        public PromptFileNameResult GetFileNameForOpen(string message)
        {
            return GetFileNameForOpen(new PromptOpenFileOptions(message));
        }

        /// <summary>A path to an existing file (relative to InitialDirectory).</summary>
        public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options)
        {
            return FileName(options, File.Exists);
        }

        public PromptFileNameResult GetFileNameForSave(string message)
        {
            return GetFileNameForSave(new PromptSaveFileOptions(message));
        }

        /// <summary>A path (relative to InitialDirectory); Enter gives InitialFileName.</summary>
        public PromptFileNameResult GetFileNameForSave(PromptSaveFileOptions options)
        {
            return FileName(options, f => true);
        }

        PromptFileNameResult FileName(PromptFileOptions o, Func<string, bool> ok)
        {
            string a;
            Func<string, string> full = x => Path.Combine(o.InitialDirectory ?? "", x);
            // The path is read as typed text, whereas AutoCAD shows a file dialog when FILEDIA is
            // 1.
            PromptStatus s = Ask(o, o is PromptSaveFileOptions ? o.InitialFileName : null, x => ok(full(x)), out a);
            return new PromptFileNameResult(s, s == PromptStatus.OK ? full(a) : "");
        }

        /// <summary>A point: the entity whose outline passes nearest to it, within the pick distance.</summary>
        public PromptEntityResult GetEntity(string message)
        {
            return GetEntity(new PromptEntityOptions(message));
        }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            Point3d p = new Point3d();
            Entity e = null;
            string a;
            PromptStatus s = Ask(options, null, x => ParsePoint(x, out p) && (e = Pick(p, false)) != null && Allowed(options, e), out a);
            return new PromptEntityResult(s, a ?? "", s == PromptStatus.OK ? e.ObjectId : ObjectId.Null);
        }

        /// <summary>As GetEntity; on a block reference, the entity of its block picked at that point (or the reference itself).</summary>
        public PromptNestedEntityResult GetNestedEntity(string message)
        {
            Point3d p = new Point3d();
            Entity e = null;
            string a;
            PromptStatus s = Ask(new PromptEntityOptions(message), null, x => ParsePoint(x, out p) && (e = Pick(p, true)) != null, out a);
            return new PromptNestedEntityResult(s, a ?? "", s == PromptStatus.OK ? e.ObjectId : ObjectId.Null);
        }

        static bool Allowed(PromptEntityOptions o, Entity e)
        {
            if (o.Allowed.Count == 0 || o.Allowed.Any(t => t.Value ? e.GetType() == t.Key : t.Key.IsInstanceOfType(e)))
                return true;
            if (o.RejectMessage != null)
                CommandLine.Write("\n" + o.RejectMessage.TrimStart('\n'));
            return false;
        }

        /// <summary>Feeds the answered points to the jig's Sampler until it accepts one (OK) or is cancelled.</summary>
        public PromptResult Drag(Jig jig)
        {
            // Only a DrawJig works here, since an EntityJig fails this cast, whereas AutoCAD drags
            // both kinds. Draw also runs just once, after a point is accepted, not as the cursor
            // moves.
            DrawJig j = (DrawJig)jig;
            JigPrompts prompts = new JigPrompts(this);
            while (true)
            {
                SamplerStatus s = j.Sample(prompts);
                if (s == SamplerStatus.Cancel)
                    return new PromptResult(PromptStatus.Cancel, "");
                if (s == SamplerStatus.OK)
                {
                    j.Draw(new GraphicsInterface.WorldDraw());
                    return new PromptResult(PromptStatus.OK, "");
                }
            }
        }

        #endregion

        #region 选择

        /// <summary>Answers until Enter: ALL, or two corner points (left to right a window, right to left a crossing).</summary>
        public PromptSelectionResult GetSelection()
        {
            return GetSelection(new PromptSelectionOptions(), null);
        }

        public PromptSelectionResult GetSelection(SelectionFilter filter)
        {
            return GetSelection(new PromptSelectionOptions(), filter);
        }

        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            return GetSelection(options, null);
        }

        /// <summary>
        /// Only ALL and pairs of corner points are understood, and a first point always starts a
        /// window. AutoCAD also selects an object by a single pick on it and takes options such as
        /// Fence, Last, Previous and Remove.
        /// </summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            List<ObjectId> ids = new List<ObjectId>();
            Point3d? corner = null;
            while (true)
            {
                CommandLine.Write("\n" + (corner == null ? (options.MessageForAdding ?? "Select objects").TrimStart('\n') : "Specify opposite corner") + ": ");
                string a = CommandLine.Next(true);
                if (a == null)
                {
                    CommandLine.Write("*Cancel*");
                    return new PromptSelectionResult(PromptStatus.Cancel);
                }
                CommandLine.Write(a);
                Point3d p;
                List<ObjectId> found = null;
                if (a.Length == 0 && corner == null)
                    break;
                if (corner == null && a.Equals("ALL", StringComparison.OrdinalIgnoreCase))
                    found = Entities(false, filter).Select(e => e.ObjectId).ToList();
                else if (ParsePoint(a, out p) && corner == null)
                    corner = p;
                else if (ParsePoint(a, out p))
                {
                    found = Window(Rect(corner.Value, p), p.X < corner.Value.X, filter).ToList();
                    corner = null;
                }
                else
                    CommandLine.Write("\nInvalid selection.");
                if (found != null)
                {
                    ids.AddRange(found.Where(id => !ids.Contains(id)));
                    CommandLine.Write("\n" + found.Count + " found, " + ids.Count + " total");
                }
            }
            return Result(ids);
        }

        public PromptSelectionResult SelectAll()
        {
            return SelectAll(null);
        }

        /// <summary>
        /// Only model space entities are taken, whereas AutoCAD's SelectAll also returns entities
        /// on paper space layouts.
        /// </summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter)
        {
            return Result(Entities(false, filter).Select(e => e.ObjectId));
        }

        /// <summary>The entities entirely inside the rectangle.</summary>
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2)
        {
            return SelectWindow(pt1, pt2, null);
        }

        /// <summary>
        /// Entities are judged on their geometry alone, whereas AutoCAD's window and crossing
        /// selections only find objects visible in the current view.
        /// </summary>
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
        {
            return Result(Window(Rect(pt1, pt2), false, filter));
        }

        /// <summary>The entities inside or crossing the rectangle.</summary>
        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2)
        {
            return SelectCrossingWindow(pt1, pt2, null);
        }

        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
        {
            return Result(Window(Rect(pt1, pt2), true, filter));
        }

        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon)
        {
            return SelectWindowPolygon(polygon, null);
        }

        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon, SelectionFilter filter)
        {
            return Result(Window(polygon.Cast<Point3d>().ToList(), false, filter));
        }

        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon)
        {
            return SelectCrossingPolygon(polygon, null);
        }

        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter)
        {
            return Result(Window(polygon.Cast<Point3d>().ToList(), true, filter));
        }

        /// <summary>The entities the open polyline through the points touches.</summary>
        public PromptSelectionResult SelectFence(Point3dCollection fence)
        {
            return SelectFence(fence, null);
        }

        public PromptSelectionResult SelectFence(Point3dCollection fence, SelectionFilter filter)
        {
            List<Point3d[]> f = Segments(fence.Cast<Point3d>().ToList());
            return Result(Entities(true, filter).Where(e => Segments(Outline(e)).Any(s => f.Any(t => Touch(s, t)))).Select(e => e.ObjectId));
        }

        /// <summary>The pickfirst set given by SetImpliedSelection.</summary>
        public PromptSelectionResult SelectImplied()
        {
            return Result(implied.Where(id => !id.IsErased));
        }

        /// <summary>The last entity in the drawing.</summary>
        public PromptSelectionResult SelectLast()
        {
            return Result(Entities(false, null).Select(e => e.ObjectId).Reverse().Take(1));
        }

        public void SetImpliedSelection(ObjectId[] selectedObjects)
        {
            implied = selectedObjects.ToArray();
        }

        static PromptSelectionResult Result(IEnumerable<ObjectId> ids)
        {
            List<ObjectId> list = ids.ToList();
            return new PromptSelectionResult(list.Count > 0 ? new SelectionSet(list) : null);
        }

        /// <summary>Model space entities in drawing order that pass the filter; shownOnly leaves out those on layers that are off or frozen, as selections on screen do.</summary>
        List<Entity> Entities(bool shownOnly, SelectionFilter filter)
        {
            Database db = document.Database;
            List<Entity> list = new List<Entity>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in db.ModelSpaceIds())
                {
                    Entity e = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    LayerTableRecord layer = e.LayerId.IsNull ? null : tr.GetObject(e.LayerId, OpenMode.ForRead) as LayerTableRecord;
                    if ((!shownOnly || layer == null || !(layer.IsOff || layer.IsFrozen)) && (filter == null || filter.Matches(e)))
                        list.Add(e);
                }
                tr.Commit();
            }
            return list;
        }

        static List<Point3d> Rect(Point3d a, Point3d b)
        {
            return new List<Point3d> { a, new Point3d(b.X, a.Y, 0), b, new Point3d(a.X, b.Y, 0) };
        }

        /// <summary>Window: the outline entirely inside the polygon; crossing: also the outlines that touch its edges.</summary>
        IEnumerable<ObjectId> Window(List<Point3d> polygon, bool crossing, SelectionFilter filter)
        {
            List<Point3d[]> edges = Segments(new List<Point3d>(polygon) { polygon[0] });
            foreach (Entity e in Entities(true, filter))
            {
                List<Point3d> o = Outline(e);
                List<Point3d[]> segs = Segments(o);
                bool hit = crossing
                    ? o.Any(p => Inside(p, edges)) || segs.Any(s => edges.Any(t => Touch(s, t)))
                    : o.Count > 0 && o.All(p => Inside(p, edges)) && !segs.Any(s => edges.Any(t => Cross(s, t)));
                if (hit)
                    yield return e.ObjectId;
            }
        }

        /// <summary>The outline as a list of points, closed ones ending at their first point.</summary>
        static List<Point3d> Outline(Entity e)
        {
            List<Point3d> pts = new List<Point3d>(e.OutlinePoints());
            if (e.OutlineClosed && pts.Count > 2)
                pts.Add(pts[0]);
            return pts;
        }

        /// <summary>The segments between the points; a single point is a segment of no length.</summary>
        static List<Point3d[]> Segments(List<Point3d> pts)
        {
            List<Point3d[]> segs = new List<Point3d[]>();
            for (int i = 0; i + 1 < pts.Count; i++)
                segs.Add(new[] { pts[i], pts[i + 1] });
            if (pts.Count == 1)
                segs.Add(new[] { pts[0], pts[0] });
            return segs;
        }

        static double Side(Point3d o, Point3d a, Point3d b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }

        /// <summary>Distance in XY from the point to the segment.</summary>
        static double Distance(Point3d p, Point3d[] s)
        {
            double dx = s[1].X - s[0].X, dy = s[1].Y - s[0].Y, l = dx * dx + dy * dy;
            double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - s[0].X) * dx + (p.Y - s[0].Y) * dy) / l));
            return Math.Sqrt(Math.Pow(p.X - s[0].X - t * dx, 2) + Math.Pow(p.Y - s[0].Y - t * dy, 2));
        }

        /// <summary>The segments cross each other at a point inside both.</summary>
        static bool Cross(Point3d[] a, Point3d[] b)
        {
            double d1 = Side(b[0], b[1], a[0]), d2 = Side(b[0], b[1], a[1]), d3 = Side(a[0], a[1], b[0]), d4 = Side(a[0], a[1], b[1]);
            return d1 * d2 < 0 && d3 * d4 < 0;
        }

        /// <summary>The segments cross or touch.</summary>
        static bool Touch(Point3d[] a, Point3d[] b)
        {
            return Cross(a, b) || Distance(a[0], b) <= Eps || Distance(a[1], b) <= Eps || Distance(b[0], a) <= Eps || Distance(b[1], a) <= Eps;
        }

        /// <summary>The point is inside the closed polygon or on its edges.</summary>
        static bool Inside(Point3d p, List<Point3d[]> edges)
        {
            bool inside = false;
            foreach (Point3d[] e in edges)
            {
                if (Distance(p, e) <= Eps)
                    return true;
                if ((e[0].Y > p.Y) != (e[1].Y > p.Y) && p.X < e[0].X + (p.Y - e[0].Y) * (e[1].X - e[0].X) / (e[1].Y - e[0].Y))
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>The pick distance: 0.5% of the current view's height.</summary>
        Entity Pick(Point3d p, bool nested)
        {
            double d;
            using (Transaction tr = document.Database.TransactionManager.StartTransaction())
            {
                HashSet<ObjectId> shown = new HashSet<ObjectId>(Entities(true, null).Select(e => e.ObjectId));
                // AutoCAD sizes the pick area by PICKBOX in pixels, not by a share of the view
                // height.
                Entity found = Nearest(tr, shown, p, height * 0.005, nested, out d);
                tr.Commit();
                return found;
            }
        }

        /// <summary>The entity whose outline passes nearest to the point within the distance (the later one when equal).</summary>
        static Entity Nearest(Transaction tr, IEnumerable<ObjectId> ids, Point3d p, double within, bool nested, out double best)
        {
            Entity found = null;
            best = within;
            foreach (ObjectId id in ids)
            {
                Entity e = tr.GetObject(id, OpenMode.ForRead) as Entity;
                if (e == null)
                    continue;
                if (nested && e is BlockReference)
                {
                    BlockReference br = (BlockReference)e;
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForRead);
                    double scale = br.BlockTransform.GetScale(), inner;
                    Entity part = Nearest(tr, btr.Cast<ObjectId>(), p.TransformBy(br.BlockTransform.Inverse()), best / scale, true, out inner);
                    if (part != null)
                    {
                        found = part;
                        best = inner * scale;
                        continue;
                    }
                }
                double d = Segments(Outline(e)).Select(s => Distance(p, s)).DefaultIfEmpty(double.MaxValue).Min();
                if (d <= best)
                {
                    found = e;
                    best = d;
                }
            }
            return found;
        }

        #endregion
    }
}
