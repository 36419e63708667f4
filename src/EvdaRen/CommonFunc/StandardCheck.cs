/*
 * Checks a drawing against layout rules and reports each problem as an ErrorInfo with an ErrType,
 * the entities involved and a message. CheckMapTK reads the 第几层 attribute of block references that
 * MapTKhelper finds by block name. The other checks take entity lists already gathered for a
 * layer. CheckLayerPly removes non-polylines and open polylines from the list it is given, so
 * calling it first leaves CheckIntersect, CheckTwoLayerIntersect and the area sums working on
 * closed polylines. Intersection tests go to PolylineIntersect.IsIntersect, and its error text
 * becomes part of the message.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Collections.Generic;
using EvdaRen.Model;
using System.Text.RegularExpressions;

namespace EvdaRen.CommonFunc
{
    /// <summary>
    /// Every member is static, and each check builds and returns a new error list, so no state is
    /// shared between calls.
    /// </summary>
    public class StandardCheck
    {
        /// <summary>
        /// 检查标准图框块是否存在和图框块中的参数是否正确，返回错误列表
        /// </summary>
        public static List<ErrorInfo> CheckMapTK(string blkName)
        {
            List<ErrorInfo> returnList = new List<ErrorInfo>();
            List<BlockReference> brefList = MapTKhelper.SSGetByBlock(blkName);
            // When no reference is found, one error with null entities is added and the method
            // carries on; the loop below has nothing to visit, so that single error is returned.
            if (!(brefList.Count > 0))
            {
                returnList.Add(new ErrorInfo()
                {
                    Ent1 = null,
                    Ent2 = null,
                    ErrorType = ErrType.图层中无实体,
                    ErrorMessage = "在dwg图形中未找见标准图框块:" + blkName,
                    LayerName = ""
                });
            }
            // Attribute references must be opened through a transaction; the block references are
            // reopened in it too, since the helper's transaction has already ended.
            using (Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                foreach (BlockReference blockReference in brefList)
                {
                    AttributeCollection attColl = ((BlockReference)trans.GetObject(blockReference.ObjectId, OpenMode.ForRead)).AttributeCollection;
                    foreach (ObjectId objectId in attColl)
                    {

                        // Attributes are only read, so the transaction ends on dispose without a
                        // commit.
                        AttributeReference attref = (AttributeReference)trans.GetObject(objectId, OpenMode.ForRead);
                        // Only the 第几层 tag is checked; every other tag falls to the default case
                        // and is ignored.
                        switch (attref.Tag)
                        {
                            case "第几层":
                                string number = attref.TextString.Trim();
                                // A leading 屋顶 prefix is stripped (Remove(0, 2) drops its two
                                // characters), so a value like 屋顶3 is judged by the 3 that
                                // follows.
                                if (number.StartsWith("屋顶"))
                                {
                                    number = number.Remove(0, 2);
                                }
                                // The pattern checks only the first character: 12F and 3 pass,
                                // while B1 or an empty value (including 屋顶 alone) fails. The
                                // message quotes the untrimmed original text.
                                Regex r = new Regex("^[0-9]");
                                if (r.IsMatch(number))
                                {
                                    //正确
                                }
                                else
                                {
                                    returnList.Add(new ErrorInfo()
                                    {
                                        Ent1 = blockReference,
                                        Ent2 = null,
                                        ErrorType = ErrType.图框块命名不规范,
                                        ErrorMessage = "标准图框块:" + blkName + ",中的命名“" + attref.TextString + "”不符合规范！",
                                        LayerName = ""
                                    });
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

            }
            return returnList;
        }
        /// <summary>
        /// 检查图层内实体是否符合规范规范，返回错误列表
        /// </summary>
        /// <param name="ents">该图层的Entity列表</param>
        /// <param name="layerName">图层名</param>
        public static List<ErrorInfo> CheckLayerPly(List<Entity> ents, string layerName)
        {
            List<ErrorInfo> returnList = new List<ErrorInfo>();
            // An empty layer is reported once; the loop below then does nothing.
            if (!(ents.Count > 0))
            {
                returnList.Add(new ErrorInfo()
                {
                    Ent1 = null,
                    Ent2 = null,
                    ErrorType = ErrType.图层中无实体,
                    ErrorMessage = "图层:" + layerName + "内未找见实体对象！",
                    LayerName = layerName
                });
            }
            // Walks backwards so that removing the current entity shifts only positions already
            // visited and no entity is skipped. Each failing entity is removed from the caller's
            // list, so afterwards that list holds the closed Polyline, Polyline2d and Polyline3d
            // entities, and the rest appear as errors.
            for (int i = ents.Count - 1; i >= 0; i--)
            {
                Entity ent = ents[i];
                // Polyline, Polyline2d and Polyline3d each expose Closed separately, so each type
                // is tested in its own branch, and an open one gets a 多段线不闭合 error.
                if (ent is Polyline)
                {
                    Polyline pl = ent as Polyline;
                    if (!pl.Closed)
                    {
                        ents.Remove(ent);
                        returnList.Add(new ErrorInfo()
                        {
                            Ent1 = ent,
                            Ent2 = null,
                            ErrorType = ErrType.多段线不闭合,
                            ErrorMessage = "图层:" + layerName + "内的多段线:" + ent.ObjectId + "未闭合！",
                            LayerName = layerName
                        });
                    }
                }
                else if (ent is Polyline2d)
                {
                    Polyline2d pl = ent as Polyline2d;
                    if (!pl.Closed)
                    {
                        ents.Remove(ent);
                        returnList.Add(new ErrorInfo()
                        {
                            Ent1 = ent,
                            Ent2 = null,
                            ErrorType = ErrType.多段线不闭合,
                            ErrorMessage = "图层:" + layerName + "内的多段线:" + ent.ObjectId + "未闭合！",
                            LayerName = layerName
                        });
                    }
                }
                else if (ent is Polyline3d)
                {
                    Polyline3d pl = ent as Polyline3d;
                    if (!pl.Closed)
                    {
                        ents.Remove(ent);
                        returnList.Add(new ErrorInfo()
                        {
                            Ent1 = ent,
                            Ent2 = null,
                            ErrorType = ErrType.多段线不闭合,
                            ErrorMessage = "图层:" + layerName + "内的多段线:" + ent.ObjectId + "未闭合！",
                            LayerName = layerName
                        });
                    }
                }
                else
                {
                    // Any other entity type, such as a line, circle or text, is reported as 不是多段线
                    // and removed.
                    ents.Remove(ent);
                    returnList.Add(new ErrorInfo()
                    {
                        Ent1 = ent,
                        Ent2 = null,
                        ErrorType = ErrType.不是多段线,
                        ErrorMessage = "图层:" + layerName + "内的实体对象:" + ent.ObjectId + "不是多段线！！",
                        LayerName = layerName
                    });
                }
            }
            return returnList;
        }

        /// <summary>
        /// 检查图层内是否有图块，返回错误列表
        /// </summary>
        /// <param name="ents">该图层的Entity列表</param>
        /// <param name="layerName">图层名</param>
        public static List<ErrorInfo> CheckLayerBlk(List<Entity> ents, string layerName, string blkName)
        {
            List<ErrorInfo> returnList = new List<ErrorInfo>();
            // Only emptiness is checked: a non-empty list passes whatever it holds, and blkName is
            // used only in the message.
            if (!(ents.Count > 0))
            {
                returnList.Add(new ErrorInfo()
                {
                    Ent1 = null,
                    Ent2 = null,
                    ErrorType = ErrType.图层中无图块,
                    ErrorMessage = "图层:" + layerName + "内未找见图块“" + blkName + "”",
                    LayerName = layerName
                });
            }
            return returnList;
        }

        /// <summary>
        /// 检查图层内部的多段线是否相交，返回错误列表
        /// </summary>
        public static List<ErrorInfo> CheckIntersect(List<Entity> ents, string layerName)
        {
            List<ErrorInfo> returnList = new List<ErrorInfo>();
            // Unlike CheckLayerPly, an empty list here produces no error.
            if (!(ents.Count > 0)) return returnList;
            for (int i = 0; i < ents.Count; i++)
            {
                // Starting s at i + 1 tests each unordered pair once and never tests an entity
                // against itself; 4 entities give 6 calls.
                for (int s = i + 1; s < ents.Count; s++)
                {
                    Entity ent1 = ents[i];
                    Entity ent2 = ents[s];
                    string error;
                    // IsIntersect fills error with a description, which is appended to the
                    // message.
                    if (PolylineIntersect.IsIntersect(ent1, ent2, out error))
                    {
                        returnList.Add(new ErrorInfo()
                        {
                            Ent1 = ent1,
                            Ent2 = ent2,
                            ErrorType = ErrType.图层内相交,
                            LayerName = layerName,
                            ErrorMessage = layerName + "图层内的两个多段线，" + error
                        });
                    }
                }

            }
            return returnList;
        }

        /// <summary>
        /// 检查两个图层的多段线相交情况，返回错误列表
        /// </summary>
        public static List<ErrorInfo> CheckTwoLayerIntersect(List<Entity> ents1, string layerName1, List<Entity> ents2, string layerName2)
        {
            List<ErrorInfo> returnList = new List<ErrorInfo>();
            // If either list is empty, nothing is tested and an empty list is returned.
            if (!(ents1.Count > 0 && ents2.Count > 0)) return returnList;
            for (int i = 0; i < ents1.Count; i++)
            {
                // Every entity of the first layer is paired with every entity of the second, so 3
                // and 4 entities give 12 tests; pairs within one layer are left to CheckIntersect.
                for (int s = 0; s < ents2.Count; s++)
                {
                    Entity ent1 = ents1[i];
                    Entity ent2 = ents2[s];
                    string error;
                    if (PolylineIntersect.IsIntersect(ent1, ent2, out error))
                    {
                        // LayerName joins both names with a comma, e.g. A,B.
                        returnList.Add(new ErrorInfo()
                        {
                            Ent1 = ent1,
                            Ent2 = ent2,
                            ErrorType = ErrType.两图层间相交,
                            LayerName = layerName1 + "," + layerName2,
                            ErrorMessage = layerName1 + "图层内的多段线与" + layerName2 + "图层内的多段线，" + error
                        });
                    }
                }

            }
            return returnList;
        }

        // 通过求和求取物业边界多段线总面积
        public static double GetAllArea(List<Entity> ents)
        {
            double area = 0;
            // Entities that are not one of the three polyline kinds add nothing to the sum.
            foreach (Entity item in ents)
            {
                if (item is Polyline)
                {
                    Polyline pline = item as Polyline;
                    area += pline.Area;
                }
                else if (item is Polyline2d)
                {
                    Polyline2d pline = item as Polyline2d;
                    area += pline.Area;
                }
                else if (item is Polyline3d)
                {
                    Polyline3d pline = item as Polyline3d;
                    area += pline.Area;
                }
            }

            // The sum is divided by 1,000,000 and then rounded to three decimals: 1,234,567.8
            // becomes 1.2345678 and then 1.235. Math.Round uses banker's rounding at exact
            // midpoints.
            return Math.Round(area / 1000000, 3);
        }

        // 通过求和求取各各区域多段线总面积
        public static double GetGNPAllArea(List<Entity> ents)
        {
            // Sums areas the same way as GetAllArea but without the division, so the result stays
            // in the drawing's own area units; 1234.5678 gives 1234.568.
            double area = 0;
            foreach (Entity item in ents)
            {
                if (item is Polyline)
                {
                    Polyline pline = item as Polyline;
                    area += pline.Area;
                }
                else if (item is Polyline2d)
                {
                    Polyline2d pline = item as Polyline2d;
                    area += pline.Area;
                }
                else if (item is Polyline3d)
                {
                    Polyline3d pline = item as Polyline3d;
                    area += pline.Area;
                }
            }

            return Math.Round(area, 3);
        }
    }

}
