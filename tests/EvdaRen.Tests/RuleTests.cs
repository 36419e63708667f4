/*
 * Builds test geometry in the working drawing and checks the rules in MapTKhelper and
 * StandardCheck. Rect draws a closed rectangle on a layer and, unless add is false, puts it in
 * model space. Labels rewrites the attributes of frame block references in the order that
 * SSGetByBlock returns them. On and Texts read the entities and text strings on a layer. The tests
 * cover height bands, checking and ordering frame labels, storey heights taken from marks, and how
 * much window area is counted for each apartment.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BaseTools;
using EvdaRen.CommonFunc;
using EvdaRen.Model;
using Xunit;

namespace EvdaRen.Tests
{
    /// <summary>
    /// 测试用的小工具：在当前图纸中画矩形、改图框层号、读图层上的实体和文字
    /// </summary>
    internal static class Dwg
    {
        /// <summary>
        /// The corners go (x1,y1), (x2,y1), (x2,y2), (x1,y2). Setting Closed adds the last edge
        /// back to the start, so the area is (x2-x1) x (y2-y1) drawing units.
        /// </summary>
        public static Polyline Rect(string layer, double x1, double y1, double x2, double y2, bool add = true)
        {
            var pts = new Point2dCollection();
            foreach (var p in new[] { new Point2d(x1, y1), new Point2d(x2, y1), new Point2d(x2, y2), new Point2d(x1, y2) })
            {
                pts.Add(p);
            }
            Polyline pl = DrawingTool.DrawingPolyline(layer, pts);
            pl.Closed = true;
            if (add)
            {
                HostApplicationServices.WorkingDatabase.ToModelSpace(pl);
            }
            return pl;
        }

        /// <summary>按图中顺序改写各图框块的“第几层”属性</summary>
        public static void Labels(string blk, params string[] labels)
        {
            // Label i goes to the i-th reference. Passing more labels than there are references
            // throws, and references past the last label keep their attributes.
            var refs = MapTKhelper.SSGetByBlock(blk);
            using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                for (int i = 0; i < labels.Length; i++)
                {
                    // Every attribute of a reference gets the same label.
                    foreach (ObjectId id in refs[i].AttributeCollection)
                    {
                        ((AttributeReference)tr.GetObject(id, OpenMode.ForWrite)).TextString = labels[i];
                    }
                }
                // Without Commit the changes to the attributes are discarded when the transaction
                // is disposed.
                tr.Commit();
            }
        }

        public static List<Entity> On(string layer) => SelectTool.SSAllGetByLayle(layer);

        public static string[] Texts(string layer) => On(layer).OfType<DBText>().Select(t => t.TextString).ToArray();
    }

    public class RuleTests
    {
        [Fact]
        public void GetNUm_height_bands()
        {
            // 0..3.6 -> 1 (below 2.8 too); ..4.5 -> 1.5; ..6.6 -> 2; above: 1.5 + floor((h - 6.6) / 2.2)
            double[] h = { 0, 2.5, 3.0, 4.0, 4.5, 6.0, 6.6, 7.0, 10.0 };
            // Tracing the last two values: 7.0 gives 1.5 + floor(0.4 / 2.2) = 1.5, which is lower
            // than the 2 at 6.6, and 10.0 gives 1.5 + floor(3.4 / 2.2) = 2.5.
            Assert.Equal(new[] { 1, 1, 1, 1.5, 1.5, 2, 2, 1.5, 2.5 }, h.Select(MapTKhelper.GetNUm));
        }

        [Fact]
        public void Frame_labels_checked_parsed_and_ordered()
        {
            Cad.Open("building.dxf");
            // Only 顶层 breaks the naming rule, so exactly one error is expected, and it quotes that
            // label.
            Dwg.Labels("住宅图框", "屋顶2", " 3~7 ", "顶层");
            var err = Assert.Single(StandardCheck.CheckMapTK("住宅图框"));
            Assert.Equal(ErrType.图框块命名不规范, err.ErrorType);
            Assert.Equal("标准图框块:住宅图框,中的命名“顶层”不符合规范！", err.ErrorMessage);
            // A frame block with no references in the drawing gives a single 图层中无实体 error that has
            // no entity attached.
            var missing = Assert.Single(StandardCheck.CheckMapTK("办公图框"));
            Assert.Equal(ErrType.图层中无实体, missing.ErrorType);
            Assert.Null(missing.Ent1);
            // Floor : Order : Number; text without digits keeps 1 and 1, roofs sort last
            Assert.Equal(new[] { "顶层:1:1", " 3~7 :3:5", "屋顶2:1002:1" },
                MapTKhelper.GetMapTKInfo("住宅图框").Select(m => m.Floor + ":" + m.Order + ":" + m.Number));
            // Only the first reference is rewritten, and it is the one that held 屋顶2. Its order
            // drops from 1002 to 1000 while the other two frames stay the same.
            Dwg.Labels("住宅图框", "屋顶");   // a roof with no digit still sorts last
            Assert.Equal(new[] { "顶层:1:1", " 3~7 :3:5", "屋顶:1000:1" },
                MapTKhelper.GetMapTKInfo("住宅图框").Select(m => m.Floor + ":" + m.Order + ":" + m.Number));
        }

        [Fact]
        public void GetAllHeight_from_marks_touching_the_dimension()
        {
            Cad.Open("building.dxf");
            var marks = Dwg.On("层高-住宅标注");
            // Each mark is identified by its text ending in & followed by the storey name, read
            // through the COM object.
            System.Func<string, Entity> mark = n => marks.Single(m => ((string)((dynamic)m.AcadObject).Text).EndsWith("&" + n));
            // Moving the mark 1200 along X keeps it inside the window but off the dimension, so
            // storey 2 drops out of the result.
            mark("2").TransformBy(Matrix3d.Displacement(new Vector3d(1200, 0, 0)));   // in the window, off the dimension
            mark("3").TransformBy(Matrix3d.Displacement(new Vector3d(0, 0.4, 0)));    // 7500.4
            // 1: 7500.4 - 0 rounds to 7500; 3: 19500 - 7500.4 rounds to 12000; the top mark stays 0
            Assert.Equal(new[] { "1:7.5", "3:12", "屋顶1:0" },
                MapTKhelper.GetAllHeight("层高", "层高-住宅标注").Select(x => x.LayerNum + ":" + x.Height));
        }

        [Fact]
        public void GetYangtaiArea_counts_windows_up_to_18_percent_at_half()
        {
            Cad.Open(null);
            // The frame encloses all three apartments and their windows.
            var frame = Dwg.Rect("图框", -1000, -5000, 51000, 11000);
            Polyline a = Dwg.Rect("户型", 0, 0, 10000, 10000), w1 = Dwg.Rect("窗", 0, -1000, 10000, 0);          // 100 m2, 10 m2
            Polyline b = Dwg.Rect("户型", 20000, 0, 30000, 10000), w2 = Dwg.Rect("窗", 20000, -3000, 30000, 0);  // 100 m2, 30 m2
            // This outline's xdata names a group that does not exist, so it adds nothing.
            Dwg.Rect("户型", 40000, 0, 50000, 10000).ObjectId.SetXdata("no such group");   // skipped
            a.ObjectId.SetXdata("g1");
            b.ObjectId.SetXdata("g2");
            // Each apartment's xdata names a group that holds it and its window. Window area up to
            // 18% of the apartment (18 m2 here) counts at half and the rest counts in full: a
            // gives 5, and b gives 9 + 12.
            DrawingTool.AddGroup("g1", a.ObjectId, w1.ObjectId);
            DrawingTool.AddGroup("g2", b.ObjectId, w2.ObjectId);
            // 10 / 2 + (18 / 2 + 12) = 26
            Assert.Equal(26, MapTKhelper.GetYangtaiArea("户型", frame));
        }
    }
}
