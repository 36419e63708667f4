/*
 * Static geometry helpers for AutoCAD: corners of the drawing extents, pairwise intersections of
 * user-selected lines, distances and closest-point connectors between segments, intersection
 * tests, and points offset from a given point. Only GetAllExtent and InterCollection read the
 * active document. The other methods work only on their arguments. Each pairwise method turns its
 * inputs into LineSegment3d objects and then calls either CurveCurveIntersector3d, with the Z axis
 * as plane normal, or Curve3d.GetClosestPointTo. The Line built by TwoLineDistanceAndDarwing is
 * returned without being added to any database.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;


namespace BaseTools
{
    /// <summary>
    /// 几何算法类
    /// </summary>
    public class GeometryAlgorithmFunc
    {
        /// <summary>
        /// 获取最大边框矩形四个点
        /// </summary>
        /// <returns></returns>

        public static List<Point3d> GetAllExtent()
        {
            // The corners come from the active document's database, through its editor, using the
            // stored Extmax and Extmin values.
            Editor edt = Application.DocumentManager.MdiActiveDocument.Editor;
            Database database = edt.Document.Database;
            //获取图框四个点
            Point3d Ymax = database.Extmax; //max点
            Point3d Ymin = database.Extmin; //min点
            // The corners mix the two extremes: newPoint1 is lower-right (max X, min Y) and
            // newPoint2 is upper-left (min X, max Y), and each takes its Z from the extreme its Y
            // came from.
            Point3d newPoint1 = new Point3d(Ymax.X, Ymin.Y, Ymin.Z);
            Point3d newPoint2 = new Point3d(Ymin.X, Ymax.Y, Ymax.Z);
            // The order is upper-left, upper-right, lower-right, lower-left, a clockwise walk in
            // plan; extents (0,0)-(100,50) give (0,50), (100,50), (100,0), (0,0).
            List<Point3d> ymaxAndMin = new List<Point3d> { newPoint2, Ymax, newPoint1, Ymin };
            return ymaxAndMin;
        }


        /// <summary>
        /// 获取所有线的交点
        /// </summary>
        /// <returns></returns>
        public static Point3dCollection InterCollection()
        {
            // The filter keeps only Line entities, so each entry is cast to Line below.
            SelectTool.FilterType[] filterTypeArry = new SelectTool.FilterType[] { SelectTool.FilterType.Line };
            List<Entity> sstGetLineList = SelectTool.SSGet(filterTypeArry);

            // An empty selection returns null rather than an empty collection, so callers must
            // test for null.
            if (sstGetLineList.Count != 0)   //选择集不为空时
            {
                using (Transaction transaction = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                {
                    Point3dCollection IntPCol = new Point3dCollection();
                    #region 删去共线
                    // Each unordered pair with i < j is tested once, so n lines need n(n-1)/2
                    // intersector runs. A crossing shared by several pairs is added once per pair
                    // and never merged.
                    for (int i = 0; i < sstGetLineList.Count; i++)
                    {
                        Line line1 = sstGetLineList[i] as Line;
                        LineSegment3d LineSeg1 = new LineSegment3d(line1.StartPoint, line1.EndPoint);
                        for (int j = i + 1; j < sstGetLineList.Count; j++)
                        {
                            Line line2 = sstGetLineList[j] as Line;
                            LineSegment3d LineSeg2 = new LineSegment3d(line2.StartPoint, line2.EndPoint);

                            Curve3d curve1 = LineSeg1;
                            Curve3d curve2 = LineSeg2;
                            CurveCurveIntersector3d curveCurveIntersector3D = new CurveCurveIntersector3d(curve1, curve2, Vector3d.ZAxis);
                            // A pair adds a point only when the intersector reports exactly one;
                            // pairs reporting none or several add nothing.
                            if (curveCurveIntersector3D.NumberOfIntersectionPoints == 1)
                            {
                                IntPCol.Add(curveCurveIntersector3D.GetIntersectionPoint(0));
                            }
                            // Drops any collected point that coincides with an endpoint of line2,
                            // so endpoint touches are not reported. The check runs over every
                            // point gathered so far, not only the one just added, and uses exact
                            // Point3d equality. After RemoveAt(k) k steps back, so the element
                            // that shifted into slot k is tested too.
                            for (int k = 0; k < IntPCol.Count; k++)
                            {
                                if (IntPCol[k] == line2.StartPoint)
                                    IntPCol.RemoveAt(k--);
                                else if (IntPCol[k] == line2.EndPoint)
                                    IntPCol.RemoveAt(k--);
                                else
                                    continue;

                            }
                        }
                    }
                    // The transaction is committed before the collection is returned.
                    transaction.Commit();
                    return IntPCol;
                    #endregion

                }
            }
            return null;

        }



        /// <summary>
        /// 两条线之间的距离
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static double TwoLineDistance0(Line line1, Line line2)
        {
            // The result is the smallest of four endpoint-to-segment distances: each endpoint of
            // one line against the other line, not extended. For (0,0)-(10,0) and (2,4)-(8,4), d1
            // and d2 are 4 and d3 and d4 are about 4.47, so it returns 4.
            List<double> distance = new System.Collections.Generic.List<double>();
            Point3d startLine01 = line1.GetClosestPointTo(line2.StartPoint, false);
            double d1 = startLine01.DistanceTo(line2.StartPoint);

            Point3d endLine01 = line1.GetClosestPointTo(line2.EndPoint, false);
            double d2 = endLine01.DistanceTo(line2.EndPoint);

            Point3d startLine02 = line2.GetClosestPointTo(line1.StartPoint, false);
            double d3 = startLine02.DistanceTo(line1.StartPoint);

            Point3d endLine02 = line2.GetClosestPointTo(line1.EndPoint, false);
            double d4 = endLine02.DistanceTo(line1.EndPoint);
            distance.Add(d1);
            distance.Add(d2);
            distance.Add(d3);
            distance.Add(d4);
            // Sorting ascending puts the minimum at index 0; the list always holds four values, so
            // index 0 exists.
            distance.Sort();
            return distance[0];
        }

        /// <summary>
        /// 两条线之间的最小距离
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static double TwoLineDistance(Line line1, Line line2)
        {
            // The entity endpoints become bounded LineSegment3d curves, so the closest-point
            // search stays within the two segments.
            LineSegment3d LineSeg1 = new LineSegment3d(line1.StartPoint, line1.EndPoint);
            LineSegment3d LineSeg2 = new LineSegment3d(line2.StartPoint, line2.EndPoint);
            Curve3d curve1 = LineSeg1;
            Curve3d curve2 = LineSeg2;
            //返回两条线上彼此距离最近的点
            PointOnCurve3d[] ptOnCurve = curve1.GetClosestPointTo(curve2);
            // GetDistanceTo on curve1 measures from this curve2 point back to segment curve1, so
            // segments that touch or cross give 0.
            Point3d clostPoint = ptOnCurve[1].Point;
            //clostPoint 在curve2上与curve1距离最近的点
            double distance = curve1.GetDistanceTo(clostPoint);
            return distance;
        }

        /// <summary>
        /// 获取两条线之间的最小距离线
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <param name="LayerNmae"></param>
        /// <returns></returns>
        public static Line TwoLineDistanceAndDarwing(Line line1, Line line2, string LayerNmae)
        {
            // The closest-point search is the same as in TwoLineDistance, but both end points of
            // the connector are kept.
            LineSegment3d LineSeg1 = new LineSegment3d(line1.StartPoint, line1.EndPoint);
            LineSegment3d LineSeg2 = new LineSegment3d(line2.StartPoint, line2.EndPoint);
            Curve3d curve1 = LineSeg1;
            Curve3d curve2 = LineSeg2;
            //返回两条线上彼此距离最近的点
            PointOnCurve3d[] ptOnCurve = curve1.GetClosestPointTo(curve2);
            Point3d clostPoint1 = ptOnCurve[1].Point;
            // clostPoint1 is projected back onto curve1 rather than read from ptOnCurve[0], so the
            // connector runs from the curve2 point to its foot on curve1. Touching segments give
            // two equal points and a zero-length line.
            Point3d clostPoint2 = curve1.GetClosestPointTo(clostPoint1).Point;

            //clostPoint1 在curve2上, clostPoint2 在curve1上
            Line line_minDis = new Line(clostPoint1, clostPoint2);
            // The layer is set by name, and the new Line is returned without being added to a
            // database, so the caller must append it to have it drawn.
            line_minDis.Layer = LayerNmae;
            return line_minDis;
        }

        /// <summary>
        /// 是否有交点(包括端点)
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static bool IsInterIncludeEnd(Line line1,Line line2)
        {
            LineSegment3d LineSeg1 = new LineSegment3d(line1.StartPoint, line1.EndPoint);
            LineSegment3d LineSeg2 = new LineSegment3d(line2.StartPoint, line2.EndPoint);
            Curve3d curve1 = LineSeg1;
            Curve3d curve2 = LineSeg2;
            // A reported point at an endpoint still counts, so segments that only touch end to end
            // return true.
            CurveCurveIntersector3d curveCurveIntersector3D = new CurveCurveIntersector3d(curve1, curve2, Vector3d.ZAxis);
            List<Point3d> intp = new List<Point3d>();
           
            // The method returns true exactly when the intersector reports one point; the list
            // only carries that point to the count test.
            if (curveCurveIntersector3D.NumberOfIntersectionPoints == 1)
            {
                intp.Add(curveCurveIntersector3D.GetIntersectionPoint(0));
            }
            if (intp.Count >0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 是否有交点(不包括端点)
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static bool IsInterNotIncludeEnd(Line line1, Line line2)
        {
            LineSegment3d LineSeg1 = new LineSegment3d(line1.StartPoint, line1.EndPoint);
            LineSegment3d LineSeg2 = new LineSegment3d(line2.StartPoint, line2.EndPoint);
            Curve3d curve1 = LineSeg1;
            Curve3d curve2 = LineSeg2;
            CurveCurveIntersector3d curveCurveIntersector3D = new CurveCurveIntersector3d(curve1, curve2, Vector3d.ZAxis);
            List<Point3d> intp = new List<Point3d>();
           
            // The same single-point test as IsInterIncludeEnd fills the list with at most one
            // point.
            if (curveCurveIntersector3D.NumberOfIntersectionPoints == 1)
            {
                intp.Add(curveCurveIntersector3D.GetIntersectionPoint(0));
            }
            // The list holds at most one point, so a removal ends the loop. (0,0)-(10,0) and
            // (10,0)-(10,5) meet at line1's end point and give false; (0,0)-(10,0) and
            // (5,-5)-(5,5) meet at (5,0) and give true.
            for (int k = 0; k < intp.Count; k++)
            {
                if (intp[k] == line1.StartPoint)
                    intp.RemoveAt(k);
                else if (intp[k] == line1.EndPoint)
                    intp.RemoveAt(k);
                else if (intp[k] == line2.StartPoint)
                    intp.RemoveAt(k);
                else if (intp[k] == line2.EndPoint)
                    intp.RemoveAt(k);
                else
                    continue;
            }
            if (intp.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 获取两条线的交点
        /// </summary>
        /// <param name="line1"></param>
        /// <param name="line2"></param>
        /// <returns></returns>
        public static Point3d GetTwoInterPoint(Line line1, Line line2)
        {
            LineSegment3d LineSeg1 = new LineSegment3d(line1.StartPoint, line1.EndPoint);
            LineSegment3d LineSeg2 = new LineSegment3d(line2.StartPoint, line2.EndPoint);
            Curve3d curve1 = LineSeg1;
            Curve3d curve2 = LineSeg2;
            CurveCurveIntersector3d curveCurveIntersector3D = new CurveCurveIntersector3d(curve1, curve2, Vector3d.ZAxis);
            
            // Without a single intersection the default Point3d, the origin, is returned, so an
            // origin result may also mean the lines do not meet.
            Point3d intp = new Point3d();
            if (curveCurveIntersector3D.NumberOfIntersectionPoints == 1)
            {
                intp = curveCurveIntersector3D.GetIntersectionPoint(0);
            }
           
            return intp;
        }






        /// <summary>
        /// 获取两线之间距离最小点的连线的长度
        /// </summary>
        /// <returns></returns>
        public static double SkewLinesDistance(double S_X1, double S_Y1, double S_Z1, double E_X1, double E_Y1, double E_Z1,
            double S_X2, double S_Y2, double S_Z2, double E_X2, double E_Y2, double E_Z2)
        {
            // This does the same work as TwoLineDistance, but from twelve raw coordinates: start
            // X, Y, Z then end X, Y, Z for each segment.
            LineSegment3d LineSeg1 = new LineSegment3d(new Point3d(S_X1, S_Y1, S_Z1), new Point3d(E_X1, E_Y1, E_Z1));
            LineSegment3d LineSeg2 = new LineSegment3d(new Point3d(S_X2, S_Y2, S_Z2), new Point3d(E_X2, E_Y2, E_Z2));
            Curve3d curve1 = LineSeg1;
            Curve3d curve2 = LineSeg2;
            //返回两条线上彼此距离最近的点
            PointOnCurve3d[] ptOnCurve = curve1.GetClosestPointTo(curve2);
            Point3d clostPoint = ptOnCurve[1].Point;
            //clostPoint 在curve2上与curve1距离最近的点
            double distance = curve1.GetDistanceTo(clostPoint);
            return distance;
        }






        /// <summary>
        /// 获取垂直于线段过中点的点组成的线段的两个端点
        /// </summary>
        /// <param name="line"></param>
        /// <param name="point"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static Point3d GetPointVerLineCroseCen(Line line, Point3d point, double length)
        {
            // line.Angle is the line's direction in the XY plane, measured from the X axis; which
            // branch runs depends on its range.
            double deltaA = line.Angle;
            if (deltaA <= (Math.PI / 2) && deltaA >0)
            {
                // Since sin(pi-a)=sin a and cos(pi-a)=-cos a, the offset is length*(sin a, -cos
                // a), the right-hand normal. For a vertical line (a=pi/2) it gives (x+length, y).
                return new Point3d(point.X + Math.Sin(3.1415926 - deltaA) * length, point.Y + Math.Cos(3.1415926 - deltaA) * length, 0);
            }
            else
            {
                // All other angles, including 0, use the left-hand normal length*(-sin a, cos a).
                // A horizontal line (a=0) gives (x, y+length), and a=pi gives (x, y-length). Z is
                // 0 in both branches.
                return new Point3d(point.X - Math.Sin(deltaA) * length, point.Y + Math.Cos(deltaA) * length, 0);
            }

        }





        /// <summary>
        /// 作一个等腰直角三角形
        /// </summary>
        /// <param name="point"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static Point3d GetPointFromDistance(Point3d point,double length)
        {
            // buf*sqrt(2) equals length, so a diagonal step of buf on both axes lands length away;
            // length 10 gives buf of about 7.071.
            double buf = length / Math.Sqrt(2);
            Random rd = new Random();
            // Next(1,4) returns 1, 2 or 3, so only three diagonals can occur and the (-buf,-buf)
            // direction is never produced.
            int N = rd.Next(1, 4);
            if (N == 1)
                 return new Point3d(point.X + buf, point.Y + buf, 0);
            else if(N == 2)
                return new Point3d(point.X + buf, point.Y - buf, 0);
            else
                return new Point3d(point.X - buf, point.Y + buf, 0);
        }



        /// <summary>
        /// Builds a closed square ring of side 2*buf centred on point, with Z forced to 0. The ring
        /// runs (+,+), (+,-), (-,-), (-,+) and then repeats the first corner; buf 1 at (5,5) gives
        /// (6,6), (6,4), (4,4), (4,6), (6,6).
        /// </summary>
        public   static Point3dCollection  PointTOPointcollection(Point3d point, double buf)
        {
            Point3dCollection p3dCollection = new Point3dCollection();
            p3dCollection.Add(new Point3d(point.X + buf, point.Y + buf, 0));
            p3dCollection.Add(new Point3d(point.X + buf, point.Y - buf, 0));
            p3dCollection.Add(new Point3d(point.X - buf, point.Y - buf, 0));
            p3dCollection.Add(new Point3d(point.X - buf, point.Y + buf, 0));
            p3dCollection.Add(new Point3d(point.X + buf, point.Y + buf, 0));
            return p3dCollection;
           
        }



        /// <summary>
        /// 三维点转二维点（取X、Y）
        /// </summary>
        public static Point2d ToPoint2d(Point3d point)
        {
            // Z is dropped; X and Y are carried over as they are.
            return new Point2d(point.X, point.Y);
        }
    }
}
