/*
 * Labels and hatches closed polyline areas, working from either every entity on one layer or a
 * given entity list. For each Polyline, Polyline2d or Polyline3d it reads the area, skips
 * near-zero results, and halves the area for three listed layer names. It then looks up a pattern
 * record in LayerHatchStandard.InitLayerHatchStandard by the entity's layer. When a record is
 * found, it places the scaled area as centered text and fills the shape with a hatch whose inner
 * loop is that text. The label and hatch go to a layer named after the source layer plus "_Hatch".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using BaseTools;
using EvdaRen.Model;
using Autodesk.AutoCAD.Colors;

namespace EvdaRen.CommonFunc
{
    public class DrawAreaHatch
    {
        /// <summary>
        /// Prepares the target layer once with LayerTool.KeepLayerExsitAndEmpty, then handles every
        /// entity SelectTool.SSAllGetByLayle returns for layerName. A failure on one entity is
        /// reported and the loop moves on.
        /// </summary>
        public static void Drawing(string layerName, double textH, double scale)
        {
            string newLayerName = layerName + "_Hatch";
            LayerTool.KeepLayerExsitAndEmpty(newLayerName);
            List<Entity> area = SelectTool.SSAllGetByLayle(layerName);
            foreach (Entity item in area)
            {
                try
                {
                    // Any entity type other than the three polyline kinds leaves this loop
                    // iteration at the else branch, so it gets neither label nor hatch.
                    double A = 0;
                    if (item is Polyline)
                    {
                        Polyline p = item as Polyline;
                        A = p.Area;                      
                    }
                    else if (item is Polyline2d)
                    {
                        Polyline2d p = item as Polyline2d;
                        A = p.Area;
                    }
                    else if (item is Polyline3d)
                    {
                        Polyline3d p = item as Polyline3d;
                        A = p.Area;
                    }
                    else
                    {
                        continue;
                    }

                    // The cut-off is in raw drawing units, before halving or scaling, so shapes
                    // with area 0.01 or less produce nothing.
                    if (A <= 0.01)
                    {
                        continue;
                    }
                    // This test uses the layerName argument, while the pattern lookup below uses
                    // item.Layer. Example: an area of 25,000,000 on one of these layers becomes
                    // 12,500,000.
                    if (layerName == "阳台" || layerName == "阳台计半" || layerName == "雨棚")
                    {
                        A = A / 2;
                    }



                    // Only the first matching record is used; with no match the entity is skipped
                    // silently, with no message.
                    var hatches = EvdaRen.Model.LayerHatchStandard.InitLayerHatchStandard.Where(s => s.LayerNmae == item.Layer);
                    if (hatches.Count() > 0)
                    {
                        EvdaRen.Model.LayerHatchStandard hatch = hatches.First();
                        Extents3d extents = item.GeometricExtents;
                        // The label sits at the center of the bounding box, at Z = 0, which can
                        // lie outside a concave shape.
                        Point3d pt = new Point3d((extents.MaxPoint.X + extents.MinPoint.X) / 2, (extents.MaxPoint.Y + extents.MinPoint.Y) / 2, 0);
                        // Area is divided by scale squared. Example: 12,500,000 with scale 1000
                        // prints "12.50㎡", two decimals from the "0.00" format.
                        Entity areaText = DrawingTool.DrawingText((A / (scale * scale)).ToString("0.00") + "㎡", newLayerName, pt, textH, TextHorizontalMode.TextCenter, TextVerticalMode.TextVerticalMid);
                        BaseTools.BaseTools.ToModelSpace(HostApplicationServices.WorkingDatabase, areaText);//先转换到模型空间！
                        using (Transaction acTrans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                        {
                            // AppendLoop takes object IDs, so both the boundary entity and the
                            // label must already have database IDs at this point.
                            ObjectIdCollection areaBoundary = new ObjectIdCollection();
                            areaBoundary.Add(item.Id);
                            ObjectIdCollection areaTextBorder = new ObjectIdCollection();
                            areaTextBorder.Add(areaText.Id);

                            // The hatch is placed in model space before its pattern, associativity
                            // and loops are set.
                            Hatch hatchDAreaRight = new Hatch();
                            BaseTools.BaseTools.ToModelSpace(HostApplicationServices.WorkingDatabase, hatchDAreaRight);
                            hatchDAreaRight.SetHatchPattern(HatchPatternType.PreDefined, hatch.HatchName);
                            hatchDAreaRight.Associative = true;
                            hatchDAreaRight.AppendLoop(HatchLoopTypes.Outermost, areaBoundary);//创建区域填充边界                               
                            // Passing the text as a loop makes it an island, so the fill leaves a
                            // gap around the label instead of covering it.
                            hatchDAreaRight.AppendLoop(HatchLoopTypes.Default, areaTextBorder);//创建文本边界
                            hatchDAreaRight.Transparency = new Transparency(hatch.Transparency);
                            hatchDAreaRight.ColorIndex = hatch.ColorIndex;
                            // Computes the fill geometry from the loops. An open or
                            // self-intersecting boundary typically throws here and lands in the
                            // catch below.
                            hatchDAreaRight.EvaluateHatch(true);
                            hatchDAreaRight.Layer = newLayerName;
                            acTrans.Commit();
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Shows the exception text plus a hint that the shape may not be closed. The
                    // label added earlier stays in the drawing.
                    CoutTool.Message(ex.Message + "未填充！可能是由于图形未闭合!");
                }

            }
        }

        /// <summary>
        /// Works like the layer overload, but the caller supplies the entities. Each entity's
        /// target layer comes from its own layer and is made with LayerTool.AddLayer inside the
        /// loop.
        /// </summary>
        public static void Drawing(List<Entity> ents, double textH, double scale)
        {
            foreach (Entity item in ents)
            {
                try
                {
                    // The name is rebuilt for every entity, so one list can feed several "_Hatch"
                    // layers.
                    string newLayerName = item.Layer + "_Hatch";
                    LayerTool.AddLayer(newLayerName);

                    double A = 0;
                    if (item is Polyline)
                    {
                        Polyline p = item as Polyline;
                        A = p.Area;
                    }
                    else if (item is Polyline2d)
                    {
                        Polyline2d p = item as Polyline2d;
                        A = p.Area;
                    }
                    else if (item is Polyline3d)
                    {
                        Polyline3d p = item as Polyline3d;
                        A = p.Area;
                    }
                    else
                    {
                        continue;
                    }

                    if (A <= 0.01)
                    {
                        continue;
                    }
                    // The halving test here follows each entity's own layer, not a single
                    // argument.
                    if (item.Layer == "阳台" || item.Layer == "阳台计半" || item.Layer == "雨棚")
                    {
                        A = A / 2;
                    }



                    var hatches = EvdaRen.Model.LayerHatchStandard.InitLayerHatchStandard.Where(s => s.LayerNmae == item.Layer);
                    if (hatches.Count() > 0)
                    {
                        EvdaRen.Model.LayerHatchStandard hatch = hatches.First();
                        Extents3d extents = item.GeometricExtents;
                        Point3d pt = new Point3d((extents.MaxPoint.X + extents.MinPoint.X) / 2, (extents.MaxPoint.Y + extents.MinPoint.Y) / 2, 0);
                        // Same scaling as the other overload: an area of 4,000,000 with scale 1000
                        // prints "4.00㎡".
                        Entity areaText = DrawingTool.DrawingText((A / (scale * scale)).ToString("0.00") + "㎡", newLayerName, pt, textH, TextHorizontalMode.TextCenter, TextVerticalMode.TextVerticalMid);
                        BaseTools.BaseTools.ToModelSpace(HostApplicationServices.WorkingDatabase, areaText);//先转换到模型空间！
                        using (Transaction acTrans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                        {
                            ObjectIdCollection areaBoundary = new ObjectIdCollection();
                            areaBoundary.Add(item.Id);
                            ObjectIdCollection areaTextBorder = new ObjectIdCollection();
                            areaTextBorder.Add(areaText.Id);

                            Hatch hatchDAreaRight = new Hatch();
                            BaseTools.BaseTools.ToModelSpace(HostApplicationServices.WorkingDatabase, hatchDAreaRight);
                            hatchDAreaRight.SetHatchPattern(HatchPatternType.PreDefined, hatch.HatchName);
                            hatchDAreaRight.Associative = true;
                            hatchDAreaRight.AppendLoop(HatchLoopTypes.Outermost, areaBoundary);//创建区域填充边界                               
                            hatchDAreaRight.AppendLoop(HatchLoopTypes.Default, areaTextBorder);//创建文本边界
                            hatchDAreaRight.Transparency = new Transparency(hatch.Transparency);
                            hatchDAreaRight.ColorIndex = hatch.ColorIndex;
                            hatchDAreaRight.EvaluateHatch(true);
                            hatchDAreaRight.Layer = newLayerName;
                            // Commit keeps the changes made inside this transaction. An exception
                            // before it leaves the transaction uncommitted when the using block
                            // disposes it.
                            acTrans.Commit();
                        }
                    }

                }
                catch (Exception ex)
                {
                    CoutTool.Message(ex.Message + "未填充！可能是由于图形未闭合!");
                }

            }
        }
    }
}
