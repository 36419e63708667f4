/*
 * Exercises BaseTools selection, prompt input, output, drawing, layer and xdata helpers in the way
 * plugin code would call them, on drawings opened from data files or blank. Prompted calls take
 * answers queued with CommandLine.Input, one per prompt and in order, so each queue must match the
 * order of the calls that follow it. Ents, Said, Get and Name are internal so that other test
 * classes can use them. Each of these opens and commits its own transaction, and hands back
 * objects opened for read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BaseTools;
using Xunit;

namespace EvdaRen.Tests
{
    /// <summary>
    /// BaseTools的公共工具（选择、输入输出、绘图、图层、扩展数据），像插件代码那样调用，提示由命令行回答
    /// </summary>
    public class LibraryTests
    {
        /// <summary>模型空间中的实体（按绘制顺序）</summary>
        internal static List<Entity> Ents(Database db)
        {
            // The transaction is committed even though it only reads.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                // Entities come back in model space's iteration order, so index-based assertions
                // depend on the order in which they were added.
                List<Entity> list = ms.Cast<ObjectId>().Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
                tr.Commit();
                return list;
            }
        }

        /// <summary>运行动作，返回它写到命令行的内容</summary>
        internal static string Said(Action act)
        {
            // Only the text added while act runs is returned, which works as long as the
            // command-line text only grows.
            int start = CommandLine.Text.Length;
            act();
            return CommandLine.Text.Substring(start);
        }

        /// <summary>在事务中打开对象</summary>
        internal static DBObject Get(ObjectId id)
        {
            using (Transaction tr = id.Database.TransactionManager.StartTransaction())
            {
                // The object is returned after its transaction ends, and callers only read its
                // properties.
                DBObject obj = tr.GetObject(id, OpenMode.ForRead);
                tr.Commit();
                return obj;
            }
        }

        internal static string Name(ObjectId id)
        {
            // The id must belong to a symbol table record, such as a block or layer record, or the
            // cast fails.
            return ((SymbolTableRecord)Get(id)).Name;
        }

        static IEnumerable<string> Layers(List<Entity> ents)
        {
            // Layers keeps the selection order, so the assertions also check which outline comes
            // first.
            return ents.Select(e => e.Layer);
        }

        [Fact]
        public void SelectTool_selects_by_prompt_type_layer_block_window_fence_pick_implied_last_and_point()
        {
            Document doc = Cad.Open("building.dxf");
            var poly = new[] { SelectTool.FilterType.LWPOLYLINE };
            var insert = new[] { SelectTool.FilterType.Insert };
            // the whole drawing, by type, layer, block name prefix and insertion point
            Assert.Equal(6, SelectTool.SSGetAll(insert).Count);
            Assert.Equal(2, SelectTool.SSAllGetByLayle("住宅建筑面积").Count);
            Assert.Equal(2, SelectTool.SSGetByLayleIDs("住宅建筑面积").Length);
            Assert.Equal(3, SelectTool.SSAllGetByLayleAndBlkName("图框", "住宅").Count);
            // The only frame reference on 图框 inserted at the origin is 住宅图框.
            BlockReference frame = SelectTool.PointGetPoints(new Point3d(0, 0, 0), "图框").Single();
            Assert.Equal("住宅图框", frame.Name);
            // within that frame's extents
            Assert.Single(SelectTool.SSAllGetByLayleAndWindow("住宅建筑面积", frame));
            Assert.Equal(frame.ObjectId, SelectTool.SSAllGetByLayleAndBlkName("图框", "住宅", frame).Single().ObjectId);
            // window, crossing (占地面积 touches the top edge), polygon, fence, line
            Point3d a = new Point3d(0, 0, 0), b = new Point3d(16000, 12000, 0);
            Assert.Equal(new[] { "住宅建筑面积", "阳台计半", "雨棚" }, Layers(SelectTool.SSGetWindow(a, b)));
            // The crossing window also takes 占地面积 and, because of the LWPOLYLINE filter, nothing
            // else.
            Assert.Equal(new[] { "住宅建筑面积", "阳台计半", "雨棚", "占地面积" }, Layers(SelectTool.SSGetCrossingWindow(a, b, poly)));
            Assert.Empty(SelectTool.SSGetCrossingWindow(a, b, new[] { SelectTool.FilterType.Circle }));
            var square = new Point3dCollection { new Point3d(10500, 500, 0), new Point3d(13500, 500, 0), new Point3d(13500, 3500, 0), new Point3d(10500, 3500, 0) };
            Assert.Equal(new[] { "阳台计半" }, Layers(SelectTool.SSGetPolygon(square)));
            Assert.Equal(new[] { "住宅建筑面积", "阳台计半" }, Layers(SelectTool.SSGetCrossingPolygon(square, poly)));
            var fence = new Point3dCollection { new Point3d(500, 2000, 0), new Point3d(14500, 2000, 0) };
            Assert.Equal(new[] { "住宅建筑面积", "阳台计半", "雨棚" }, Layers(SelectTool.SSGetFence(fence)));
            // The line from the fence crosses the same three outlines.
            Assert.Equal(3, SelectTool.SSGetByLine(new Line(fence[0], fence[1]), poly).Count);
            // prompted: right to left is a crossing, left to right a window, ALL takes the filter
            CommandLine.Input("16000,12000\n0,0\n\n");
            Assert.Equal(4, SelectTool.SSGet(poly).Count);
            CommandLine.Input("0,0\n16000,12000\n\n");
            string said = Said(() => Assert.Equal(3, SelectTool.SSGet("选择面积轮廓").Count));
            // The prompt is echoed along with the first answer.
            Assert.StartsWith("\n选择面积轮廓: 0,0", said);
            CommandLine.Input("ALL\n\n");
            Assert.Equal(2, SelectTool.SSGetByLayle("住宅建筑面积").Count);
            CommandLine.Input("ALL\n\n");
            // The six references point at four block records, so Distinct leaves one name for
            // each.
            Assert.Equal(new[] { "住宅图框", "商业图框", "地下室图框", "其他图框" }, SelectTool.BlockTableRecordSSGet(insert).Cast<ObjectId>().Select(Name).Distinct());
            // With nothing queued, the result is an empty selection rather than null.
            Assert.Empty(SelectTool.SSGet());
            // picks: an outline, the frame block's own outline (nested), nothing (cancelled)
            CommandLine.Input("11000,5000\n30000,10000\n-20000,-20000\n");
            Assert.Equal("住宅建筑面积", SelectTool.Entsel("选择对象").Layer);
            Entity inner = SelectTool.EntNsel("选择对象");
            // EntNsel returns the outline from the block definition, which is on layer "0" and not
            // in model space.
            Assert.True(inner is Polyline && inner.Layer == "0" && !Ents(doc.Database).Contains(inner));
            Assert.Null(SelectTool.Entsel("选择对象"));
            // last, implied and lines through a point
            ObjectId line = doc.Database.ToModelSpace(new Line(new Point3d(-1000, 0, 0), new Point3d(-1000, 5000, 0)));
            Assert.Equal(line, SelectTool.SSGetLast().ObjectId);
            Assert.Equal(15, SelectTool.SSGetAll(new[] { SelectTool.FilterType.Curve }).Count);   // 14 outlines and the line
            // a pick of another type than the allowed one is rejected and asked again
            CommandLine.Input("11000,5000\n-1000,2500\n");
            said = Said(() => Assert.Equal(line, SelectTool.Entsel("选择直线", "只能选择直线", "", typeof(Line), true).ObjectId));
            Assert.Contains("只能选择直线", said);
            // Setting the implied selection directly gives SSGetImplied something to return.
            doc.Editor.SetImpliedSelection(new[] { line });
            Assert.Equal(line, SelectTool.SSGetImplied().Single().ObjectId);
            Assert.Equal(line, SelectTool.PointGetLines(new Point3d(-1000, 2500, 0)).Single().ObjectId);
            // The new line is on layer "0", so filtering by "0" still finds it, while 图框 finds
            // nothing.
            Assert.Equal(line, SelectTool.PointGetLines(new Point3d(-1000, 2500, 0), "0").Single().ObjectId);
            Assert.Empty(SelectTool.PointGetLines(new Point3d(-1000, 2500, 0), "图框"));
        }

        [Fact]
        public void CinTool_reads_each_kind_of_answer_and_CoutTool_writes_messages()
        {
            Cad.Open(null);
            // The test assembly's own path is the answer to the open-file prompt.
            string file = typeof(LibraryTests).Assembly.Location, dir = System.IO.Path.GetDirectoryName(file);
            // The answers are used in this order: 否; blank for the keywords default; 文字; 2.5;
            // blank for the Double default; 7; 90; 1,2; two corner pairs; 0,0 and 3,4 for the
            // distance; the file path; and blank for the save name.
            CommandLine.Input("否\n\n文字\n2.5\n\n7\n90\n1,2\n0,0\n4,3\n0,0\n4,3\n0,0\n3,4\n" + file + "\n\n");
            Assert.Equal("否", CinTool.keywords("继续？[是/否]", new[] { "是", "否" }));
            // An empty answer gives 是.
            Assert.Equal("是", CinTool.keywords("继续？[是/否]", new[] { "是", "否" }));
            Assert.Equal("文字", CinTool.GetString("输入文字"));
            Assert.Equal(2.5, CinTool.Double("输入数值"));
            // An empty answer gives the fallback 3.
            Assert.Equal(3.0, CinTool.Double("输入数值", 3));
            Assert.Equal(7, CinTool.Int("输入整数"));
            // 90 is read as degrees and returned as π/2 radians.
            Assert.Equal(Math.PI / 2, CinTool.Angle("输入角度"), 12);
            Assert.Equal(new Point3d(1, 2, 0), CinTool.Point("指定点"));
            // The second corner comes back first.
            Assert.Equal(new[] { new Point3d(4, 3, 0), new Point3d(0, 0, 0) }, CinTool.Corner("第一角点", "对角点").Cast<Point3d>());
            // The rectangle is closed and runs counter-clockwise from the first corner.
            Assert.Equal(new[] { new Point2d(0, 0), new Point2d(4, 0), new Point2d(4, 3), new Point2d(0, 3), new Point2d(0, 0) },
                CinTool.CornerPoint2d("第一角点", "对角点").Cast<Point2d>());
            // From (0,0) to (3,4) the distance is 5.
            Assert.Equal(5.0, CinTool.Distance("指定距离"));
            Assert.Equal(file, CinTool.FileNameForOpen("选择图纸", "DXF|*.dxf"));
            // An empty answer keeps the default name in the given folder.
            Assert.Equal(System.IO.Path.Combine(dir, "结果.dxf"), CinTool.FileNameForSave("保存", dir, "结果.dxf", "DXF|*.dxf"));
            // no answer left: each prompt is cancelled and gives its fallback
            Assert.Equal("", CinTool.keywords("继续？[是/否]", new[] { "是", "否" }));
            // When the prompt is cancelled, the result is 0 and not the fallback 3 that an empty
            // answer gave.
            Assert.Equal(0, CinTool.Double("输入数值", 3));
            Assert.Equal(new Point3d(), CinTool.Point("指定点"));
            Assert.Null(CinTool.CornerPoint2d("第一角点", "对角点"));
            Assert.Equal("", CinTool.FileNameForSave("保存"));
            string folder = null;
            // DataExchangeTests.ClosingMessageBoxes closes the folder dialog and reports that one
            // was shown.
            Assert.Equal(1, DataExchangeTests.ClosingMessageBoxes(() => folder = CinTool.Path()));   // folder dialog closed
            Assert.Equal("", folder);
            // Message and Alert each put a line break before their text.
            Assert.Equal("\n统计完成\n图层不存在", Said(() =>
            {
                CoutTool.Message("统计完成");
                CoutTool.Alert("图层不存在");
            }));
        }

        [Fact]
        public void DrawingTool_draws_entities_leaders_groups_arrow_lines_and_axes()
        {
            Database db = Cad.Open(null).Database;
            LayerTool.AddLayer("标注");
            var line = (Line)DrawingTool.DrawingLine("标注", new Point3d(0, 0, 0), new Point3d(30, 40, 10));
            Assert.Equal(50, line.GetLength());   // in XY only
            // The midpoint keeps z, halfway to 10.
            Assert.Equal(new Point3d(15, 20, 5), line.GetMidPoint());
            var pts = new Point2dCollection { new Point2d(0, 0), new Point2d(10, 0), new Point2d(10, 5) };
            var pts3 = new Point3dCollection { new Point3d(0, 0, 0), new Point3d(3, 0, 0), new Point3d(3, 4, 0) };
            ObjectIdCollection ids;
            // The DrawingTool helpers return entities that are not yet in the database.
            // ToModelSpace adds them inside this transaction and returns their ids in the order
            // given.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ids = db.ToModelSpace(line, DrawingTool.DrawingPoint(1, 2, 3, "标注"), DrawingTool.DrawingCircle("标注", new Point3d(5, 5, 0), 2),
                    DrawingTool.DrawingText("文字", "标注", new Point3d(1, 1, 0), 2.5, TextHorizontalMode.TextCenter, TextVerticalMode.TextVerticalMid),
                    DrawingTool.DrawingPolyline("标注", pts), DrawingTool.DrawingPolyline3d("标注", pts3, true));
                tr.Commit();
            }
            List<Entity> ents = Ents(db);
            // Model space holds them in the same order as the returned ids.
            Assert.Equal(ids.Cast<ObjectId>(), ents.Select(e => e.ObjectId));
            Assert.All(ents, e => Assert.Equal("标注", e.Layer));
            Assert.Equal(new Point3d(1, 2, 3), ((DBPoint)ents[1]).Position);
            Assert.Equal(2, ((Circle)ents[2]).Radius);
            var text = (DBText)ents[3];
            // Centred text is placed by its alignment point.
            Assert.Equal(new Point3d(1, 1, 0), text.AlignmentPoint);
            Assert.Equal(TextHorizontalMode.TextCenter, text.HorizontalMode);
            Assert.Equal(new Point2d(10, 5), ((Polyline)ents[4]).GetPoint2dAt(2));
            Assert.IsType<Polyline3d>(ents[5]);
            // leaders: the text in model space and the leader pointing from the first point to it
            DrawingTool.DrawingLeader("说明", new Point3d(0, 0, 0), new Point3d(10, 10, 0), 2.5);
            ObjectId mid, lid;
            DrawingTool.DrawingLeader("说明2", "标注", new Point3d(0, 0, 0), new Point3d(-10, 10, 0), 3, 2, 1, out mid, out lid);
            // Skip past the six entities added above.
            ents = Ents(db).Skip(6).ToList();
            var mtext = (MText)ents[0];
            var leader = (Leader)ents[1];
            Assert.Equal(new Point3d(10, 10, 0), mtext.Location);
            Assert.Equal("说明", mtext.Contents);
            Assert.Equal(mtext.ObjectId, leader.Annotation);
            Assert.Equal(new Point3d(0, 0, 0), leader.VertexAt(0));
            // The overload without a layer gives an arrow size of 1.
            Assert.Equal(1, leader.Dimasz);
            Assert.Equal(new[] { mid, lid }, ents.Skip(2).Select(e => e.ObjectId));
            Assert.Equal("说明2", ((MText)ents[2]).Contents);
            // The second overload takes its arrow size from the 2 passed after 3.
            Assert.Equal(2, ((Leader)ents[3]).Dimasz);
            Assert.Equal("标注", ents[3].Layer);
            // group
            DrawingTool.AddGroup("组1", ids[0], ids[2]);
            var groups = (DBDictionary)Get(db.GroupDictionaryId);
            Assert.Equal(new[] { ids[0], ids[2] }, ((Group)Get(groups.GetAt("组1"))).GetAllEntityIds());
            // arrow lines: two leaders to the midpoint, arrows a tenth of the length; or one leader of a given size
            new ArrowLine(new Point3d(0, 0, 0), new Point3d(100, 0, 0), "标注", true);
            new ArrowLine(new Point3d(0, 50, 0), new Point3d(100, 50, 0), 3, "标注", false);
            // Skip(10) passes the six entities plus two texts and two leaders. The arrow lines add
            // three leaders: two that meet at the midpoint (50,0) and one that ends at (100,50).
            List<Leader> arrows = Ents(db).Skip(10).Cast<Leader>().ToList();
            Assert.Equal(new[] { new Point3d(50, 0, 0), new Point3d(50, 0, 0), new Point3d(100, 50, 0) }, arrows.Select(l => l.VertexAt(1)));
            // The first line is 100 long, so its arrows are a tenth of that, 10. The second uses
            // the 3 passed in.
            Assert.Equal(new[] { 10.0, 10.0, 3.0 }, arrows.Select(l => l.Dimasz));
            // axes: two leaders from the tips, texts X, Y, 0 of height (60+40)/100
            new XYCoordinateAxis(new Point3d(0, 0, 0), 60, 40);
            // Skip(13) passes the three arrow leaders as well.
            ents = Ents(db).Skip(13).ToList();
            // The Y tip's leader comes first, then the X tip's.
            Assert.Equal(new[] { new Point3d(0, 40, 0), new Point3d(60, 0, 0) }, ents.Take(2).Cast<Leader>().Select(l => l.VertexAt(0)));
            Assert.Equal(new[] { "X", "Y", "0" }, ents.Skip(2).Cast<DBText>().Select(t => t.TextString));
            Assert.All(ents.Skip(2).Cast<DBText>(), t => Assert.Equal(1, t.Height));
        }

        [Fact]
        public void LayerTool_adds_lists_switches_empties_and_deletes_layers()
        {
            Database db = Cad.Open("site.dxf").Database;
            // A new layer with no colour gets colour 7.
            ObjectId plain = LayerTool.AddLayer("测试默认");
            Assert.Equal(plain, LayerTool.AddLayer("测试默认", 1));   // an existing layer is returned unchanged
            Assert.Equal(7, LayerTool.GetLayerColor("测试默认"));
            LayerTool.AddLayer("测试红", 1);
            // false makes the layer non-plotting.
            LayerTool.AddLayer("测试不打印", 3, false);
            LayerTool.AddLayer("测试RGB", 10, 20, 30);
            ObjectId weight = LayerTool.AddLayer("测试线宽", 1, 2, 3, LineWeight.LineWeight050);
            // Adding an existing name again returns the id it already has.
            Assert.Equal(weight, LayerTool.AddLayer("测试线宽", 1, 2, 3, LineWeight.LineWeight050));
            Assert.Equal(1, LayerTool.GetLayerColor("测试红"));
            Assert.False(LayerTool.GetLayer("测试不打印").IsPlottable);
            Color rgb = LayerTool.GetLayerColorc("测试RGB");
            Assert.Equal(new byte[] { 10, 20, 30 }, new[] { rgb.Red, rgb.Green, rgb.Blue });
            Assert.Equal(LineWeight.LineWeight050, LayerTool.GetLayer("测试线宽").LineWeight);
            // Names are listed in the order the layers were created.
            Assert.Equal(new[] { "测试默认", "测试红", "测试不打印", "测试RGB", "测试线宽" }, LayerTool.GetAllLayerNames().Where(n => n.StartsWith("测试")));
            Assert.Contains("绿地率", LayerTool.GetAllLayerNames());
            Assert.True(LayerTool.LayerExist("绿地率"));
            Assert.False(LayerTool.LayerExist("无此层"));
            // off and on, by name and by prefix
            LayerTool.TurnLayerOff("绿地率");
            Assert.True(LayerTool.GetLayer("绿地率").IsOff);
            LayerTool.TurnLayerOn("绿地率");
            Assert.False(LayerTool.GetLayer("绿地率").IsOff);
            // The QZ variants act on every layer whose name starts with the given text.
            LayerTool.TurnLayerOffByQZ("测试");
            Assert.True(LayerTool.GetLayer("测试红").IsOff && LayerTool.GetLayer("测试线宽").IsOff && !LayerTool.GetLayer("绿地率").IsOff);
            LayerTool.TurnLayerOnByQZ("测试");
            Assert.False(LayerTool.GetLayer("测试红").IsOff);
            // emptied: one layer, layers by prefix, only the entities tagged with xdata
            LayerTool.KeepLayerExsitAndEmpty("小型车位");
            Assert.Empty(SelectTool.SSAllGetByLayle("小型车位"));
            Assert.True(LayerTool.LayerExist("小型车位"));
            LayerTool.DeleteLayerByNameQZ("物业");
            Assert.Empty(SelectTool.SSAllGetByLayle("物业管理用房外轮廓"));
            // Only the one entity on 变配电房外轮廓 is tagged. The line added next is untagged and must
            // survive.
            SelectTool.SSAllGetByLayle("变配电房外轮廓").Single().ObjectId.SetXdata("1");
            ObjectId untagged = db.ToModelSpace(new Line(new Point3d(0, 0, 0), new Point3d(1, 1, 0)) { Layer = "变配电房外轮廓" });
            LayerTool.RemoveXdataEntsFromLayer(LayerTool.GetLayer("变配电房外轮廓"));
            Assert.Equal(untagged, SelectTool.SSAllGetByLayle("变配电房外轮廓").Single().ObjectId);
            // removed only when unused and not current; deleted unless 0, missing or current
            Assert.Equal("\n不能删除包含对象的图层\n不能删除当前层\n没有此图层", Said(() =>
            {
                LayerTool.RemoveLayer("绿地率");
                LayerTool.RemoveLayer("0");
                LayerTool.RemoveLayer("无此层");
                LayerTool.RemoveLayer("测试默认");
            }));
            Assert.False(LayerTool.LayerExist("测试默认"));
            Assert.False(LayerTool.DeleteLayer("0"));
            Assert.False(LayerTool.DeleteLayer("无此层"));
            Assert.False(LayerTool.DeleteLayer("绿地率"));   // still holds entities
            Assert.True(LayerTool.DeleteLayer("测试红"));
            Assert.False(LayerTool.LayerExist("测试红"));
            // Making a layer current blocks its deletion.
            db.Clayer = LayerTool.GetLayer("测试不打印").ObjectId;
            Assert.False(LayerTool.DeleteLayer("测试不打印"));
            // kept with a colour: an existing layer recoloured, a new one made (current layer back to 0)
            Assert.Equal(LayerTool.GetLayer("测试RGB").ObjectId, LayerTool.KeepLayerExsitAndColor("测试RGB", 5));
            Assert.Equal(5, LayerTool.GetLayerColor("测试RGB"));
            Assert.Equal(ColorMethod.ByAci, LayerTool.GetLayerColorc("测试RGB").ColorMethod);
            LayerTool.KeepLayerExsitAndEmpty("测试新", 6);
            Assert.Equal(6, LayerTool.GetLayerColor("测试新"));
            LayerTool.KeepLayerExsitAndEmpty("绿地率", 6);   // a layer in use is emptied, then made anew
            Assert.True(SelectTool.SSAllGetByLayle("绿地率").Count == 0 && LayerTool.GetLayerColor("绿地率") == 6);
            Assert.Equal(LayerTool.GetLayer("0").ObjectId, db.Clayer);
        }

        [Fact]
        public void XdataTool_tags_entities_and_XdataTool1_stores_tables_of_xdata()
        {
            Database db = Cad.Open(null).Database;
            // Three lines: one for a plain label, one for a table of xdata, and one for a single
            // row.
            ObjectId tagged = db.ToModelSpace(new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0)));
            ObjectId table = db.ToModelSpace(new Line(new Point3d(0, 5, 0), new Point3d(10, 5, 0)));
            ObjectId row = db.ToModelSpace(new Line(new Point3d(0, 9, 0), new Point3d(10, 9, 0)));
            // a label under LabelID; a drawing label on a block table record
            tagged.SetXdata("户型A");
            Assert.Equal("户型A", tagged.GetXdata());
            // The label can be read through the id or through the opened object.
            Assert.Equal("户型A", Get(tagged).GetXdata());
            Assert.True(tagged.IsXdata());
            Assert.False(table.IsXdata());
            ObjectId ms = SymbolUtilityServices.GetBlockModelSpaceId(db);
            // The path is stored on the model space block record. The layer table holds no such
            // label and reads back as "".
            ms.SetDwgXdata(@"D:\出图\总图.dwg");
            Assert.Equal(@"D:\出图\总图.dwg", Get(ms).GetDwgXdata());
            Assert.Equal("", Get(db.LayerTableId).GetDwgXdata());
            // one xdata application per row: name, value, type name
            var cols = new System.Data.DataTable();
            cols.Columns.Add("属性");
            cols.Columns.Add("值");
            cols.Columns.Add("类型");
            cols.Rows.Add("ID", "7", "Int32");
            cols.Rows.Add("名称", "阳台", "String");
            cols.Rows.Add("面积", "4.5", "Double");
            cols.Rows.Add("层数", "3", "Int16");
            Assert.Empty(XdataTool1.GetXdataColTable(table).Rows);   // no xdata yet
            // Even without xdata, the typed table has its one CAD_ID column.
            Assert.Single(XdataTool1.GetXdataTable(table).Columns);
            XdataTool1.SetdataFromCol(table, cols);
            Assert.Equal(new[] { "ID|7|Int32", "名称|阳台|String", "面积|4.5|Double", "层数|3|Int16" },
                XdataTool1.GetXdataColTable(table).Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray)));
            System.Data.DataTable typed = XdataTool1.GetXdataTable(table);
            Assert.Equal(new[] { "CAD_ID", "ID", "名称", "面积", "层数" }, typed.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            // CAD_ID holds the handle as text, and each value is converted to its named type: 7 to
            // int, 4.5 to double, 3 to short.
            Assert.Equal(new object[] { table.Handle.ToString(), 7, "阳台", 4.5, (short)3 }, typed.Rows[0].ItemArray);
            // The export and normal tables leave out CAD_ID.
            Assert.Equal(new object[] { 7, "阳台", 4.5, (short)3 }, XdataTool1.XdataTableForExport(table).Rows[0].ItemArray);
            Assert.Equal(new object[] { 7, "阳台", 4.5, (short)3 }, XdataTool1.GetNormalXdataTable(table).Rows[0].ItemArray);
            Type type;
            // The value comes back as text, and its stored type through the out parameter.
            Assert.Equal("4.5", XdataTool1.GetValueByAppName(table, "面积", out type));
            Assert.Equal(typeof(double), type);
            // The plain label has no 面积 application, so the result is null.
            Assert.Null(XdataTool1.GetValueByAppName(tagged, "面积"));
            Assert.True(XdataTool1.IsXdata(table));
            Assert.False(XdataTool1.IsXdata(tagged));   // fewer than four groups
            // display names from a config table (application name -> column name)
            var config = new System.Data.DataTable();
            config.Columns.Add("AppName");
            config.Columns.Add("列名");
            config.Rows.Add("名称", "房间名称");
            var ent = (Entity)Get(table);
            // Only 名称 is listed in the config, so the export has that one column, under its
            // display name.
            Assert.Equal(new[] { "房间名称" }, XdataTool1.XdataTableForExport(ent, config).Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            // the first row of a table, its column types kept
            var first = new System.Data.DataTable();
            first.Columns.Add("编号", typeof(int));
            first.Columns.Add("用途", typeof(string));
            first.Rows.Add(5, "住宅");
            // Only the first row is stored, and the column types are kept for reading back.
            XdataTool1.SetdataFromRow(row, first);
            Assert.Equal(new object[] { 5, "住宅" }, XdataTool1.GetNormalXdataTable(row).Rows[0].ItemArray);
            Assert.Equal("5", XdataTool1.GetValueByAppName(row, "编号"));   // stored as text
            // one application's data deleted
            Assert.True(XdataTool1.DelAttribute(table, "名称"));
            Assert.Null(XdataTool1.GetValueByAppName(table, "名称"));
            Assert.Equal("7", XdataTool1.GetValueByAppName(table, "ID"));
        }
    }
}
