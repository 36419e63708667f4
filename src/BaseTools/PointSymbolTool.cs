/*
 * Brings block definitions into drawings and places references to them. ImportEntityFromDwg and
 * ImportBlocksFrmDwg read a DWG file into a side database that is not opened as a document. The
 * first copies the whole drawing in as one named block, and the second copies its named block
 * definitions into a target database. IsExistBlock checks the active drawing's block table for a
 * name. The InsertBlockReference overloads reference an existing definition on a given layer,
 * optionally rotated or scaled, so that definition must exist before any of them is called.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
namespace BaseTools
{
    public class PointSymbolTool
    {

        /// <summary>
        /// DWG文件实体导入当前文件
        /// </summary>
        public static bool ImportEntityFromDwg(string dwgFilePath)
        {
            // Returns false only when the file is missing; failures while reading or inserting
            // surface as exceptions instead.
            bool isImported = false;
            // The file name becomes the block name, e.g. "D:\sym\Tree.dwg" yields block "Tree".
            string fileName = Path.GetFileNameWithoutExtension(dwgFilePath);
            if (File.Exists(dwgFilePath))
            {
                Database curdb = Application.DocumentManager.MdiActiveDocument.Database;
                // The arguments false, true give an empty database with no default drawing content
                // and no document, ready to be filled by ReadDwgFile.
                using (Database blkdb = new Database(false, true))
                {
                    blkdb.ReadDwgFile(dwgFilePath, FileShare.Read, true, null);
                    // Passing true preserves the source database, so the using block can still
                    // dispose blkdb afterward.
                    curdb.Insert(fileName, blkdb, true);
                }
                isImported = true;
            }
            return isImported;
        }

        public static ObjectId InsertBlockReference(string blockName, string layer, Point3d position)
        {
            Database db=Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
                // The block table indexer throws when blockName is not defined, so IsExistBlock or
                // an import should run first.
                BlockReference br = new BlockReference(position, bt[blockName]);
                br.Layer = layer;
                // The returned id is whatever ToModelSpace gives back; the transaction is
                // committed only after that call.
                ObjectId objid = BaseTools.ToModelSpace(db, br);
                trans.Commit();
                return objid;
            }
        }

        public static ObjectId InsertBlockReference(string blockName, string layer,Point3d position,double rotate)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
                BlockReference br = new BlockReference(position, bt[blockName]);
                br.Layer = layer;
                // Rotation is in radians, e.g. Math.PI / 2 turns the symbol a quarter turn
                // counterclockwise.
                br.Rotation = rotate;
                ObjectId objid = BaseTools.ToModelSpace(db, br);
                trans.Commit();
                return objid;
            }
        }

        public static ObjectId InsertBlockReference(string blockName, string layer, Point3d position, Scale3d scale)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
                BlockReference br = new BlockReference(position, bt[blockName]);
                // Scale3d holds separate X, Y and Z factors; new Scale3d(2) doubles all three.
                br.ScaleFactors = scale;
                br.Layer = layer;
                ObjectId objid = BaseTools.ToModelSpace(db, br);
                trans.Commit();
                return objid;
            }
        }

        /// <summary>
        /// 拷贝图块
        /// </summary>
        /// <param name="desdb">目标文件</param>
        /// <param name="sourceFileName">来源文件</param>
        public static void ImportBlocksFrmDwg(Database desdb, string sourceFileName)
        {
            // Disposed at the end of the method, including after an AutoCAD runtime error has been
            // reported.
            Database sourceDb = new Database(false, true);
            try
            {
                sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, null);
                ObjectIdCollection blockIds = new ObjectIdCollection();
                Autodesk.AutoCAD.DatabaseServices.TransactionManager transactionManager = sourceDb.TransactionManager;
                using (Transaction transaction = transactionManager.StartTransaction())
                {
                    BlockTable blockTable = (BlockTable)transaction.GetObject(sourceDb.BlockTableId, OpenMode.ForRead);
                    foreach (ObjectId btrId in blockTable)
                    {
                        BlockTableRecord record = transactionManager.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;
                        // Anonymous blocks and layout blocks (model and paper space) are skipped,
                        // so only named definitions are cloned.
                        if (!(record.IsAnonymous || record.IsLayout))
                        {
                            blockIds.Add(btrId);
                        }
                        record.Dispose();
                    }
                    blockTable.Dispose();
                }
                IdMapping mapping = new IdMapping();
                // Replace overwrites any definition of the same name already in desdb, and the
                // final false means id translation is not deferred.
                sourceDb.WblockCloneObjects(blockIds, desdb.BlockTableId, mapping, DuplicateRecordCloning.Replace, false);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions are caught; they are shown in an alert dialog
                // rather than passed to the caller.
                Application.ShowAlertDialog("错误信息" + ex.Message);
            }
            sourceDb.Dispose();
        }

        public static bool IsExistBlock(string blockName)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
                // Both branches commit so the transaction ends normally; nothing in the table is
                // changed.
                if (bt.Has(blockName))
                {
                    trans.Commit();
                    return true;
                }
                trans.Commit();
                return false;
            }
        }
    }
}
