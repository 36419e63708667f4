// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices): reads an ASCII DXF file (header layer, layers, blocks, entities) into a Database.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Reads group code / value line pairs. LINE, LWPOLYLINE, POLYLINE+VERTEX, CIRCLE, TEXT, MTEXT, POINT,
    /// INSERT+ATTRIB and ATTDEF become their entity types; any other entity is kept as a ProxyEntity with its
    /// type name, group-1 text and points. Layers named by entities are created when the LAYER table lacks them.
    /// </summary>
    internal static class DxfReader
    {
        private class Group
        {
            public int Code;
            public string Value;
        }

        /// <summary>The groups of one DXF record (from its 0 group to the next).</summary>
        private class Rec
        {
            public string Type;
            public List<Group> G = new List<Group>();

            public string S(int code, string def = "") => G.FirstOrDefault(g => g.Code == code)?.Value ?? def;
            public double D(int code, double def = 0) => G.Any(g => g.Code == code) ? Num(S(code)) : def;
            public int I(int code, int def = 0) => (int)D(code, def);
            public Point3d P(int xCode) => new Point3d(D(xCode), D(xCode + 10), D(xCode + 20));
            public bool Has(int code) => G.Any(g => g.Code == code);
        }

        private static double Num(string s) => double.Parse(s.Trim(), CultureInfo.InvariantCulture);

        internal static void Read(Database db, string path)
        {
            List<Rec> recs = Records(path);
            var refs = new List<KeyValuePair<BlockReference, string>>();
            string section = null;
            BlockTableRecord block = null;
            Entity seqOwner = null;
            foreach (Rec r in recs)
            {
                if (r.Type == "SECTION")
                {
                    section = r.S(2);
                    if (section == "HEADER")
                    {
                        int i = r.G.FindIndex(g => g.Code == 9 && g.Value.Trim() == "$CLAYER");
                        if (i >= 0 && i + 1 < r.G.Count)
                        {
                            db.Clayer = db.EnsureLayer(r.G[i + 1].Value).ObjectId;
                        }
                    }
                    continue;
                }
                if (section == "TABLES" && r.Type == "LAYER" && r.Has(2))
                {
                    ReadLayer(db.EnsureLayer(r.S(2)), r);
                }
                else if (section == "BLOCKS" && r.Type == "BLOCK")
                {
                    string name = r.S(2);
                    name = name.Equals("$MODEL_SPACE", StringComparison.OrdinalIgnoreCase) ? BlockTableRecord.ModelSpace : name.Equals("$PAPER_SPACE", StringComparison.OrdinalIgnoreCase) ? BlockTableRecord.PaperSpace : name;
                    block = (BlockTableRecord)db.Blocks.Find(name, false);
                    if (block == null)
                    {
                        block = new BlockTableRecord { Name = name };
                        db.Blocks.Add(block);
                    }
                    block.Origin = r.P(10);
                    block.IsFromExternalReference = (r.I(70) & 4) != 0;
                }
                else if (r.Type == "ENDBLK" || r.Type == "ENDSEC")
                {
                    block = null;
                    section = r.Type == "ENDSEC" ? null : section;
                }
                else if (section == "BLOCKS" || section == "ENTITIES")
                {
                    if (r.Type == "SEQEND")
                    {
                        seqOwner = null;
                        continue;
                    }
                    Entity e = Build(r, db);
                    if (e == null)
                    {
                        continue;
                    }
                    db.EnsureLayer(e.Layer);
                    if ((r.Type == "VERTEX" || r.Type == "ATTRIB") && seqOwner != null)
                    {
                        if (seqOwner is Polyline2d p2)
                        {
                            p2.AppendVertex(new Vertex2d(e.OutlinePoints()[0], r.D(42), 0, 0, 0) { Layer = e.Layer });
                        }
                        else if (seqOwner is Polyline3d p3)
                        {
                            p3.AppendVertex(new PolylineVertex3d(e.OutlinePoints()[0]) { Layer = e.Layer });
                        }
                        else if (seqOwner is BlockReference owner && e is AttributeReference a)
                        {
                            owner.AttributeCollection.AppendAttribute(a);
                        }
                        continue;
                    }
                    BlockTableRecord target = block ?? (r.I(67) == 1 ? (BlockTableRecord)db.Blocks.Find(BlockTableRecord.PaperSpace, false) : db.ModelSpace);
                    target.AppendEntity(e);
                    if (e is BlockReference br)
                    {
                        refs.Add(new KeyValuePair<BlockReference, string>(br, r.S(2)));
                    }
                    seqOwner = r.Type == "POLYLINE" || (r.Type == "INSERT" && r.I(66) == 1) ? e : null;
                }
            }
            foreach (var kv in refs)
            {
                var btr = (BlockTableRecord)db.Blocks.Find(kv.Value, false);
                if (btr == null)
                {
                    btr = new BlockTableRecord { Name = kv.Value };
                    db.Blocks.Add(btr);
                }
                kv.Key.BlockTableRecord = btr.ObjectId;
            }
        }

        private static void ReadLayer(LayerTableRecord l, Rec r)
        {
            int color = r.I(62, 7);
            l.Color = r.Has(420) ? Color.FromRgb((byte)(r.I(420) >> 16), (byte)(r.I(420) >> 8), (byte)r.I(420)) : Color.FromColorIndex(ColorMethod.ByAci, (short)Math.Abs(color));
            l.IsOff = color < 0;
            l.IsFrozen = (r.I(70) & 1) != 0;
            l.IsLocked = (r.I(70) & 4) != 0;
            l.IsPlottable = r.I(290, 1) != 0;
            l.LineWeight = (LineWeight)r.I(370, -3);
        }

        /// <summary>The entity a record describes, with its common properties and xdata.</summary>
        private static Entity Build(Rec r, Database db)
        {
            Entity e;
            double deg = Math.PI / 180;
            switch (r.Type)
            {
                case "LINE":
                    e = new Line(r.P(10), r.P(11));
                    break;
                case "LWPOLYLINE":
                    var pl = new Polyline { Closed = (r.I(70) & 1) != 0, Elevation = r.D(38) };
                    int n = -1;
                    foreach (Group g in r.G)
                    {
                        if (g.Code == 10)
                        {
                            // Vertices start with zero start and end widths, and groups 40, 41 and
                            // 43 are never read, so an LWPOLYLINE loses its widths in this stub.
                            // AutoCAD keeps per-vertex and constant widths.
                            pl.AddVertexAt(++n, new Point2d(Num(g.Value), 0), 0, 0, 0);
                        }
                        else if (n >= 0 && g.Code == 20)
                        {
                            pl.SetPointAt(n, new Point2d(pl.GetPoint2dAt(n).X, Num(g.Value)));
                        }
                        else if (n >= 0 && g.Code == 42)
                        {
                            pl.SetBulgeAt(n, Num(g.Value));
                        }
                    }
                    e = pl;
                    break;
                case "POLYLINE":
                    int flags = r.I(70);
                    // Flag 16 (3D polygon mesh) and flag 64 (polyface mesh) both give a Polyline3d
                    // here, and its vertices come from the VERTEX records that follow. AutoCAD
                    // would build a PolygonMesh or a PolyFaceMesh for these flags.
                    e = (flags & (8 | 16 | 64)) != 0 ? (Entity)new Polyline3d { Closed = (flags & 1) != 0 } : new Polyline2d { Closed = (flags & 1) != 0, Elevation = r.D(30) };
                    break;
                case "VERTEX":
                    e = new DBPoint(r.P(10));
                    break;
                case "CIRCLE":
                    // The normal is always the Z axis in this stub, so group 210 (extrusion
                    // direction) is ignored and the centre is used as given. AutoCAD reads the
                    // circle's plane from group 210.
                    e = new Circle(r.P(10), Vector3d.ZAxis, r.D(40));
                    break;
                case "POINT":
                    e = new DBPoint(r.P(10));
                    break;
                case "TEXT":
                case "ATTRIB":
                case "ATTDEF":
                    DBText t = r.Type == "TEXT" ? new DBText() : r.Type == "ATTRIB" ? new AttributeReference { Tag = r.S(2), Invisible = (r.I(70) & 1) != 0 }
                        : (DBText)new AttributeDefinition { Tag = r.S(2), Invisible = (r.I(70) & 1) != 0, Constant = (r.I(70) & 2) != 0 };
                    t.Position = r.P(10);
                    t.AlignmentPoint = r.Has(11) ? r.P(11) : t.Position;
                    t.Height = r.D(40, 2.5);
                    t.TextString = r.S(1);
                    t.Rotation = r.D(50) * deg;
                    t.WidthFactor = r.D(41, 1);
                    t.HorizontalMode = (TextHorizontalMode)r.I(72);
                    t.VerticalMode = (TextVerticalMode)r.I(r.Type == "TEXT" ? 73 : 74);
                    e = t;
                    break;
                case "MTEXT":
                    e = new MText
                    {
                        Location = r.P(10),
                        TextHeight = r.D(40, 2.5),
                        Width = r.D(41),
                        Attachment = (AttachmentPoint)r.I(71, 1),
                        Contents = string.Concat(r.G.Where(g => g.Code == 3).Select(g => g.Value)) + r.S(1),
                        Rotation = r.Has(11) ? new Vector2d(r.D(11), r.D(21)).Angle : r.D(50)
                    };
                    break;
                case "INSERT":
                    e = new BlockReference(r.P(10), ObjectId.Null) { ScaleFactors = new Scale3d(r.D(41, 1), r.D(42, 1), r.D(43, 1)), Rotation = r.D(50) * deg };
                    break;
                default:
                    // Any entity type without a case above, such as ARC, ELLIPSE, SPLINE or HATCH,
                    // becomes a ProxyEntity in this stub, keeping only its type name, group-1 text
                    // and the points from groups 10 to 37; AutoCAD would load these as their own
                    // entity classes with all their properties.
                    var px = new ProxyEntity { TypeName = r.Type, Text = r.S(1) };
                    foreach (Group g in r.G.TakeWhile(g => g.Code < 1000))
                    {
                        if (g.Code >= 10 && g.Code <= 18)
                        {
                            px.Points.Add(new Point3d(Num(g.Value), 0, 0));
                        }
                        else if (g.Code >= 20 && g.Code <= 37 && px.Points.Count > 0)
                        {
                            Point3d p = px.Points[px.Points.Count - 1];
                            px.Points[px.Points.Count - 1] = g.Code < 30 ? new Point3d(p.X, Num(g.Value), p.Z) : new Point3d(p.X, p.Y, Num(g.Value));
                        }
                    }
                    e = px;
                    break;
            }
            e.Layer = r.S(8, "0");
            if (r.Has(62))
            {
                e.ColorIndex = r.I(62);
            }
            if (r.Has(420))
            {
                int c = r.I(420);
                e.Color = Color.FromRgb((byte)(c >> 16), (byte)(c >> 8), (byte)c);
            }
            if (r.Has(440) && (r.I(440) & 0x02000000) != 0)
            {
                e.Transparency = new Transparency((byte)r.I(440));
            }
            e.XData = XData(r);
            return e;
        }

        /// <summary>The record's xdata (groups from the first 1001 on), with 1010..1013 coordinates joined into points.</summary>
        private static ResultBuffer XData(Rec r)
        {
            var rb = new ResultBuffer();
            foreach (Group g in r.G.SkipWhile(g => g.Code != 1001))
            {
                if (g.Code >= 1010 && g.Code <= 1013)
                {
                    rb.Add(new TypedValue(g.Code, new Point3d(Num(g.Value), 0, 0)));
                }
                else if (g.Code >= 1020 && g.Code <= 1033)
                {
                    TypedValue last = rb.AsArray().Last();
                    var p = (Point3d)last.Value;
                    var q = g.Code < 1030 ? new Point3d(p.X, Num(g.Value), p.Z) : new Point3d(p.X, p.Y, Num(g.Value));
                    var all = rb.AsArray();
                    all[all.Length - 1] = new TypedValue(last.TypeCode, q);
                    rb = new ResultBuffer(all);
                }
                else if (g.Code >= 1040 && g.Code <= 1042)
                {
                    rb.Add(new TypedValue(g.Code, Num(g.Value)));
                }
                else if (g.Code == 1070)
                {
                    rb.Add(new TypedValue(g.Code, (short)Num(g.Value)));
                }
                else if (g.Code == 1071)
                {
                    rb.Add(new TypedValue(g.Code, (int)Num(g.Value)));
                }
                else
                {
                    rb.Add(new TypedValue(g.Code, g.Value));
                }
            }
            return rb;
        }

        /// <summary>The file's records. Text is UTF-8 when it decodes as such, else the GBK code page; \U+XXXX escapes are decoded.</summary>
        private static List<Rec> Records(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            string text;
            try
            {
                text = new UTF8Encoding(false, true).GetString(bytes);
            }
            catch (ArgumentException)
            {
                text = Encoding.GetEncoding(936).GetString(bytes);
            }
            text = Regex.Replace(text, @"\\U\+([0-9A-Fa-f]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            string[] lines = text.TrimStart('\uFEFF').Split('\n');
            var recs = new List<Rec>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                var g = new Group { Code = int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture), Value = lines[i + 1].TrimEnd('\r') };
                if (g.Code == 0)
                {
                    recs.Add(new Rec { Type = g.Value.Trim() });
                }
                else if (recs.Count > 0)
                {
                    recs[recs.Count - 1].G.Add(g);
                }
            }
            return recs;
        }
    }
}
