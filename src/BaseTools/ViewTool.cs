/*
 * Changes the editor's current view, either to fit one entity's extents or by scaling it about the
 * view centre. Both read the view record, change its size and write it back with SetCurrentView.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace BaseTools
{
    /// <summary>
    /// 视图缩放
    /// </summary>
    public class ViewTool
    {
        /// <summary>
        /// 缩放视图到实体的范围，保持视图的宽高比
        /// </summary>
        public static void ZoomObject(Editor ed, ObjectId entId)
        {
            Extents3d ext;
            using (Transaction tr = entId.Database.TransactionManager.StartTransaction())
            {
                Entity ent = (Entity)tr.GetObject(entId, OpenMode.ForRead);
                // The extents are read inside the transaction, which is committed before the view
                // is touched.
                ext = ent.GeometricExtents;
                tr.Commit();
            }
            ViewTableRecord view = ed.GetCurrentView();
            double width = ext.MaxPoint.X - ext.MinPoint.X;
            double height = ext.MaxPoint.Y - ext.MinPoint.Y;
            double ratio = view.Width / view.Height;
            // The box is widened on its short side to match the view's ratio. E.g. extents 100×20
            // in a 200×100 view: 5 > 2, so height becomes 50 and width stays 100. A zero-height
            // box takes this branch, and a zero-size box gives a 0×0 view.
            if (width / height > ratio)
            {
                height = width / ratio;
            }
            else
            {
                width = height * ratio;
            }
            view.CenterPoint = new Point2d((ext.MinPoint.X + ext.MaxPoint.X) / 2, (ext.MinPoint.Y + ext.MaxPoint.Y) / 2);
            view.Width = width;
            view.Height = height;
            ed.SetCurrentView(view);
        }

        /// <summary>
        /// 以视图中心缩放，比例小于1时显示更大范围（0.1显示十倍范围）
        /// </summary>
        public static void ZoomScaled(Editor ed, double scale)
        {
            ViewTableRecord view = ed.GetCurrentView();
            // Width and height are divided by scale, so 2 halves the shown area's sides and 0.1
            // makes them ten times larger. The centre is unchanged.
            view.Width = view.Width / scale;
            view.Height = view.Height / scale;
            ed.SetCurrentView(view);
        }
    }
}
