namespace EvdaRen.Model
{
    /// <summary>
    /// 用枚举名里的含义说明错误类型
    /// </summary>
    public enum ErrType
    {
        图层中无实体,
        图层中无图块,
        不是多段线,
        多段线不闭合,
        图层内相交,
        两图层间相交,

        /// <summary>
        /// 图框用：可复合
        /// </summary>
        图框块命名不规范
    }
}
