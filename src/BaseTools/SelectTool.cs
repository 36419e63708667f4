/*
 * Wraps AutoCAD Editor selection calls for the active document in static helpers that return what
 * was picked, mostly as opened Entity objects, and in a few cases as BlockReference, Line,
 * ObjectId or block definition ids. Each method reads the Database and Editor of the active
 * document, runs one selection, and only when the status is OK opens the returned ids in its own
 * short transaction, which it commits before returning. Selections are either interactive prompts
 * such as GetEntity and GetSelection, or run without a prompt: all, window, crossing, polygon,
 * fence, implied and last. Type filters come from FilterType arrays through DxfName as an "<or" …
 * "or>" group of DxfCode.Start tests, and other filters test layer names, block names or
 * coordinates. The methods share no state, and each call stands on its own.
 */
using System;
using System.Collections.Generic;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;   
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace BaseTools
{
    /// <summary>
    /// Holds only static methods and no fields, so every call looks up the active document again
    /// and no result depends on an earlier call.
    /// </summary>
    public class SelectTool
    {
        /// <summary>
        /// The filters below send each member through DxfName as the DXF type name: its name as
        /// ToString() spells it, except Curve, which is no DXF type name and stands for the list of
        /// the curve types. Renaming a member changes what the filter matches. New members must be
        /// spelled as the type name the filter should test.
        /// </summary>
        public enum FilterType
        {
            /// <summary>
            /// Curve is the first member and so has the value 0. A default FilterType, or a slot
            /// left unset in new FilterType[n], therefore selects the whole curve family through
            /// DxfName rather than nothing.
            /// </summary>
            Curve,//图形
            /// <summary>
            /// One DIMENSION test covers linear, aligned, radial, angular and ordinate dimensions,
            /// because they all share that DXF type name.
            /// </summary>
            Dimension,//标注
            /// <summary>
            /// Spelled in upper case while Insert and Line are mixed case. DxfName passes either
            /// form through unchanged, so the filter receives exactly the spelling written here.
            /// </summary>
            LWPOLYLINE,//轻量多线段
		    /// <summary>
		    /// INSERT is the DXF type name of block references. BlockTableRecordSSGet casts every
		    /// result to BlockReference, so the tps it receives is expected to hold this member
		    /// alone.
		    /// </summary>
		    Insert,// 块
		    Circle,// 圆
		    Line,// 线
		    Arc,//圆弧
		    Text,//单行文本
		    /// <summary>
		    /// Matches only multiline text; single-line text is the separate Text member, so
		    /// selecting all text needs both members in the array.
		    /// </summary>
		    Mtext,//多行文本
		    /// <summary>
		    /// POLYLINE covers the old-style 2D and 3D polylines only; lightweight polylines carry
		    /// the DXF name LWPOLYLINE and are matched by their own member.
		    /// </summary>
		    POLYLINE,// 多段线
            Point,//点
            /// <summary>
            /// No member is ever converted to an int in this class, and only the names reach the
            /// filters, so reordering members changes nothing here except which member is the
            /// default value.
            /// </summary>
            HATCH   //填充
        }

        /// <summary>
        /// The DXF type name that a filter tests for tp; for Curve, the comma list of the curve types.
        /// </summary>
        static string DxfName(FilterType tp)
        {
            // Example: DxfName(FilterType.Circle) returns "Circle". DxfName(FilterType.Curve)
            // returns eleven names joined by commas, which a Start test reads as alternatives, so
            // one Curve slot inside an "<or" group already matches any of the eleven types.
            return tp == FilterType.Curve ? "ARC,CIRCLE,ELLIPSE,LINE,LWPOLYLINE,POLYLINE,SPLINE,RAY,XLINE,LEADER,HELIX" : tp.ToString();
        }
        /// <summary>
        /// 单个选择
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static Entity Entsel(string message)
        {
            // If no drawing is open, MdiActiveDocument is null and this line throws before any
            // prompt appears; every method in the class begins with the same lookup.
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            // Stays null unless the prompt returns OK, so when the user cancels or the prompt ends
            // with any other status, the caller receives null and must check for it.
            Entity Ent = null;
            //PromptEntityResult-实体选择结果
            PromptEntityResult Per = ed.GetEntity(message);//得到实体选择提示
            if (Per.Status == PromptStatus.OK)
            {
                using (Transaction SsGetTrans = db.TransactionManager.StartTransaction())
                {
                    // Passing true for openErased lets an id whose object is already erased still
                    // open instead of throwing. The object is opened for read, so its properties
                    // can be read but not changed through this reference.
                    Ent = (Entity)SsGetTrans.GetObject(Per.ObjectId, OpenMode.ForRead, true);
                    // Nothing was modified, so Commit only ends the transaction. The using block
                    // still disposes it if GetObject throws first.
                    SsGetTrans.Commit();
                }
            }
            return Ent;
        }

        /// <summary>
        /// Works like Entsel(string) but calls GetNestedEntity, so a pick inside a block reference
        /// yields the nested entity itself rather than the block reference that contains it.
        /// </summary>
        public static Entity EntNsel(string message)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            //PromptEntityResult-实体选择结果
            PromptNestedEntityResult Per = ed.GetNestedEntity(message);//得到实体选择提示
            if (Per.Status == PromptStatus.OK)
            {
                using (Transaction SsGetTrans = db.TransactionManager.StartTransaction())
                {
                    // Opened for read with erased objects allowed, like the single-pick overload;
                    // the containers of the picked entity are not opened.
                    Ent = (Entity)SsGetTrans.GetObject(Per.ObjectId, OpenMode.ForRead, true);
                    SsGetTrans.Commit();
                }
            }
            return Ent;
        }

        /// <summary>
        /// optionsWord is the prompt, optionsMessage is shown when a pick is rejected, and tp with
        /// bo limits which classes may be picked. Example: typeof(Curve) with bo false accepts
        /// Line, Arc and Polyline, because subclasses pass when exactMatch is false.
        /// </summary>
        public static Entity Entsel(string optionsWord, string optionsMessage, string word, Type tp, bool bo)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            PromptEntityOptions Peo = new PromptEntityOptions(optionsWord);
            // SetRejectMessage has to run before AddAllowedClass; PromptEntityOptions refuses
            // allowed classes until a reject message exists, so these two lines must stay in this
            // order.
            Peo.SetRejectMessage(optionsMessage);
            // bo is the exactMatch flag. With true, only objects whose class is exactly tp are
            // accepted, so an abstract base class such as Curve would accept nothing.
            Peo.AddAllowedClass(tp, bo);
            //PromptEntityResult-实体选择结果
            PromptEntityResult Per = ed.GetEntity(Peo);//得到实体选择提示
            if (Per.Status == PromptStatus.OK)
            {
                using (Transaction Tra = db.TransactionManager.StartTransaction())
                {
                    // Opened for write, but it stays open only while a transaction that the caller
                    // started around this call is open; otherwise the caller reopens it by its id to
                    // modify it.
                    Ent = (Entity)Tra.GetObject(Per.ObjectId, OpenMode.ForWrite, true);
                    Tra.Commit();
                }
            }
            return Ent;
        }

        /// <summary>
        /// 用户选择选择
        /// </summary>
        /// <returns>选择列表</returns>
        public static List<Entity> SSGet()
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            // The list starts empty and is returned as is when the status is not OK, so a cancel
            // gives an empty list, never null.
            List<Entity> selectEntity = new List<Entity>();
            Entity Ent = null;

            // Without options, GetSelection shows the default select-objects prompt and accepts
            // every selection mode the user types.
            PromptSelectionResult Pmss = ed.GetSelection();
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    // Ids come back in the order the selection set holds them, and the list keeps
                    // that order.
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        // GetSelection can return entities on locked layers. For such an entity,
                        // opening for write makes GetObject throw, which leaves the loop, disposes
                        // the transaction without Commit, and passes the exception to the caller
                        // instead of a list.
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }

        /// <summary>
        /// 用户选择选择
        /// </summary>
        /// <param name="message">提示信息</param>
        /// <returns>选择列表</returns>
        public static List<Entity> SSGet(string message)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            List<Entity> selectEntity = new List<Entity>();
            Entity Ent = null;
            // The options object is needed only to carry a custom prompt; every other option keeps
            // its default.
            PromptSelectionOptions pmso = new PromptSelectionOptions();
            // MessageForAdding replaces only the prompt shown while adding objects; the prompt for
            // removing objects keeps its default text.
            pmso.MessageForAdding = message;

            PromptSelectionResult Pmss = ed.GetSelection(pmso);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        /// 用户选择选择
        /// </summary>
        /// <param name="tps">选择类型</param>
        /// <returns>选择列表</returns>
        public static List<Entity> SSGet(FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            List<Entity> selectEntity = new List<Entity>();
            // The array holds two slots beyond tps. Example: {Circle, Line} gives four entries,
            // "<or", Start "Circle", Start "Line" and "or>". A null tps throws here, and an empty
            // tps leaves only the two operators with no type test between them.
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            // The closing operator goes in before the loop because its index, tps.Length + 1, is
            // fixed; the loop fills only indices 1 to tps.Length.
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                // DxfCode.Start is the object type name test. Each enum member goes in as DxfName
                // spells it.
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }

            SelectionFilter SSF = new SelectionFilter(Tvs);
            // The filter is applied as the user picks, so objects of other types are simply not
            // added to the set and the user receives no rejection message.
            PromptSelectionResult Pmss = ed.GetSelection(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        /// 用户选择多个或single块参照
        /// </summary>
        /// <param name="tps">选择类型</param>
        /// <returns>选择列表</returns>
        public static ObjectIdCollection BlockTableRecordSSGet(FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            // Holds one block definition id per selected reference and nothing removes duplicates,
            // so three references to the same block give the same id three times.
            ObjectIdCollection selectEntity = new ObjectIdCollection();
            // Default options, passed only because this GetSelection overload takes options
            // together with a filter.
            PromptSelectionOptions Pmso = new PromptSelectionOptions();
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }
            SelectionFilter SSF = new SelectionFilter(Tvs);
            // Filters with the same "<or" group as SSGet(FilterType[]) while the user picks.
            PromptSelectionResult Pmss = ed.GetSelection(Pmso, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        // A direct cast, so the id of any entity other than a block reference
                        // throws InvalidCastException and ends the method. That is why tps must
                        // restrict the selection to Insert.
                        BlockReference ent = (BlockReference)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        // BlockTableRecord gives the definition that the reference displays. For a
                        // dynamic block whose properties were changed, that is an anonymous
                        // definition, not the one with the block's visible name.
                        if (ent != null)
                            selectEntity.Add(ent.BlockTableRecord);

                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///选择所有
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetAll()
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            List<Entity> selectEntity = new List<Entity>();
            Entity Ent = null;
            // SelectAll takes objects from the whole drawing without prompting the user. It does
            // not depend on what is visible on screen. It also takes entities on locked layers, so
            // they are opened for read, as opening them for write would throw.
            PromptSelectionResult Pmss = ed.SelectAll();
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        // as returns null for an object that is not an Entity, and the check below
                        // drops it instead of throwing.
                        Ent = selectTrans.GetObject(Id, OpenMode.ForRead, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///选择所有
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetAll(FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }
            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<Entity> selectEntity = new List<Entity>();
            // Runs the same "<or" type group as SSGet(FilterType[]), but over the whole drawing
            // with no user prompt.
            PromptSelectionResult Pmss = ed.SelectAll(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForRead, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }

        /// <summary>
        ///交叉多边形选择
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetCrossingPolygon(Point3dCollection pc)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database; 
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor; 
            Entity Ent = null;
            List<Entity> selectEntity = new List<Entity>();
            // Takes objects inside the polygon or crossing its edges; the last point is joined
            // back to the first. The test runs on what is currently displayed, so objects outside
            // the visible view are not found.
            PromptSelectionResult Pmss = ed.SelectCrossingPolygon(pc);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///交叉多边形选择
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetCrossingPolygon(Point3dCollection pc, FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }
            SelectionFilter SSF = new SelectionFilter(Tvs);

            List<Entity> selectEntity = new List<Entity>();
            // Same polygon test as the unfiltered overload, with the "<or" type group also
            // required.
            PromptSelectionResult Pmss = ed.SelectCrossingPolygon(pc, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///选择框多边形选择
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetPolygon(Point3dCollection pc)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            List<Entity> selectEntity = new List<Entity>();
            // Window polygon: only objects lying wholly inside the closed polygon pc are taken,
            // and objects that touch or cross its edge are left out.
            PromptSelectionResult Pmss = ed.SelectWindowPolygon(pc);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///选择框多边形选择
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetPolygon(Point3dCollection pc, FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }

            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<Entity> selectEntity = new List<Entity>();
            // Same whole-inside test as the unfiltered overload, limited to the listed types.
            PromptSelectionResult Pmss = ed.SelectWindowPolygon(pc, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }


        /// <summary>
        ///窗口选择--左下角──右上角
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetWindow(Point3d pt1, Point3d pt2)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database; 
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor; 
            Entity Ent = null;
            List<Entity> selectEntity = new List<Entity>();
            // Takes only objects lying wholly inside the rectangle with corners pt1 and pt2; an
            // object that crosses an edge is left out. Like the other window and polygon modes, it
            // sees only what is on screen.
            PromptSelectionResult Pmss = ed.SelectWindow(pt1, pt2);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///窗口选择--左下角──右上角
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetWindow(Point3d pt1, Point3d pt2, FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }

            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<Entity> selectEntity = new List<Entity>();
            // Same window rule, with the "<or" type group also required.
            PromptSelectionResult Pmss = ed.SelectWindow(pt1, pt2, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///窗口选择--左下角││右上角
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetCrossingWindow(Point3d pt1, Point3d pt2)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            List<Entity> selectEntity = new List<Entity>();
            // Crossing window: objects inside the rectangle or crossing any of its edges are
            // taken, so this returns at least what SSGetWindow would for the same corners.
            PromptSelectionResult Pmss = ed.SelectCrossingWindow(pt1, pt2);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///窗口选择--左下角││右上角
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetCrossingWindow(Point3d pt1, Point3d pt2, FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }

            SelectionFilter SSF = new SelectionFilter(Tvs);

            List<Entity> selectEntity = new List<Entity>();
            // Crossing window restricted to the listed types.
            PromptSelectionResult Pmss = ed.SelectCrossingWindow(pt1, pt2, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///当前已选中的实体(PickFirst)
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetImplied()
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            List<Entity> selectEntity = new List<Entity>();
            // Returns the objects that were already selected when the command started. A command
            // that does not declare CommandFlags.UsePickSet sees that set cleared, so the status
            // is not OK and the list comes back empty.
            PromptSelectionResult Pmss = ed.SelectImplied();
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///多点围栏选择
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetFence(Point3dCollection pts)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database; 
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            List<Entity> selectEntity = new List<Entity>();
            // The fence is an open path through pts in their order. Example: points A, B, C test
            // segments AB and BC but not CA, and every object crossed by either segment is taken.
            PromptSelectionResult Pmss = ed.SelectFence(pts);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        ///多点围栏选择
        /// </summary>
        /// <returns>实体</returns>
        public static List<Entity> SSGetFence(Point3dCollection pts, FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }

            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<Entity> selectEntity = new List<Entity>();
            // Same open fence, limited to the listed types.
            PromptSelectionResult Pmss = ed.SelectFence(pts, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        /// 特定图层所有实体选择
        /// </summary>
        /// <param name="LayerName">图层名称</param>
        /// <returns></returns>
        public static List<Entity> SSAllGetByLayle(string LayerName)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[1];
            // Layer names in a filter are matched as wildcard patterns, ignoring case. Example:
            // "WALL*" takes every layer starting with WALL, and "A,B" takes both layer A and layer
            // B.
            Tvs[0] = new TypedValue((int)DxfCode.LayerName, LayerName);
            SelectionFilter SSF = new SelectionFilter(Tvs);

            List<Entity> selectEntity = new List<Entity>();
            // SelectAll looks through the whole drawing, so every entity on the layer is returned
            // without prompting.
            PromptSelectionResult Pmss = ed.SelectAll(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        /// 根据多图层，选择其下所有实体
        /// </summary>
        /// <param name="LayerNames">多图层</param>
        /// <returns></returns>
        public static List<Entity> SSGetByLayles(List<string>LayerNames)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            Entity Ent = null;
            // Example: {"A","B"} gives four entries, "<or", LayerName "A", LayerName "B" and
            // "or>". A null list throws here, and an empty list leaves only the two operators.
            TypedValue[] Tvs = new TypedValue[LayerNames.Count+2];
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            for (int i = 0; i < LayerNames.Count; i++)
            {
                Tvs[i+1] = new TypedValue((int)DxfCode.LayerName, LayerNames[i]);
            }
            Tvs[LayerNames.Count + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            SelectionFilter SSF = new SelectionFilter(Tvs);

            List<Entity> selectEntity = new List<Entity>();

            // GetSelection prompts the user, and the layer group limits what the user's picks can
            // add.
            PromptSelectionResult Pmss = ed.GetSelection(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        /// 特定图层，范围所有块实体选择
        /// </summary>
        /// <param name="LayerName">图层名称</param>
        /// <param name="blk">块</param>
        /// <returns></returns>
        public static List<Entity> SSAllGetByLayleAndWindow(string LayerName, Entity blk)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            // The window is taken from blk's bounding box. GeometricExtents gives the minimum and
            // maximum corners of that box.
            Extents3d ext = blk.GeometricExtents;
            Point3d pt1 = new Point3d(ext.MinPoint.X, ext.MinPoint.Y, 0);
            // Z is set to 0 on both corners. Example: extents from (1,2,5) to (4,6,5) give corners
            // (1,2,0) and (4,6,0).
            Point3d pt2 = new Point3d(ext.MaxPoint.X, ext.MaxPoint.Y, 0);
            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[1];
            // The filter tests only the layer, so entities of any type on LayerName are taken.
            Tvs[0] = new TypedValue((int)DxfCode.LayerName, LayerName);
            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<Entity> selectEntity = new List<Entity>();
            // Crossing also takes objects that cross the box edge, and blk lies in its own box, so
            // blk is among the results whenever it sits on LayerName.
            PromptSelectionResult Pmss = ed.SelectCrossingWindow(pt1, pt2, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        /// 特定图层，特定块名块实体选择
        /// </summary>
        /// <param name="LayerName">图层名称</param>
        /// <param name="blkName">块名</param>
        /// <param name="blk">块</param>
        /// <returns></returns>
        public static List<Entity> SSAllGetByLayleAndBlkName(string LayerName, string blkName, Entity blk)
        {

            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Extents3d ext = blk.GeometricExtents;
            Point3d pt1 = new Point3d(ext.MinPoint.X, ext.MinPoint.Y, 0);
            Point3d pt2 = new Point3d(ext.MaxPoint.X, ext.MaxPoint.Y, 0);
            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[3];
            Tvs[0] = new TypedValue((int)DxfCode.LayerName, LayerName);
            // Entries outside an operator group must all match, so layer, type and block name here
            // are required together.
            Tvs[1] = new TypedValue((int)DxfCode.Start, "Insert");
            // The appended star turns blkName into a prefix pattern. Example: "Door" matches Door,
            // Door2 and DoorLeft. Wildcard characters such as # @ ? * inside blkName also act as
            // patterns.
            Tvs[2] = new TypedValue((int)DxfCode.BlockName, blkName + "*");
            SelectionFilter SSF = new SelectionFilter(Tvs);

            List<Entity> selectEntity = new List<Entity>();
            // Unlike SSAllGetByLayleAndWindow, this uses a window, so a reference must lie wholly
            // inside blk's extents to be taken.
            PromptSelectionResult Pmss = ed.SelectWindow(pt1, pt2, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        /// 特定图层，特定块名块实体选择
        /// </summary>
        /// <param name="LayerName">图层名称</param>
        /// <param name="blkName">块名</param>
        /// <returns></returns>
        public static List<Entity> SSAllGetByLayleAndBlkName(string LayerName, string blkName)
        {

            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[3];
            Tvs[0] = new TypedValue((int)DxfCode.LayerName, LayerName);
            Tvs[1] = new TypedValue((int)DxfCode.Start, "Insert");
            Tvs[2] = new TypedValue((int)DxfCode.BlockName, blkName + "*");
            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<Entity> selectEntity = new List<Entity>();
            // Runs the same three-part filter over the whole drawing, so no extents or window
            // limit the result.
            PromptSelectionResult Pmss = ed.SelectAll(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        // Opened for read, unlike the windowed overload, so these references
                        // cannot be modified without opening them again for write.
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForRead, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>    
        /// 由图层选择    
        /// </summary>   
        /// <param name="LayerName">图层名称</param>
        /// <returns></returns>    
        public static List<Entity> SSGetByLayle(string LayerName)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[1];
            Tvs[0] = new TypedValue((int)DxfCode.LayerName, LayerName);
            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<Entity> selectEntity = new List<Entity>();
            // Prompts the user, and only objects on LayerName can be added to the set.
            PromptSelectionResult Pmss = ed.GetSelection(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = (Entity)selectTrans.GetObject(Id, OpenMode.ForWrite, true);
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>    
        /// 由图层选择返回ID    
        /// </summary>   
        /// <param name="LayerName">图层名称</param>
        /// <returns></returns>    
        public static ObjectId[] SSGetByLayleIDs(string LayerName)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            TypedValue[] Tvs = new TypedValue[1];
            Tvs[0] = new TypedValue((int)DxfCode.LayerName, LayerName);
            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<ObjectId> selectEntityIDs = new List<ObjectId>();
            // Starts as an empty array, so a selection without OK status returns an empty array,
            // not null.
            ObjectId[] ids = selectEntityIDs.ToArray();
            PromptSelectionResult Pmss = ed.SelectAll(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    // GetObjectIds returns the ids without opening any object; callers open them
                    // themselves, unlike the methods that return Entity.
                    ids = Pmss.Value.GetObjectIds();
                    selectTrans.Commit();
                }
            }
            return ids;
        }
        /// <summary>
        /// 按直线选择特定实体
        /// </summary>
        /// <param name="line">直线</param>
        /// <returns>实体</returns>
        public static List<Entity> SSGetByLine( Line line)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            List<Entity> selectEntity = new List<Entity>();
            Point3dCollection pc = new Point3dCollection();
            // Only the line's two end points are used, so the fence follows the line exactly as a
            // single segment.
            pc.Add(line.StartPoint);
            pc.Add(line.EndPoint);
            // Fence with two points: any visible object crossing the segment from StartPoint to
            // EndPoint is taken.
            PromptSelectionResult Pmss = ed.SelectFence(pc);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }
        /// <summary>
        /// 按直线选择特定实体
        /// </summary>
        /// <param name="line">直线</param>
        /// <param name="tps">选择类型</param>
        /// <returns>实体</returns>
        public static List<Entity> SSGetByLine( Line line, FilterType[] tps)
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            TypedValue[] Tvs = new TypedValue[tps.Length + 2];//动态字串
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<or");
            Tvs[tps.Length + 1] = new TypedValue((int)DxfCode.Operator, "or>");
            for (int i = 0; i < tps.Length; i++)
            {
                Tvs[i + 1] = new TypedValue((int)DxfCode.Start, DxfName(tps[i]));
            }

            SelectionFilter SSF = new SelectionFilter(Tvs);
            List<Entity> selectEntity = new List<Entity>();
            Point3dCollection pc = new Point3dCollection();
            pc.Add(line.StartPoint);
            pc.Add(line.EndPoint);
            // Same single-segment fence, limited to the listed types.
            PromptSelectionResult Pmss = ed.SelectFence(pc, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                        if (Ent != null)
                            selectEntity.Add(Ent);
                    }
                    selectTrans.Commit();
                }
            }
            return selectEntity;
        }

        /// <summary>
        ///由Point拾取所有包含点的块 
        /// </summary>
        /// <param name="y_pt"></param>
        /// <returns></returns>
        public static List<BlockReference> PointGetPoints(Point3d y_pt, String y_LayerName)
        {
            //获取全局数据
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            //创建返回对象
            List<BlockReference> BRList = new List<BlockReference>();

            //创建过滤器
            TypedValue[] Tvs = new TypedValue[5];
            // An explicit AND group; entries at the top level would already have to match
            // together, so the group is equivalent to listing them bare.
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<AND");
            Tvs[1] = new TypedValue((int)DxfCode.Start, "Insert");
            // For an INSERT, the coordinates group is the insertion point, compared for exact
            // equality. Example: a reference inserted at (10,20,0) matches y_pt (10,20,0) but not
            // (10.0001,20,0).
            Tvs[2] = new TypedValue((int)DxfCode.Coordinates, y_pt);
            Tvs[3] = new TypedValue((int)DxfCode.LayerName, y_LayerName);
            Tvs[4] = new TypedValue((int)DxfCode.Operator, "AND>");

            SelectionFilter SSF = new SelectionFilter(Tvs);

            PromptSelectionResult Pmss = ed.SelectAll(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId Id in Pmss.Value.GetObjectIds())
                    {
                        // openErased is omitted, so erased objects are not opened, and as drops
                        // any id that is not a block reference.
                        BlockReference ent = selectTrans.GetObject(Id, OpenMode.ForRead) as BlockReference;
                        if (ent != null)
                            BRList.Add(ent);
                    }
                    selectTrans.Commit();
                }
            }
            return BRList;
        }
     
        /// <summary>
        ///由Point拾取所有包含点的线 
        /// </summary>
        /// <param name="y_pt"></param>
        /// <returns></returns>
        public static List<Line> PointGetLines(Point3d pt, String y_LayerName)
        {
            //获取全局数据
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            //创建返回对象
            List<Line>nLine = new List<Line>();

            //创建过滤器
            TypedValue[] Tvs = new TypedValue[4];
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<AND");
            // Only Line entities pass, so polylines and arcs through the point are not returned.
            Tvs[1] = new TypedValue((int)DxfCode.Start, "Line");
            Tvs[2] = new TypedValue((int)DxfCode.LayerName, y_LayerName);
            Tvs[3] = new TypedValue((int)DxfCode.Operator, "AND>");
         
            SelectionFilter SSF = new SelectionFilter(Tvs);
            // 0.001 is passed with pt to GeometryAlgorithmFunc to build the polygon used for the
            // crossing test.
            Point3dCollection pc = GeometryAlgorithmFunc.PointTOPointcollection(pt,0.001);

            // The crossing test runs against the screen, so lines touching pt must be visible in
            // the current view to be found.
            PromptSelectionResult Pmss = ed.SelectCrossingPolygon(pc, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId Id in Pmss.Value.GetObjectIds())
                    {
                        Line ent = selectTrans.GetObject(Id, OpenMode.ForRead) as Line;
                        if (ent != null)
                            nLine.Add(ent);
                    }
                    selectTrans.Commit();
                }
            }
            return nLine;
        }

        /// <summary>
        ///由Point拾取所有插入点在该点的块 
        /// </summary>
        /// <param name="y_pt"></param>
        /// <returns></returns>
        public static List<BlockReference> PointGetPoints(Point3d y_pt)
        {
            //获取全局数据
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            //创建返回对象
            List<BlockReference> BRList = new List<BlockReference>();

            //创建过滤器
            TypedValue[] Tvs = new TypedValue[4];
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<AND");
            Tvs[1] = new TypedValue((int)DxfCode.Start, "Insert");
            // The same insertion-point match as the layer overload, but without a layer test, so
            // references on any layer are returned.
            Tvs[2] = new TypedValue((int)DxfCode.Coordinates, y_pt);
            Tvs[3] = new TypedValue((int)DxfCode.Operator, "AND>");

            SelectionFilter SSF = new SelectionFilter(Tvs);

            PromptSelectionResult Pmss = ed.SelectAll(SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId Id in Pmss.Value.GetObjectIds())
                    {
                        BlockReference ent = selectTrans.GetObject(Id, OpenMode.ForRead) as BlockReference;
                        if (ent != null)
                            BRList.Add(ent);
                    }
                    selectTrans.Commit();
                }
            }
            return BRList;
        }

        /// <summary>
        ///由Point拾取所有经过该点的线 
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static List<Line> PointGetLines(Point3d pt)
        {
            //获取全局数据
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;

            //创建返回对象
            List<Line> nLine = new List<Line>();

            //创建过滤器
            TypedValue[] Tvs = new TypedValue[3];
            Tvs[0] = new TypedValue((int)DxfCode.Operator, "<AND");
            Tvs[1] = new TypedValue((int)DxfCode.Start, "Line");
            Tvs[2] = new TypedValue((int)DxfCode.Operator, "AND>");

            SelectionFilter SSF = new SelectionFilter(Tvs);

            // Both corners are pt, so the crossing window shrinks to a single point; unlike the
            // layer overload, no small polygon is built around it.
            PromptSelectionResult Pmss = ed.SelectCrossingWindow(pt, pt, SSF);
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId Id in Pmss.Value.GetObjectIds())
                    {
                        Line ent = selectTrans.GetObject(Id, OpenMode.ForRead) as Line;
                        if (ent != null)
                            nLine.Add(ent);
                    }
                    selectTrans.Commit();
                }
            }
            return nLine;
        }

        /// <summary>    
        /// 从最后一个实体集中选择一次(SelectLast)    
        /// </summary>   
        /// <returns></returns>    
        public static Entity SSGetLast()
        {
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            Entity Ent = null;
            // SelectLast returns the most recently added entity that is visible.
            PromptSelectionResult Pmss = ed.SelectLast();
            if (Pmss.Status == PromptStatus.OK)
            {
                using (Transaction selectTrans = db.TransactionManager.StartTransaction())
                {
                    SelectionSet SS = Pmss.Value;
                    // Ent is overwritten on each pass, so if the set ever held several ids, only
                    // the entity of the last one would be returned.
                    foreach (ObjectId Id in SS.GetObjectIds())
                    {
                        // Opened for write with erased objects allowed; as leaves Ent null for
                        // anything that is not an Entity.
                        Ent = selectTrans.GetObject(Id, OpenMode.ForWrite, true) as Entity;
                    }
                    selectTrans.Commit();
                }
            }
            return Ent;
        }
    }
}
