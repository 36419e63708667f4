/*
 * Exercises BaseTools helpers for interactive drawing, geometry, block and xref import,
 * highlighting, colours and command sending, each test on a freshly opened drawing. Answers are
 * queued with CommandLine.Input before the interactive calls and are used up in order, so the
 * calls must come in the same order as the queued answers. Results are read back through the
 * LibraryTests helpers Ents, Get, Name and Said, which are imported statically. EchoCommands
 * supplies a command whose output the command test can look for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BaseTools;
using Xunit;
using static EvdaRen.Tests.LibraryTests;

namespace EvdaRen.Tests
{
    /// <summary>
    /// BaseTools的公共工具（交互绘图、几何、块与外部参照、高亮、命令）
    /// </summary>
    public class JigGeometryBlockHighlightCommandTests
    {
        /// <summary>
        /// Test drawings are resolved from a "data" folder next to the assembly that holds Cad.
        /// </summary>
        static string Data(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(Cad).Assembly.Location), "data", name);
        }

        [Fact]
        public void JigTool_draws_lines_rectangles_polylines_circles_and_leaders_from_picked_points()
        {
            Database db = Cad.Open(null).Database;
            // The answers are used in this order: 0,0 and 10,0 for the line; 0,0 and 4,3 for the
            // rectangle; 0,0, 10,0, C, 10,10, C for the polyline; 5,5 and 8,9 for the circle; then
            // 20,10 and 20,1.5 for the two leaders.
            CommandLine.Input("0,0\n10,0\n0,0\n4,3\n0,0\n10,0\nC\n10,10\nC\n5,5\n8,9\n20,10\n20,1.5\n");
            Line line = JigTool.DrawingLineJig("草图", "起点", "终点");
            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(10, 0, 0) }, new[] { line.StartPoint, line.EndPoint });
            Assert.Equal("草图", line.Layer);
            Point2dCollection corners;
            Polyline rect = JigTool.DrawingRectangJig("草图", out corners);
            // corners[2] is the corner opposite the first pick.
            Assert.Equal(new Point2d(4, 3), corners[2]);
            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(4, 0, 0), new Point3d(4, 3, 0), new Point3d(0, 3, 0), new Point3d(0, 0, 0) },
                Enumerable.Range(0, 5).Select(rect.GetPoint3dAt));
            // C closes the outline by repeating the first point, and is refused below three vertices
            Polyline pl = JigTool.DrawPolylineJig("草图");
            Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(10, 10, 0), new Point3d(0, 0, 0) },
                Enumerable.Range(0, 4).Select(pl.GetPoint3dAt));
            Circle circle = JigTool.DrawingCircleJig("草图");
            Assert.Equal(new Point3d(5, 5, 0), circle.Center);
            Assert.Equal(5, circle.Radius);   // (5,5) to (8,9)
            // Only the rectangle and the polyline are in model space, so the line and circle jigs
            // return their entities without adding them.
            Assert.Equal(new Entity[] { rect, pl }, Ents(db));
            // leader from a vertex to the text at the picked point
            JigTool.DrawingLeaderJig(new Point3d(10, 10, 0), "引注", "草图", 2.5, 1, 0.5);
            // leader from where the ray from the centre to the picked point leaves the rectangle
            MText text2;
            Leader leader2 = JigTool.DrawingLeaderJig(new Point3d(2, 1.5, 0), rect, "外引", "草图", 2.5, 1, 0.5, out text2);
            // Skipping the rectangle and polyline leaves each leader's text followed by its
            // leader.
            List<Entity> ents = Ents(db).Skip(2).ToList();
            var text = (MText)ents[0];
            var leader = (Leader)ents[1];
            Assert.Equal(new Point3d(20, 10, 0), text.Location);
            Assert.Equal(AttachmentPoint.BottomLeft, text.Attachment);
            Assert.Equal(new[] { new Point3d(10, 10, 0), new Point3d(20, 10, 0) }, new[] { leader.VertexAt(0), leader.VertexAt(1) });
            Assert.Equal(text.ObjectId, leader.Annotation);
            Assert.Equal(new Entity[] { text2, leader2 }, ents.Skip(2));
            // The ray from the centre (2,1.5) towards (20,1.5) leaves the 4 x 3 rectangle at x =
            // 4, so that is where the leader starts.
            Assert.Equal(new[] { new Point3d(4, 1.5, 0), new Point3d(20, 1.5, 0) }, new[] { leader2.VertexAt(0), leader2.VertexAt(1) });
            // The arrow size matches the 1 passed after 2.5.
            Assert.Equal(1, leader2.Dimasz);
            // cancelled or ended with Enter: nothing drawn
            Assert.Null(JigTool.DrawingLineJig("草图", "起点", "终点"));
            // A lone Enter ends the polyline before any point is given.
            CommandLine.Input("\n");
            Assert.Null(JigTool.DrawPolylineJig("草图"));
            Assert.Null(JigTool.DrawingCircleJig("草图"));
            // The six entities are the rectangle, the polyline, and two texts with their leaders.
            Assert.Equal(6, Ents(db).Count);
        }

        [Fact]
        public void GeometryAlgorithmFunc_computes_extents_crossings_distances_and_offset_points()
        {
            Database db = Cad.Open("site.dxf").Database;
            // These are the 200 x 100 extents of site.dxf, listed from the top-left corner
            // clockwise.
            Assert.Equal(new[] { new Point3d(0, 100, 0), new Point3d(200, 100, 0), new Point3d(200, 0, 0), new Point3d(0, 0, 0) },
                GeometryAlgorithmFunc.GetAllExtent());
            // crossings of the selected lines; a touch at a line's end point is left out
            var a = new Line(new Point3d(300, 0, 0), new Point3d(310, 10, 0));
            var b = new Line(new Point3d(300, 10, 0), new Point3d(310, 0, 0));
            var c = new Line(new Point3d(310, 0, 0), new Point3d(320, 0, 0));
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                db.ToModelSpace(a, b, c);
                tr.Commit();
            }
            // The window from (299,-1) to (321,11) takes all three lines, and the blank answer
            // ends the selection. b and c meet only at (310,0), an end of both, so that point is
            // left out.
            CommandLine.Input("299,-1\n321,11\n\n");
            Assert.Equal(new[] { new Point3d(305, 5, 0) }, GeometryAlgorithmFunc.InterCollection().Cast<Point3d>());
            // Nothing is queued any more, so the selection is cancelled.
            Assert.Null(GeometryAlgorithmFunc.InterCollection());   // nothing selected
            Assert.Equal(new Point3d(305, 5, 0), GeometryAlgorithmFunc.GetTwoInterPoint(a, b));
            // Lines that do not cross give the default origin point.
            Assert.Equal(new Point3d(), GeometryAlgorithmFunc.GetTwoInterPoint(a, c));
            Assert.True(GeometryAlgorithmFunc.IsInterIncludeEnd(b, c));
            Assert.False(GeometryAlgorithmFunc.IsInterNotIncludeEnd(b, c));
            Assert.True(GeometryAlgorithmFunc.IsInterNotIncludeEnd(a, b));
            // distances: the shortest line between a segment and a perpendicular one 2 away
            var d = new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0));
            var e = new Line(new Point3d(5, 2, 0), new Point3d(5, 8, 0));
            // The nearest end of e, (5,2), lies 2 above d at (5,0).
            Assert.Equal(2, GeometryAlgorithmFunc.TwoLineDistance0(d, e), 9);
            Assert.Equal(2, GeometryAlgorithmFunc.TwoLineDistance(d, e), 9);
            Line shortest = GeometryAlgorithmFunc.TwoLineDistanceAndDarwing(d, e, "尺寸");
            // The shortest line runs from e down onto d.
            Assert.True(shortest.StartPoint.IsEqualTo(new Point3d(5, 2, 0)) && shortest.EndPoint.IsEqualTo(new Point3d(5, 0, 0)));
            Assert.Equal("尺寸", shortest.Layer);
            // The segments lie at z = 0 and z = 3 and cross in plan, so the distance between them
            // is 3.
            Assert.Equal(3, GeometryAlgorithmFunc.SkewLinesDistance(0, 0, 0, 10, 0, 0, 5, -5, 3, 5, 5, 3), 9);
            // offset points: across a horizontal line upwards, across a vertical one to the right
            Assert.Equal(new Point3d(5, 4, 0), GeometryAlgorithmFunc.GetPointVerLineCroseCen(d, new Point3d(5, 0, 0), 4));
            // A distance of 4 across the vertical line e lands at (9,5).
            Point3d right = GeometryAlgorithmFunc.GetPointVerLineCroseCen(e, new Point3d(5, 5, 0), 4);
            Assert.True(right.DistanceTo(new Point3d(9, 5, 0)) < 1e-6);
            Point3d diag = GeometryAlgorithmFunc.GetPointFromDistance(new Point3d(1, 1, 0), 10);
            Assert.Equal(10, diag.DistanceTo(new Point3d(1, 1, 0)), 9);
            Assert.True(Math.Abs(Math.Abs(diag.X - 1) - Math.Abs(diag.Y - 1)) < 1e-9 && diag.X + diag.Y > 2 - 1e-9);   // never towards (-,-)
            // A half-width of 1 around (1,2) gives the square from x 0 to 2 and y 1 to 3. The list
            // starts at the upper right, goes clockwise, closes back on the first point and drops
            // z.
            Assert.Equal(new[] { new Point3d(2, 3, 0), new Point3d(2, 1, 0), new Point3d(0, 1, 0), new Point3d(0, 3, 0), new Point3d(2, 3, 0) },
                GeometryAlgorithmFunc.PointTOPointcollection(new Point3d(1, 2, 5), 1).Cast<Point3d>());
        }

        [Fact]
        public void PointSymbolTool_and_XrefTools_bring_drawings_in_as_blocks_references_and_xrefs()
        {
            Database db = Cad.Open(null).Database;
            // A missing file gives false.
            Assert.False(PointSymbolTool.ImportEntityFromDwg(Data("无此图.dxf")));
            Assert.False(PointSymbolTool.IsExistBlock("site"));
            // The drawing comes in as a block named after its file.
            Assert.True(PointSymbolTool.ImportEntityFromDwg(Data("site.dxf")));
            Assert.True(PointSymbolTool.IsExistBlock("site"));
            // references: placed, scaled, rotated, on the given layer
            LayerTool.AddLayer("总图");
            // Get opens each returned id so that the reference's properties can be read.
            var r1 = (BlockReference)Get(PointSymbolTool.InsertBlockReference("site", "总图", new Point3d(1000, 0, 0)));
            var r2 = (BlockReference)Get(PointSymbolTool.InsertBlockReference("site", "总图", new Point3d(0, 1000, 0), new Scale3d(2)));
            var r3 = (BlockReference)Get(PointSymbolTool.InsertBlockReference("site", "总图", new Point3d(0, 0, 0), Math.PI / 2));
            Assert.Equal(new[] { "site", "site", "site" }, new[] { r1.Name, r2.Name, r3.Name });
            Assert.Equal("总图", r1.Layer);
            Assert.Equal(new Point3d(1200, 100, 0), r1.GeometricExtents.MaxPoint);   // the 200 x 100 site moved by 1000
            // With scale 2 placed at (0,1000), the extents end at (0 + 2·200, 1000 + 2·100).
            Assert.Equal(new Point3d(400, 1200, 0), r2.GeometricExtents.MaxPoint);
            // Rotated a quarter turn about the origin, the 200 x 100 site spans x from -100 to 0.
            Assert.True(r3.GeometricExtents.MinPoint.IsEqualTo(new Point3d(-100, 0, 0)));
            // the named blocks of another drawing; a missing drawing is reported
            PointSymbolTool.ImportBlocksFrmDwg(db, Data("building.dxf"));
            // All four frame blocks of building.dxf are now defined here.
            Assert.True(new[] { "住宅图框", "商业图框", "地下室图框", "其他图框" }.All(PointSymbolTool.IsExistBlock));
            Assert.Contains("错误信息", Said(() => PointSymbolTool.ImportBlocksFrmDwg(db, Data("无此图.dxf"))));
            // xref: attached or overlaid, a reference to it placed in model space
            ObjectId xref = db.AttachXref(Data("building.dxf"), "建筑", new Point3d(0, 0, 0), new Scale3d(1), 0, false);
            ObjectId overlay = db.AttachXref(Data("site.dxf"), "总平", new Point3d(0, 0, 0), new Scale3d(1000), 0, true);
            Assert.Equal(new[] { "建筑", "总平" }, new[] { Name(xref), Name(overlay) });
            // Skipping the three site references leaves the two xref references, each pointing at
            // the block record returned for it.
            Assert.Equal(new[] { xref, overlay }, Ents(db).Skip(3).Cast<BlockReference>().Select(r => r.BlockTableRecord));
            // A 200 x 100 drawing at scale 1000 ends at (200000,100000).
            Assert.Equal(new Point3d(200000, 100000, 0), ((BlockReference)Ents(db).Last()).GeometricExtents.MaxPoint);
        }

        [Fact]
        public void HighlightEntTool_flashes_zooms_and_selects_and_EntPropertyTool_sets_colours()
        {
            Document doc = Cad.Open(null);
            Database db = doc.Database;
            ObjectId line = db.ToModelSpace(new Line(new Point3d(0, 0, 0), new Point3d(100, 0, 0)) { ColorIndex = 2 });
            HighlightEntTool.HighlightEnt(line);
            Assert.Equal(2, ((Entity)Get(line)).ColorIndex);   // colour restored after flashing
            ViewTableRecord view = doc.Editor.GetCurrentView();
            // fitted to 100 x 75 (4:3) around the line's middle, then ten times wider
            Assert.Equal(new Point2d(50, 0), view.CenterPoint);
            // 100 x 75 made ten times wider gives 1000 x 750.
            Assert.Equal(1000, view.Width, 9);
            Assert.Equal(750, view.Height, 9);
            // The line is left as the implied selection.
            Assert.Equal(line, SelectTool.SSGetImplied().Single().ObjectId);
            // a block reference pulses and ends at its own size
            PointSymbolTool.ImportEntityFromDwg(Data("site.dxf"));
            ObjectId block = PointSymbolTool.InsertBlockReference("site", "0", new Point3d(500, 0, 0));
            HighlightEntTool.HighlightEnt(block);
            // Placed at (500,0), the 200 x 100 block ends at (700,100), so its scale is back to 1.
            Assert.Equal(new Point3d(700, 100, 0), ((Entity)Get(block)).GeometricExtents.MaxPoint);
            Assert.Equal(block, SelectTool.SSGetImplied().Single().ObjectId);
            // colours: index, true colour, by layer
            line.SetXColor(3);
            Assert.Equal(3, ((Entity)Get(line)).ColorIndex);
            line.SetXColor(10, 20, 30);
            var c = ((Entity)Get(line)).Color;
            Assert.Equal(new byte[] { 10, 20, 30 }, new[] { c.Red, c.Green, c.Blue });
            line.SetXColorByLayer();
            // Colour index 256 means ByLayer.
            Assert.Equal(256, ((Entity)Get(line)).ColorIndex);
        }

        [Fact]
        public void CADCommand_and_CommandTool_send_commands_and_set_system_variables()
        {
            Document doc = Cad.Open(null);
            // Load registers the test assembly's commands, ECHO among them.
            CommandLine.Load(typeof(JigGeometryBlockHighlightCommandTests).Assembly);
            CADCommand.SendStringToExecute("ECHO");   // the helper adds the space that submits it
            // "甲" answers ECHO's 文字 prompt.
            Assert.Contains("\nCommand: ECHO\n文字: 甲\n回显:甲", Cad.Run("甲\n"));
            // Here the command carries its own argument and the space that submits it.
            CADCommand.SendStringToExecuteNoShow("ECHO 乙 ");
            Assert.Contains("\n回显:乙", Cad.Run(""));
            // The pieces are sent one after another and make up a single ECHO with its answer.
            CommandTool.SendCommand(doc, new[] { "ECHO ", "丙\n" });
            Assert.Contains("\n回显:丙", Cad.Run(""));
            CommandTool.SendCommand(doc, "ECHO 丁 ");
            Assert.Contains("\n回显:丁", Cad.Run(""));
            CADCommand.CloseOsmode();
            Assert.Equal(0, Convert.ToInt32(Application.GetSystemVariable("OSMODE")));
            CADCommand.OpenOsmode();
            Assert.Equal(1, Convert.ToInt32(Application.GetSystemVariable("OSMODE")));
            CADCommand.PickAdd();
            Assert.Equal(0, Convert.ToInt32(Application.GetSystemVariable("PICKADD")));
            CADCommand.OpenLW();
            Assert.Equal(1, Convert.ToInt32(Application.GetSystemVariable("LWDISPLAY")));
        }
    }

    /// <summary>测试用的命令：读一段文字并写回</summary>
    public static class EchoCommands
    {
        /// <summary>
        /// Reads one string at the 文字 prompt and writes it back after "回显:", which is what the
        /// command test looks for in the output.
        /// </summary>
        [CommandMethod("ECHO")]
        public static void Echo()
        {
            CoutTool.Message("回显:" + CinTool.GetString("文字"));
        }
    }
}
