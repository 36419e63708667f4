/*
 * Reads floor data from the current drawing. GetMapTKInfo collects every reference of a named
 * block through SSGetByBlock and turns each storey-label attribute into a MapFrameAtt, then sorts
 * them by storey. GetAllHeight measures storey heights from elevation symbols that cross one
 * dimension, and GetNUm turns a height into a storey count. GetYangtaiArea adds up balcony window
 * areas from drawing groups. All methods are static and share no state, and every object they open
 * themselves is opened for read.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using EvdaRen.Model;
using BaseTools;
using System.Linq;

namespace EvdaRen.CommonFunc
{
    public class MapTKhelper
    {
        /// <summary>
        /// 获取户型图总表配置属性
        /// </summary>
        /// <returns></returns>
        public static List<MapFrameAtt> GetMapTKInfo(string blkName)
        {
            List<MapFrameAtt> mfas = new List<MapFrameAtt>();

            // Selection runs in its own transaction before this one starts. An empty selection
            // skips the loop and returns an empty list.
            List<BlockReference> blks = SSGetByBlock(blkName);
            using (Transaction tran = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                foreach (var item in blks)
                {
                    // One MapFrameAtt is added for each reference, even when it has no 第几层
                    // attribute. In that case Order and Number keep the values MapFrameAtt starts
                    // with.
                    MapFrameAtt mfa = new MapFrameAtt();

                    #region 获取户型图总表属性

                    mfa.Sentity = item;
                    mfa.IsBlock = true;
                    // The reference is reopened here: the one SSGetByBlock returns belongs to its
                    // transaction, which has already ended.
                    AttributeCollection atc = ((BlockReference)tran.GetObject(item.ObjectId, OpenMode.ForRead)).AttributeCollection;
                    foreach (ObjectId objId in atc)
                    {
                        AttributeReference at = (AttributeReference)tran.GetObject(objId, OpenMode.ForRead);
                        // Only the exact tag 第几层 is read. Every other attribute is ignored.
                        switch (at.Tag)
                        {
                            case "第几层":
                                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[0-9]");
                                // The defaults are set before parsing, so text without a leading
                                // digit still counts as one storey at Order 1.
                                mfa.Number = 1;
                                mfa.Order = 1;
                                // int.Parse throws on a digit run too long for an int. The empty
                                // catch keeps whatever was assigned before the throw, so
                                // "99999999999" leaves Order 1 and Number 1.
                                try
                                {
                                    string str = at.TextString.Trim();
                                    // A roof label sorts after every ordinary storey: "屋顶2" gives
                                    // Order 1002 and "屋顶" alone 1000. Only the first character
                                    // after the prefix is used.
                                    if (str.StartsWith("屋顶"))
                                    {
                                        // Removes the two-character roof prefix so the digit test
                                        // looks at what follows it.
                                        str = str.Remove(0, 2);
                                        mfa.Order = 1000;
                                        if (regex.IsMatch(str))
                                        {
                                            string order = str.Substring(0, 1);
                                            mfa.Order = 1000 + int.Parse(order);
                                        }
                                    }
                                    else
                                    {
                                        if (regex.IsMatch(str))
                                        {
                                            // This pattern takes the whole leading digit run, so
                                            // "12层" gives 12, where the first pattern only tests
                                            // the first character.
                                            System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex("^[0-9]*");
                                            // The leading digits give the first storey. Text with
                                            // no leading digits keeps the defaults.
                                            int bh = int.Parse(regex1.Match(str).Value);
                                            // A range label covers several identical storeys.
                                            // "3~7" gives Order 3 and Number 7 - 3 + 1 = 5; "3~x"
                                            // keeps Number 1.
                                            if (str.Contains('~'))
                                            {
                                                // The text is split on the ASCII tilde only. strs[1]
                                                // is the part after the first tilde, so "3~7~9" uses
                                                // 7.
                                                string[] strs = str.Split('~');
                                                if (regex.IsMatch(strs[1]))
                                                {
                                                    int num = int.Parse(regex1.Match(strs[1]).Value);
                                                    mfa.Number = num - bh + 1;
                                                }
                                            }
                                            mfa.Order = bh;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                                // Floor keeps the raw, untrimmed text whether or not parsing
                                // succeeded.
                                mfa.Floor = at.TextString;
                                break;
                        }
                    }
                    mfas.Add(mfa);

                    #endregion
                }
            }

            // OrderBy is stable, so references with equal Order keep their selection order. Roof
            // labels come after ordinary storeys numbered below 1000.
            return mfas.OrderBy(s => s.Order).ToList();
        }

        /// <summary>
        /// 通过块名称选择编辑器块参照
        /// </summary>
        /// <param name="blkName"></param>
        /// <returns></returns>
        public static List<BlockReference> SSGetByBlock(string blkName)
        {
            // Returned empty when the selection finds nothing.
            List<BlockReference> bRecRef = new List<BlockReference>();

            //获取当前文档
            Autodesk.AutoCAD.ApplicationServices.Document doc = Application.DocumentManager.MdiActiveDocument;
            // The document is locked around the selection and the object reads.
            using (doc.LockDocument())
            {
                //编辑器
                Editor ed = doc.Editor;
                //设置选择过滤器
                TypedValue[] values = 
                {
                    new TypedValue((int)DxfCode.Operator, "<or"), 
                    new TypedValue((int)DxfCode.BlockName,blkName),
                    new TypedValue((int)DxfCode.Operator, "or>"),
                    new TypedValue((int)DxfCode.Start, "Insert"),
                };
                // The filter requires INSERT entities whose block name matches blkName. The
                // or-group holds that single name.
                SelectionFilter df = new SelectionFilter(values);

                // SelectAll scans the whole drawing without prompting. Any status other than OK,
                // including no match, returns the empty list.
                PromptSelectionResult pmptSSRes = doc.Editor.SelectAll(df);
                if (pmptSSRes.Status != PromptStatus.OK)
                    return bRecRef;
                using (Transaction trans = doc.Database.TransactionManager.StartTransaction())
                {
                    SelectionSet selectionSet = pmptSSRes.Value;
                    foreach (var item in selectionSet.GetObjectIds())
                    {

                        // Passing true also opens erased objects. The INSERT filter is what makes
                        // the cast to BlockReference hold.
                        BlockReference bReferecrence =
                            (BlockReference)trans.GetObject(item, OpenMode.ForRead, true);

                        //查询符合要求的块并添加到集合中

                        if (bReferecrence != null)
                        {

                            bRecRef.Add(bReferecrence);

                        }
                    }
                    // After commit the collected references belong to a finished transaction.
                    // Callers must reopen them by ObjectId before reading them, as GetMapTKInfo
                    // does.
                    trans.Commit();
                }
            }
            return bRecRef;
        }

        /// <summary>
        /// 获取各楼层层高
        /// </summary>
        /// <returns></returns>
        public static List<LayerHeight> GetAllHeight(string HlayerName, string splitLayer)
        {
            List<LayerHeight> LayerHeight = new List<LayerHeight>();
            // Entities are fetched through SelectTool by layer name.
            List<Entity> pGenObjs = SelectTool.SSAllGetByLayle(HlayerName);
            if (pGenObjs.Count > 0)
            {
                // Only the first entity on the height layer is examined.
                for (int a = 0; a < 1; a++)
                {
                    dynamic dimObj = pGenObjs[a].AcadObject;
                    // The type is checked by the ObjectName string of the dynamic COM object. Any
                    // other type yields an empty list.
                    if (dimObj.ObjectName == "TDbDimension2")
                    {
                        // Candidates come from the split layer, found by SelectTool using the
                        // dimension entity for the window.
                        List<Entity> pGenObjs1 = SelectTool.SSAllGetByLayleAndWindow(splitLayer, pGenObjs[a]);
                        if (pGenObjs1.Count > 0)
                        {
                            foreach (var ent in pGenObjs1)
                            {
                                dynamic entObj = ent.AcadObject;
                                if (entObj.ObjectName == "TDbSymbElevation")
                                {
                                    string str = entObj.Text;
                                    if (str.Contains("&"))
                                    {
                                        // Takes the text between the first and second '&', so
                                        // "x&5F&y" gives "5F". Text without '&' is skipped.
                                        string strs = str.Split('&')[1];
                                        Point3dCollection pt = new Point3dCollection();

                                        // A symbol that does not cross the dimension is skipped.
                                        // Only the first crossing point is kept.
                                        ent.IntersectWith(pGenObjs[a], Intersect.OnBothOperands, pt, IntPtr.Zero, IntPtr.Zero
);
                                        if (pt.Count > 0)
                                        {
                                            LayerHeight.Add(new LayerHeight { LayerNum = strs, pt = pt[0] });
                                        }
                                    }
                                }

                            }
                        }

                    }
                }
                // Sorting by the crossing point's Y puts storeys in order from bottom to top.
                List<LayerHeight> LayerHeights = LayerHeight.OrderBy(s => s.pt.Y).ToList();

                // Each entry gets the gap to the next one up. The highest entry is never assigned
                // a height.
                for (int i = 0; i < LayerHeights.Count - 1; i++)
                {
                    var layerheight = LayerHeights[i];
                    var layerhe = LayerHeights[i + 1];
                    // For example, Y values 0 and 3000.4 give a rounded gap of 3000, and 3000 /
                    // 1000 = 3.0.
                    layerheight.Height = Math.Round(layerhe.pt.Y - layerheight.pt.Y, 0) / 1000;
                }


            }
            // The returned list is in discovery order, not sorted. It holds the same objects as
            // LayerHeights, so the heights set above appear here.
            return LayerHeight;
        }

        /// <summary>
        /// T3算量工具箱-计算典型户标准层数量
        /// </summary>
        /// <param name="h">计算的值</param>
        public static double GetNUm(double h)
        {
            // A zero height counts as one storey.
            if (h == 0)
            {
                return 1;
            }
            else
            {
                double Number = 0;
                // A height below 2.8 counts as one floor, as a zero height does.
                if (h <= 3.6)
                {
                    Number = 1;
                }
                else if (h > 3.6 && h <= 4.5)
                {
                    // For example, h = 4.0 falls in this band and counts as 1.5.
                    Number = 1.5;
                }
                else if (h > 4.5 && h <= 6.6)
                {
                    Number = 2;
                }
                else
                {
                    // S is the height above 6.6. For example, h = 8 gives S = 1.4, which is below
                    // 2.2, so the result is 1.5.
                    double S = h - 6.6;
                    if (S < 2.2)
                    {
                        Number = 1.5;
                    }
                    else
                    {
                        double a = S / 2.2;
                        double floor = Math.Floor(a);
                        // Each whole 2.2 above 6.6 adds one storey. For example, h = 11 gives S =
                        // 4.4, a = 2, and Number = 3.5.
                        Number = 1 * floor + 1.5;
                    }
                }
                return Number;
            }
        }

        ///<summary>
        ///获取阳台窗面积
        /// </summary>
        public static double GetYangtaiArea(string layerName, Entity blk)
        {
            double AllArea = 0;
            // Candidates are entities on layerName found by SelectTool using blk for the window.
            List<Entity> pGenObjs = SelectTool.SSAllGetByLayleAndWindow(layerName, blk);
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tran = db.TransactionManager.StartTransaction())
            {
                foreach (var item in pGenObjs)
                {
                    // The entity's xdata string is used as the name of the group it belongs to.
                    string str = XdataTool.GetXdata(item);
                    DBDictionary dict = tran.GetObject(db.GroupDictionaryId, OpenMode.ForRead) as DBDictionary;
                    try
                    {
                        // GetAt throws when no group has that name. The empty catch then skips the
                        // item.
                        ObjectId gId = dict.GetAt(str);
                        Group gp = tran.GetObject(gId, OpenMode.ForRead) as Group;
                        double area = 0;
                        foreach (var id in gp.GetAllEntityIds())
                        {
                            // The outline itself is left out, so area covers only the other group
                            // members.
                            if (id == item.ObjectId)
                            {
                                continue;
                            }
                            // Only polyline members add area. Other member types are ignored.
                            Polyline ply = tran.GetObject(id, OpenMode.ForRead) as Polyline;
                            if (ply != null)
                            {
                                area = area + ply.Area;
                            }
                        }
                        // A non-polyline item contributes nothing even when its group was found.
                        if (item is Polyline)
                        {
                            double blkarea = (item as Polyline).Area;
                            double ratio = area / blkarea;
                            if (ratio <= 0.18)
                            {
                                AllArea = AllArea + area / 2;
                            }
                            else
                            {
                                // Half of the area up to 18% of the outline counts, plus the full
                                // excess. For example, blkarea 10,000,000 and area 3,000,000 give
                                // ratio 0.3, so 900,000 + 1,200,000 = 2,100,000 is added.
                                AllArea = AllArea + 0.18 * blkarea / 2 + (ratio - 0.18) * blkarea;
                            }
                        }
                    }
                    catch
                    {

                    }
                }

            }
            // Divides by 1,000,000 and rounds to three decimals, so 2,100,000 becomes 2.1.
            return Math.Round(AllArea / 1000000, 3);
        }


    }

}
