/*
 * Starts batch printing of the PDF invoices in the folder named in textBox4 after several
 * confirmations, then hands the work to a BackgroundWorker whose DoWork, ProgressChanged and
 * RunWorkerCompleted handlers are PrintInvooDoWork, PrintInvooProgressChanged and
 * PrintInvooCompleted. Before the run, PrintInvoiceClass.PrintedFileSavePath is set to the folder
 * that printed files are moved into, and two cache files are emptied.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace EleInvoicePrint
{
    public partial class Form1: Form
    {
        #region PDF文件处理
        private void button1_Click(object sender, EventArgs e)
        {
            if (textBox4.Text.Trim() == "")
            {
                MessageBox.Show("请先设定PDF电子发票所在路径！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult dResult = MessageBox.Show("即将开始批量打印ETC电子发票文件！\r\n确定开始吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dResult == DialogResult.Cancel)
            {
                return;
            }

            // The path is reset first so that a path from an earlier run never carries over when
            // the user cancels below.
            PrintInvoiceClass.PrintedFileSavePath = string.Empty;
            dResult = MessageBoxExHelper.MessageBoxEx.Show("已打印的发票文件将被移动到“ " + textBox4.Text.Trim() + "\\已打印的发票文件”文件夹中\r\n是否需要更改此路径？", "提示", MessageBoxButtons.YesNoCancel, new string[] { "不更改", "更改" });
            if (dResult == DialogResult.Cancel)
            {
                return;
            }
            // A No result leads to picking a folder; any other non-cancel result uses a default
            // folder named after today's date under the source folder.
            if (dResult == DialogResult.No)
            {
                //选择已打印发票文件的存放路径
                PrintInvoiceClass.PrintedFileSavePath = SelectPath("选择已打印发票文件的存放路径");
                // An empty path means the folder picker was dismissed, so printing does not start.
                if (PrintInvoiceClass.PrintedFileSavePath.Equals(string.Empty))
                {
                    return;
                }
            }
            else
            {
                //使用默认路径，按日期存放
                PrintInvoiceClass.PrintedFileSavePath = textBox4.Text.Trim() + "\\已打印的发票文件\\" + DateTime.Now.ToString("yyyy年MM月dd日");
                if (!Directory.Exists(PrintInvoiceClass.PrintedFileSavePath))
                {
                    Directory.CreateDirectory(PrintInvoiceClass.PrintedFileSavePath);
                }
            }

            string printScope = "";
            // The checkbox only changes the confirmation text here; the listed printer, pages per
            // sheet, paper size and colour come from comboBox1 to comboBox4.
            if (PrintNoTaxInvo_cb.Checked)
            {
                printScope = "\r\n只打印“不征税”的电子发票";
            }
            if (MessageBox.Show("请确认以下打印参数：" + printScope + "\r\n打印机：" + comboBox1.Text + "\r\n每张页数：" + comboBox2.Text + "\r\n纸张大小：" + comboBox3.Text + "\r\n打印颜色：" + comboBox4.Text + "\r\n开始打印？", "打印提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            //清空缓存文件中的记录
            ClearFileContent(RepeatFiles);
            ClearFileContent(CanNotRecognizeFile);

            // Turns off the WinForms cross-thread check so the worker's handlers can touch
            // controls from the background thread without throwing.
            Control.CheckForIllegalCrossThreadCalls = false;
            PrintInvoBgWorker = new BackgroundWorker();
            // A newly created worker is never busy, so this branch runs each time this point is
            // reached, and button1 is disabled once the run starts.
            if (!PrintInvoBgWorker.IsBusy)
            {
                PrintInvoBgWorker.WorkerSupportsCancellation = true;
                PrintInvoBgWorker.WorkerReportsProgress = true;
                PrintInvoBgWorker.DoWork += new DoWorkEventHandler(PrintInvooDoWork);
                PrintInvoBgWorker.ProgressChanged += new ProgressChangedEventHandler(PrintInvooProgressChanged);
                PrintInvoBgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(PrintInvooCompleted);
                PrintInvoBgWorker.RunWorkerAsync();
                button1.Enabled = false;
            }
        }
        #endregion
    }
}
