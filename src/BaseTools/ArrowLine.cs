/*
 * Draws a directed segment in model space as one or two AutoCAD Leader entities, whose arrowhead
 * sits at the first vertex. Each constructor stores the endpoints first, because the Length and
 * MidPoint properties it reads are computed on demand from those fields by the private helpers.
 * With two set, each end gets its own leader running to the midpoint; otherwise a single leader
 * runs from start to end. Each leader is committed on its own through the ToModelSpace extension.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;

namespace BaseTools
{
    public class ArrowLine
    {
        private Point3d startpoint;
        private Point3d endpoint;

        public double Length
        {
            get
            {
                return GetLength();
            }
        }

        public double Angle
        {
            get
            {
                return GetAngle();
            }
        }

        public Point3d MidPoint
        {
            get
            {
                return GetMidPoint();
            }
        }

        public ArrowLine(Point3d StartPoint, Point3d EndPoint, string layername, bool two)  //绘画带方向的线段
        {
            startpoint = StartPoint;
            endpoint = EndPoint;
            Database Db = HostApplicationServices.WorkingDatabase;
            // Both leaders end at the midpoint, so the arrowheads land on the two ends and the
            // shafts meet in the middle.
            if (two)
            {
                //第一个方向箭头
                Leader SL = new Leader();
                SL.AppendVertex(StartPoint);
                SL.AppendVertex(MidPoint);
                // Arrow size is a tenth of the planar length, e.g. a segment of length 50 gets
                // Dimasz 5.
                SL.Dimasz = Length / 10;
                SL.Layer = layername;
                Db.ToModelSpace(SL);
                //第二个方向箭头
                Leader EL = new Leader();
                EL.AppendVertex(EndPoint);
                EL.AppendVertex(MidPoint);
                EL.Dimasz = Length / 10;
                EL.Layer = layername;
                Db.ToModelSpace(EL);
            }
            else
            {
                //第一个方向箭头
                Leader SL = new Leader();
                SL.AppendVertex(StartPoint);
                SL.AppendVertex(EndPoint);
                SL.Dimasz = Length / 10;
                SL.Layer = layername;
                Db.ToModelSpace(SL);
            }
        }

        /// <summary>
        /// Same drawing as the other constructor, but the arrowhead size is the caller's dim
        /// instead of a tenth of the length.
        /// </summary>
        public ArrowLine(Point3d StartPoint, Point3d EndPoint, double dim, string layername, bool two)  //绘画带方向的线段
        {
            startpoint = StartPoint;
            endpoint = EndPoint;
            Database Db = HostApplicationServices.WorkingDatabase;
            if (two)
            {
                //第一个方向箭头
                Leader SL = new Leader();
                SL.AppendVertex(StartPoint);
                SL.AppendVertex(MidPoint);
                SL.Dimasz = dim;
                SL.Layer = layername;
                Db.ToModelSpace(SL);
                //第二个方向箭头
                Leader EL = new Leader();
                EL.AppendVertex(EndPoint);
                EL.AppendVertex(MidPoint);
                EL.Dimasz = dim;
                EL.Layer = layername;
                Db.ToModelSpace(EL);
            }
            else
            {
                //第一个方向箭头
                Leader SL = new Leader();
                SL.AppendVertex(StartPoint);
                SL.AppendVertex(EndPoint);
                SL.Dimasz = dim;
                SL.Layer = layername;
                Db.ToModelSpace(SL);
            }
        }

        /// <summary>
        /// Planar distance only, since Z is left out, e.g. (0,0,0) to (3,4,9) gives 5.
        /// </summary>
        private double GetLength()  //获得线段长度
        {
            return Math.Sqrt((endpoint.Y - startpoint.Y) * (endpoint.Y - startpoint.Y) + (endpoint.X - startpoint.X) * (endpoint.X - startpoint.X));
        }

        /// <summary>
        /// Radians from Math.Atan of the slope, so results lie within -π/2..π/2 and a segment and
        /// its reverse give the same angle.
        /// </summary>
        private double GetAngle()  //获得Y with X 角度
        {
            return Math.Atan((endpoint.Y-startpoint.Y)/(endpoint.X-startpoint.X));
        }

        /// <summary>
        /// Z is always 0 whatever the endpoints' Z, so two-arrow leaders meet on the XY plane.
        /// </summary>
        private Point3d GetMidPoint()
        {
            return new Point3d((startpoint.X+endpoint.X)/2,(startpoint.Y+endpoint.Y)/2,0);
        }
    }
}
