/*
 * Transposes a DataTable so that each source column becomes a row. The first cell of that row is
 * the column name and the other cells are the column's values in row order. The two overloads
 * differ only in how the new column headers are named and whether a header column is kept.
 */
using System.Data;

namespace EvdaRen.SysFunction
{
    /// <summary>
    /// 数据表转置
    /// </summary>
    public class DataTableTo
    {
        /// <summary>
        /// 列转行,无第一列,从0开始
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DataTable Col2Row(DataTable dt)
        {
            DataTable dtNew = new DataTable();
            for (var i = 0; i < dt.Rows.Count; i++)
            {
                // Columns are named "0" to n; with 3 source rows that gives "0" through "3", where
                // "0" holds the source column names.
                dtNew.Columns.Add(i.ToString());
            }
            dtNew.Columns.Add(dt.Rows.Count.ToString());
            foreach (DataColumn dc in dt.Columns)
            {
                var dr = new object[dt.Rows.Count + 1];
                dr[0] = dc.ColumnName;
                for (var i = 0; i < dt.Rows.Count; i++)
                {
                    dr[i + 1] = dt.Rows[i][dc];
                }
                dtNew.Rows.Add(dr);
            }
            return dtNew;
        }

        /// <summary>
        /// 列转行
        /// </summary>
        /// <param name="src"></param>
        /// <param name="columnHead">为第几列</param>
        /// <returns></returns>
        public static DataTable Col2Row(DataTable src, int columnHead)
        {
            DataTable dt = new DataTable();

            DataColumn head = src.Columns[columnHead];
            // The head column's name titles the first new column, and each row's head value names
            // one more; duplicate head values make Columns.Add throw.
            dt.Columns.Add(head.ColumnName); for (int i = 0; i < src.Rows.Count; i++)
            {
                dt.Columns.Add(src.Rows[i][head].ToString());
            } foreach (DataColumn c in src.Columns)
            {
                // The head column is skipped because its values already serve as the new headers.
                if (c == head)
                {
                    continue;
                }
                object[] row = new object[src.Rows.Count + 1];
                row[0] = c.ColumnName;
                for (int i = 0; i < src.Rows.Count; i++)
                {
                    row[i + 1] = src.Rows[i][c];
                }
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
