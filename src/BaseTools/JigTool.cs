/*
 * Interactive drawing helpers: three DrawJig subclasses supply live previews, and the static
 * JigTool methods prompt for points, run those jigs through Editor.Drag, and either return the new
 * entity or add it to model space. A jig holds the entity it previews in a public field. Sampler
 * reads the cursor, updates that entity and reports OK, NoChange or Cancel, and WorldDraw redraws
 * it, so the caller reads the finished shape from the field once Drag returns OK. Lines and
 * circles are returned outside the database, while rectangles, polylines and leaders are written
 * to model space through BaseTools.ToModelSpace.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
namespace BaseTools
{
    /// <summary>
    /// Previews a circle with a fixed centre whose radius follows the cursor; the Circle passed in
    /// is the one mutated and later read back from m_circle.
    /// </summary>
    class CircleJig : DrawJig    
    {
        public Circle m_circle;
        string prompt;
        Point3d m_Pt1;  // Center
        Point3d m_Pt2;  // Circumference

        public CircleJig(Point3d center, Circle circle, string prompt2)
        {
            m_circle = circle;
            prompt = prompt2;
            m_Pt1 = center;
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            draw.Geometry.Draw(m_circle);
            return true;
        }

        /// <summary>
        /// Called repeatedly by Drag; returning NoChange for an unmoved cursor spares a redraw, and
        /// Cancel ends the drag with a cancelled status.
        /// </summary>
        protected override SamplerStatus Sampler(JigPrompts prompts)    
        {

            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Matrix3d UCS = ed.CurrentUserCoordinateSystem; // Would otherwise use WCS
            JigPromptPointOptions jigOpts = new JigPromptPointOptions(prompt);
            jigOpts.UserInputControls = (UserInputControls.Accept3dCoordinates | UserInputControls.NoNegativeResponseAccepted | UserInputControls.NoZeroResponseAccepted);
            jigOpts.Cursor = CursorType.Crosshair;
            PromptPointResult ppr = prompts.AcquirePoint(jigOpts);

            Point3d newPt = ppr.Value;

            if (ppr.Status == PromptStatus.Cancel)
                return SamplerStatus.Cancel;

            if (m_Pt2 == newPt)     
            {
                return SamplerStatus.NoChange;
            }
            else
            {
                m_Pt2 = newPt;
                try
                {
                    // The radius is the distance in the XY plane only, with Z ignored: centre
                    // (1,1) and cursor (4,5) give √(9+16) = 5. An exception from the assignment is
                    // swallowed, and the circle keeps its last radius while OK is still returned.
                    m_circle.Radius = Math.Sqrt((m_Pt2.Y - m_Pt1.Y) * (m_Pt2.Y - m_Pt1.Y) + (m_Pt2.X - m_Pt1.X) * (m_Pt2.X - m_Pt1.X));

                }

                catch
                {
                }

                return SamplerStatus.OK;
            }
        }

    }

    /// <summary>
    /// Previews an MText label and a two-vertex leader running from the fixed arrow point m_Pt1 to
    /// the cursor, where the text is placed.
    /// </summary>
    class LeaderJig : DrawJig
    {
        public MText m_MText;
        public Leader m_Leader;
        Point3d m_Pt1;
        Point3d m_Pt2;

        public LeaderJig(Point3d vertex, MText mtext, Leader leader)
        {
            m_MText = mtext;
            m_Leader = leader;
            m_Pt1 = vertex;
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            draw.Geometry.Draw(m_MText);
            draw.Geometry.Draw(m_Leader);
            return true;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)    
        {

            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Matrix3d UCS = ed.CurrentUserCoordinateSystem; // Would otherwise use WCS
            JigPromptPointOptions jigOpts = new JigPromptPointOptions("\n请指定标注的位置:");
            jigOpts.UserInputControls = (UserInputControls.Accept3dCoordinates | UserInputControls.NoNegativeResponseAccepted | UserInputControls.NoZeroResponseAccepted);
            jigOpts.Cursor = CursorType.Crosshair;
            PromptPointResult ppr = prompts.AcquirePoint(jigOpts);

            Point3d newPt = ppr.Value;

            if (ppr.Status == PromptStatus.Cancel)
                return SamplerStatus.Cancel;

            if (m_Pt2 == newPt)
            {
                return SamplerStatus.NoChange;
            }
            else
            {
                m_Pt2 = newPt;
                m_MText.Normal = Vector3d.ZAxis;
                // Text hangs from its bottom-left corner when the cursor is right of the arrow
                // point and from its bottom-right otherwise, so the text extends away from the
                // leader line.
                if (m_Pt2.X > m_Pt1.X)
                {
                    m_MText.Attachment = AttachmentPoint.BottomLeft;
                }
                else
                {
                    m_MText.Attachment = AttachmentPoint.BottomRight;
                }
                m_MText.Location = m_Pt2;
                // A cursor on the arrow point leaves the leader unchanged. Otherwise the last
                // vertex is swapped for the cursor, so the leader stays at the two vertices that
                // DrawingLeaderJig gives it.
                if (m_Pt2 == m_Pt1)
                {
                }
                else
                {
                    m_Leader.RemoveLastVertex();
                    m_Leader.AppendVertex(m_Pt2);
                }
                return SamplerStatus.OK;
            }
        }

    }


    /// <summary>
    /// Works like LeaderJig, except that the arrow end is not fixed: it is where a line from
    /// m_center to the cursor crosses poly, so the arrow lands on the polyline.
    /// </summary>
    class LeaderIntersectJig : DrawJig
    {
        public MText m_MText;
        public Leader m_Leader;
        Point3d m_center;  // Center
        Point3d m_Pt1;  // 交点
        Point3d m_Pt2;  // 动态输入的点
        Polyline poly;

        public LeaderIntersectJig(Point3d center, Polyline ply, MText mtext, Leader leader)
        {
            m_MText = mtext;
            m_Leader = leader;
            m_center = center;
            poly = ply;
        }

        protected override bool WorldDraw(WorldDraw draw)
        {
            draw.Geometry.Draw(m_MText);
            draw.Geometry.Draw(m_Leader);
            return true;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)    
        {

            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Matrix3d UCS = ed.CurrentUserCoordinateSystem; // Would otherwise use WCS
            JigPromptPointOptions jigOpts = new JigPromptPointOptions("\n请指定标注的位置:");
            jigOpts.UserInputControls = (UserInputControls.Accept3dCoordinates | UserInputControls.NoNegativeResponseAccepted | UserInputControls.NoZeroResponseAccepted);
            jigOpts.Cursor = CursorType.Crosshair;
            PromptPointResult ppr = prompts.AcquirePoint(jigOpts);

            Point3d newPt = ppr.Value;

            if (ppr.Status == PromptStatus.Cancel)
                return SamplerStatus.Cancel;

            if (m_Pt2 == newPt)
            {
                return SamplerStatus.NoChange;
            }
            else
            {
                m_Pt2 = newPt;
                Point3dCollection intpts = new Point3dCollection();
                // A line from the centre to the cursor is built on each sample only to be
                // intersected with poly; OnBothOperands keeps crossings that lie on both the
                // segment and the polyline.
                Entity ent = DrawingTool.DrawingLine(m_center, m_Pt2);
                ent.IntersectWith(poly, Intersect.OnBothOperands, intpts, IntPtr.Zero, IntPtr.Zero);
                // Only the first intersection returned is used. With none, NoChange keeps the last
                // valid preview; m_Pt2 has already moved, so the same cursor spot stays NoChange.
                if (intpts.Count > 0)
                    m_Pt1 = intpts[0];
                else
                {
                    return SamplerStatus.NoChange;
                }                

                m_MText.Normal = Vector3d.ZAxis;

                if (m_Pt2.X > m_Pt1.X)
                {
                    m_MText.Attachment = AttachmentPoint.BottomLeft;
                }
                else
                {
                    m_MText.Attachment = AttachmentPoint.BottomRight;
                }
                m_MText.Location = m_Pt2;

                // 设置引线位置
                if (m_Pt2 == m_Pt1)
                {
                }
                else
                {
                    // Vertex 0 is the arrow end and vertex 1 the text end; both are overwritten in
                    // place, which needs the leader to hold two vertices already.
                    m_Leader.SetVertexAt(0, m_Pt1);
                    m_Leader.SetVertexAt(1, m_Pt2);
                }
                return SamplerStatus.OK;
            }
        }

    }
    #region Jig类

    public class JigTool
    {
        /// <summary>
        /// 动态交互绘制直线
        /// </summary>
        public static Line DrawingLineJig(string prompt1,string prompt2)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            PromptPointResult PPR;
            PromptPointOptions PPO = new PromptPointOptions("");
            PPO.Message = prompt1;
            PPR = doc.Editor.GetPoint(PPO);
            Point3d Start_Point = PPR.Value;
            // Only Cancel is tested. The second prompt then rubber-bands from the first point
            // because UseBasePoint is set.
            if (PPR.Status == PromptStatus.Cancel) return null;

            PPO.Message = prompt2;
            PPO.UseBasePoint = true;
            PPO.BasePoint = Start_Point;
            PPR = doc.Editor.GetPoint(PPO);
            Point3d Second_Point = PPR.Value;
            if (PPR.Status == PromptStatus.Cancel) return null;
            // The line is not added to any database; the caller must append it.
            Line l = new Line(Start_Point, Second_Point);
            return l;
        }
        /// <summary>
        /// 动态交互绘制直线
        /// </summary>
        public static Line DrawingLineJig(string layerName, string prompt1, string prompt2)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            PromptPointResult PPR;
            PromptPointOptions PPO = new PromptPointOptions("");
            PPO.Message = prompt1;
            PPR = doc.Editor.GetPoint(PPO);
            Point3d Start_Point = PPR.Value;
            if (PPR.Status == PromptStatus.Cancel) return null;

            PPO.Message = prompt2;
            PPO.UseBasePoint = true;
            PPO.BasePoint = Start_Point;
            PPR = doc.Editor.GetPoint(PPO);
            Point3d Second_Point = PPR.Value;
            if (PPR.Status == PromptStatus.Cancel) return null;
            Line l = new Line(Start_Point, Second_Point);
            // Only the layer assignment differs from the overload above; the line is still
            // returned outside the database.
            l.Layer = layerName;
            return l;
        }
        /// <summary>
        /// 动态交互绘制矩形
        /// </summary>
        public static Polyline DrawingRectangJig(string layerName,out Point2dCollection pts)
        {
            // A null point set means no rectangle was given; pts is then null too and nothing is
            // drawn.
            pts = CinTool.CornerPoint2d("请指定第一个角点","请指定另一个角点");
            if (pts == null)
            {
                return null;
            }
            Polyline p = DrawingTool.DrawingPolyline(layerName, pts);
            // Unlike the line helpers, the rectangle is added to the working database's model
            // space before it is returned.
            BaseTools.ToModelSpace(HostApplicationServices.WorkingDatabase, p);
            return p;
        }
        /// <summary>
        /// 动态绘制多段线
        /// </summary>
        public static Polyline DrawPolylineJig(string LayerName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Once the polyline exists, index is its vertex count plus one: it becomes 3 after the
            // first two points, and each new vertex goes in at index - 1, the end. With 3
            // vertices, index is 4 and the next vertex is inserted at position 3.
            int index = 2; //多段线顶点个数-1
            ObjectId pId = ObjectId.Null;
            Polyline curPline = null;

            /*第一个点可不输入*/
            PromptPointOptions optPnt1 = new PromptPointOptions("\n请输入第一个点");
            // With AllowNone set, pressing Enter returns None, which, like Cancel, returns null
            // before any polyline exists.
            optPnt1.AllowNone = true;
            PromptPointResult resPnt1 = ed.GetPoint(optPnt1);

            if (resPnt1.Status == PromptStatus.Cancel)
                return curPline;
            else if (resPnt1.Status == PromptStatus.None)
                return curPline;


            Point3d pnt1 = resPnt1.Value;

            Point3d lastPoint = pnt1;

            PromptPointOptions opt = new PromptPointOptions("\n请输入下一个点或[闭合(C)]");
            opt.Keywords.Add("C");
            opt.Keywords.Default = "C";
            opt.UseBasePoint = true;
            opt.BasePoint = lastPoint;
            opt.AppendKeywordsToMessage = false;


            PromptPointResult resPpt = ed.GetPoint(opt);

            // Prompting goes on until a status other than OK or Keyword ends it. The polyline,
            // already in model space, is then returned as drawn so far, or null if only one point
            // was given.
            while (resPpt.Status == PromptStatus.OK || resPpt.Status == PromptStatus.Keyword)
            {
                Point3d curPoint = lastPoint;

                if (resPpt.Status == PromptStatus.Keyword)
                {
                    switch (resPpt.StringResult)
                    {
                        case "C":
                            // C is honoured only from three vertices onward (index > 3 means at
                            // least three vertices have been placed). Otherwise prompting continues.
                            if (index > 3)  //闭合至少是三角形，需要大于2个点
                            {
                                using (Transaction ts = db.TransactionManager.StartTransaction())
                                {
                                    Polyline mPline = ts.GetObject(pId, OpenMode.ForWrite) as Polyline;
                                    // Closing appends a copy of the first point as a final vertex
                                    // rather than setting Closed, and skips it when the current
                                    // point already equals the first.
                                    if (mPline != null && curPoint != pnt1)
                                    {
                                        mPline.AddVertexAt(index - 1, new Point2d(pnt1.X, pnt1.Y), 0, 0, 0);
                                    }
                                    ts.Commit();
                                }
                                return curPline;
                            }
                            // With fewer vertices than that, C is ignored and the next point is
                            // asked for.
                            break;
                        default:
                            ed.WriteMessage("\n输入了无效关键字");
                            break;
                    }
                }
                else
                {
                    curPoint = resPpt.Value;
                    if (index == 2)     //index=2，即现在存在两个控制点，第一次需要创建多段线对象
                    {
                        Point2d endPnt = new Point2d(lastPoint.X, lastPoint.Y);
                        Point2d curPnt = new Point2d(curPoint.X, curPoint.Y);

                        curPline = new Polyline();
                        curPline.AddVertexAt(0, endPnt, 0, 0, 0);
                        curPline.AddVertexAt(1, curPnt, 0, 0, 0);
                        curPline.Layer = LayerName;
                        // The polyline enters model space as soon as it has two vertices. Later
                        // points reopen it through pId in a new transaction each time, so each
                        // segment appears while the user is still drawing.
                        pId = BaseTools.ToModelSpace(db, curPline);
                    }
                    else    //多段线对象已经存在，增加顶点
                    {
                        using (Transaction ts = db.TransactionManager.StartTransaction())
                        {
                            Polyline mPline = ts.GetObject(pId, OpenMode.ForWrite) as Polyline;
                            if (mPline != null)
                            {
                                Point2d pnt = new Point2d(curPoint.X, curPoint.Y);
                                mPline.AddVertexAt(index - 1, pnt, 0, 0, 0);
                            }
                            ts.Commit();
                        }
                    }
                    index = index + 1;

                }

                // After a keyword, curPoint still equals lastPoint, so the rubber-band base stays
                // on the last placed vertex.
                lastPoint = curPoint;
                opt.BasePoint = lastPoint;
                resPpt = ed.GetPoint(opt);
            }
            return curPline;
        }
        /// <summary>
        /// 动态绘制圆
        /// </summary>
        public static Circle DrawingCircleJig(string layer)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Circle c = new Circle();
            Point3d pt1 = CinTool.Point("请指定圆心");
            // The centre is set before the drag so the preview grows from it.
            c.Center = pt1;
            c.Layer = layer;
            CircleJig jg = new CircleJig(pt1, c, "请指定圆上一点");
            PromptResult pr = ed.Drag(jg);

            // Only an OK drag returns the circle, which is still outside the database.
            if (pr.Status == PromptStatus.OK)
            {
                return jg.m_circle;
            }
            else return null;
        }
        /// <summary>
        /// 动态绘制引线
        /// </summary>
        public static void DrawingLeaderJig(Point3d vertex, string mtxt, string LayerNane, double textHeight, double dimasz, double dimgap)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            // The transaction is committed whether or not the drag succeeded; a drag that isn't OK
            // adds nothing.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                MText mtext = new MText();
                mtext.Contents = mtxt;
                mtext.TextHeight = textHeight;
                mtext.Width = 0;
                mtext.Layer = LayerNane;

                Leader curLeader = new Leader();
                curLeader.AppendVertex(vertex);
                // A placeholder second vertex, offset by (1,1) at Z 0, gives the leader the two
                // vertices that Sampler's remove-then-append needs; the first cursor sample
                // replaces it.
                curLeader.AppendVertex(new Point3d(vertex.X + 1, vertex.Y + 1, 0));
                curLeader.HasArrowHead = true;


                LeaderJig jg = new LeaderJig(vertex, mtext, curLeader);
                PromptResult pr = ed.Drag(jg);

                if (pr.Status == PromptStatus.OK)
                {
                    // The MText is added first so its ObjectId can become the leader's Annotation.
                    // The dimension settings go on curLeader, the same object as jg.m_Leader,
                    // after it is in the database.
                    ObjectId mtextID = BaseTools.ToModelSpace(db, jg.m_MText);

                    BaseTools.ToModelSpace(db, jg.m_Leader);
                    curLeader.Dimasz = dimasz;
                    curLeader.Dimgap = dimgap;
                    curLeader.Annotation = mtextID;
                    curLeader.EvaluateLeader();//渲染当前 Leader 对象。                   
                }
                tr.Commit();
            }
        }
        /// <summary>
        /// 指定起点动态绘制引与某个对象的交点线
        /// </summary>
        public static Leader DrawingLeaderJig(Point3d center, Polyline ply, string mtxt, string LayerNane, double textHeight, double dimasz, double dimgap, out MText mtext)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            // curLeader is created outside the transaction and is returned on every path; it and
            // mtext are in the database only after an OK drag.
            Leader curLeader = new Leader();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                mtext = new MText();
                mtext.Contents = mtxt;
                mtext.TextHeight = textHeight;
                mtext.Width = 0;
                mtext.Layer = LayerNane;

                curLeader.AppendVertex(center);
                curLeader.AppendVertex(new Point3d(center.X + 1, center.Y + 1, 0));
                curLeader.HasArrowHead = true;
                // Unlike the other overload, this one puts the leader on the given layer as well
                // as the text.
                curLeader.Layer = LayerNane;

                // The polyline given here is the outline that the leader's arrow end is snapped to
                // on each sample.
                LeaderIntersectJig jg = new LeaderIntersectJig(center, ply, mtext, curLeader);
                PromptResult pr = ed.Drag(jg);

                if (pr.Status == PromptStatus.OK)
                {
                    ObjectId mtextID = BaseTools.ToModelSpace(db, jg.m_MText);

                    BaseTools.ToModelSpace(db, jg.m_Leader);
                    curLeader.Dimasz = dimasz;
                    curLeader.Dimgap = dimgap;
                    curLeader.Annotation = mtextID;
                    curLeader.EvaluateLeader();//渲染当前 Leader 对象。
                }
                tr.Commit();
            }
            return curLeader;
        }
    }
    #endregion
}
