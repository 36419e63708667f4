/*
 * Builds empty DataTables whose column sets serve as the layouts of the statistics tables. Each
 * public method calls NewTable with a fixed list of names, so each call returns a new table with
 * no rows. Per-frame layouts are named Table and per-building summaries Tables, as with BussTable
 * and BussTables.
 */
using System.Data;

namespace EvdaRen.Model
{
    /// <summary>
    /// 统计表格式。第一列为表头列（转置后成为列名），各列均为文本列，单元格可存数值或文字
    /// </summary>
    public class CommonTable
    {
        /// <summary>
        /// 新建表并按顺序添加列
        /// </summary>
        private static DataTable NewTable(params string[] columnNames)
        {
            // Columns added by name alone are string columns, and the names in one call must be
            // unique or DataTable throws on the duplicate.
            DataTable dt = new DataTable();
            foreach (string name in columnNames)
            {
                dt.Columns.Add(name);
            }
            return dt;
        }

        /// <summary>
        /// 单体住宅楼层统计表（每个图框一行）
        /// </summary>
        public static DataTable HouseFloorTable()
        {
            // There are 24 columns. Bracketed names such as "建筑面积[住宅面积]" are separate columns, and
            // nothing here ties them to the column without the bracket.
            return NewTable("层数", "层高",
                "建筑面积", "建筑面积[住宅面积]", "建筑面积[其他用房面积]", "建筑面积[风井]", "建筑面积[商业烟井]",
                "建筑面积[架空层]", "建筑面积[雨棚]", "建筑面积[阳台]", "建筑面积[机房]",
                "系数", "计容面积[无系数]", "计容面积",
                "计容面积[住宅面积]", "计容面积[其他用房面积]", "计容面积[风井]", "计容面积[阳台]", "计容面积[商业烟井]",
                "不计容面积", "不计容面积[架空层]", "不计容面积[雨棚]", "不计容面积[机房]",
                "占地面积");
        }

        /// <summary>
        /// 单体商业统计表（每个图框一行）
        /// </summary>
        public static DataTable BussTable()
        {
            // This is the per-frame layout, which differs from BussTables by its first column
            // ("名称" rather than "楼号") and its extra coefficient columns.
            return NewTable("名称", "层高", "建筑面积", "系数", "商业计容面积[无系数]", "商业计容面积",
                "商业建筑面积", "其他用房面积", "不计容面积", "占地面积");
        }

        /// <summary>
        /// 单体地下室统计表（每个图框一行）
        /// </summary>
        public static DataTable BasementTable()
        {
            // The last two names are spelled the same as in BasementTables, so values can be
            // matched column by column.
            return NewTable("地下室层数", "不计容面积[地下建筑面积]", "停车位（位数）");
        }

        /// <summary>
        /// 单体其他建筑统计表（每个图框一行）
        /// </summary>
        public static DataTable OtherTable()
        {
            return NewTable("名称", "总建筑面积", "总建筑面积[其他建筑面积]", "占地面积", "计容面积", "不计容面积");
        }

        /// <summary>
        /// 总平经济指标表（计量单位一行，数值一行）
        /// </summary>
        public static DataTable GNPTable()
        {
            // There are 17 columns, starting with "项目".
            return NewTable("项目", "规划总用地", "总建筑面积",
                "计容建筑面积", "计容建筑面积[住宅面积]", "计容建筑面积[商业面积]", "计容建筑面积[其他面积]",
                "不计容面积", "不计容面积[地下建筑面积]", "不计容面积[公共开放]", "不计容面积[其他面积]",
                "容积率", "首层建筑占地面积", "绿地率",
                "机动车总泊位", "机动车总泊位[地上停车位]", "机动车总泊位[地下停车位]");
        }

        /// <summary>
        /// 住宅单体汇总表（每栋楼一行）
        /// </summary>
        public static DataTable HouseTable()
        {
            // Each summary layout starts with "楼号" as its first column.
            return NewTable("楼号", "总建筑面积", "占地面积", "计容建筑面积", "计容建筑面积[住宅面积]", "计容建筑面积[其他面积]", "不计容建筑面积");
        }

        /// <summary>
        /// 商业单体汇总表（每栋楼一行）
        /// </summary>
        public static DataTable BussTables()
        {
            return NewTable("楼号", "建筑面积", "商业计容面积", "商业建筑面积", "其他用房面积", "不计容面积", "占地面积");
        }

        /// <summary>
        /// 地下室单体汇总表（每栋楼一行）
        /// </summary>
        public static DataTable BasementTables()
        {
            return NewTable("楼号", "不计容面积[地下建筑面积]", "停车位（位数）");
        }

        /// <summary>
        /// 其他建筑单体汇总表（每栋楼一行）
        /// </summary>
        public static DataTable OtherTables()
        {
            // The names match OtherTable except that the first column is "楼号" instead of "名称".
            return NewTable("楼号", "总建筑面积", "总建筑面积[其他建筑面积]", "占地面积", "计容面积", "不计容面积");
        }
    }
}
