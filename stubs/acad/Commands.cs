// Stand-in for the AutoCAD program's built-in commands: ZOOM, LIST and QUIT.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Acad
{
    /// <summary>
    /// Three built-in commands registered on the stub command line, each doing less than the
    /// AutoCAD command of the same name.
    /// </summary>
    public static class Commands
    {
        /// <summary>All or Extents: the drawing's extents; Window: two corners; a number (nX): scales the view about its centre.</summary>
        [CommandMethod("ZOOM")]
        public static void Zoom()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            // This stub offers only All, Extents, Window and scale factors. All fits the extents
            // just as Extents does, whereas AutoCAD's All also takes in the limits. A bare number
            // is treated as nX, whereas AutoCAD scales a bare number relative to the limits.
            PromptResult r = ed.GetString("\nSpecify a scale factor (nX) or [All/Extents/Window]");
            if (r.Status != PromptStatus.OK)
                return;
            string option = r.StringResult.ToUpperInvariant();
            ViewTableRecord view = ed.GetCurrentView();
            Point3d a = doc.Database.Extmin, b = doc.Database.Extmax;
            double scale;
            if (option == "W" || option == "WINDOW")
            {
                PromptPointResult p1 = ed.GetPoint("\nSpecify first corner");
                if (p1.Status != PromptStatus.OK)
                    return;
                PromptPointResult p2 = ed.GetCorner(new PromptCornerOptions("\nSpecify opposite corner", p1.Value));
                if (p2.Status != PromptStatus.OK)
                    return;
                a = p1.Value;
                b = p2.Value;
            }
            else if (double.TryParse(option.TrimEnd('X'), NumberStyles.Float, CultureInfo.InvariantCulture, out scale) && scale > 0)
            {
                view.Width /= scale;
                view.Height /= scale;
                ed.SetCurrentView(view);
                return;
            }
            else if (!(option == "A" || option == "ALL" || option == "E" || option == "EXTENTS"))
            {
                ed.WriteMessage("\nInvalid option.");
                return;
            }
            if (a.X > b.X)
                return;
            double ratio = view.Width / view.Height, w = Math.Abs(b.X - a.X), h = Math.Abs(b.Y - a.Y);
            view.CenterPoint = new Point2d((a.X + b.X) / 2, (a.Y + b.Y) / 2);
            if (w > 0 || h > 0)
            {
                view.Width = Math.Max(w, h * ratio);
                view.Height = view.Width / ratio;
            }
            ed.SetCurrentView(view);
        }

        /// <summary>One line for each entity of the pickfirst set (which it then clears) or, when there is none, of a selection:
        /// handle, type, layer (and whether it is off), main values, xdata and groups.</summary>
        [CommandMethod("LIST")]
        public static void List()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            PromptSelectionResult r = doc.Editor.SelectImplied();
            if (r.Status == PromptStatus.OK)
                doc.Editor.SetImpliedSelection(new ObjectId[0]);
            else
                r = doc.Editor.GetSelection();
            if (r.Status != PromptStatus.OK)
                return;
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                DBDictionary groups = (DBDictionary)tr.GetObject(doc.Database.GroupDictionaryId, OpenMode.ForRead);
                foreach (ObjectId id in r.Value.GetObjectIds())
                {
                    Entity e = (Entity)tr.GetObject(id, OpenMode.ForRead);
                    LayerTableRecord layer = (LayerTableRecord)tr.GetObject(e.LayerId, OpenMode.ForRead);
                    // This stub writes one line for each entity, whereas AutoCAD's LIST writes
                    // several lines for each object.
                    StringBuilder s = new StringBuilder("\n" + e.Handle + " " + ((AcadEntity)e.AcadObject).ObjectName + " layer=" + e.Layer + (layer.IsOff ? " (off)" : ""));
                    string vertices = null;
                    bool closed = false;
                    if (e is Polyline)
                    {
                        Polyline p = (Polyline)e;
                        vertices = string.Join(" ", Enumerable.Range(0, p.NumberOfVertices).Select(i => P(p.GetPoint3dAt(i))));
                        closed = p.Closed;
                    }
                    else if (e is Polyline2d)
                    {
                        vertices = string.Join(" ", ((Polyline2d)e).Select(v => P(((Vertex2d)tr.GetObject(v, OpenMode.ForRead)).Position)));
                        closed = ((Polyline2d)e).Closed;
                    }
                    else if (e is Polyline3d)
                    {
                        vertices = string.Join(" ", ((Polyline3d)e).Select(v => P(((PolylineVertex3d)tr.GetObject(v, OpenMode.ForRead)).Position)));
                        closed = ((Polyline3d)e).Closed;
                    }
                    if (vertices != null)
                        s.Append(" vertices=" + vertices + " closed=" + closed + " area=" + N(((Curve)e).Area));
                    else if (e is Line)
                        s.Append(" from=" + P(((Line)e).StartPoint) + " to=" + P(((Line)e).EndPoint));
                    else if (e is Circle)
                        s.Append(" center=" + P(((Circle)e).Center) + " radius=" + N(((Circle)e).Radius));
                    else if (e is DBText)
                        s.Append(" text=\"" + ((DBText)e).TextString + "\" position=" + P(((DBText)e).Position));
                    else if (e is MText)
                        s.Append(" text=\"" + ((MText)e).Contents + "\" position=" + P(((MText)e).Location));
                    else if (e is BlockReference)
                    {
                        BlockReference br = (BlockReference)e;
                        s.Append(" block=" + br.Name + " position=" + P(br.Position));
                        foreach (ObjectId a in br.AttributeCollection)
                        {
                            AttributeReference att = (AttributeReference)tr.GetObject(a, OpenMode.ForRead);
                            s.Append(" " + att.Tag + "=\"" + att.TextString + "\"");
                        }
                    }
                    else if (e is Hatch)
                    {
                        Hatch h = (Hatch)e;
                        s.Append(" pattern=" + h.PatternName + " loops=" + h.NumberOfLoops + " area=" + N(h.Area));
                    }
                    ResultBuffer xdata = e.XData;
                    if (xdata != null)
                        s.Append(" xdata=" + string.Join(",", xdata.AsArray().Select(t => t.TypeCode + ":" + Convert.ToString(t.Value, CultureInfo.InvariantCulture))));
                    string[] inGroups = groups.Cast<DBDictionaryEntry>().Where(g => ((Group)tr.GetObject(g.Value, OpenMode.ForRead)).Has(e)).Select(g => g.Key).ToArray();
                    if (inGroups.Length > 0)
                        s.Append(" groups=" + string.Join(",", inGroups));
                    doc.Editor.WriteMessage(s.ToString());
                }
                tr.Commit();
            }
        }

        [CommandMethod("QUIT")]
        public static void Quit()
        {
            // Exits at once without asking to save, whereas AutoCAD's QUIT asks about unsaved
            // changes first.
            Console.WriteLine();
            Environment.Exit(0);
        }

        static string N(double v)
        {
            return v.ToString("0.####", CultureInfo.InvariantCulture);
        }

        static string P(Point3d p)
        {
            return N(p.X) + "," + N(p.Y) + (p.Z != 0 ? "," + N(p.Z) : "");
        }
    }
}
