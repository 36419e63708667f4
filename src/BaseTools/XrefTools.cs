using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;


namespace BaseTools
{
    /// <summary>
    /// 用于对外部引用做的一些处理
    /// </summary>
    public static class XrefTools 
    {
        /// <summary>
        /// 附着外部参照并自动设置其比例、位置等
        /// </summary>
        /// <param name="db">CAD数据库</param>
        /// <param name="fileName">文件名</param>
        /// <param name="blockName">图块名</param>
        /// <param name="insertionPoint">插入点</param>
        /// <param name="scaleFactors">比例因子</param>
        /// <param name="rotation">旋转角度(弧度)</param>
        /// <param name="isOverlay">是否覆盖，若为否则为附加，可能出现循环引用的问题</param>
        /// <returns>插入参照图块定义的ObjectID</returns>
        public static ObjectId AttachXref(
                    this Database db, string fileName, string blockName,
                    Point3d insertionPoint, Scale3d scaleFactors,
                    double rotation, bool isOverlay)
        {
            ObjectId xrefId = ObjectId.Null;
            // An overlay is not carried into drawings that reference this one, which avoids
            // circular references; an attached reference is carried along.
            if (isOverlay)
                xrefId = db.OverlayXref(fileName, blockName);
            else
                xrefId = db.AttachXref(fileName, blockName);

            BlockReference blkRef = new BlockReference(insertionPoint, xrefId);
            blkRef.ScaleFactors = scaleFactors;	//确定 X 、Y 和 Z 方向的缩放比例
            blkRef.Rotation = rotation;			//垂直于 UCS 的 XY 平面的旋转角度，单位为弧度
            // The reference is added to model space; the returned value is the xref block
            // definition, not this reference.
            BaseTools.ToModelSpace(db, blkRef);
            return xrefId;
        }
    }
}
