/*
 * Sets up, starts and stops the form's batch invoice jobs, and handles software activation and
 * path settings. The start handler runs a chain of checks and confirmations, resolves the PDF
 * folder and its output subfolders, and builds the Excel header row. It then clears the three
 * result logs, sizes the progress bar to the folder's file count and hands extraction to a
 * BackgroundWorker. The stop handler only asks whichever worker curProcingTpye names to cancel.
 * Activation decrypts a pasted code, checks its flag, hardware string and expiry, stores it in the
 * registry and restarts the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Spire.Pdf;
using ExcelHelper;
using AccessHelper;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Cancelling does not stop the worker at once: CancelAsync only sets CancellationPending,
        /// and the job ends when its DoWork handler notices that. Any other curProcingTpye value
        /// makes this click do nothing.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            if (curProcingTpye == ProcingTpye.GETTING_INVO_MSG)
            {
                if (MessageBox.Show("当前正在执行批量提取ETC电子发票内容！\r\n确定停止吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
                // IsBusy is checked first because CancelAsync has nothing to cancel once the
                // worker has finished.
                if (GetInvoInfoBgWorker.IsBusy)
                {
                    GetInvoInfoBgWorker.CancelAsync();
                }
            }
            else if(curProcingTpye == ProcingTpye.PRINT_INVO)
            {
                if (MessageBox.Show("当前正在执行批量打印ETC电子发票！\r\n!确定停止吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
                if (PrintInvoBgWorker.IsBusy)
                {
                    PrintInvoBgWorker.CancelAsync();
                }
            }
        }

        //功能选择确定
        private void button10_Click(object sender, EventArgs e)
        {
            // The extraction run is refused unless radioButton1 is the selected function; focus
            // moves back to it so the user can correct the choice.
            if (!radioButton1.Checked)
            {
                MessageBox.Show("请先在“功能选择”区域选择 “" + radioButton1.Text + "” 后再操作", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                radioButton1.Focus();
                return;
            }

            // listBox2 holds the configured Excel export options; with none configured, the run
            // does not start.
            if (listBox2.Items.Count == 0)
            {
                MessageBox.Show("请先配置Excel文件导出选项!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show("即将开始批量汇总ETC电子发票内容！\r\n确定开始吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }

            // Each OKCancel dialog in this handler aborts the whole run on Cancel, before any
            // folder or file is touched.
            if (SelRenameInvoFile_cb.Checked)
            {
                if (MessageBox.Show("当前已选择" + SelRenameInvoFile_cb.Text + "功能!\r\n批量汇总ETC电子发票内容时软件自动重命名已处理过的ETC发票文件\r\n确定执行此操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
            }

            if (MessageBox.Show("执行批量汇总ETC电子发票内容前请确认所有ETC发票文件已关闭！\r\n否则会造成操作失败！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                return;
            }
            // With no PDF folder entered, the user picks one; the choice is written back to
            // textBox4 and saved as "PdfPath" so later runs reuse it. An empty selection ends the
            // run.
            if (textBox4.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("请先设定ETC电子发票PDF文件所在路径!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                pdfPath = SelectPath("请选择PDF格式的ETC电子发票路径");
                if (pdfPath.Length > 0)
                {
                    textBox4.Text = pdfPath.Trim();
                    SystemConfigHelper.WriteConfigData("PdfPath", pdfPath.Trim());
                }
                else
                {
                    MessageBox.Show("ETC电子发票文件路径选择失败!","提示",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                pdfPath = textBox4.Text.Trim();
            }

            //创建存放已处理后的文件
            ProcOkFileSavePath = pdfPath+"\\已处理的发票文件";

            // The processed-files subfolder is joined with a literal backslash, so a pdfPath of
            // C:\inv gives C:\inv\已处理的发票文件. If creating it fails, the field is reset to "" and the
            // run stops.
            if (!Directory.Exists(ProcOkFileSavePath))
            {
                try
                {
                    Directory.CreateDirectory(ProcOkFileSavePath);
                }
                catch (Exception ex)
                {
                    ProcOkFileSavePath = "";
                    Console.WriteLine("文件夹创建失败！\n" + ex.Message);
                    MessageBox.Show("软件运行权限不够，“已处理的发票文件”文件夹创建失败!\r\n请关闭软件右击软件尝试已管理员身份运行软件！","提示",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;
                }
            }
            // The buyer-mismatch folder is created only when buyer checking is enabled; otherwise
            // BuyerMsgErrFileSavePath is left as it was.
            if (this.CheckFpGfxx_cb.Checked)
            {
                BuyerMsgErrFileSavePath = pdfPath + "\\购方不符的发票文件";
                if (!Directory.Exists(BuyerMsgErrFileSavePath))
                {
                    try
                    {
                        Directory.CreateDirectory(BuyerMsgErrFileSavePath);
                    }
                    catch (Exception ex)
                    {
                        BuyerMsgErrFileSavePath = "";
                        Console.WriteLine("文件夹创建失败！\n" + ex.Message);
                        MessageBox.Show("软件运行权限不够，“购方不符的发票文件”文件夹创建失败!\r\n请关闭软件右击软件尝试已管理员身份运行软件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            //创建存放不征税发票的文件夹
            if (this.FindNoTaxInvo_cb.Checked)
            {
                if (MessageBox.Show("当前已选择" + FindNoTaxInvo_cb.Text + "功能!\r\n批量汇总ETC电子发票内容时软件自动将“不征税”的ETC电子发票移动到指定文件夹\r\n确定执行此操作？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {
                    return;
                }
                NoTaxInvoFileSavePath = pdfPath + "\\不征税的发票文件";
                if (!Directory.Exists(NoTaxInvoFileSavePath))
                {
                    try
                    {
                        Directory.CreateDirectory(NoTaxInvoFileSavePath);
                    }
                    catch (Exception ex)
                    {
                        NoTaxInvoFileSavePath = "";
                        Console.WriteLine("文件夹创建失败！\n" + ex.Message);
                        MessageBox.Show("软件运行权限不够，“不征税的发票文件”文件夹创建失败!\r\n请关闭软件右击软件尝试已管理员身份运行软件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            //获取到的excel汇总后的excel名称
            ExcelReportName = "report" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
            //获取到的excel汇总后的excel路径
            ExcelReportDir = "";
            // An empty textBox5 sends the report to a "Report" folder under the application base
            // directory. The report name is stamped to the second, so each run writes a new .xls
            // file.
            if (textBox5.Text.Trim().Equals(string.Empty))
            {
                ExcelReportDir = AppDomain.CurrentDomain.BaseDirectory + "Report";
            }
            else
            {
                ExcelReportDir = textBox5.Text.Trim();
            }
            if (!Directory.Exists(ExcelReportDir))
            {
                // Like the folder creation above, a failure is shown and the run does not start.
                try
                {
                    Directory.CreateDirectory(ExcelReportDir);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("文件夹创建失败！\n" + ex.Message);
                    MessageBox.Show("汇总报表文件夹“" + ExcelReportDir + "”创建失败!\r\n" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The PDF document, Access helper and Excel helper are all created anew here, before
            // the worker starts, so each run begins with fresh instances.
            doc = new PdfDocument();
            //批量数据提取
            myAccessHelp = new AccessHelp();



            //初始化excel
            try
            {
                // Creating the cell style goes through the static ExcelHelp.obook, so the
                // ExcelHelp instance has to be constructed first. Any exception from either call
                // stops the run before the header is written.
                myexcel = new ExcelHelp();
                ExcelCellStyle = ExcelHelp.obook.CreateCellStyle();//创建excel 样式
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Row 0 is the header row: fixed column 0 holds the sequence number and column 1 the
            // entry date, each with a set width.
            myexcel.SetValue(0, 0, "序号", ExcelCellStyle);
            myexcel.SetCollumWdith(0, 5);
            myexcel.SetValue(0, 1, "录入日期", ExcelCellStyle);
            myexcel.SetCollumWdith(1, 10);

            //用户自定义字段
            SetExcelCellValUser(myexcel, 0, 2, "发票种类", "发票种类", ExcelCellStyle);
            // Every user-defined field is passed the same row and column, 0 and 2, with the header
            // text and a key that are identical for each field.
            SetExcelCellValUser(myexcel, 0, 2, "发票代码", "发票代码", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "发票号码", "发票号码", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "开票金额", "开票金额", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "税额", "税额", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "价税合计", "价税合计", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "开票日期", "开票日期", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "发票校验码", "发票校验码", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "项目名称", "项目名称", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "车牌号", "车牌号", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "类型", "类型", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "税率", "税率", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "通行时间", "通行时间", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "销方名称", "销方名称", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "销方税号", "销方税号", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "购方名称", "购方名称", ExcelCellStyle);
            SetExcelCellValUser(myexcel, 0, 2, "购方税号", "购方税号", ExcelCellStyle);

            // The repeat, unrecognised and buyer-mismatch logs are emptied at the start of each
            // run, so they only describe the current batch.
            ClearFileContent(RepeatFiles);
            ClearFileContent(CanNotRecognizeFile);
            ClearFileContent(BuyerMsgErrFile);

            DirectoryInfo theFolder = new DirectoryInfo(pdfPath);
            // GetFiles lists every file in the folder, not just PDFs, and does not include
            // subfolders. That keeps the output subfolders created above out of the list, and the
            // progress maximum equals this file count.
            FileInfo[] fileInfo = theFolder.GetFiles();

            // An empty folder ends the run here, after the Excel workbook and log clearing have
            // already been done.
            if (fileInfo.Length == 0)
            {
                MessageBox.Show(pdfPath + "   路径下没有PDF格式的电子发票。\r\n请确认!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            toolStripProgressBar1.Maximum = FileCntInPdfDir = fileInfo.Length;
            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = true;
            Control.CheckForIllegalCrossThreadCalls = false; 
            // A new worker is built on each start, so handlers are attached once per instance.
            // Progress reports and completion are routed to the two handlers wired up here.
            GetInvoInfoBgWorker= new BackgroundWorker();
            if (!GetInvoInfoBgWorker.IsBusy)
            {
                GetInvoInfoBgWorker.WorkerSupportsCancellation = true;
                GetInvoInfoBgWorker.WorkerReportsProgress = true;
                GetInvoInfoBgWorker.DoWork += new DoWorkEventHandler(GetInvoiceInfoDoWork);
                GetInvoInfoBgWorker.ProgressChanged += new ProgressChangedEventHandler(GetInvoiceInfoProgressChanged);
                GetInvoInfoBgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(GetInvoiceInfoCompleted); 
                GetInvoInfoBgWorker.RunWorkerAsync();
            }
        }

        #region 打印 , 预览发票


        private void linkLabel1_MouseHover(object sender, EventArgs e)
        {
            linkLabel1.BackColor = Color.Orchid;
        }

        private void linkLabel1_MouseLeave(object sender, EventArgs e)
        {
            linkLabel1.BackColor = Color.Transparent;
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            SystemConfigHelper.WriteConfigData("PageLayout", comboBox2.Text.Trim());
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            SystemConfigHelper.WriteConfigData("PrintSize", comboBox3.Text.Trim());
        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            SystemConfigHelper.WriteConfigData("PrintColor", comboBox4.Text.Trim());
        }

        #endregion

        #region 授权管理

        private void button3_Click(object sender, EventArgs e)
        {
            // getHwMsg produces the machine identifier that the user sends out; the success
            // message appears only when that string is non-empty.
            String info = getHwMsg();
            textBox2.Text = info;
            if (!textBox2.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("获取成功，请发给客服人员！");
            }
        }
        private void button5_Click(object sender, EventArgs e)
        {
            if (textBox2.Text.Trim().Length > 0)
            {
                Clipboard.SetDataObject(textBox2.Text.Trim());
                MessageBox.Show("复制成功！");
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // Only text data is taken from the clipboard; anything else leaves textBox3 unchanged.
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.Text))
            {
                textBox3.Text = (String)iData.GetData(DataFormats.Text);
            }
        }
        /// <summary>
        /// 激活
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (textBox3.Text.Trim() != "")
            {
                // The decrypted code is read as comma-separated fields: index 0 is the expiry as
                // yyyy-MM-dd, index 1 must equal this machine's getHwMsg value, and index 2 must
                // equal PcCpuValidFlag.
                String decodeMsg = rsaHelper.RSACrypt.decryptData(textBox3.Text.Trim(), privatekey, "UTF-8");
                String[] aArr = decodeMsg.Split(',');
                if (!aArr[2].Equals(Form1.PcCpuValidFlag))
                {
                    MessageBox.Show("不是有效的授权号。", "提示",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    return;
                }
                // A hardware mismatch clears fKeyValid, while a flag mismatch in the check above
                // returns without changing it.
                if (!aArr[1].Equals(getHwMsg()))
                {
                    fKeyValid = false;
                    MessageBox.Show("不是与当前电脑相匹配的授权号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //授权日期要没过期才行 yyyy-MM-dd -->yyyyMMdd
                String authExpDate = aArr[0].Replace("-", "");
                String today = DateTime.Now.ToString("yyyyMMdd");
                int authIntVal = 0;
                int todayIntVal = 0;
                // Expiry and today are compared as yyyyMMdd integers. A date that fails to parse
                // stays 0, so it is always treated as expired.
                Int32.TryParse(authExpDate, out authIntVal);
                Int32.TryParse(today, out todayIntVal);
                // The code counts as expired on its own expiry date as well as after it, because
                // the test is >=.
                if (todayIntVal >= authIntVal)
                {
                    fKeyValid = false;
                    MessageBox.Show("授权码已过期！\r\n请联系客服索取新的激活码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Adding 30000 to a yyyyMMdd number raises the year by three, so only expiries
                // less than about three years away ask the user to confirm the date. Later
                // expiries are saved without that prompt.
                if (authIntVal < (todayIntVal + 30000))
                {
                    if (MessageBox.Show("请确认本次授权信息：\r\n软件下次到期时间为：" + aArr[0] + "\r\n如果授权信息有误，请点“取消”按钮，并与客服沟通确认！", "授权提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                    {
                        return;
                    }
                }                
                // After the code is written to the registry it is read back. Success and the
                // restart depend on that read matching the entered text, not on the write call
                // itself.
                ModifyReg(RegPath, "AuthMsg", textBox3.Text.Trim(), false);
                if (ReadReg(RegPath, "AuthMsg").Equals(textBox3.Text.Trim()))
                {
                    MessageBox.Show("激活成功,软件即将自动重启！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Application.Restart();
                }
                else
                {
                    MessageBox.Show("激活失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("激活码不能为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }       
        /// <summary>
        /// 选择PDF电子发票路径
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            // An empty selection from the folder dialog leaves both the text box and the saved
            // "PdfPath" setting unchanged.
            string path = SelectPath("请选择PDF格式的电子发票路径");
            if (path.Length > 0)
            {
                textBox4.Text = path.Trim();
                SystemConfigHelper.WriteConfigData("PdfPath", path.Trim());
            }
        }

        /// <summary>
        /// 选择Excel导出路径
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {            
            // Like the PDF path, the report folder is saved only when a folder is chosen. The
            // start handler later reads it from textBox5 and creates it if it is missing.
            string path = SelectPath("请选择Excel报表保存路径");
            if (path.Length > 0)
            {
                textBox5.Text = path.Trim();
                SystemConfigHelper.WriteConfigData("ExcelPath", path.Trim());
            }
        }

        #endregion
    }
}
