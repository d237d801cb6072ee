/*
 * Prints a folder of single-page PDF e-invoices from a BackgroundWorker, and holds the form's
 * settings, tab, link and dialog handlers. PrintInvooDoWork counts the PDFs to size the progress
 * bar, builds one Spire.Pdf print job from the chosen printer, colour mode, paper and
 * pages-per-sheet, then loads each invoice and prints it alone or queues it into an n-up sheet. It
 * reports a running count that PrintInvooProgressChanged shows, and the shared
 * PrintInvoiceClass.fPrintProcOk flag tells that handler when the work has finished. Checkbox and
 * radio clicks start timer2, and timer2_Tick then writes all related options to the config store
 * together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Spire.Pdf;

namespace EleInvoicePrint
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        #region 解析ETC/行程单/出租车电子发票PDF打印

        /// <summary>
        /// BackgroundWorker DoWork handler. It reads its folder, printer, paper, layout and filter
        /// choices straight from the form's controls. The document array doc holds the invoices
        /// queued for the current sheet, at most eight. Those documents are disposed once their
        /// sheet prints. Failures and skipped multi-page files are appended to CanNotRecognizeFile
        /// and counted in iFailFileCount. Cancellation is only acted on right after a sheet or
        /// single invoice has just printed (PrintNow); otherwise the loop carries on to the next
        /// file.
        /// </summary>
        public void PrintInvooDoWork(object sender, DoWorkEventArgs e)
        {
            string folderPath = textBox4.Text.Trim();
            //文件夹列表
            DirectoryInfo fatherFolder = new DirectoryInfo(folderPath);

            PdfDocument[] doc = new PdfDocument[8];


            //获取要处理文件的数量
            toolStripProgressBar1.Maximum = 0;

            // The extension test is case-insensitive, so ".pdf" and ".PDF" both count. This count
            // becomes the progress bar maximum that CurPrintNo is later reported against.
            foreach (FileInfo newFile in fatherFolder.GetFiles())
            {
                if (newFile.Extension.ToUpper() == ".PDF")
                {
                    toolStripProgressBar1.Maximum++;
                }
            }

            //文件不符合范围
            if (toolStripProgressBar1.Maximum == 0)
            {
                // With no PDFs the method returns before any print job or print setting is
                // created.
                System.Windows.Forms.MessageBox.Show("“" + this.textBox4.Text + "”目录下没有PDF格式的电子发票文件\r\n\t请确认！", "打印提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = true;

            bool blSetPrinter = false;
            short iFailFileCount = 0;
            short curLineNo = 0;
            int iPrintFileCount = 0;
            PdfDocument mPrinterJob = new PdfDocument();
            // The print job takes the printer named in comboBox1. Grayscale is switched on only
            // when comboBox4 holds the grayscale option text; otherwise the job's default colour
            // setting stays.
            mPrinterJob.PrintSettings.PrinterName = this.comboBox1.Text;
            if (comboBox4.Text.Trim().Equals("灰度打印"))
            {
                mPrinterJob.PrintSettings.Color = false;
            }

            PaperSize MyPaperSize = null;
            PrintDialog m_PrintDialog = new PrintDialog();

            // Looks up the paper size whose name matches comboBox3 in the PrinterSettings of a new
            // PrintDialog. If no name matches, MyPaperSize stays null and null is what the job
            // receives.
            foreach (PaperSize pkSize in m_PrintDialog.PrinterSettings.PaperSizes)
            {
                if (pkSize.PaperName.Equals(this.comboBox3.Text.Trim()))
                {
                    MyPaperSize = pkSize;
                    break;
                }
            }

            m_PrintDialog.Dispose();
            mPrinterJob.PrintSettings.PaperSize = MyPaperSize;

            int docPageCount = 0;
            // Turns the selected item of comboBox2 into invoices per sheet: item index i gives i +
            // 1, so the first four items mean 1 to 4. If the text matches no item, docPageCount
            // stays 0 and every invoice prints on its own.
            for (int i = 0; i < this.comboBox2.Items.Count; i++)
            {
                if (this.comboBox2.Text.Trim().Equals(this.comboBox2.Items[i].ToString()))
                {
                    docPageCount = i + 1;
                    break;
                }
            }

            // Items five and six are remapped to 6 and 8 per sheet. The full set is therefore 1,
            // 2, 3, 4, 6 and 8, and 8 matches the size of the doc array.
            if (docPageCount == 5)
            {
                docPageCount = 6;
            }
            else if (docPageCount == 6)
            {
                docPageCount = 8;
            }
            // Chooses a grid for each count above one: 8 becomes 4 by 2, 6 becomes 3 by 2 and 4
            // becomes 2 by 2. Counts of 2 and 3 use a single row of that many. blSetPrinter then
            // switches the loop to queuing invoices for a sheet.
            if (docPageCount > 1)
            {
                if (docPageCount == 8)
                {
                    mPrinterJob.PrintSettings.SelectMultiPageLayout(4, 2);
                }
                else if (docPageCount == 6)
                {
                    mPrinterJob.PrintSettings.SelectMultiPageLayout(3, 2);
                }
                else if (docPageCount == 4)
                {
                    mPrinterJob.PrintSettings.SelectMultiPageLayout(2, 2);
                }
                else
                {
                    mPrinterJob.PrintSettings.SelectMultiPageLayout(docPageCount, 1);
                }

                blSetPrinter = true;
            }

            //打印机页实例
            mPrinterJob.PrintSettings.PrintController = new StandardPrintController();



            // Marks the form as busy printing. PrintInvooCompleted resets this to NULL, and
            // fPrintProcOk stays false until the loop has ended.
            curProcingTpye = ProcingTpye.PRINT_INVO;

            PrintInvoiceClass.fPrintProcOk = false;

            bool PrintNow = false;
            short CurDocPageNo = 0;
            short CurPrintNo = 0;
            foreach (FileInfo newFile in fatherFolder.GetFiles())
            {

                #region 取消异步线程操作

                if (PrintInvoBgWorker.CancellationPending)
                {
                    if (PrintNow)
                    {
                        e.Cancel = true;
                        mPrinterJob.Dispose();
                        return;
                    }
                }

                #endregion

                if (newFile.Extension.ToUpper() == ".PDF")
                {
                    // CurPrintNo counts every PDF reached, whether it is printed, filtered out or
                    // failed. That way the progress value can reach the maximum counted above.
                    CurPrintNo++;

                    string getStrInfo = "";

                    // When the no-tax filter is on, the invoice text is extracted first. If
                    // extraction throws, getStrInfo stays empty, so the file is logged as failed
                    // and also fails the keyword test below.
                    if (PrintNoTaxInvo_cb.Checked)
                    {
                        try
                        {
                            getStrInfo = getPdfFullContent(this.textBox4.Text.Trim() + "\\" + newFile.Name);
                        }
                        catch (Exception exPdf)
                        {
                            Console.WriteLine(exPdf.Message);
                            iFailFileCount++;
                            AppendNewData2TxtFile(CanNotRecognizeFile, "发票文件名：" + newFile.Name + "\t\t 失败原因：" + exPdf.Message);
                        }
                    }

                    // A file is printed when the filter is off. With the filter on, it is printed
                    // only if its text contains all three marker strings.
                    if ((!PrintNoTaxInvo_cb.Checked) || (getStrInfo.Contains("不征税") && getStrInfo.Contains("电子") && getStrInfo.Contains("发票")))
                    {


                        try
                        {

                            // Each invoice loads into the slot CurDocPageNo, which is its position
                            // on the sheet being built.
                            doc[CurDocPageNo] = new PdfDocument();
                            doc[CurDocPageNo].LoadFromFile(folderPath + "\\" + newFile.Name);


                            // Only one-page PDFs are accepted. Anything else is disposed and
                            // logged as a possible multi-page invoice.
                            if (doc[CurDocPageNo].Pages.Count == 1)
                            {
                                iPrintFileCount++;
                                curLineNo = 0;

                                if (blSetPrinter)
                                {
                                    if (docPageCount == 4)
                                    {
                                        // For the 2 by 2 layout the page's rotation value is moved
                                        // three steps along PdfPageRotateAngle before the page is
                                        // queued.
                                        PdfPageBase tpPage = doc[CurDocPageNo].Pages[0];
                                        int CurRotation = (int)tpPage.Rotation;
                                        CurRotation += 3;
                                        tpPage.Rotation = (PdfPageRotateAngle)CurRotation;
                                    }
                                    mPrinterJob.InsertPage(doc[CurDocPageNo], 0);

                                    // The sheet is full when the slot index plus one reaches
                                    // docPageCount. With 4 per sheet, slots 0, 1 and 2 only
                                    // advance the index, and slot 3 gives 4 % 4 == 0, so the job
                                    // prints. The job's pages are then cleared, the queued
                                    // documents are released and the next invoice starts again at
                                    // slot 0.
                                    if((CurDocPageNo + 1) % docPageCount == 0)
                                    {
                                        mPrinterJob.Print();
                                        for (int InNo = 0; InNo < mPrinterJob.Pages.Count; InNo++)
                                        {
                                            mPrinterJob.Pages.RemoveAt(InNo);
                                        }
                                        mPrinterJob.Pages.Count = 0;
                                        // The sheet is printed, so the documents queued for it are released.
                                        for (int InNo = 0; InNo <= CurDocPageNo; InNo++)
                                        {
                                            doc[InNo].Dispose();
                                        }
                                        CurDocPageNo = 0;
                                        PrintNow = true;
                                    }
                                    else
                                    {
                                        // The next invoice takes the next slot. A partly filled
                                        // sheet is printed after the loop, also when the last PDF
                                        // is filtered out or fails.
                                        CurDocPageNo++;
                                        PrintNow = false;
                                    }
                                }
                                else
                                {
                                    // Without a multi-page layout CurDocPageNo never leaves 0, so
                                    // doc[0] is the invoice just loaded. It prints at once and its
                                    // page is removed from the job.
                                    mPrinterJob.InsertPage(doc[0], 0);
                                    mPrinterJob.Print();
                                    doc[CurDocPageNo].Dispose();
                                    mPrinterJob.Pages.RemoveAt(0);
                                    PrintNow = true;
                                }

                                //移动到已打印文件夹
                                try
                                {
                                    // The PDF moves into PrintedFileSavePath. In n-up mode this
                                    // happens as soon as it is queued, before its sheet prints. If
                                    // the move fails, a message is shown but the file still counts
                                    // as printed.
                                    System.IO.File.Move(folderPath + "\\" + newFile.Name,
                                        PrintInvoiceClass.PrintedFileSavePath + "\\" + newFile.Name);
                                }
                                catch (Exception ee)
                                {
                                    MessageBox.Show("发票文件移动失败！\r\n" + ee.Message,
                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            {
                                doc[CurDocPageNo].Dispose();
                                iFailFileCount++;
                                AppendNewData2TxtFile(CanNotRecognizeFile, "发票文件名：" + newFile.Name + "\t\t 失败原因：PDF电子发票文件可能存在多页内容");
                            }
                        }
                        catch (Exception exPdf)
                        {
                            // A load or print exception counts as a failure and is logged with its
                            // message, and the loop moves on to the next file.
                            iFailFileCount++;
                            AppendNewData2TxtFile(CanNotRecognizeFile, "发票文件名：" + newFile.Name + "\t\t 失败原因：" + exPdf.Message);

                            if (curLineNo > 10)
                            {
                                mPrinterJob.Print();
                                mPrinterJob.Dispose();
                                ClearFileContent(CanNotRecognizeFile);
                                MessageBox.Show("PDF电子发票文件操作异常！\r\n" +
                                    exPdf.Message,
                                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                toolStripProgressBar1.Visible = false;
                                return;
                            }
                        }
                    }

                    // The count is passed as the percentage argument. This works because the
                    // progress bar maximum is the number of PDFs and not 100.
                    PrintInvoBgWorker.ReportProgress(CurPrintNo, PrintInvoiceClass);

                    System.Threading.Thread.Sleep(2);
                }
            }

            if (blSetPrinter && CurDocPageNo > 0)
            {
                mPrinterJob.Print();
                // Only slots 0 to CurDocPageNo - 1 hold queued invoices here. Example: eight
                // qualifying invoices at 6 per sheet print one sheet at slot 5. The other two
                // leave CurDocPageNo at 2, and they print in this final job.
                for (int InNo = 0; InNo < CurDocPageNo; InNo++)
                {
                    doc[InNo].Dispose();
                }
            }

            if (iPrintFileCount > 0)
            {
                System.Windows.Forms.MessageBox.Show("已打印" + iPrintFileCount.ToString() + "张电子发票！");
            }

            //打印失败提示
            if (iFailFileCount > 0)
            {
                System.Windows.Forms.MessageBox.Show("PDF文件夹中有" + iFailFileCount.ToString() + "张发票打印失败！",
                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // After the failure summary, the failure log opens in Notepad so the reasons can
                // be read.
                System.Diagnostics.Process.Start("notepad.exe", CanNotRecognizeFile);
            }

            // PrintInvooProgressChanged checks this flag to re-enable button1 and ask the worker
            // to cancel.
            PrintInvoiceClass.fPrintProcOk = true;

            mPrinterJob.Dispose();
        }

        #endregion

        #region 电子发票打印

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call and sets the bar to the running file
        /// count. When it sees fPrintProcOk set, it re-enables button1, clears the flag so this
        /// runs once and calls CancelAsync.
        /// </summary>
        public void PrintInvooProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.toolStripProgressBar1.Value = e.ProgressPercentage;
            if (PrintInvoiceClass.fPrintProcOk)
            {
                this.button1.Enabled = true;
                PrintInvoiceClass.fPrintProcOk = false;

                PrintInvoBgWorker.CancelAsync();
            }

        }

        /// <summary>
        /// Worker completion handler. It hides and zeroes the progress bar, re-enables button1 and
        /// clears the busy state set to PRINT_INVO at the start.
        /// </summary>
        public void PrintInvooCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.toolStripProgressBar1.Visible = false;
            this.toolStripProgressBar1.Value = 0;
            this.button1.Enabled = true;
            curProcingTpye = ProcingTpye.NULL;
        }

        #endregion

        #region 程序关闭时事件处理

        /// <summary>
        /// Only GetInvoInfoBgWorker is checked. While it is busy, the dialog offers only OK, so
        /// confirming it always cancels the close and the user must cancel the batch first.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.GetInvoInfoBgWorker != null)
            {
                if (this.GetInvoInfoBgWorker.IsBusy)
                {
                    if (System.Windows.Forms.MessageBox.Show("软件正在批量处理发票信息，确定要关闭软件吗？\r\n如果确定退出，请先单击软件界面“取消”按钮后再关闭软件！",
                    "提示", MessageBoxButtons.OK, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        #endregion

        #region 链接相关

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Marks the clicked link as visited, then opens its LinkData string through the shell.
            // An empty or non-string LinkData only shows a message.
            linkLabel1.Links[linkLabel1.Links.IndexOf(e.Link)].Visited = true;
            string target = e.Link.LinkData as string;

            if (string.IsNullOrEmpty(target))
            {
                MessageBox.Show("没有链接地址！");
                return;
            }

            System.Diagnostics.Process.Start(target);
        }

        private void button27_Click(object sender, EventArgs e)
        {
            // Opens a fixed chat address through the shell's default handler.
            System.Diagnostics.Process.Start("http://wpa.qq.com/msgrd?v=3&uin=10000&site=qq&menu=yes");
        }

        #endregion

        #region 程序设置功能保存    

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a fixed web page in the default browser.
            System.Diagnostics.Process.Start("http://www.torvanex.example/etcAcct");
        }

        /// <summary>
        /// One-shot save handler: the timer stops itself first, so each burst of clicks produces
        /// one save. It also keeps the two rename-mode radios enabled only while renaming is on.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            //处理保存数据任务
            timer2.Stop();
            timer2.Enabled = false;

            if (SelRenameInvoFile_cb.Checked)
            {
                radioButton3.Enabled = true;
                radioButton4.Enabled = true;
                SystemConfigHelper.WriteConfigData("RenamePdfEn", "True");
            }
            else
            {
                radioButton3.Enabled = false;
                radioButton4.Enabled = false;
                SystemConfigHelper.WriteConfigData("RenamePdfEn", "False");
            }

            // RenamePdfWay is written only when one of the radios is checked. It is written even
            // while renaming is off, and with neither checked the stored value is left unchanged.
            if (radioButton3.Checked)
            {
                SystemConfigHelper.WriteConfigData("RenamePdfWay", "invoNo");
            }
            else if (radioButton4.Checked)
            {
                SystemConfigHelper.WriteConfigData("RenamePdfWay", "VehAndInvoNo");
            }

            if (PrintNoTaxInvo_cb.Checked)
            {
                SystemConfigHelper.WriteConfigData("OnlyPrintNoTaxInvo", "True");
            }
            else
            {
                SystemConfigHelper.WriteConfigData("OnlyPrintNoTaxInvo", "False");
            }

            if (FindNoTaxInvo_cb.Checked)
            {
                SystemConfigHelper.WriteConfigData("FindNoTaxInvo", "True");
            }
            else
            {
                SystemConfigHelper.WriteConfigData("FindNoTaxInvo", "False");
            }
        }

        /// <summary>
        /// Delays saving by 500 ms via timer2, whose Tick writes every option from the controls'
        /// state at that time. radioButton3 and radioButton4 do the same.
        /// </summary>
        private void checkBox1_MouseClick(object sender, MouseEventArgs e)
        {
            timer2.Interval = 500;
            timer2.Enabled = true;
            timer2.Start();
        }

        private void radioButton3_MouseClick(object sender, MouseEventArgs e)
        {
            timer2.Interval = 500;
            timer2.Enabled = true;
            timer2.Start();
        }

        private void radioButton4_MouseClick(object sender, MouseEventArgs e)
        {
            timer2.Interval = 500;
            timer2.Enabled = true;
            timer2.Start();
        }

        private void radioButton1_MouseClick(object sender, MouseEventArgs e)
        {
            // Starts timer1 with a 500 ms interval. radioButton2 does the same.
            this.timer1.Interval = 500;
            this.timer1.Enabled = true;
            this.timer1.Start();
        }

        private void radioButton2_MouseClick(object sender, MouseEventArgs e)
        {
            this.timer1.Interval = 500;
            this.timer1.Enabled = true;
            this.timer1.Start();
        }

        /// <summary>
        /// Swaps the read-only date box for dateTimePicker2 and gives it focus. Sending F4 then
        /// opens the picker's drop-down calendar straight away.
        /// </summary>
        private void textBox10_MouseClick(object sender, MouseEventArgs e)
        {
            this.qry_jsrq_tb.Visible = false;
            this.dateTimePicker2.Visible = true;
            this.dateTimePicker2.Focus();

            System.Windows.Forms.SendKeys.Send("{F4}");
        }

        /// <summary>
        /// When the calendar closes, the picked date text is copied back and the text box replaces
        /// the picker again.
        /// </summary>
        private void dateTimePicker2_CloseUp(object sender, EventArgs e)
        {
            this.qry_jsrq_tb.Text = this.dateTimePicker2.Text;
            this.dateTimePicker2.Visible = false;
            this.qry_jsrq_tb.Visible = true;
        }


        #endregion

        #region 版本号单击查看更新日期
        private void label26_Click(object sender, EventArgs e)
        {
            // Shows the version text from the status bar together with fixed update information.
            System.Windows.Forms.MessageBox.Show(this.toolStripStatusLabel1.Text + "\r\n更新日期为：2019-10-08\r\n请访问官网(www.torvanex.example)获取最新版本！", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region 设定公司购方信息
        private void button2_Click(object sender, EventArgs e)
        {
            // Name and tax number must both be non-blank after trimming before anything is saved.
            if (this.BuyerName_tb.Text.Trim().Equals(string.Empty) || this.BuyerTaxNo_tb.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("购方名称和税号不能为空！", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The three writes are joined with &&, so a failed write skips the later ones and
            // reports failure. Some values may already have been saved by then.
            if (SystemConfigHelper.WriteConfigData("BuyerName", BuyerName_tb.Text.Trim()) &&
                SystemConfigHelper.WriteConfigData("BuyerTaxNo", BuyerTaxNo_tb.Text.Trim()) &&
                SystemConfigHelper.WriteConfigData("CheckBuyerMsg", "Y"))
            {
                MessageBox.Show("设定成功！", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting Parent to null hides the tab from tabControl1, and assigning tabControl1
                // as Parent shows it again. softSetPage is selected first: a selected page that is
                // removed leaves Mono's TabControl painting with its old index.
                tabControl1.SelectedTab = softSetPage;
                gsxxSetPage.Parent = null;
                CheckFpGfxx_cb.Checked = true;
            }
            else
            {
                MessageBox.Show("设定失败！", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                CheckFpGfxx_cb.Checked = false;
            }
        }

        /// <summary>
        /// Runs after the click has already toggled Checked. Turning the check on requires saved
        /// company details: if they are blank, the company page is shown and the method returns
        /// without writing config.
        /// </summary>
        private void CheckFpGfxx_cb_MouseClick(object sender, MouseEventArgs e)
        {
            string configStatus;

            if (CheckFpGfxx_cb.Checked)
            {
                if (BuyerName_tb.Text.Trim().Equals(string.Empty) || BuyerTaxNo_tb.Text.Trim().Equals(string.Empty))
                {
                    MessageBox.Show("请先设定公司信息！", "提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    gsxxSetPage.Parent = tabControl1;
                    tabControl1.SelectedTab = gsxxSetPage;
                    return;
                }
                else
                {
                    // In the confirmation box, a No result unchecks the box and opens the company
                    // page for editing, and Cancel only unchecks it. Neither writes config. Any
                    // other result stores "Y".
                    DialogResult result = MessageBoxExHelper.MessageBoxEx.Show("请核对软件当前设定的公司/单位信息\r\n公司名称："
                        + this.BuyerName_tb.Text + "\r\n公司税号：" + this.BuyerTaxNo_tb.Text
                        + "\r\n是否需要修改？", "提示", MessageBoxButtons.YesNoCancel, "不更改", "更改");

                    if (result == DialogResult.No)
                    {
                        CheckFpGfxx_cb.Checked = false;
                        gsxxSetPage.Parent = tabControl1;
                        tabControl1.SelectedTab = gsxxSetPage;
                        return;
                    }

                    else if (result == DialogResult.Cancel )
                    {
                        CheckFpGfxx_cb.Checked = false;
                        return;
                    }
                    else
                    {
                        configStatus = "Y";
                    }
                }
            }
            else
            {
                configStatus = "N";
            }

            if (SystemConfigHelper.WriteConfigData("CheckBuyerMsg", configStatus))
            {
                MessageBox.Show("设定成功！", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("设定失败！", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region  各选项卡事件触发
        /// <summary>
        /// Leaving the company page detaches it from tabControl1. It therefore stays visible only
        /// while it is the selected tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab != gsxxSetPage)
            {
                if (gsxxSetPage.Parent != null)
                {
                    gsxxSetPage.Parent = null;
                }
            }
        }
        #endregion

        #region  联系我们
        private void label27_Click(object sender, EventArgs e)
        {
            // Each click builds a new small tool window and stores it in wxgzhForm. It holds a
            // picture box docked to the top and a two-line label below it.
            wxgzhForm  = new Form();
            wxgzhForm.Width = 180;
            wxgzhForm.Height = 198;
            wxgzhForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            wxgzhForm.StartPosition =  FormStartPosition.CenterScreen;
            wxgzhForm.FormClosed += new FormClosedEventHandler(wxgzhForm_FormClosed);
            wxgzhForm.Text = "";

            PictureBox newPicBox = new PictureBox();
            newPicBox.Height = 105;
            newPicBox.Width = 105;
            newPicBox.Location = new Point(0,0);
            newPicBox.Dock = DockStyle.Top;

            Label newLebel = new Label();
            newLebel.AutoSize = true;
            newLebel.Location = new Point(25,112);
            newLebel.Name = "gzhLab";
            newLebel.Size = new Size(84, 20);
            newLebel.Text = " 微信扫码关注\r\n飞鱼软件公众号";
            newLebel.Font = new Font("微软雅黑", 9f, FontStyle.Bold,
                                  GraphicsUnit.Point, 134);
            newLebel.ForeColor = System.Drawing.Color.LightSeaGreen;

            wxgzhForm.Controls.Add(newPicBox);
            wxgzhForm.Controls.Add(newLebel);

            string content = @"http://weixin.qq.com/r/EXAMPLE_ACCOUNT_CODE";
            // The QR image is generated from the fixed content string at the picture box's 105 by
            // 105 size.
            newPicBox.Image = DemoQrCode.BarcodeHelper.Generate1(content, newPicBox.Width, newPicBox.Height);

            // ShowDialog keeps the window modal, and its FormClosed handler disposes it when it is
            // closed.
            wxgzhForm.ShowDialog();
        }

        private void wxgzhForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            wxgzhForm.Dispose();
        }

        #endregion

        #region 统计时间选择处理
        /// <summary>
        /// Checking either date-range box clears the other one, so at most one is checked.
        /// Unchecking leaves both unchecked.
        /// </summary>
        private void SelInputDate_cb_MouseClick(object sender, MouseEventArgs e)
        {
            if (SelInputDate_cb.Checked)
            {
                SelInvoDate_cb.Checked = false;
            }
        }

        private void SelInvoDate_cb_MouseClick(object sender, MouseEventArgs e)
        {
            if (SelInvoDate_cb.Checked)
            {
                SelInputDate_cb.Checked = false;
            }
        }

        #endregion
        #region PrintNoTaxInvo_cb\FindNoTaxInvo_cb

        /// <summary>
        /// Both filter options schedule the shared timer2 save rather than writing config directly.
        /// </summary>
        private void PrintNoTaxInvo_cb_MouseClick(object sender, MouseEventArgs e)
        {
            this.timer2.Interval = 500;
            this.timer2.Enabled = true;
            this.timer2.Start();
        }

        private void FindNoTaxInvo_cb_MouseClick(object sender, MouseEventArgs e)
        {
            this.timer2.Interval = 500;
            this.timer2.Enabled = true;
            this.timer2.Start();
        }

        #endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the designer's components container is released only on
            // an explicit dispose, then the base Form cleans up.
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
