using Autodesk.AutoCAD.DatabaseServices;

namespace EvdaRen.Model
{
    /// <summary>
    /// 图框属性
    /// </summary>
    public class MapFrameAtt
    {
        /// <summary>
        /// 图框实体
        /// </summary>
        public Entity Sentity { get; set; }

        /// <summary>
        /// 图框是否为图块
        /// </summary>
        public bool IsBlock { get; set; }

        /// <summary>
        /// 楼层（“第几层”属性的原文）
        /// </summary>
        public string Floor { get; set; }

        /// <summary>
        /// 图框代表的相同楼层数，默认1（如“3~7”为5）
        /// </summary>
        public int Number { get; set; } = 1;

        /// <summary>
        /// 楼层排序号，默认1（屋顶为1000+序号）
        /// </summary>
        public int Order { get; set; } = 1;
    }
}
