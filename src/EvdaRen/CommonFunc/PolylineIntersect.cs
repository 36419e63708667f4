/*
 * 类名：PolylineIntersect
 * 描述：分段曲线相交关系判断，此类针对多段线，适用于封闭曲线判断部分重叠时，分段曲线之间关系判断用
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

namespace EvdaRen.CommonFunc
{
    public class PolylineIntersect
    {
        /// <summary>
        /// 判断是否有部分重叠
        /// </summary>
        /// <param name="ply1">输入多段线1</param>
        /// <param name="ply2">输入多段线2</param>
        /// <param name="message">输出消息</param>
        /// <returns></returns>
        public static bool IsIntersect(Entity ply1, Entity ply2, out string message)
        {
            // With no intersection point the method returns false. An outline lying wholly inside
            // the other without touching it is therefore not reported.
            Point3dCollection intersectPts = new Point3dCollection();
            ply1.IntersectWith(ply2, Intersect.OnBothOperands, intersectPts, IntPtr.Zero, IntPtr.Zero);
            if (intersectPts.Count > 0)
            {
                Point3dCollection pp1 = new Point3dCollection();
                // Grip points stand in for the outline's points in both directions of the test.
                ply1.GetGripPoints(pp1, new IntegerCollection(), new IntegerCollection());
                Point3dCollection pp2 = new Point3dCollection();
                ply2.GetGripPoints(pp2, new IntegerCollection(), new IntegerCollection());
                List<Point3d> pts1 = new List<Point3d>();
                foreach (Point3d p in pp1)
                {
                    pts1.Add(p);
                }
                List<Point3d> pts2 = new List<Point3d>();
                foreach (Point3d p in pp2)
                {
                    pts2.Add(p);
                }
                //① pts1分别在pts2上
                List<PointOnRegionType> result1 = IsIntersect(pts1, pts2);
                // Full overlap means every point of ply1 lies on ply2's loop. An empty point list
                // also passes this test.
                if (result1.Count(s => s == PointOnRegionType.On) == result1.Count)
                {
                    message = "完全重叠！";
                    return true;
                }
                //②pts2分别在pts1上
                List<PointOnRegionType> result2 = IsIntersect(pts2, pts1);
                //①|②部分在内部
                if (result1.Count(s => s == PointOnRegionType.Inside) > 0
                    || result2.Count(s => s == PointOnRegionType.Inside) > 0)
                {
                    // Any point strictly inside the other outline is enough for partial overlap.
                    // Points that return Error count as neither On nor Inside.
                    message = "部分重叠！";
                    return true;
                }
            }
            message = "";
            return false;
        }
        /// <summary>
        /// 判断是pts1上的顶点是否在pts2上
        /// </summary>
        /// <param name="pts1">分段曲线顶点组</param>
        /// <param name="pts2">分段曲线顶点组</param>
        /// <returns></returns>
        public static List<PointOnRegionType> IsIntersect(List<Point3d> pts1, List<Point3d> pts2)
        {
            List<PointOnRegionType> result = new List<PointOnRegionType>();
            foreach (Point3d pt in pts1)
            {
                // The loop is rebuilt from pts2 for every point, in the same order as pts1.
                result.Add(PointOnRegion(pts2, pt));
            }
            return result;
        }

        /// <summary>
        /// 判断点与环的位置关系
        /// </summary>
        /// <param name="pts">闭合曲线的顶点集</param>
        /// <param name="pt">点</param>
        /// <returns></returns>
        public static PointOnRegionType PointOnRegion(IEnumerable<Point3d> pts, Point3d pt)
        {
            LoopList<Point3d> points = new LoopList<Point3d>(pts);
            // A repeated closing point is dropped so the loop does not get a zero-length edge.
            if (points.First.Value == points.Last.Value)
                points.RemoveLast();
            // Fewer than three points cannot enclose an area, so the result is Error.
            if (points.Count < 3)
                return PointOnRegionType.Error;
            List<LineSegment3d> segments = new List<LineSegment3d>();
            foreach (LoopListNode<Point3d> node in points.GetNodes())
            {
                // Each edge joins a node to its Next.
                segments.Add(new LineSegment3d(node.Value, node.Next.Value));
            }
            CompositeCurve3d curve = new CompositeCurve3d(segments.ToArray());
            #region 判断点是否在环上
            // The On test runs first, so points on the boundary never reach the parity test.
            if (curve.IsOn(pt))
                return PointOnRegionType.On;
            // A point outside the bounding box cannot be inside, so this check skips the edge
            // loop.
            BoundBlock3d bd = curve.BoundBlock;//规定闭合区域的最小范围
            if (!bd.Contains(pt))
                return PointOnRegionType.Outside;
            #endregion
            #region 判断点是否在环内
            bool result = false;
            foreach (LoopListNode<Point3d> node in points.GetNodes())
            {
                Point3d p1 = node.Value;
                Point3d p2 = node.Next.Value;
                // Edges wholly above the point are skipped, so the test counts crossings of a ray
                // going straight down from the point.
                if (pt.Y < p1.Y && pt.Y < p2.Y) continue;//根据Y判断，不在区间内的线段不考虑
                if (p1.X < pt.X && p2.X < pt.X) continue;//在当前点的左边

                Vector3d p1p2 = p2 - p1;
                // n is the parameter along the edge at the point's X. An edge counts when exactly
                // one of its ends lies at or left of the point, so a vertex on the ray is counted once.
                double n = (pt.X - p1.X) / p1p2.X;
                double predict_y = n * p1p2.Y + p1.Y; //预测射线与线段的交点
                // Vertical edges never toggle, because both ends fall on the same side of pt.X.
                // For example, in the square (0,0),(10,0),(10,10),(0,10) with the point (5,5),
                // only the bottom edge toggles, so the result is Inside.
                if (predict_y < pt.Y && (p1.X <= pt.X) != (p2.X <= pt.X))
                    result = !result;
            }
            // An odd number of crossings below the point means Inside.
            return result ? PointOnRegionType.Inside : PointOnRegionType.Outside;
            #endregion
        }
    }
}
