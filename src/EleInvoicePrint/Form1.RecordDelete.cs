using System;
using System.Windows.Forms;
using AccessHelper;

namespace EleInvoicePrint
{
    public partial class Form1: Form
    {
        /// <summary>
        /// Deletes records. When every row is selected and there is more than one, the whole table
        /// is wiped; otherwise the selected rows are deleted one at a time.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            //判断是否已查询
            if (dataGridView1.RowCount == 0)
            {
                MessageBox.Show("请查询后再删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //判断是否为选中行
            if (dataGridView1.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选中要删除的行！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This branch calls DelTabAllRec, which clears the entire table, so it is taken only
            // when the grid shows every stored record; the rows of a filtered result are deleted
            // one at a time below.
            System.Data.DataSet allRec = new AccessHelp().GetTabAllRecord(DbFileFullName, DbPsw, "record");
            if (dataGridView1.SelectedRows.Count == dataGridView1.Rows.Count && dataGridView1.Rows.Count > 1 && allRec != null && allRec.Tables[0].Rows.Count == dataGridView1.Rows.Count)
            {
                if (MessageBox.Show("确定要删除所有数据吗？" + "\r\n" + "数据删除后无法恢复！", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                //提交删除
                AccessHelp myAccessHelp = new AccessHelp();
                if (myAccessHelp.DelTabAllRec(DbFileFullName, DbPsw, "record"))
                {
                    dataGridView1.DataSource = null;
                    MessageBox.Show("删除成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("删除失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            else
            {
                if (MessageBox.Show("确定要删除选中行的数据吗？" + "\r\n" + "数据删除后无法恢复！", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                myAccessHelp = new AccessHelper.AccessHelp();
                AccessMultItems FaccessMultItems = new AccessMultItems();
                int selRowCnt = dataGridView1.SelectedRows.Count;
                int delNum = 0;
                // The selected rows are taken before the loop: removing a row changes SelectedRows,
                // and under Mono its first entry is then not the next selected row.
                DataGridViewRow[] selRows = new DataGridViewRow[selRowCnt];
                dataGridView1.SelectedRows.CopyTo(selRows, 0);
                while (selRowCnt > 0)
                {
                    selRowCnt--;
                    FaccessMultItems = new AccessMultItems();
                    FaccessMultItems.name = "InvoiceNo";
                    // Cells[1] is taken as the invoice number. Deletion matches on that number, so
                    // every record sharing it is removed.
                    FaccessMultItems.val = selRows[selRowCnt].Cells[1].Value.ToString().Trim();
                    FaccessMultItems.fFuzzyQuery = false;
                    //提交删除
                    if (myAccessHelp.MultCondDelTabRecord(DbFileFullName, DbPsw, "record", new AccessMultItems[] { FaccessMultItems }))
                    {
                        // The grid row is removed only after the database delete reports success,
                        // through its row in the bound view, which also keeps Mono's grid in step.
                        ((System.Data.DataRowView)selRows[selRowCnt].DataBoundItem).Delete();
                        delNum++;
                    }
                }
                if (delNum > 0)
                {
                    MessageBox.Show("已成功删除" + delNum.ToString() + "条记录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            myAccessHelp = null;
        }
        //  截止
    }
}
