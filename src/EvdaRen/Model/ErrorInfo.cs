using Autodesk.AutoCAD.DatabaseServices;

namespace EvdaRen.Model
{
    /// <summary>
    /// 标准检查的错误信息
    /// </summary>
    public class ErrorInfo
    {
        /// <summary>
        /// 出错的实体（无实体时为null）
        /// </summary>
        public Entity Ent1 { get; set; }

        /// <summary>
        /// 与Ent1相交的实体（仅相交错误时有）
        /// </summary>
        public Entity Ent2 { get; set; }

        /// <summary>
        /// 错误类型
        /// </summary>
        public ErrType ErrorType { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 所在图层名（两图层间相交时为“图层1,图层2”）
        /// </summary>
        public string LayerName { get; set; }
    }
}
