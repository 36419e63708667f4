/*
 * Lists the standard layers with the hatch pattern, colour index and transparency to use for each.
 * A private helper builds each entry, and the static property returns the full set.
 */
using System.Collections.Generic;

namespace EvdaRen.Model
{
    /// <summary>
    /// 标准图层的标注及填充样式
    /// </summary>
    public class LayerHatchStandard
    {
        /// <summary>
        /// 图层名
        /// </summary>
        public string LayerNmae { get; set; }

        /// <summary>
        /// 填充图案名（预定义图案）
        /// </summary>
        public string HatchName { get; set; }

        /// <summary>
        /// 填充透明度（Alpha值，255为不透明）
        /// </summary>
        public byte Transparency { get; set; }

        /// <summary>
        /// 填充颜色索引
        /// </summary>
        public short ColorIndex { get; set; }

        /// <summary>
        /// 新建一条标准
        /// </summary>
        private static LayerHatchStandard Std(string layerName, string hatchName, short colorIndex)
        {
            // Every entry gets the same Transparency of 127. Only the layer name, pattern and
            // colour index vary.
            return new LayerHatchStandard() { LayerNmae = layerName, HatchName = hatchName, Transparency = 127, ColorIndex = colorIndex };
        }

        /// <summary>
        /// 全部标准图层及其填充样式
        /// </summary>
        public static List<LayerHatchStandard> InitLayerHatchStandard
        {
            // The getter builds a new list on every access, so changes a caller makes to the
            // returned list are not seen by later reads.
            get
            {
                // There are 32 entries: 18 for the site plan and 14 for single buildings. Layer
                // names and colour indices are all distinct. Pattern names such as ANSI31 and
                // SOLID repeat, so a pattern alone does not identify a layer.
                return new List<LayerHatchStandard>()
                {
                    //总平面图
                    Std("总-用地红线", "ANSI31", 1),
                    Std("绿地率", "GRASS", 3),
                    Std("绿地外轮廓面积计全", "SOLID", 92),
                    Std("绿地外轮廓面积计80%", "SOLID", 82),
                    Std("绿地外轮廓面积计60%", "SOLID", 72),
                    Std("绿地外轮廓面积计40%", "SOLID", 62),
                    Std("绿地外轮廓面积计10%", "SOLID", 52),
                    Std("绿地外轮廓面积", "SOLID", 102),
                    Std("消防控制室外轮廓", "ANSI31", 10),
                    Std("物业管理用房外轮廓", "ANSI31", 30),
                    Std("中心电房、公共开关房外轮廓", "ANSI31", 40),
                    Std("变配电房外轮廓", "ANSI31", 50),
                    Std("微型车位", "ANSI37", 140),
                    Std("小型车位", "ANSI37", 150),
                    Std("中型车位", "ANSI37", 160),
                    Std("大型车位", "ANSI37", 170),
                    Std("铰接车位", "ANSI37", 180),
                    Std("子母车位", "ANSI37", 190),
                    //单体平面图
                    Std("占地面积", "ANSI31", 8),
                    Std("住宅建筑面积", "SOLID", 4),
                    Std("架空层", "ANSI32", 6),
                    Std("阳台计半", "ANSI33", 2),
                    Std("阳台计全", "ANSI34", 42),
                    Std("商业烟井", "ANSI35", 12),
                    Std("机房", "ANSI36", 22),
                    Std("其他用房", "ANSI32", 32),
                    Std("雨棚", "ANSI33", 112),
                    Std("风井", "ANSI34", 122),
                    Std("地下室建筑面积", "SOLID", 5),
                    Std("商业建筑面积", "SOLID", 210),
                    Std("商业计容面积", "ANSI31", 220),
                    Std("其他建筑面积", "SOLID", 230)
                };
            }
        }
    }
}
