/*
 * Extension methods on ObjectId that recolour an entity in the active document; each opens its own
 * transaction, opens the object for write, sets the colour and commits.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;

namespace BaseTools
{
    /// <summary>
    /// 修改实体属性的扩展类
    /// </summary>
    public static class EntPropertyTool
    {
        public static void SetXColor(this ObjectId id, int colorIndex)
        {
            using (Transaction tran = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                Entity ent = tran.GetObject(id, OpenMode.ForWrite) as Entity;
                // colorIndex is an AutoCAD Color Index value, for example 1 for red; 0 means
                // ByBlock and 256 ByLayer.
                ent.ColorIndex = colorIndex;
                tran.Commit();
            }
        }

        public static void SetXColor(this ObjectId id, byte r, byte g, byte b)
        {
            using (Transaction tran = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                Entity ent = tran.GetObject(id, OpenMode.ForWrite) as Entity;
                // Builds a true colour from the three bytes, for example (255, 128, 0) for orange.
                ent.Color = Color.FromRgb(r, g, b);
                tran.Commit();
            }
        }

        public static void SetXColorByLayer(this ObjectId id)
        {
            using (Transaction tran = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                Entity ent = tran.GetObject(id, OpenMode.ForWrite) as Entity;
                // Index 256 is ByLayer, so the entity takes its colour from its layer.
                ent.ColorIndex = 256;
                tran.Commit();
            }
        }
    }
}
