/*
 * Labels the area of each closed lightweight polyline the user selects. The selection is filtered
 * to LWPOLYLINE, and the label layer is ensured before the loop. Each closed outline then gets a
 * text at the centre of its bounding box, added to model space. A final message counts only the
 * polylines that were labelled.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BaseTools;

namespace BaseToolsExample
{
    /// <summary>
    /// BaseTools示例：另一个插件用选择、图层、绘图和输出工具标注多段线面积
    /// </summary>
    public class AreaLabelCommand
    {
        /// <summary>
        /// Every label goes on this layer, and AddLayer is asked for it on each run before any text
        /// is drawn.
        /// </summary>
        const string LayerName = "示例_面积";

        /// <summary>
        /// 选择多段线，在每条闭合多段线的外包框中心写出其面积，并报告标注个数
        /// </summary>
        [CommandMethod("AREA_LABEL")]
        public static void AreaLabel()
        {
            List<Entity> ents = SelectTool.SSGet(new SelectTool.FilterType[] { SelectTool.FilterType.LWPOLYLINE });
            LayerTool.AddLayer(LayerName, 1);
            int count = 0;
            foreach (Entity ent in ents)
            {
                Polyline pl = ent as Polyline;
                // The cast gives null for any entity that is not a Polyline, and open polylines
                // are skipped, so neither kind adds to the count.
                if (pl == null || !pl.Closed)
                    continue;
                Extents3d ext = pl.GeometricExtents;
                // The position is the middle of the bounding box, e.g. min (0,0) and max (10,4)
                // give (5,2,0). For a concave outline this point can fall outside the shape, and Z
                // is forced to 0 whatever the polyline's elevation.
                Point3d center = new Point3d((ext.MinPoint.X + ext.MaxPoint.X) / 2, (ext.MinPoint.Y + ext.MaxPoint.Y) / 2, 0);
                // The area is formatted to two decimals (12.3456 becomes "12.35") and drawn 2.5
                // high, centred both across and up and down on that point.
                Entity text = DrawingTool.DrawingText(pl.Area.ToString("0.00"), LayerName, center, 2.5, TextHorizontalMode.TextCenter, TextVerticalMode.TextVerticalMid);
                HostApplicationServices.WorkingDatabase.ToModelSpace(text);
                count++;
            }
            // The count covers only the labels drawn, not everything selected.
            CoutTool.Message("已标注" + count + "条闭合多段线的面积");
        }
    }
}
