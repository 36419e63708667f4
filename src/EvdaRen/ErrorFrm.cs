/*
 * Holds two read-only error grids, one for site-plan checks and one for single-building checks.
 * Each Init call fills its grid and brings that tab to front. Each row keeps its ErrorInfo in Tag,
 * and a double-click uses it to highlight the faulty entity under a document lock.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BaseTools;
using EvdaRen.Model;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace EvdaRen
{
    /// <summary>
    /// 标准检查错误列表，双击一行定位并高亮该错误的实体
    /// </summary>
    public partial class ErrorFrm : System.Windows.Forms.Form
    {
        public ErrorFrm()
        {
            InitializeComponent();
        }

        private void ErrorFrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 清除共享引用，下次检查新建窗体
            SysCommand.errfrm = null;
        }

        /// <summary>
        /// 显示总平面图标准检查的错误
        /// </summary>
        public void InitGNP(List<ErrorInfo> errors)
        {
            FillGrid(dataGridView_GNP, errors);
            tabControl_all.SelectedTab = tabPage_GNP;
        }

        /// <summary>
        /// 显示单体平面图标准检查的错误
        /// </summary>
        public void InitOne(List<ErrorInfo> errors)
        {
            FillGrid(dataGridView_One, errors);
            tabControl_all.SelectedTab = tabPage_One;
        }

        /// <summary>
        /// 用错误列表替换表格的行，每行的Tag保存其错误信息
        /// </summary>
        private void FillGrid(DataGridView grid, List<ErrorInfo> errors)
        {
            // Clearing first means a new check replaces the earlier rows instead of adding to
            // them.
            grid.Rows.Clear();
            foreach (ErrorInfo error in errors)
            {
                // Rows.Add returns the index of the new row, and Tag keeps the ErrorInfo for the
                // double-click handler. The type column shows the enum member name.
                int index = grid.Rows.Add(error.ErrorType.ToString(), error.LayerName, error.ErrorMessage);
                grid.Rows[index].Tag = error;
            }
        }

        private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 when the column header is double-clicked.
            if (e.RowIndex < 0)
                return;
            ErrorInfo error = ((DataGridView)sender).Rows[e.RowIndex].Tag as ErrorInfo;
            // Errors without an entity, such as those with Ent1 null, cannot be located and are
            // ignored.
            if (error == null || error.Ent1 == null)
                return;
            // 非模态窗体中修改图形需锁定文档
            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                // Only Ent1 is highlighted, and Ent2 of an intersection error is not used here.
                HighlightEntTool.HighlightEnt(error.Ent1.ObjectId);
            }
        }
    }
}
