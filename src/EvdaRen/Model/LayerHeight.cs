using Autodesk.AutoCAD.Geometry;

namespace EvdaRen.Model
{
    /// <summary>
    /// 楼层层高
    /// </summary>
    public class LayerHeight
    {
        /// <summary>
        /// 层号（标高标注“&amp;”后的文字）
        /// </summary>
        public string LayerNum { get; set; }

        /// <summary>
        /// 标高标注与层高标注的交点
        /// </summary>
        public Point3d pt { get; set; }

        /// <summary>
        /// 层高（米），未计算时为0
        /// </summary>
        public double Height { get; set; }
    }
}
