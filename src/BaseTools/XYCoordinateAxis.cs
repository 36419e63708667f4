/*
 * Draws two axis arrows with X, Y and origin labels into model space at Position, keeping its Z.
 * Every entity goes in through ToModelSpace, each in its own transaction.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;

namespace BaseTools
{
    public class XYCoordinateAxis
    {
        public XYCoordinateAxis(Point3d Position, double X_length, double Y_length)
        {
            Database Db = HostApplicationServices.WorkingDatabase;
            Point3d pointX = new Point3d(Position.X + X_length, Position.Y, Position.Z);
            Point3d pointY = new Point3d(Position.X, Position.Y + Y_length, Position.Z);
            // Each leader runs from the axis tip back to Position, so the arrowhead sits at the
            // tip.
            Leader PositionY = new Leader();
            PositionY.AppendVertex(pointY);
            PositionY.AppendVertex(Position);
            // Arrow and label size scale with the axes, e.g. lengths 100 and 100 give 2.
            PositionY.Dimasz = (X_length+Y_length)/100;
            Db.ToModelSpace(PositionY);
            Leader PositionX = new Leader();
            PositionX.AppendVertex(pointX);
            PositionX.AppendVertex(Position);
            PositionX.Dimasz = (X_length + Y_length) / 100;
            Db.ToModelSpace(PositionX);
            //绘制文字
            Entity textX = DrawingTool.DrawingText("X", "0", pointX, 0, (X_length + Y_length) / 100, TextHorizontalMode.TextLeft, TextVerticalMode.TextTop);
            Db.ToModelSpace(textX);
            Entity textY = DrawingTool.DrawingText("Y", "0", pointY, 0, (X_length + Y_length) / 100, TextHorizontalMode.TextRight, TextVerticalMode.TextTop);
            Db.ToModelSpace(textY);
            Entity textO = DrawingTool.DrawingText("0", "0", Position, 0, (X_length + Y_length) / 100, TextHorizontalMode.TextRight, TextVerticalMode.TextTop);
            Db.ToModelSpace(textO);
        }
    }
}
