/*
 * Tests the plug-in's standard checks. The whole-site and single-building checks are started from
 * the panel or the command line, and their results are read back from the error grids on
 * SysCommand.errfrm. A double-click on an error row should zoom to its entity and select it. The
 * layer, intersection and area functions of StandardCheck and PolylineIntersect.PointOnRegion are
 * called directly on small rectangles and point lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BaseTools;
using EvdaRen.CommonFunc;
using EvdaRen.Model;
using Xunit;

namespace EvdaRen.Tests
{
    public class CheckTests
    {
        /// <summary>
        /// Searches all nested controls of the error form by name; if no control has that name, the
        /// [0] index throws.
        /// </summary>
        static DataGridView Grid(string name) => (DataGridView)SysCommand.errfrm.Controls.Find(name, true)[0];

        /// <summary>
        /// Joins the first two cells, the error type and the layer, with "|". A null cell
        /// concatenates as empty, so an error with no layer ends in "|".
        /// </summary>
        static string[] Rows(DataGridView g) => g.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value).ToArray();

        [Fact]
        public void 总平面图标准检查_from_the_panel_lists_the_site_errors()
        {
            Cad.Open("site.dxf");
            Panel.Click("btn_checkAll");
            string empty = "图层中无实体|";
            // Rows are expected in the order the check adds them. The intersection of the two
            // layers appears twice, once for each order of the pair.
            Assert.Equal(new[]
            {
                "多段线不闭合|绿地外轮廓面积计全",
                empty + "绿地外轮廓面积计80%", empty + "绿地外轮廓面积计60%", empty + "绿地外轮廓面积计40%",
                empty + "绿地外轮廓面积计10%", empty + "绿地外轮廓面积",
                "不是多段线|消防控制室外轮廓",
                "图层内相交|物业管理用房外轮廓",
                empty + "中心电房、公共开关房外轮廓",
                empty + "中型车位", empty + "大型车位", empty + "铰接车位", empty + "子母车位",
                "两图层间相交|绿地率,变配电房外轮廓", "两图层间相交|变配电房外轮廓,绿地率"
            }, Rows(Grid("dataGridView_GNP")));
            // Index 7 counts the open polyline, the five empty layers and the not-a-polyline row
            // before it. The third cell holds the message.
            Assert.Equal("物业管理用房外轮廓图层内的两个多段线，部分重叠！", Grid("dataGridView_GNP").Rows[7].Cells[2].Value);
        }

        [Fact]
        public void 单体平面图标准检查_lists_frame_labels_and_empty_layers()
        {
            Cad.Open("building.dxf");
            Dwg.Labels("住宅图框", "1", "2~5", "屋顶");
            // The check is started by entering the name on the command line here, rather than
            // through the panel click used in the test above.
            Cad.Run("btn_checkOne\n");
            string empty = "图层中无实体|";
            // the balcony sharing an edge with the house outline is no overlap
            Assert.Equal(new[] { "图框块命名不规范|", empty + "架空层", empty + "阳台计全", empty + "商业烟井", empty + "风井", empty + "商业计容面积" },
                Rows(Grid("dataGridView_One")));
            // After the check, the tab holding the single-building grid is the one selected in the
            // error form.
            Assert.Same(Grid("dataGridView_One").Parent, ((TabControl)SysCommand.errfrm.Controls.Find("tabControl_all", true)[0]).SelectedTab);
        }

        [Fact]
        public void Error_row_double_click_zooms_to_and_selects_the_entity()
        {
            Document doc = Cad.Open("site.dxf");
            Cad.Run("btn_checkAll\n");
            DataGridView g = Grid("dataGridView_GNP");
            // The row for the not-a-polyline error, which the first test shows on the 消防控制室外轮廓
            // layer.
            int row = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "不是多段线").Index;
            // OnCellDoubleClick is protected, so reflection raises CellDoubleClick as a user's
            // double-click would, without showing the window.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(g, new object[] { new DataGridViewCellEventArgs(0, row) });
            // line 120,50 - 130,50: width 10 at 4:3, zoomed out ten times
            var view = doc.Editor.GetCurrentView();
            // Rounding to six places absorbs floating-point error from the view arithmetic. The
            // height 75 follows from width 100 at the 4:3 ratio.
            Assert.Equal(new[] { 125.0, 50, 100, 75 }, new[] { view.CenterPoint.X, view.CenterPoint.Y, view.Width, view.Height }.Select(v => System.Math.Round(v, 6)));
            Entity line = Dwg.On("消防控制室外轮廓")[0];
            // The entity is left as the pickfirst set, so a following command acts on it.
            Assert.Equal(new[] { line.ObjectId }, doc.Editor.SelectImplied().Value.GetObjectIds());
            // 256 is ByLayer, so the entity keeps its layer's colour.
            Assert.Equal(256, line.ColorIndex);
        }

        /// <summary>
        /// Builds a 3D polyline on layer L from x,y pairs at z 0. An odd-length array throws at its
        /// last value.
        /// </summary>
        static Entity Poly3d(double[] xy, bool closed)
        {
            var pts = new Point3dCollection();
            for (int i = 0; i < xy.Length; i += 2)
            {
                pts.Add(new Point3d(xy[i], xy[i + 1], 0));
            }
            return DrawingTool.DrawingPolyline3d("L", pts, closed);
        }

        [Fact]
        public void CheckLayerPly_keeps_only_closed_polylines()
        {
            // An empty list gives exactly one error, that the layer has no entities.
            Assert.Equal(ErrType.图层中无实体, Assert.Single(StandardCheck.CheckLayerPly(new List<Entity>(), "L")).ErrorType);
            Entity closed = Dwg.Rect("L", 0, 0, 1, 1, false), open = Dwg.Rect("L", 0, 0, 1, 1, false), p3 = Poly3d(new double[] { 0, 0, 1, 0, 1, 1 }, true);
            ((Polyline)open).Closed = false;
            var ents = new List<Entity> { closed, open, DrawingTool.DrawingCircle("L", new Point3d(), 1), p3, Poly3d(new double[] { 0, 0, 1, 0, 1, 1 }, false) };
            // One error for each failing entity, in list order: the open 2D polyline, the circle,
            // and the open 3D polyline.
            Assert.Equal(new[] { "多段线不闭合", "不是多段线", "多段线不闭合" }, StandardCheck.CheckLayerPly(ents, "L").Select(e => e.ErrorType.ToString()));
            // CheckLayerPly removes the failing entities from the list it is given, so only the
            // closed 2D and 3D polylines remain.
            Assert.Equal(new[] { closed, p3 }, ents);
        }

        [Fact]
        public void CheckIntersect_reports_overlapping_and_identical_outlines_only()
        {
            Polyline a = Dwg.Rect("A", 0, 0, 10, 10, false);
            var overlapping = Dwg.Rect("B", 5, 5, 15, 15, false);
            var nested = Dwg.Rect("B", 2, 2, 4, 4, false);
            var apart = Dwg.Rect("B", 20, 0, 30, 10, false);
            var adjacent = Dwg.Rect("B", 10, 0, 20, 5, false);
            var same = Dwg.Rect("B", 0, 0, 10, 10, false);
            var within = StandardCheck.CheckIntersect(new List<Entity> { a, overlapping, nested, apart, adjacent, same }, "A");
            // Three pairs are reported: a with overlapping (partly), a with same (fully), and
            // overlapping with same (partly). The nested, apart and edge-sharing rectangles give
            // nothing. The messages carry the layer name argument, not the entities' own layer.
            Assert.Equal(new[] { "A图层内的两个多段线，部分重叠！", "A图层内的两个多段线，完全重叠！", "A图层内的两个多段线，部分重叠！" },
                within.Select(e => e.ErrorMessage));
            Assert.Equal(new[] { overlapping, same, same }, within.Select(e => e.Ent2));
            var across = StandardCheck.CheckTwoLayerIntersect(new List<Entity> { a }, "A", new List<Entity> { overlapping, nested, apart, adjacent }, "B");
            // Across layers, only a with overlapping is reported. LayerName joins both layer names
            // with a comma.
            Assert.Equal("A,B|A图层内的多段线与B图层内的多段线，部分重叠！", across.Single().LayerName + "|" + across.Single().ErrorMessage);
            // With no entities in the first layer, there is nothing to compare and no error.
            Assert.Empty(StandardCheck.CheckTwoLayerIntersect(new List<Entity>(), "A", new List<Entity> { a }, "B"));
        }

        [Fact]
        public void GetAllArea_in_square_metres_GetGNPAllArea_in_drawing_units()
        {
            var ents = new List<Entity> { Dwg.Rect("L", 0, 0, 1.23456, 1000, false), Dwg.Rect("L", 0, 0, 1000, 1000, false), DrawingTool.DrawingCircle("L", new Point3d(), 1000) };
            Assert.Equal(1.001, StandardCheck.GetAllArea(ents));          // (1234.56 + 1000000) / 1e6, circles add nothing
            // Same sum in drawing units. 1001234.56 already has no more than three decimals.
            Assert.Equal(1001234.56, StandardCheck.GetGNPAllArea(ents));
            var small = new List<Entity> { Dwg.Rect("L", 0, 0, 1.23456, 1, false) };
            // Both results round to three decimals. GetAllArea turns 1.23456 into 0.00000123456
            // square metres, which rounds to 0. GetGNPAllArea keeps 1.23456, which rounds to
            // 1.235.
            Assert.Equal(new[] { 0, 1.235 }, new[] { StandardCheck.GetAllArea(small), StandardCheck.GetGNPAllArea(small) });
        }

        /// <summary>
        /// Four corners of a 10 by 10 square, the first point not repeated at the end.
        /// </summary>
        static readonly List<Point3d> Square = new List<Point3d> { new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(10, 10, 0), new Point3d(0, 10, 0) };

        [Fact]
        public void PointOnRegion_on_inside_outside_and_too_few_points()
        {
            // The same square with its first point repeated at the end; both forms are accepted.
            var closedSquare = Square.Concat(new[] { Square[0] }).ToList();
            // An L shape: the 10 by 10 square without its top-right 5 by 5 quarter.
            var l = new List<Point3d> { new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(10, 5, 0), new Point3d(5, 5, 0), new Point3d(5, 10, 0), new Point3d(0, 10, 0) };
            // A point on an edge is On, as is a corner in the next assertion.
            Assert.Equal(PointOnRegionType.On, PolylineIntersect.PointOnRegion(Square, new Point3d(5, 0, 0)));
            Assert.Equal(PointOnRegionType.On, PolylineIntersect.PointOnRegion(closedSquare, new Point3d(0, 10, 0)));
            Assert.Equal(PointOnRegionType.Inside, PolylineIntersect.PointOnRegion(closedSquare, new Point3d(5, 5, 0)));
            Assert.Equal(PointOnRegionType.Inside, PolylineIntersect.PointOnRegion(l, new Point3d(2, 8, 0)));
            Assert.Equal(PointOnRegionType.Outside, PolylineIntersect.PointOnRegion(Square, new Point3d(15, 5, 0)));
            Assert.Equal(PointOnRegionType.Outside, PolylineIntersect.PointOnRegion(l, new Point3d(8, 8, 0)));   // in the box, not in the L
            // Fewer than three points gives Error.
            Assert.Equal(PointOnRegionType.Error, PolylineIntersect.PointOnRegion(Square.Take(2), new Point3d(5, 5, 0)));
            // Three points whose last repeats the first, so only two distinct points: also Error.
            Assert.Equal(PointOnRegionType.Error, PolylineIntersect.PointOnRegion(new[] { Square[0], Square[1], Square[0] }, new Point3d(5, 5, 0)));
        }

        [Fact]
        public void PointOnRegion_counts_a_vertex_on_the_ray_once()
        {
            // The ray towards -Y passes the vertex 5,0 (crossed once) and touches the vertex 0,5 (crossed twice or not at all).
            var diamond = new List<Point3d> { new Point3d(5, 0, 0), new Point3d(10, 5, 0), new Point3d(5, 10, 0), new Point3d(0, 5, 0) };
            Assert.Equal(PointOnRegionType.Inside, PolylineIntersect.PointOnRegion(diamond, new Point3d(5, 5, 0)));
            Assert.Equal(PointOnRegionType.Outside, PolylineIntersect.PointOnRegion(diamond, new Point3d(0, 7, 0)));
        }
    }
}
