/*
 * Extension methods that add entities to model space and measure a Line. The single-entity
 * overload opens and commits its own transaction, while the params overload works inside a
 * transaction the caller must already have open.
 */
using System;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;


namespace BaseTools
{
    public static class BaseTools
    {
        /// <summary>
        /// Each call is its own committed transaction; passing a single entity binds to this
        /// overload rather than the params one.
        /// </summary>
        public static ObjectId ToModelSpace(this Database db, Entity ent)
        {
            ObjectId oid = ObjectId.Null;
            using (Transaction trans = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                BlockTable btb = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                BlockTableRecord btbr = trans.GetObject(btb[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                oid = btbr.AppendEntity(ent);
                trans.AddNewlyCreatedDBObject(ent, true);
                trans.Commit();
            }
            return oid;
        }

        /// <summary>
        /// Uses the database's top transaction without starting or committing one, so the entities
        /// persist only if the caller commits; model space is downgraded back to read afterwards.
        /// </summary>
        public static ObjectIdCollection ToModelSpace(this Database db, params Entity[] ents)
        {
            ObjectIdCollection oids = new ObjectIdCollection();
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tmManager = db.TransactionManager;
            BlockTableRecord btrModelSpace = (BlockTableRecord)tmManager.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
            foreach (Entity ent in ents)
            {
                oids.Add(btrModelSpace.AppendEntity(ent));
                tmManager.AddNewlyCreatedDBObject(ent, true);
            }
            btrModelSpace.DowngradeOpen();
            return oids;
        }

        /// <summary>
        /// Planar length only, with Z left out, unlike GetMidPoint below, which averages Z too.
        /// </summary>
        public static double GetLength(this Line line) //扩展一个Line实体属性
        {
            return Math.Sqrt((line.EndPoint.Y - line.StartPoint.Y) * (line.EndPoint.Y - line.StartPoint.Y) + (line.EndPoint.X - line.StartPoint.X) * (line.EndPoint.X - line.StartPoint.X));
        }

        public static Point3d GetMidPoint(this Line line)
        {
            return new Point3d((line.StartPoint.X + line.EndPoint.X) / 2, (line.StartPoint.Y + line.EndPoint.Y) / 2, (line.StartPoint.Z + line.EndPoint.Z) / 2);
        }
    }
}
