/*
 * Registers AutoCAD commands that check and measure outlines drawn on named layers and show the
 * results in two shared modeless forms. The check commands first gather every entity on a fixed
 * list of layers and run per-layer checks. They then test each ordered pair of those layers
 * against each other and pass the collected ErrorInfo list to errfrm. The statistics commands walk
 * the drawing's frame blocks, sum outline areas per layer inside each frame into a DataTable row,
 * append a totals row and add the table to statfrm. The remaining commands draw or erase area
 * hatches, link a unit plan to its balconies through xdata and a group, and print curve
 * intersections.
 */
using Autodesk.AutoCAD.Runtime;
using BaseTools;
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using EvdaRen.Model;
using EvdaRen.CommonFunc;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;

namespace EvdaRen
{
    /// <summary>
    /// Holds only static members: the AutoCAD command handlers, one private helper and the two form
    /// references those handlers share.
    /// </summary>
    public class SysCommand
    {
        /// <summary>
        /// Shared statistics form, null until the first statistics command creates and shows it.
        /// btn_House, btn_buss, btn_Basement and btn_Other add pages to it; btn_GNP calls InitGNP
        /// on it.
        /// </summary>
        public static StatFrm statfrm = null;

        /// <summary>
        /// Shared error-list form, created on first use by btn_checkAll or btn_checkOne. Each run
        /// hands it a freshly built list of errors.
        /// </summary>
        public static ErrorFrm errfrm = null;

        [CommandMethod("GT_QD")]
        public static void GT_QD()
        {
            // When the panel already exists it is only made visible again; AddFunction runs only
            // while LeftPs is null.
            if (FrameInit.LeftPs != null)
            {
                FrameInit.LeftPs.Visible = true;
            }
            else
            {
                SystemFuncion.AddFunction();
            }
        }

        [CommandMethod("GT_TC")]
        public static void GT_TC()
        {
            SystemFuncion.RemoveFunction();
        }

        [CommandMethod("ttt")]
        public static void ttt()
        {
            // Lets the user pick entities and prints on the command line the points where the
            // first two of them cross.
            var entities = SelectTool.SSGet();
            // Fewer than two selected entities, or a cancelled selection, print nothing.
            if (entities.Count < 2)
                return;
            Point3dCollection point3Collection = new Point3dCollection();
            // Only the first two selected entities are intersected.
            // OnBothOperands limits the result to points that lie on both curves as drawn, without
            // extending either one.
            entities[0].IntersectWith(entities[1], Intersect.OnBothOperands, point3Collection, IntPtr.Zero, IntPtr.Zero);
            // Each point is printed as X and Y only, one per line; the Z coordinate is dropped,
            // and curves that do not meet print nothing.
            foreach (Point3d point3d in point3Collection)
            {
                CoutTool.Message(point3d.X + "," + point3d.Y + "\n");
            }
        }

        [CommandMethod("btn_checkAll")]
        public static void btn_checkAll()
        {
            try
            {
                // Errors from every stage collect in one list. dictLength keeps each layer's
                // entities under its layer name so the pairwise stage reuses these selections
                // instead of selecting again.
                List<ErrorInfo> listErrorInfo = new List<ErrorInfo>();
                Dictionary<string, List<Entity>> dictLength = new Dictionary<string, List<Entity>>();
                List<Entity> ents;
                // Each layer is checked on its own first, and CheckLayer hands back the layer's
                // entities through ents, which are stored under the same name. Dictionary.Add
                // throws on a repeated key, so a layer name listed twice ends in the catch block
                // before any form is shown.
                listErrorInfo.AddRange(CheckLayer("总-用地红线", out ents));
                dictLength.Add("总-用地红线", ents);
                listErrorInfo.AddRange(CheckLayer("绿地率", out ents));
                dictLength.Add("绿地率", ents);
                listErrorInfo.AddRange(CheckLayer("绿地外轮廓面积计全", out ents));
                dictLength.Add("绿地外轮廓面积计全", ents);
                listErrorInfo.AddRange(CheckLayer("绿地外轮廓面积计80%", out ents));
                dictLength.Add("绿地外轮廓面积计80%", ents);
                listErrorInfo.AddRange(CheckLayer("绿地外轮廓面积计60%", out ents));
                dictLength.Add("绿地外轮廓面积计60%", ents);
                listErrorInfo.AddRange(CheckLayer("绿地外轮廓面积计40%", out ents));
                dictLength.Add("绿地外轮廓面积计40%", ents);
                listErrorInfo.AddRange(CheckLayer("绿地外轮廓面积计10%", out ents));
                dictLength.Add("绿地外轮廓面积计10%", ents);
                listErrorInfo.AddRange(CheckLayer("绿地外轮廓面积", out ents));
                dictLength.Add("绿地外轮廓面积", ents);
                listErrorInfo.AddRange(CheckLayer("消防控制室外轮廓", out ents));
                dictLength.Add("消防控制室外轮廓", ents);
                listErrorInfo.AddRange(CheckLayer("物业管理用房外轮廓", out ents));
                dictLength.Add("物业管理用房外轮廓", ents);
                listErrorInfo.AddRange(CheckLayer("中心电房、公共开关房外轮廓", out ents));
                dictLength.Add("中心电房、公共开关房外轮廓", ents);
                listErrorInfo.AddRange(CheckLayer("变配电房外轮廓", out ents));
                dictLength.Add("变配电房外轮廓", ents);
                listErrorInfo.AddRange(CheckLayer("微型车位", out ents));
                dictLength.Add("微型车位", ents);
                listErrorInfo.AddRange(CheckLayer("小型车位", out ents));
                dictLength.Add("小型车位", ents);
                listErrorInfo.AddRange(CheckLayer("中型车位", out ents));
                dictLength.Add("中型车位", ents);
                listErrorInfo.AddRange(CheckLayer("大型车位", out ents));
                dictLength.Add("大型车位", ents);
                listErrorInfo.AddRange(CheckLayer("铰接车位", out ents));
                dictLength.Add("铰接车位", ents);
                listErrorInfo.AddRange(CheckLayer("子母车位", out ents));
                dictLength.Add("子母车位", ents);
                // Every ordered pair of distinct layers is checked, so each pair is tested twice,
                // once as (A, B) and once as (B, A). With the 18 layers listed above that is 18 ×
                // 17 = 306 calls to CheckTwoLayerIntersect.
                foreach (var dict1 in dictLength)
                {
                    foreach (var dict2 in dictLength)
                    {
                        if (dict1.Key == dict2.Key)
                            continue;
                        listErrorInfo.AddRange(StandardCheck.CheckTwoLayerIntersect(dict1.Value, dict1.Key, dict2.Value, dict2.Key));
                    }
                }
                // The first run creates and shows the form; later runs reuse the same instance and
                // only load the new list into it.
                if (errfrm == null)
                {
                    errfrm = new ErrorFrm();
                    Application.ShowModelessDialog(errfrm);
                }
                // This site-level list goes in through InitGNP, while btn_checkOne loads its
                // building-level list through InitOne.
                errfrm.InitGNP(listErrorInfo);

            }
            catch (System.Exception ex)
            {
                // Any exception from selection or checking is printed in full, including type and
                // stack, on the command line instead of leaving the command.
                CoutTool.Message(ex.ToString());
            }
        }

        /// <summary>
        /// Selects every entity on layerName across the whole drawing, not inside any frame. It
        /// then runs the polyline check and the intersection check for that one layer and returns
        /// both checks' errors in that order. The selection also goes out through ents so callers
        /// can reuse it for the cross-layer checks.
        /// </summary>
        private static List<ErrorInfo> CheckLayer(string layerName, out List<Entity> ents)
        {
            List<ErrorInfo> listErrorInfo = new List<ErrorInfo>();
            ents = SelectTool.SSAllGetByLayle(layerName);
            listErrorInfo.AddRange(StandardCheck.CheckLayerPly(ents, layerName));
            listErrorInfo.AddRange(StandardCheck.CheckIntersect(ents, layerName));
            return listErrorInfo;
        }

        [CommandMethod("btn_checkOne")]
        public static void btn_checkOne()
        {
            try
            {
                List<ErrorInfo> listErrorInfo = new List<ErrorInfo>();
                // Frame blocks of both frame types are checked before any layer, so their errors
                // come first in the list.
                listErrorInfo.AddRange(StandardCheck.CheckMapTK("住宅图框"));
                listErrorInfo.AddRange(StandardCheck.CheckMapTK("商业图框"));
                Dictionary<string, List<Entity>> dictLength = new Dictionary<string, List<Entity>>();
                List<Entity> ents = new List<Entity>();
                // Each call assigns ents through the out parameter, so every dictionary entry
                // holds the selection made for its own layer.
                listErrorInfo.AddRange(CheckLayer("占地面积", out ents));
                dictLength.Add("占地面积", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("住宅建筑面积", out ents));
                dictLength.Add("住宅建筑面积", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("架空层", out ents));
                dictLength.Add("架空层", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("阳台计半", out ents));
                dictLength.Add("阳台计半", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("阳台计全", out ents));
                dictLength.Add("阳台计全", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("商业烟井", out ents));
                dictLength.Add("商业烟井", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("机房", out ents));
                dictLength.Add("机房", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("其他用房", out ents));
                dictLength.Add("其他用房", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("雨棚", out ents));
                dictLength.Add("雨棚", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("风井", out ents));
                dictLength.Add("风井", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("地下室建筑面积", out ents));
                dictLength.Add("地下室建筑面积", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("商业建筑面积", out ents));
                dictLength.Add("商业建筑面积", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("商业计容面积", out ents));
                dictLength.Add("商业计容面积", ents);
                ents = new List<Entity>();
                listErrorInfo.AddRange(CheckLayer("其他建筑面积", out ents));
                dictLength.Add("其他建筑面积", ents);
                // As in btn_checkAll, both orders of each pair are tested; the 14 layers here give
                // 14 × 13 = 182 pairwise checks.
                foreach (var dict1 in dictLength)
                {
                    foreach (var dict2 in dictLength)
                    {
                        if (dict1.Key == dict2.Key)
                            continue;
                        listErrorInfo.AddRange(StandardCheck.CheckTwoLayerIntersect(dict1.Value, dict1.Key, dict2.Value, dict2.Key));
                    }
                }
                if (errfrm == null)
                {
                    errfrm = new ErrorFrm();
                    Application.ShowModelessDialog(errfrm);
                }
                errfrm.InitOne(listErrorInfo);

            }
            catch (System.Exception ex)
            {
                CoutTool.Message(ex.ToString());
            }
        }

        #region 面积统计

        [CommandMethod("btn_House")]
        public static void btn_House()
        {
            try
            {
                // The typed building number becomes the table's name. A blank or whitespace-only
                // answer stops the command before any frame is read.
                string str = CinTool.GetString("请输入楼号");
                if (str.Trim() == "")
                {
                    CoutTool.Message("楼号输入错误！已退出统计！");
                    return;
                }
                // Each residential frame yields one row. The frame's Floor text labels the row,
                // and its Number multiplies every area and the height cell below.
                var nmaps = MapTKhelper.GetMapTKInfo("住宅图框");
                var tbl = CommonTable.HouseFloorTable();
                tbl.TableName = str;
                var heights = MapTKhelper.GetAllHeight("层高", "层高-住宅标注");
                foreach (var mapAtt in nmaps)
                {
                    var row = tbl.NewRow();
                    row["层数"] = mapAtt.Floor;
                    double floorheight = 0;
                    // A height applies when the frame's Floor text starts with that height's
                    // LayerNum. If LayerNum values "1" and "12" both exist, Floor "12" starts with
                    // both and is reported as matching several heights.
                    var heis = heights.Where(s => mapAtt.Floor.StartsWith(s.LayerNum));
                    if (heis.Count() == 1)
                    {
                        // With exactly one match the cell holds height × Number, e.g. 3.0 × 4 =
                        // 12.0. floorheight keeps the single-storey value for the coefficient
                        // lookup.
                        row["层高"] = heis.First().Height * mapAtt.Number;
                        floorheight = heis.First().Height;
                    }
                    else if (heis.Count() > 1)
                    {
                        // With no single match the cell gets a text marker instead of a number,
                        // and floorheight stays 0, which is what GetNUm then receives.
                        row["层高"] = "未识别[匹配到多个层高]";
                    }
                    else
                    {
                        row["层高"] = "未识别[未匹配到层高]";
                    }
                    List<Entity> ents;

                    #region 楼栋
                    string layerName = "住宅建筑面积";
                    // Each area below counts only entities on the named layer inside this frame's
                    // window, summed by GetAllArea and multiplied by Number.
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var housearea = StandardCheck.GetAllArea(ents) * mapAtt.Number;

                    layerName = "其他用房";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var otheruser = StandardCheck.GetAllArea(ents) * mapAtt.Number;

                    layerName = "风井";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var fawell = StandardCheck.GetAllArea(ents) * mapAtt.Number;

                    layerName = "商业烟井";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var buswell = StandardCheck.GetAllArea(ents) * mapAtt.Number;

                    layerName = "架空层";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var jiaokong = StandardCheck.GetAllArea(ents) * mapAtt.Number;

                    layerName = "雨棚";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    // Canopy and half-counted balcony areas are halved and rounded to two decimals
                    // before the Number multiplier, e.g. 12.345 / 2 = 6.1725 → 6.17, then × 3 =
                    // 18.51.
                    var yupeng = Math.Round((StandardCheck.GetAllArea(ents) / 2), 2) * mapAtt.Number;

                    layerName = "阳台计半";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var yangtai = Math.Round((StandardCheck.GetAllArea(ents) / 2), 2) * mapAtt.Number;
                    layerName = "阳台计全";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var yangtai2 = StandardCheck.GetAllArea(ents) * mapAtt.Number;
                    layerName = "机房";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var jifang = StandardCheck.GetAllArea(ents) * mapAtt.Number;

                    layerName = "占地面积";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var zhanding = StandardCheck.GetAllArea(ents) * mapAtt.Number;
                    #endregion

                    // all1 gathers the parts that go into the counted-area columns: housing, other
                    // rooms, both shaft kinds and both balcony kinds. all2 gathers the parts
                    // listed as not counted: overhead floor, canopy and machine room. Occupied
                    // area belongs to neither.
                    var all1 = housearea + otheruser + fawell + buswell + yangtai + yangtai2;
                    var all2 = jiaokong + yupeng + jifang;

                    // The coefficient is looked up from the single-storey height; the counted area
                    // below is zao × all1, while 计容面积[无系数] keeps all1 unscaled.
                    double zao = MapTKhelper.GetNUm(floorheight);
                    row["系数"] = zao;
                    double huxingYangtaiArea = MapTKhelper.GetYangtaiArea("户型", mapAtt.Sentity);
                    ///总面积
                    row["建筑面积"] = all1 + all2;
                    row["建筑面积[住宅面积]"] = housearea;
                    row["建筑面积[其他用房面积]"] = otheruser;
                    row["建筑面积[风井]"] = fawell;
                    row["建筑面积[商业烟井]"] = buswell;
                    row["建筑面积[架空层]"] = jiaokong;
                    row["建筑面积[雨棚]"] = yupeng;
                    row["建筑面积[阳台]"] = yangtai + yangtai2;
                    row["建筑面积[机房]"] = jifang;
                    ///计容面积
                    row["计容面积[无系数]"] = all1;
                    row["计容面积"] = zao * all1;
                    row["计容面积[住宅面积]"] = housearea;
                    row["计容面积[其他用房面积]"] = otheruser;
                    row["计容面积[风井]"] = fawell;
                    row["计容面积[阳台]"] = yangtai + yangtai2;
                    row["计容面积[商业烟井]"] = buswell;
                    ///非计容面积
                    row["不计容面积"] = all2;
                    row["不计容面积[架空层]"] = jiaokong;
                    row["不计容面积[雨棚]"] = yupeng;
                    row["不计容面积[机房]"] = jifang;
                    ///占地面积
                    row["占地面积"] = zhanding;
                    tbl.Rows.Add(row);
                }

                // The totals row sums each listed column over the floor rows only, because the
                // sums run before rowlast is added. Every summed column holds a number on each
                // floor row, so double.Parse can read it back from its string form. With no frames
                // every sum is 0. 层高, 系数 and 计容面积[无系数] get no total.
                var rowlast = tbl.NewRow();
                rowlast["层数"] = "合计";
                rowlast["建筑面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积"].ToString()));
                rowlast["建筑面积[住宅面积]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积[住宅面积]"].ToString()));
                rowlast["建筑面积[其他用房面积]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积[其他用房面积]"].ToString()));
                rowlast["建筑面积[风井]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积[风井]"].ToString()));
                rowlast["建筑面积[商业烟井]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积[商业烟井]"].ToString()));
                rowlast["建筑面积[架空层]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积[架空层]"].ToString()));
                rowlast["建筑面积[雨棚]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积[雨棚]"].ToString()));
                rowlast["建筑面积[阳台]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积[阳台]"].ToString()));
                rowlast["建筑面积[机房]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积[机房]"].ToString()));
                rowlast["计容面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["计容面积"].ToString()));
                rowlast["计容面积[住宅面积]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["计容面积[住宅面积]"].ToString()));
                rowlast["计容面积[其他用房面积]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["计容面积[其他用房面积]"].ToString()));
                rowlast["计容面积[风井]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["计容面积[风井]"].ToString()));
                rowlast["计容面积[阳台]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["计容面积[阳台]"].ToString()));
                rowlast["计容面积[商业烟井]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["计容面积[商业烟井]"].ToString()));
                rowlast["不计容面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["不计容面积"].ToString()));
                rowlast["不计容面积[架空层]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["不计容面积[架空层]"].ToString()));
                rowlast["不计容面积[雨棚]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["不计容面积[雨棚]"].ToString()));
                rowlast["不计容面积[机房]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["不计容面积[机房]"].ToString()));
                rowlast["占地面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["占地面积"].ToString()));
                tbl.Rows.Add(rowlast);
                // Created on first use; each statistics run adds its table as a new page tagged
                // with the building type.
                if (statfrm == null)
                {
                    statfrm = new StatFrm();
                    Application.ShowModelessDialog(statfrm);
                }
                statfrm.AddPageDb(tbl, BuildType.住宅);
            }
            catch (System.Exception ex)
            {
                CoutTool.Message(ex.ToString());
            }
        }

        [CommandMethod("btn_buss")]
        public static void btn_buss()
        {
            try
            {
                string str = CinTool.GetString("请输入楼号");
                if (str.Trim() == "")
                {
                    CoutTool.Message("楼号输入错误！已退出统计！");
                    return;
                }

                var nmaps = MapTKhelper.GetMapTKInfo("商业图框");
                var tbl = CommonTable.BussTable();
                tbl.TableName = str;
                var heights = MapTKhelper.GetAllHeight("层高", "层高-商业标注");
                foreach (var mapAtt in nmaps)
                {
                    var row = tbl.NewRow();
                    row["名称"] = mapAtt.Floor;
                    double floorheight = 0;
                    var heis = heights.Where(s => mapAtt.Floor.StartsWith(s.LayerNum));
                    if (heis.Count() == 1)
                    {
                        row["层高"] = heis.First().Height * mapAtt.Number;
                        floorheight = heis.First().Height;
                    }
                    else if (heis.Count() > 1)
                    {
                        row["层高"] = "未识别[匹配到多个层高]";
                    }
                    else
                    {
                        row["层高"] = "未识别[未匹配到层高]";
                    }
                    List<Entity> ents;

                    #region 

                    // Unlike btn_House, the areas here are the frame's own sums and are not
                    // multiplied by Number; only the 层高 cell is.
                    string layerName = "商业建筑面积";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var buss = StandardCheck.GetAllArea(ents);
                    layerName = "其他用房";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var otheruser = StandardCheck.GetAllArea(ents);
                    layerName = "占地面积";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var allarea = StandardCheck.GetAllArea(ents);

                    #endregion

                    var all = buss + otheruser;
                    // all2 is fixed at 0, so 建筑面积 equals all and 不计容面积 is 0 on every row.
                    var all2 = 0.0;
                    // Same height-based coefficient as the residential table: 商业计容面积 is zao × all,
                    // and 商业计容面积[无系数] keeps all.
                    double zao = MapTKhelper.GetNUm(floorheight);
                    row["系数"] = zao;
                    row["建筑面积"] = all + all2;
                    row["商业计容面积[无系数]"] = all;
                    row["商业计容面积"] = zao * all;
                    row["商业建筑面积"] = buss;
                    row["其他用房面积"] = otheruser;
                    row["不计容面积"] = all2;
                    row["占地面积"] = allarea;
                    tbl.Rows.Add(row);
                }
                // Only the listed columns are totalled; 层高, 系数 and 商业计容面积[无系数] are left empty in
                // this row.
                var rowlast = tbl.NewRow();
                rowlast["名称"] = "合计";
                rowlast["建筑面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["建筑面积"].ToString()));
                rowlast["商业计容面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["商业计容面积"].ToString()));
                rowlast["商业建筑面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["商业建筑面积"].ToString()));
                rowlast["其他用房面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["其他用房面积"].ToString()));
                rowlast["不计容面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["不计容面积"].ToString()));
                rowlast["占地面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["占地面积"].ToString()));
                tbl.Rows.Add(rowlast);

                if (statfrm == null)
                {
                    statfrm = new StatFrm();
                    Application.ShowModelessDialog(statfrm);
                }
                statfrm.AddPageDb(tbl, BuildType.商业);
            }
            catch (System.Exception ex)
            {
                CoutTool.Message(ex.ToString());
            }
        }
        [CommandMethod("btn_Basement")]
        public static void btn_Basement()
        {
            try
            {
                string str = CinTool.GetString("请输入楼号");
                if (str.Trim() == "")
                {
                    CoutTool.Message("楼号输入错误！已退出统计！");
                    return;
                }
                var nmaps = MapTKhelper.GetMapTKInfo("地下室图框");
                var tbl = CommonTable.BasementTable();
                tbl.TableName = str;
                // One row per basement frame, with no height lookup and no Number multiplier.
                foreach (var mapAtt in nmaps)
                {
                    var row = tbl.NewRow();
                    List<Entity> ents;
                    row["地下室层数"] = mapAtt.Floor;

                    string layerName = "地下室建筑面积";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    row["不计容面积[地下建筑面积]"] = StandardCheck.GetAllArea(ents);

                    layerName = "微型车位";
                    // Parking layers are counted by entity number, not area: each entity inside
                    // the frame's window counts as one space of its size class.
                    var vws = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity).ToArray();
                    layerName = "小型车位";
                    var sws = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity).ToArray();
                    layerName = "中型车位";
                    var mws = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity).ToArray();
                    layerName = "大型车位";
                    var lws = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity).ToArray();
                    layerName = "铰接车位";
                    var hws = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity).ToArray();
                    layerName = "子母车位";
                    var zws = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity).ToArray();

                    // Weighted count: micro ×0.7, small ×1, medium ×2, large ×2.5, articulated
                    // ×3.5 and 子母 ×1. For example, 2 micro, 3 small and 1 large give 1.4 + 3 + 2.5
                    // = 6.9, so the result can be fractional.
                    row["停车位（位数）"] = vws.Count() * 0.7 + sws.Count() + mws.Count() * 2 + lws.Count() * 2.5 + hws.Count() * 3.5 + zws.Count();

                    tbl.Rows.Add(row);
                }

                var rowlast = tbl.NewRow();
                rowlast["地下室层数"] = "合计";
                // Both totals sum over the basement rows only, taken before rowlast is added.
                rowlast["不计容面积[地下建筑面积]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["不计容面积[地下建筑面积]"].ToString()));
                rowlast["停车位（位数）"] = tbl.AsEnumerable().Sum(s => double.Parse(s["停车位（位数）"].ToString()));
                tbl.Rows.Add(rowlast);

                if (statfrm == null)
                {
                    statfrm = new StatFrm();
                    Application.ShowModelessDialog(statfrm);
                }
                statfrm.AddPageDb(tbl, BuildType.地下室);
            }
            catch (System.Exception ex)
            {
                CoutTool.Message(ex.ToString());
            }
        }
        [CommandMethod("btn_Other")]
        public static void btn_Other()
        {
            try
            {
                string str = CinTool.GetString("请输入楼号");
                if (str.Trim() == "")
                {
                    CoutTool.Message("楼号输入错误！已退出统计！");
                    return;
                }
                var nmaps = MapTKhelper.GetMapTKInfo("其他图框");
                var tbl = CommonTable.OtherTable();
                tbl.TableName = str;
                // One row per frame. The 其他建筑面积 area fills the total, breakdown and counted
                // columns alike, and 不计容面积 is 0.
                foreach (var mapAtt in nmaps)
                {
                    var row = tbl.NewRow();
                    List<Entity> ents;
                    row["名称"] = mapAtt.Floor;
                    string layerName = "其他建筑面积";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var area = StandardCheck.GetAllArea(ents);
                    layerName = "占地面积";
                    ents = SelectTool.SSAllGetByLayleAndWindow(layerName, mapAtt.Sentity);
                    var allarea = StandardCheck.GetAllArea(ents);
                    row["总建筑面积"] = area;
                    row["总建筑面积[其他建筑面积]"] = area;
                    row["占地面积"] = allarea;
                    row["计容面积"] = area;
                    row["不计容面积"] = 0;
                    tbl.Rows.Add(row);
                }

                var rowlast = tbl.NewRow();
                rowlast["名称"] = "合计";
                rowlast["总建筑面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["总建筑面积"].ToString()));
                rowlast["总建筑面积[其他建筑面积]"] = tbl.AsEnumerable().Sum(s => double.Parse(s["总建筑面积[其他建筑面积]"].ToString()));
                rowlast["占地面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["占地面积"].ToString()));
                rowlast["计容面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["计容面积"].ToString()));
                rowlast["不计容面积"] = tbl.AsEnumerable().Sum(s => double.Parse(s["不计容面积"].ToString()));
                tbl.Rows.Add(rowlast);

                if (statfrm == null)
                {
                    statfrm = new StatFrm();
                    Application.ShowModelessDialog(statfrm);
                }

                statfrm.AddPageDb(tbl, BuildType.其他);
            }
            catch (System.Exception ex)
            {
                CoutTool.Message(ex.ToString());
            }
        }
        [CommandMethod("btn_GNP")]
        public static void btn_GNP()
        {
            try
            {
                // The site summary has two rows: the first holds each column's unit, the second
                // its value.
                var tbl = CommonTable.GNPTable();
                var rowfirst = tbl.NewRow();
                rowfirst["项目"] = "计量单位";
                rowfirst["规划总用地"] = "M²";
                rowfirst["总建筑面积"] = "M²";
                rowfirst["计容建筑面积"] = "M²";
                rowfirst["计容建筑面积[住宅面积]"] = "M²";
                rowfirst["计容建筑面积[商业面积]"] = "M²";
                rowfirst["计容建筑面积[其他面积]"] = "M²";
                rowfirst["不计容面积"] = "M²";
                rowfirst["不计容面积[地下建筑面积]"] = "M²";
                rowfirst["不计容面积[公共开放]"] = "M²";
                rowfirst["不计容面积[其他面积]"] = "M²";
                rowfirst["容积率"] = "%";
                rowfirst["首层建筑占地面积"] = "M²";
                rowfirst["绿地率"] = "%";
                rowfirst["机动车总泊位"] = "个";
                rowfirst["机动车总泊位[地上停车位]"] = "个";
                rowfirst["机动车总泊位[地下停车位]"] = "个";
                tbl.Rows.Add(rowfirst);
                string layerName = "总-用地红线";
                // These site-wide selections read every entity on the layer in the drawing, not
                // inside a frame, and areas are summed by GetGNPAllArea rather than GetAllArea.
                var ents = SelectTool.SSAllGetByLayle(layerName);
                var allGNParea = StandardCheck.GetGNPAllArea(ents);
                layerName = "绿地率";
                ents = SelectTool.SSAllGetByLayle(layerName);
                var allGRarea = StandardCheck.GetGNPAllArea(ents);
                layerName = "微型车位";
                var vws = SelectTool.SSAllGetByLayle(layerName);
                layerName = "小型车位";
                var sws = SelectTool.SSAllGetByLayle(layerName);
                layerName = "中型车位";
                var mws = SelectTool.SSAllGetByLayle(layerName);
                layerName = "大型车位";
                var lws = SelectTool.SSAllGetByLayle(layerName);
                layerName = "铰接车位";
                var hws = SelectTool.SSAllGetByLayle(layerName);
                layerName = "子母车位";
                var zws = SelectTool.SSAllGetByLayle(layerName);

                var rowlast = tbl.NewRow();
                rowlast["项目"] = "数值";
                rowlast["规划总用地"] = allGNParea;
                // Apart from site area, green ratio and above-ground parking, the value cells are
                // written as the text "0".
                rowlast["总建筑面积"] = "0";
                rowlast["计容建筑面积"] = "0";
                rowlast["计容建筑面积[住宅面积]"] = "0";
                rowlast["计容建筑面积[商业面积]"] = "0";
                rowlast["计容建筑面积[其他面积]"] = "0";
                rowlast["不计容面积"] = "0";
                rowlast["不计容面积[地下建筑面积]"] = "0";
                rowlast["不计容面积[公共开放]"] = "0";
                rowlast["不计容面积[其他面积]"] = "0";
                rowlast["容积率"] = "0";
                rowlast["首层建筑占地面积"] = "0";
                // Green ratio is a percentage rounded to 3 decimals: 3,000 of green over 12,000 of
                // site gives 25. A site area of 0 makes the double division yield Infinity, or NaN
                // when the green area is also 0, rather than throwing.
                rowlast["绿地率"] = Math.Round(allGRarea / allGNParea * 100, 3);
                rowlast["机动车总泊位"] = "0";
                // Same weights as the basement count, applied to every space drawn in the whole
                // drawing.
                rowlast["机动车总泊位[地上停车位]"] = vws.Count() * 0.7 + sws.Count() + mws.Count() * 2 + lws.Count() * 2.5 + hws.Count() * 3.5 + zws.Count();
                rowlast["机动车总泊位[地下停车位]"] = "0";
                tbl.Rows.Add(rowlast);
                if (statfrm == null)
                {
                    statfrm = new StatFrm();
                    Application.ShowModelessDialog(statfrm);
                }
                // The summary table is loaded through InitGNP instead of being added as a page.
                statfrm.InitGNP(tbl);

            }
            catch (System.Exception ex)
            {
                CoutTool.Message(ex.ToString());
            }
        }
        #endregion

        [CommandMethod("btn_Hatch")]
        public static void btn_Hatch()
        {
            // The hatch standard supplies the layer names that limit the selection. An empty
            // result ends the command before the drawing-type prompt.
            var hatchStd = LayerHatchStandard.InitLayerHatchStandard;
            var layerNames = hatchStd.Select(s => s.LayerNmae);
            var ents = SelectTool.SSGetByLayles(layerNames.ToList());
            if (ents.Count <= 0)
                return;
            // Any answer other than "0" or "1" reaches the default branch and draws nothing.
            switch (CinTool.keywords("请指定图纸类型[总平面图(0)单体平面图(1)]<单体平面图(1)>",
                new string[] { "1", "0" }))
            {
                case "0":
                    // For a site plan the user enters the scale denominator. Zero or a negative
                    // value ends the command, so the division below never divides by 0; 500 gives
                    // 1000 / 500 = 2 as the first argument.
                    var zong = CinTool.Double("请输入总平面图图纸比例1");
                    if (zong <= 0)
                        return;
                    DrawAreaHatch.Drawing(ents, 1000 / zong, 1);
                    break;
                case "1":
                    // Single-building plans always use the fixed arguments 500 and 1000.
                    DrawAreaHatch.Drawing(ents, 500, 1000);
                    break;
                default:
                    break;
            }
        }

        [CommandMethod("btn_ClearHatch")]
        public static void btn_ClearHatch()
        {
            // All erasures run inside one transaction and take effect when Commit is reached at
            // the end of the loop.
            using (Transaction objTrans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                var hatchStd = LayerHatchStandard.InitLayerHatchStandard;
                var layerNames = hatchStd.Select(s => s.LayerNmae);
                foreach (var layerName in layerNames)
                {
                    // Hatches are looked up on a companion layer named after the source layer plus
                    // "_Hatch", e.g. 阳台计半 → 阳台计半_Hatch, so only hatch layers are cleared and the
                    // source outlines stay.
                    string hatchLayerName = layerName + "_Hatch";
                    var ents = SelectTool.SSAllGetByLayle(hatchLayerName);
                    foreach (var ent in ents)
                    {
                        ent.Erase();
                    }
                }
                objTrans.Commit();
            }
        }

        [CommandMethod("btn_HuxingYangtaiCorrelation")]
        public static void btn_HuxingYangtaiCorrelation()
        {
            try
            {
                // One unit-plan entity is picked first, then any number of balconies.
                var huxingent = SelectTool.Entsel("选择户型图实体");
                var yangtaient = SelectTool.SSGet("选择与该户型图关联的阳台图形");
                // The key is "户型" plus a GUID in "N" format (32 hex digits, no hyphens), so each
                // run creates a key no earlier link shares.
                string key = "户型" + System.Guid.NewGuid().ToString("N");
                List<ObjectId> objIds = new List<ObjectId>();
                // The same key is written as xdata on the unit entity and every balcony, and also
                // names a group holding all of them, with the unit entity first in objIds.
                XdataTool.SetXdata(huxingent.ObjectId, key);
                objIds.Add(huxingent.ObjectId);
                foreach (var ent in yangtaient)
                {
                    XdataTool.SetXdata(ent.ObjectId, key);
                    objIds.Add(ent.ObjectId);
                }
                DrawingTool.AddGroup(key, objIds.ToArray());
            }
            catch (System.Exception ex)
            {
                // Unlike the other commands, only the exception message is printed here, without
                // the stack.
                CoutTool.Message(ex.Message);
            }
        }
    }
}
