/*
 * Wraps common layer chores on the current drawing: finding a layer record, creating layers with a
 * colour, plot flag or lineweight, erasing layers or the entities on them, switching layers on and
 * off, and reading layer colours. Most methods open their own transaction, read or change the
 * layer table or block table inside it, and commit before returning. Some use
 * HostApplicationServices.WorkingDatabase and others the active document's database, so they act
 * on the same drawing only while the working database is the active one. The compound helpers,
 * such as KeepLayerExsitAndEmpty and KeepLayerExsitAndColor, are built from the simpler calls in a
 * fixed order. Several lookups handle a name whose table entry is erased by scanning the table for
 * a live record of the same name.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using Acap = Autodesk.AutoCAD.ApplicationServices.Application;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using ApplicationServices = Autodesk.AutoCAD.ApplicationServices;
using Color = Autodesk.AutoCAD.Colors.Color;
using Exception = System.Exception;

namespace BaseTools
{
    /// <summary>
    /// Holds no fields; every method is static and reads the drawing afresh on each call, so
    /// results reflect the database at that moment.
    /// </summary>
    public class LayerTool
    {
        /// <summary>
        /// 得到CAD专用图层信息，专门只针对实体操作
        /// </summary>
        /// <param name="name">图层名</param>
        /// <returns></returns>
        public static LayerTableRecord GetLayer(string name)
        {
            // Stays null until a record is found; a blank record is made only for a missing layer.
            LayerTableRecord layer = null;
            //获取本地数据库
            using (Transaction tran = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable layerTable = (LayerTable)tran.GetObject(HostApplicationServices.WorkingDatabase.LayerTableId, OpenMode.ForRead);
                // An absent name leaves layer null, so the caller gets a blank record not in any
                // database. A found record comes from a transaction that is committed before the
                // method returns, so callers that read it further reopen it by its ObjectId.
                if (layerTable.Has(name))
                {
                    //获取图层表中图层的Objectid对象
                    ObjectId id = layerTable[name];
                    //判断图层是否被删除
                    if (id.IsErased)
                    {
                        //遍历图层表
                        foreach (ObjectId i in layerTable)
                        {
                            //打开图层表
                            LayerTableRecord layer1 = tran.GetObject(i, OpenMode.ForRead) as LayerTableRecord;
                            // Case-sensitive comparison: "Wall" does not match a record named
                            // "WALL" in this scan.
                            if (layer1.Name == name)
                            {
                                //得到需要的图层信息
                                layer = layer1;
                                // The first match ends the scan; if nothing matches, layer stays
                                // null and the blank record is returned.
                                break;
                            }
                        }
                    }
                    else
                    {
                        //得到需要的图层信息
                        layer = tran.GetObject(id, OpenMode.ForRead) as LayerTableRecord;
                    }
                }
                //提交事务
                tran.Commit();
            }
            //返回图层专用实体
            return layer ?? new LayerTableRecord();
        }

        //得到图层名列表
        public static List<string> GetAllLayerNames()
        {
            // Names are collected in the order the layer table enumerates them.
            List<string> s = new List<string>();
            // Uses the active document's database, not HostApplicationServices.WorkingDatabase as
            // GetLayer does.
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // The table and each record are opened for write although only names are read.
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                foreach (ObjectId layerId in lt)
                {
                    // Each record is opened through the same transaction, so all stay open until
                    // the commit below.
                    LayerTableRecord ltr = tr.GetObject(layerId, OpenMode.ForWrite) as LayerTableRecord;
                    // The name is copied into the list, so the strings remain usable after the
                    // records close.
                    s.Add(ltr.Name);
                }
                // Committing ends the transaction; the returned list holds plain strings with no
                // link to the records.
                tr.Commit();
            }
            // Holds at least layer "0" for any drawing, since that layer cannot be removed.
            return s;

        }
        /// <summary>
        /// 添加图层名方法,默认颜色
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <returns></returns>
        public static ObjectId AddLayer(string layerName)
        {
            //创建图层id
            ObjectId addLayerId = ObjectId.Null;
            //获取当前数据库
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            //启动事务
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                // A new record is built only when the name is free; an existing layer is returned
                // as it is.
                if (!lt.Has(layerName))
                {
                    //打开图层信息
                    LayerTableRecord ltr = new LayerTableRecord();
                    //添加图层的名称
                    ltr.Name = layerName;
                    //获取生成图层表的objectid
                    addLayerId = lt.Add(ltr);
                    //将新建图层添加到事务
                    tr.AddNewlyCreatedDBObject(ltr, true);

                }
                else
                {
                    // An existing layer's id is returned unchanged; this overload sets no
                    // properties, so nothing on that layer is touched.
                    addLayerId = lt[layerName];
                }
                //提交事务
                tr.Commit();
            }
            // Both branches assign an id, so ObjectId.Null is returned only if an exception is
            // thrown before them.
            return addLayerId;

        }
        /// <summary>
        /// 添加图层名方法
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <param name="colorIndex">图层颜色,0到7</param>
        /// <returns></returns>
        public static ObjectId AddLayer(string layerName, short colorIndex)
        {

            //得到颜色索引号
            short n = (short)(colorIndex % 256);
            //创建图层id
            ObjectId addLayerId = ObjectId.Null;
            //获取当前数据库
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            //启动事务
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                // The colour below is applied only to a newly created layer; calling with an
                // existing name and colour 3 leaves that layer's current colour in place.
                if (!lt.Has(layerName))
                {
                    //打开图层信息
                    LayerTableRecord ltr = new LayerTableRecord();
                    //添加图层的名称
                    ltr.Name = layerName;
                    //设置默认层的颜色
                    ltr.Color = Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByColor, colorIndex);
                    //获取生成图层表的objectid
                    addLayerId = lt.Add(ltr);
                    //将新建图层添加到事务
                    tr.AddNewlyCreatedDBObject(ltr, true);

                }
                else
                {
                    // No colour change on this path; the existing layer's id is returned as found.
                    addLayerId = lt[layerName];
                }
                //提交事务
                tr.Commit();
            }
            // The id is returned whether the layer was created or found, so callers cannot tell
            // the two cases apart from the result.
            return addLayerId;
        }

        /// <summary>
        /// 添加图层名方法
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <param name="colorIndex">图层颜色，0到7</param>
        /// <param name="ispolt">bool类型，true：输出；false:不输出</param>
        /// <returns></returns>
        public static ObjectId AddLayer(string layerName, short colorIndex, bool ispolt)
        {
            //得到颜色索引号
            short n = (short)(colorIndex % 256);
            //创建图层id
            ObjectId addLayerId = ObjectId.Null;
            //获取当前数据库
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            //启动事务
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                // Colour and plot flag are set only on creation, before Add, so the record enters
                // the table fully configured.
                if (!lt.Has(layerName))
                {
                    //打开图层信息
                    LayerTableRecord ltr = new LayerTableRecord();
                    //添加图层的名称
                    ltr.Name = layerName;
                    //设置默认层的颜色
                    ltr.Color = Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByColor, colorIndex);
                    //设置是否输出
                    ltr.IsPlottable = ispolt;
                    //获取生成图层表的objectid
                    addLayerId = lt.Add(ltr);
                    //将新建图层添加到事务
                    tr.AddNewlyCreatedDBObject(ltr, true);

                }
                else
                {
                    // An existing layer keeps its own colour and plot setting; neither argument is
                    // applied here.
                    addLayerId = lt[layerName];
                }
                //提交事务
                tr.Commit();
            }
            // KeepLayerExsitAndColor uses this overload with ispolt true when it has to create a
            // layer.
            return addLayerId;

        }
        /// <summary>
        /// 添加图层名方法
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <param name="y_R">图层的R值，范围为0到255</param>
        /// <param name="y_G">图层的G值，范围为0到255</param>
        /// <param name="y_B">图层的B值，范围为0到255</param>
        /// <returns></returns>

        public static ObjectId AddLayer(string layerName, int y_R, int y_G, int y_B)
        {
            //创建图层id
            ObjectId addLayerId = ObjectId.Null;
            //获取当前数据库
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            //启动事务
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                // System.Drawing.Color.FromArgb throws ArgumentException for any component outside
                // 0–255, e.g. (300, 0, 0); that happens before Add, so the exception leaves the
                // using block and the uncommitted transaction is discarded with no layer added.
                if (!lt.Has(layerName))
                {
                    //打开图层信息
                    LayerTableRecord ltr = new LayerTableRecord();
                    //添加图层的名称
                    ltr.Name = layerName;
                    //设置默认层的颜色
                    ltr.Color = Color.FromColor(System.Drawing.Color.FromArgb(y_R, y_G, y_B));
                    //获取生成图层表的objectid
                    addLayerId = lt.Add(ltr);
                    //将新建图层添加到事务
                    tr.AddNewlyCreatedDBObject(ltr, true);

                }
                else
                {
                    // RGB values are ignored for an existing layer.
                    addLayerId = lt[layerName];
                }
                //提交事务
                tr.Commit();
            }
            // The id is returned whether the layer was created or already existed.
            return addLayerId;
        }
        /// <summary>
        /// 添加图层名方法
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <param name="y_R">图层的R值，范围为0到255</param>
        /// <param name="y_G">图层的G值，范围为0到255</param>
        /// <param name="y_B">图层的B值，范围为0到255</param>
        /// <param name="weigth">线宽</param>
        /// <returns></returns>
        public static ObjectId AddLayer(string layerName, int y_R, int y_G, int y_B, LineWeight weigth)
        {
            //创建图层id
            ObjectId addLayerId = ObjectId.Null;
            //获取当前数据库
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            //启动事务
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                // Like the RGB overload, but the lineweight is also set on creation.
                if (!lt.Has(layerName))
                {
                    //打开图层信息
                    LayerTableRecord ltr = new LayerTableRecord();
                    //添加图层的名称
                    ltr.Name = layerName;
                    // Set before the record is added to the table; an existing layer keeps its
                    // lineweight.
                    ltr.LineWeight = weigth;
                    //设置默认层的颜色
                    ltr.Color = Color.FromColor(System.Drawing.Color.FromArgb(y_R, y_G, y_B));
                    //获取生成图层表的objectid
                    addLayerId = lt.Add(ltr);
                    //将新建图层添加到事务
                    tr.AddNewlyCreatedDBObject(ltr, true);

                }
                else
                {
                    // Neither colour nor lineweight is applied to an existing layer.
                    addLayerId = lt[layerName];
                }
                //提交事务
                tr.Commit();
            }
            // As in the other overloads, an existing layer's id comes back unchanged.
            return addLayerId;
        }
        /// <summary>
        /// 移除图层
        /// </summary>
        /// <param name="layerName">图层名</param>
        public static void RemoveLayer(string layerName)
        {
            //启动事务
            using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = (LayerTable)tr.GetObject(HostApplicationServices.WorkingDatabase.LayerTableId, OpenMode.ForWrite);
                // Clayer holds the id of the current layer; its name is needed for the comparison
                // below.
                LayerTableRecord currentLayer = (LayerTableRecord)tr.GetObject(HostApplicationServices.WorkingDatabase.Clayer, OpenMode.ForRead);
                // Comparison is case-insensitive: asking to remove "walls" while "WALLS" is
                // current prints the message and removes nothing.
                if (currentLayer.Name.ToLower() == layerName.ToLower()) Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n不能删除当前层");
                else
                {
                    // Assigned only inside the Has branch below.
                    LayerTableRecord ltr;
                    // Each refusal or success path still reaches the commit at the end of the
                    // using block.
                    if (lt.Has(layerName))
                    {
                        // The third argument asks GetObject to open the record even if it is
                        // erased, so the erased check below can report it instead of failing.
                        ltr = tr.GetObject(lt[layerName], OpenMode.ForWrite, true) as LayerTableRecord;
                        // An erased record is only reported; nothing else happens.
                        if (ltr.IsErased) Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n此层已经被删除");
                        else
                        {
                            // Purge takes a collection and removes from it every id that is still
                            // referenced, so after the call the collection tells whether the layer
                            // is in use.
                            ObjectIdCollection idrf = new ObjectIdCollection();
                            idrf.Add(ltr.ObjectId);
                            // Purge itself erases nothing; it only filters the collection.
                            HostApplicationServices.WorkingDatabase.Purge(idrf);
                            // An empty collection means the layer is still referenced (e.g.
                            // entities sit on it), so only a message is printed; otherwise the
                            // record is erased.
                            if (idrf.Count == 0) Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n不能删除包含对象的图层");
                            else ltr.Erase();
                        }
                    }
                    else Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n没有此图层");
                }
                //提交事务
                tr.Commit();
            }

        }
        /// <summary>
        /// 移除图层中所有实体对象
        /// </summary>
        /// <param name="layer">图层</param>
        public static void RemoveAllEntsFromLayer(LayerTableRecord layer)
        {
            // Starts its own transaction; when called from inside another open transaction it
            // becomes a nested one and its commit is folded into the outer transaction.
            using (Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                // The block table is opened for write although it is only enumerated.
                BlockTable blockTable = (BlockTable)trans.GetObject(HostApplicationServices.WorkingDatabase.BlockTableId, OpenMode.ForWrite);

                // Every block table record is visited: model space, paper-space layouts and block
                // definitions, so entities on the layer inside block definitions are erased too.
                foreach (ObjectId blockId in blockTable)
                {
                    // Each block record is opened for write, although only its entities are
                    // changed.
                    BlockTableRecord record = (BlockTableRecord)trans.GetObject(blockId, OpenMode.ForWrite);
                    // Enumerates the ids of the objects owned by this block record.
                    foreach (ObjectId objId in record)
                    {
                        // Opened for read first; only entities that pass every check below are
                        // upgraded to write.
                        Entity entity = trans.GetObject(objId, OpenMode.ForRead) as Entity;
                        // Objects that are not entities are skipped.
                        if (entity != null)
                        {
                            // Matching is by the layer's ObjectId, not its name, so the record
                            // passed in must belong to this database.
                            if (entity.LayerId == layer.ObjectId)
                            {
                                // On a locked layer nothing is erased; the entities stay and the
                                // method returns normally.
                                if (!layer.IsLocked)
                                {
                                    // Erase needs write access, so the read-opened entity is
                                    // upgraded first.
                                    entity.UpgradeOpen();
                                    entity.Erase();
                                }
                            }
                        }
                    }
                }

                // Erasures take effect only on this commit; an exception earlier leaves all of
                // them undone.
                trans.Commit();
            }
        }

        /// <summary>
        /// 移除图层中带扩展数据的实体对象
        /// </summary>
        /// <param name="layer">图层</param>
        public static void RemoveXdataEntsFromLayer(LayerTableRecord layer)
        {
            // Same walk as RemoveAllEntsFromLayer, with an extra filter on extended data.
            using (Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                // As above, the block table is opened for write though only enumerated.
                BlockTable blockTable = (BlockTable)trans.GetObject(HostApplicationServices.WorkingDatabase.BlockTableId, OpenMode.ForWrite);

                // All block records are scanned, including block definitions.
                foreach (ObjectId blockId in blockTable)
                {
                    // Each block record is opened for write, though only its entities are erased.
                    BlockTableRecord record = (BlockTableRecord)trans.GetObject(blockId, OpenMode.ForWrite);
                    // Each owned object id is checked against the filter before being opened.
                    foreach (ObjectId objId in record)
                    {
                        // Ids for which XdataTool.IsXdata returns false are skipped before any
                        // object is opened.
                        if (!XdataTool.IsXdata(objId)) continue;
                        // Opened for read and upgraded only if it passes the layer checks.
                        Entity entity = trans.GetObject(objId, OpenMode.ForRead) as Entity;
                        // Objects that are not entities are skipped.
                        if (entity != null)
                        {
                            // Only entities on the given layer are erased, matched by ObjectId.
                            if (entity.LayerId == layer.ObjectId)
                            {
                                // A locked layer keeps all its entities, including those with
                                // extended data.
                                if (!layer.IsLocked)
                                {
                                    // Upgraded to write so it can be erased.
                                    entity.UpgradeOpen();
                                    entity.Erase();
                                }
                            }
                        }
                    }
                }

                // All erasures become permanent only on this commit.
                trans.Commit();
            }
        }

        /// <summary>
        /// 控制图层关闭
        /// </summary>
        /// <param name="sLayerName">图层名</param>
        public static void TurnLayerOff(string sLayerName)
        {
            // The active document is locked for the transaction and the screen refresh; the lock
            // is released when the outer using ends.
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                // Uses the working database while the lock is taken on the active document.
                using (Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                {
                    // The layer table only needs read access; the record itself is opened for
                    // write below.
                    LayerTable pLyrTbl = trans.GetObject(HostApplicationServices.WorkingDatabase.LayerTableId, OpenMode.ForRead) as LayerTable;
                    // An unknown name returns at once: the transaction is disposed without a
                    // commit and no screen update happens.
                    if (!pLyrTbl.Has(sLayerName))
                    {
                        // The lock is still released by the enclosing using block.
                        return;
                    }
                    // The id for the name may point at an erased record; the branch below handles
                    // that.
                    ObjectId pLyrTblRcdID = pLyrTbl[sLayerName];
                    // For an erased id, a live record with the same name is searched for instead.
                    if (pLyrTblRcdID.IsErased)
                    {
                        // Walks the layer table looking for a live record whose name matches
                        // exactly.
                        foreach (ObjectId pLayerId in pLyrTbl)
                        {
                            // Erased ids are skipped so only live records are opened.
                            if (!pLayerId.IsErased)
                            {
                                // TopTransaction here is trans itself, since it is the most
                                // recently started transaction; false means erased records are not
                                // opened.
                                LayerTableRecord pLyrTblRcd = (LayerTableRecord)trans.TransactionManager.TopTransaction.GetObject(pLayerId, OpenMode.ForWrite, false);
                                // Case-sensitive match; the first one found is switched off and
                                // the scan stops.
                                if (pLyrTblRcd.Name == sLayerName)
                                {
                                    // Turns the layer off; if none matches, the commit below
                                    // writes nothing.
                                    pLyrTblRcd.IsOff = true;
                                    // Stops the scan after the first match.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Common path: the id is live, so the record is opened for write directly.
                        LayerTableRecord pLyrTblRcd = (LayerTableRecord)trans.TransactionManager.TopTransaction.GetObject(pLyrTblRcdID, OpenMode.ForWrite, false);
                        // Turning off an already-off layer changes nothing visible.
                        pLyrTblRcd.IsOff = true;
                    }
                    // The new IsOff value is written only on this commit.
                    trans.Commit();
                }
                // Runs after the commit so the redraw shows the layer's new state.
                Acap.UpdateScreen();
            }

        }

        /// <summary>
        /// 控制图层打开
        /// </summary>
        /// <param name="sLayerName">图层名</param>
        public static void TurnLayerOn(string sLayerName)
        {
            // Mirror of TurnLayerOff with IsOff set to false; the same lock, early return and
            // erased-name handling apply.
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                // The transaction runs on the working database while the lock is on the active
                // document.
                using (Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                {
                    // Read access is enough for the table; the record is opened for write below.
                    LayerTable pLyrTbl = trans.GetObject(HostApplicationServices.WorkingDatabase.LayerTableId, OpenMode.ForRead) as LayerTable;
                    // Missing name: returns with no commit and no screen update.
                    if (!pLyrTbl.Has(sLayerName))
                    {
                        // The document lock is still released by the outer using.
                        return;
                    }
                    // May be an erased record's id; handled in the branch below.
                    ObjectId pLyrTblRcdID = pLyrTbl[sLayerName];
                    // For an erased id, a live record of the same name is searched for.
                    if (pLyrTblRcdID.IsErased)
                    {
                        // Walks the table for a live record whose name matches.
                        foreach (ObjectId pLayerId in pLyrTbl)
                        {
                            // Erased ids are skipped so only live records are opened.
                            if (!pLayerId.IsErased)
                            {
                                // Opened through the top transaction, which is trans.
                                LayerTableRecord pLyrTblRcd = (LayerTableRecord)trans.TransactionManager.TopTransaction.GetObject(pLayerId, OpenMode.ForWrite, false);
                                // Exact, case-sensitive name match; the first match wins.
                                if (pLyrTblRcd.Name == sLayerName)
                                {
                                    // Turns the layer on; if nothing matches, nothing is written.
                                    pLyrTblRcd.IsOff = false;
                                    // Stops after the first match.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Live id: the record is opened for write directly.
                        LayerTableRecord pLyrTblRcd = (LayerTableRecord)trans.TransactionManager.TopTransaction.GetObject(pLyrTblRcdID, OpenMode.ForWrite, false);
                        // Turning on a layer that is already on changes nothing visible.
                        pLyrTblRcd.IsOff = false;
                    }
                    // The change is written only on this commit.
                    trans.Commit();
                }
                // The redraw after the commit shows the layer turned on.
                Acap.UpdateScreen();
            }

        }
        /// <summary>
        /// 是否存在图层
        /// </summary>
        /// <param name="sLayerName">图层名</param>
        /// <returns></returns>
        public static bool LayerExist(string sLayerName)
        {

            // Read-only check; the transaction is committed on both paths before returning.
            using (Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                LayerTable pLyrTbl = trans.GetObject(HostApplicationServices.WorkingDatabase.LayerTableId, OpenMode.ForRead) as LayerTable;
                // The result is whatever Has reports for the name; no erased check is made here.
                if (pLyrTbl.Has(sLayerName))
                {
                    // Committed even though nothing changed, so the transaction closes normally.
                    trans.Commit();
                    // True means only that Has reported the name.
                    return true;
                }
                else
                {
                    // Same commit on the negative path before returning.
                    trans.Commit();
                    // False means Has did not report the name.
                    return false;
                }
            }
        }
        /// <summary>
        /// 删除图层
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <returns></returns>
        public static bool DeleteLayer(string layerName)
        {
            // Works on the active document's database but compares against the working database's
            // current layer below.
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            // Every early return leaves this transaction uncommitted, so disposing it discards any
            // work done so far.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The table only needs read access; the record is opened for write below.
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                // Exact-case comparison: "0" and "Defpoints" are refused before the table is
                // checked.
                if (layerName == "0" || layerName == "Defpoints") return false;
                // A name not in the table returns false.
                if (!lt.Has(layerName)) return false;
                // This id may belong to an erased record; the branch below handles that.
                ObjectId layerId = lt[layerName];
                // The current layer is refused; KeepLayerExsitAndEmpty(string, short) switches the
                // current layer to "0" first for this reason.
                if (layerId == HostApplicationServices.WorkingDatabase.Clayer) return false;
                // For an erased id, a live record with the same name is searched for.
                if (layerId.IsErased)
                {
                    // Walks the table for a live record whose name matches.
                    foreach (ObjectId i in lt)
                    {
                        // Erased ids are skipped so only live records are opened.
                        if (!i.IsErased)
                        {
                            // Opened for write through the top transaction, which is tr.
                            LayerTableRecord ltr = (LayerTableRecord)tr.TransactionManager.TopTransaction.GetObject(i, OpenMode.ForWrite);
                            // Exact, case-sensitive name match.
                            if (ltr.Name == layerName)
                            {
                                // As in RemoveLayer, Purge drops the id of a layer that is still
                                // referenced, so a layer in use is refused; otherwise Erase(true)
                                // marks the record erased.
                                ObjectIdCollection idrf = new ObjectIdCollection(new[] { i });
                                db.Purge(idrf);
                                // A layer still in use returns false without a commit, so nothing
                                // is erased.
                                if (idrf.Count == 0) return false;
                                // Erase(true) marks the record erased; it is written when the
                                // transaction commits below.
                                ltr.Erase(true);
                                // Stops at the first matching live record.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Live id: the record is opened for write directly.
                    LayerTableRecord ltr = (LayerTableRecord)tr.TransactionManager.TopTransaction.GetObject(layerId, OpenMode.ForWrite);
                    // The collection holds only this layer's id, so Purge can report whether it is
                    // still referenced.
                    ObjectIdCollection idrf = new ObjectIdCollection(new[] { layerId });
                    // Purge removes the id from the collection if the layer is still in use.
                    db.Purge(idrf);
                    // An in-use layer returns false with no commit.
                    if (idrf.Count == 0) return false;
                    // Erase(true) marks the record erased; the change is written on the commit
                    // below.
                    ltr.Erase(true);
                }

                // Reached after a successful erase, and also when the erased-id scan finds no live
                // record of that name.
                tr.Commit();
            }
            // True is returned in both of those cases, so true does not always mean a record was
            // erased.
            return true;
        }

        /// <summary>
        /// 得到某图层的颜色
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <returns></returns>
        public static short GetLayerColor(string layerName)
        {
            // GetLayer never returns null, so for a missing layer this reads the colour of a blank
            // record. A record of the drawing is closed when GetLayer's transaction ends, so it is
            // reopened by its id here.
            LayerTableRecord layer1 = GetLayer(layerName);
            // A new transaction is needed because GetLayer's own transaction has already been
            // committed.
            using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                // A blank record from GetLayer has a null ObjectId and is read as it is, giving
                // the default colour index of a new record.
                if (!layer1.ObjectId.IsNull) layer1 = (LayerTableRecord)tr.GetObject(layer1.ObjectId, OpenMode.ForRead);
                // ColorIndex is the ACI number; for a colour set by RGB it does not carry the RGB
                // value, so GetLayerColorc returns the full Color instead.
                short colorIndex = layer1.Color.ColorIndex;
                // The transaction only reads, so committing changes nothing.
                tr.Commit();
                // The short value stays valid after the transaction closes.
                return colorIndex;
            }
        }
        /// <summary>
        /// 得到图层颜色
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <returns></returns>
        public static Color GetLayerColorc(string layerName)
        {
            // Same lookup as GetLayerColor; a missing name yields a blank record.
            LayerTableRecord layer1 = GetLayer(layerName);
            // Reopened by its id, as in GetLayerColor.
            using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                // A blank record has a null id and is read directly without reopening.
                if (!layer1.ObjectId.IsNull) layer1 = (LayerTableRecord)tr.GetObject(layer1.ObjectId, OpenMode.ForRead);
                // The full Color keeps RGB colours that ColorIndex alone would not carry.
                Color color = layer1.Color;
                // The transaction only reads, so committing changes nothing.
                tr.Commit();
                // The Color value is returned to the caller once the record is closed.
                return color;
            }
        }

        /// <summary>
        /// 保证某层一定是存在的，一定是空的
        /// </summary>
        /// <param name="layerName"></param>
        public static void KeepLayerExsitAndEmpty(string layerName)
        {
            // An existing layer is emptied but keeps its colour and other settings; a missing one
            // is created with default settings. Entities on a locked layer are left in place.
            if (LayerExist(layerName))
                RemoveAllEntsFromLayer(GetLayer(layerName));
            else AddLayer(layerName);
        }
        /// <summary>
        /// 保证某层一定是存在的，一定是空的
        /// </summary>
        /// <param name="layerName"></param>
        public static void KeepLayerExsitAndEmpty(string layerName, short index)
        {
            // The current layer is moved to "0" first so DeleteLayer does not refuse the target
            // for being current; layer "0" exists in every drawing.
            HostApplicationServices.WorkingDatabase.Clayer = GetLayer("0").ObjectId;
            // DeleteLayer refuses a layer that still holds entities, so the layer is emptied first.
            if (LayerExist(layerName)) RemoveAllEntsFromLayer(GetLayer(layerName));
            // The result is ignored. If deletion is refused, e.g. for "0", AddLayer below finds
            // the name and returns its id without applying index.
            DeleteLayer(layerName);
            // On the normal path the layer is recreated empty with colour index; this applies
            // ColorMethod.ByColor through the AddLayer(string, short) overload.
            AddLayer(layerName, index);
        }

        /// <summary>
        /// 保证一定存在且颜色一致
        /// </summary>
        /// <param name="layerName"></param>
        /// <param name="index"></param>
        public static ObjectId KeepLayerExsitAndColor(string layerName, short index)
        {
            // For an existing layer the colour is overwritten in place; otherwise a layer is
            // created with the colour and plotting on.
            if (LayerExist(layerName))
            {
                // Stays ObjectId.Null if the layer is not found inside the transaction, and that
                // is what is returned.
                ObjectId id = ObjectId.Null;
                //启动事务
                using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
                {
                    //打开图层表
                    LayerTable lt = (LayerTable)tr.GetObject(HostApplicationServices.WorkingDatabase.LayerTableId, OpenMode.ForWrite);

                    // Repeats the existence check inside the transaction before opening the
                    // record.
                    if (lt.Has(layerName))
                    {
                        // May be an erased record's id; handled in the branch below.
                        ObjectId layerId = lt[layerName];

                        // For an erased id, a live record with the same name is searched for and
                        // recoloured.
                        if (layerId.IsErased)
                        {
                            //遍历图层表
                            foreach (ObjectId i in lt)
                            {
                                //打开图层表
                                LayerTableRecord ltr = tr.GetObject(i, OpenMode.ForWrite) as LayerTableRecord;
                                // Exact, case-sensitive match; the first one found is recoloured.
                                if (ltr.Name == layerName)
                                {
                                    // Uses ColorMethod.ByAci; for example index 1 makes the layer
                                    // ACI colour 1 whatever colour it had before.
                                    ltr.Color = Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, index);
                                    // The id of the recoloured record is kept for the return
                                    // value.
                                    id = ltr.ObjectId;
                                    // Stops after the first recoloured record.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            //得到需要的图层信息
                            LayerTableRecord ltr = tr.GetObject(layerId, OpenMode.ForWrite) as LayerTableRecord;
                            // Same recolouring for a live id.
                            ltr.Color = Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, index);
                            // The id of the recoloured layer is kept for the return value.
                            id = ltr.ObjectId;
                        }
                    }
                    //提交事务
                    tr.Commit();
                }
                // Returns the recoloured layer's id, or ObjectId.Null if no record was recoloured.
                return id;
            }
            else return AddLayer(layerName, index, true);
        }

        #region 清洗指定前缀图层中的实体
        /// <summary>
        /// 删除名称以指定前缀开头的图层中所有实体（“0”层和“Defpoints”层除外）
        /// </summary>
        /// <param name="qz"></param>
        public static void DeleteLayerByNameQZ(string qz)
        {
            // Only entities are removed; the matching layers stay in the table with their
            // settings.
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            // The outer transaction stays open while RemoveAllEntsFromLayer runs its own
            // transactions nested inside it.
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                // Visits each layer record the table enumerates.
                foreach (ObjectId i in lt)
                {
                    //打开图层表
                    LayerTableRecord ltr = tr.GetObject(i, OpenMode.ForWrite) as LayerTableRecord;
                    // Layer "0" is skipped even if it matches the prefix.
                    if (ltr.Name == "0") { continue; }
                    // "Defpoints" is skipped by exact-case name, like "0".
                    if (ltr.Name == "Defpoints") { continue; }
                    // StartsWith(string) is case-sensitive, so prefix "A-" matches "A-WALL" but
                    // not "a-wall"; an empty prefix matches every layer except the two skipped
                    // above.
                    if (ltr.Name.StartsWith(qz))
                    {
                        // Each call starts a nested transaction whose commit folds its erasures
                        // into tr, so they reach the drawing only on the commit below.
                        RemoveAllEntsFromLayer(ltr);
                    }
                }
                // Writes the nested transactions' erasures to the database.
                tr.Commit();
            }
        }
        #endregion
        #region 把层重新打开
        /// <summary>
        /// 打开名称以指定前缀开头的所有层
        /// </summary>
        /// <param name="qz"></param>
        public static void TurnLayerOnByQZ(string qz)
        {
            // Turns on every layer whose name starts with the prefix, except "0" and "Defpoints".
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            // A single transaction covers every matching layer.
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                // Visits each layer record the table enumerates.
                foreach (ObjectId i in lt)
                {
                    //打开图层表
                    LayerTableRecord ltr = tr.GetObject(i, OpenMode.ForWrite) as LayerTableRecord;
                    // Layer "0" is never switched by this method.
                    if (ltr.Name == "0") { continue; }
                    // "Defpoints" is skipped as well.
                    if (ltr.Name == "Defpoints") { continue; }
                    // Case-sensitive prefix test; an empty prefix turns on every layer other than
                    // the two skipped.
                    if (ltr.Name.StartsWith(qz))
                    {
                        // A layer that is already on is left unchanged in effect.
                        ltr.IsOff = false;
                    }
                }

                // All matching layers change together on this commit.
                tr.Commit();
            }
        }
        #endregion
        #region 把层关掉
        /// <summary>
        /// 关闭名称以指定前缀开头的所有层
        /// </summary>
        /// <param name="qz"></param>
        public static void TurnLayerOffByQZ(string qz)
        {
            // Turns off every layer whose name starts with the prefix, except "0" and "Defpoints".
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            // A single transaction covers every matching layer.
            using (Transaction tr = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //打开图层表
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForWrite) as LayerTable;
                // Visits each layer record the table enumerates.
                foreach (ObjectId i in lt)
                {
                    //打开图层表
                    LayerTableRecord ltr = tr.GetObject(i, OpenMode.ForWrite) as LayerTableRecord;
                    // Layer "0" is never switched by this method.
                    if (ltr.Name == "0") { continue; }
                    // "Defpoints" is skipped as well.
                    if (ltr.Name == "Defpoints") { continue; }
                    // Case-sensitive prefix test; an empty prefix turns off every layer other than
                    // the two skipped.
                    if (ltr.Name.StartsWith(qz))
                    {
                        // A layer that is already off is left unchanged in effect.
                        ltr.IsOff = true;
                    }
                }

                // All matching layers change together on this commit.
                tr.Commit();
            }
        }
        #endregion
    }
}
