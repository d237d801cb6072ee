/*
 * Query, export and reset handlers for the record table of the Access database at DbFileFullName.
 * A query with no inputs loads every record; otherwise invoice number, plate number and an
 * optional date range on either the input date or the invoice date go to AccessHelp as one
 * combined query. The result table's DefaultView is bound to dataGridView1 with translated column
 * headers. A date picker fills the start-date box, and a reset clears the grid and all inputs.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ExcelHelper;
using AccessHelper;

namespace EleInvoicePrint
{
    public partial class Form1: Form
    {
        /// <summary>
        /// Exports what dataGridView1 currently shows, in Arial at size 12, under a name whose
        /// timestamp keeps it apart from earlier exports.
        /// </summary>
        private void button23_Click(object sender, System.EventArgs e)
        {
            //导出查询结果
            string fName = "ETC电子发票处理记录数据" + DateTime.Now.ToString("yyyyMMddHHmmss");
            //导出
            ExcelHelp eh = new ExcelHelp();
            eh.DataGridViewExportExcel(fName, dataGridView1, "Arial", 12);
            eh.Dispose();
        }

        private void button21_Click(object sender, EventArgs e)
        {
            // Unbinding first means a failed or empty query leaves the grid empty rather than
            // showing old results.
            if (dataGridView1.DataSource != null)
            {
                dataGridView1.DataSource = null;
            }

            // myAccessHelp is a form field, set here and cleared at the end of the handler.
            myAccessHelp = new AccessHelper.AccessHelp();
            DataSet recordDs = new DataSet();
            // The whole table is loaded only when all four text boxes are blank and neither date
            // checkbox is checked; filling just the invoice number, for example, goes to the
            // filtered query.
            if (qry_ksrq_tb.Text.Trim().Equals(string.Empty) && qry_jsrq_tb.Text.Trim().Equals(string.Empty) && textBox11.Text.Trim().Equals(string.Empty) && textBox12.Text.Trim().Equals(string.Empty) && !SelInputDate_cb.Checked && !SelInvoDate_cb.Checked)
            {
                //未输入任何条件，则查询所有
                try
                {
                    recordDs = myAccessHelp.GetTabAllRecord(DbFileFullName, DbPsw, "record");
                    if (recordDs != null && recordDs.Tables.Count > 0 && recordDs.Tables[0].Rows.Count > 0 && recordDs.Tables[0].Columns.Count > 0)
                    {
                        dataGridView1.DataSource = recordDs.Tables[0].DefaultView;
                        // These lookups need the columns InputDate, InvoiceNo, Amount, InvoiceDate
                        // and VehNo to exist in the table.
                        dataGridView1.Columns["InputDate"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        dataGridView1.Columns["InputDate"].HeaderText = "录入日期";
                        dataGridView1.Columns["InvoiceNo"].HeaderText = "发票号码";
                        dataGridView1.Columns["Amount"].HeaderText = "发票金额";
                        dataGridView1.Columns["InvoiceDate"].HeaderText = "发票日期";
                        dataGridView1.Columns["VehNo"].HeaderText = "车牌号";
                        MessageBox.Show("查询到" + recordDs.Tables[0].Rows.Count.ToString() + "条记录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        dataGridView1.DataSource = null;
                        MessageBox.Show("未查询到匹配的记录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception eee)
                {
                    // The user sees the message, and the query ends there.
                    MessageBox.Show("查询异常！" + "\r\n" + eee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
            {
                // Both conditions are always sent as exact matches, even when their text is empty.
                AccessMultItems[] FaccessMultItems = new AccessMultItems[2];

                FaccessMultItems[0] = new AccessMultItems();
                FaccessMultItems[0].name = "InvoiceNo";
                FaccessMultItems[0].val = textBox11.Text.Trim();
                FaccessMultItems[0].fFuzzyQuery = false;

                FaccessMultItems[1] = new AccessMultItems();
                FaccessMultItems[1].name = "VehNo";
                FaccessMultItems[1].val = textBox12.Text.Trim();
                FaccessMultItems[1].fFuzzyQuery = false;

                // A range is required only when one of the date boxes is checked, and then both
                // ends must be filled.
                if (SelInputDate_cb.Checked || SelInvoDate_cb.Checked)
                {
                    //判断是否输入日期区间
                    if (qry_ksrq_tb.Text.Trim().Length == 0)
                    {
                        MessageBox.Show("请指定查询起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        qry_ksrq_tb.Focus();
                        return;
                    }
                    if (qry_jsrq_tb.Text.Trim().Length == 0)
                    {
                        MessageBox.Show("请指定查询截至日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        qry_jsrq_tb.Focus();
                        return;
                    }
                }

                string qryfield = "";
                // With both boxes checked the input date wins; with neither checked the field
                // stays empty and the date texts are passed as they are.
                if (SelInputDate_cb.Checked)
                {
                    qryfield = "InputDate";
                }
                else if (SelInvoDate_cb.Checked)
                {
                    qryfield = "InvoiceDate";
                }
                //进行查询
                recordDs = myAccessHelp.MultCondGetTabRecordBetweenTime(DbFileFullName, DbPsw, "record", qryfield, qry_ksrq_tb.Text, qry_jsrq_tb.Text, FaccessMultItems);
                if (recordDs != null && recordDs.Tables.Count > 0 && recordDs.Tables[0].Rows.Count > 0 && recordDs.Tables[0].Columns.Count > 0)
                {
                    dataGridView1.DataSource = recordDs.Tables[0].DefaultView;
                    dataGridView1.Columns["InputDate"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    dataGridView1.Columns["InputDate"].HeaderText = "录入日期";
                    dataGridView1.Columns["InvoiceNo"].HeaderText = "发票号码";
                    dataGridView1.Columns["Amount"].HeaderText = "发票金额";
                    dataGridView1.Columns["InvoiceDate"].HeaderText = "发票日期";
                    dataGridView1.Columns["VehNo"].HeaderText = "车牌号";
                    MessageBox.Show("查询到" + recordDs.Tables[0].Rows.Count.ToString() + "条记录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("未查询到匹配的记录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Only the DataSet object is disposed; the grid remains bound to its table's
            // DefaultView.
            if (recordDs != null)
            {
                recordDs.Dispose();
            }

            myAccessHelp = null;
        }

        private void textBox9_MouseClick(object sender, MouseEventArgs e)
        {
            // The text box and the picker share one spot, so one is hidden while the other shows;
            // sending F4 drops the picker's calendar open at once.
            qry_ksrq_tb.Visible = false;
            dateTimePicker1.Visible = true;
            dateTimePicker1.Focus();
            SendKeys.Send("{F4}");
        }

        private void dateTimePicker1_CloseUp(object sender, EventArgs e)
        {
            // The picker's display text is copied as is, and that text later becomes the range
            // start passed to the query. Mono's picker never raises CloseUp, so the window also
            // runs this when its calendar opens (LostFocus) and when a day is chosen (ValueChanged).
            qry_ksrq_tb.Text = dateTimePicker1.Text;
            // Swapping visibility back brings the chosen date into view in the text box.
            dateTimePicker1.Visible = false;
            qry_ksrq_tb.Visible = true;
        }

        private void button22_Click(object sender, EventArgs e)
        {
            // With every input blank and both boxes unchecked, the next query loads all records.
            dataGridView1.DataSource = null;
            qry_ksrq_tb.Clear();
            qry_jsrq_tb.Clear();
            textBox11.Clear();
            textBox12.Clear();
            SelInputDate_cb.Checked = false;
            SelInvoDate_cb.Checked = false;
        }
        //  截止
    }
}
