/*
 * Scales a database-resident entity about a base point by reopening it for write in its own
 * transaction. A factor of 2 doubles every distance from the base point, and the change is kept
 * only after Commit.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace BaseTools
{
    /// <summary>
    /// 实体变换
    /// </summary>
    public class EntTool
    {
        /// <summary>
        /// 以基点缩放实体（在图形数据库中以写方式打开实体）
        /// </summary>
        public static void Scale(Entity ent, Point3d basePoint, double scaleFactor)
        {
            using (Transaction tr = ent.Database.TransactionManager.StartTransaction())
            {
                Entity e = (Entity)tr.GetObject(ent.ObjectId, OpenMode.ForWrite);
                e.TransformBy(Matrix3d.Scaling(scaleFactor, basePoint));
                tr.Commit();
            }
        }
    }
}
