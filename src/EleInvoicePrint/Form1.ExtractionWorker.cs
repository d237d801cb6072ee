/*
 * Reads a folder of PDF toll (ETC) electronic invoices on a background worker, takes each
 * invoice's fields from its QR code and page text, writes them into spreadsheet rows and passes
 * records on for the Access database. GetInvoiceInfoDoWork walks the files. After each file it
 * invokes GetInvoiceInfoProgressChanged on the window thread with one shared getInvoiceInfoClass
 * object, whose flags tell the handler to save a record, log a failed, repeated or wrong-buyer
 * file, or export the report. The handler clears each flag it acts on and moves ExcelRowCnt on,
 * and the worker uses that as the row for the next file, so the two calls must alternate.
 * GetInvoiceInfoCompleted shows the totals, opens the log files and releases the PDF and
 * spreadsheet objects. The remaining handlers keep the export column list in listBox2 in step with
 * a text config file and read the ID of a hardware key.
 */
using System; 
using System.Drawing;
using System.Windows.Forms;
using AccessHelper;
using Spire.Pdf;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Globalization;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Works as the DoWork handler of GetInvoInfoBgWorker, whose CancellationPending and
        /// ReportProgress it uses. Each file in pdfPath is one loop pass. Every way out of a PDF's
        /// handling, failures included, jumps to L1, so each file still gets its report and
        /// ProcfileCnt matches the files seen.
        /// </summary>
        public void GetInvoiceInfoDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // These hold one file's QR payload, its full page text and that text split into lines;
            // VehNO is the plate read from the goods line and is later used for renaming and the
            // database record.
            string qrCodeText = string.Empty;
            string strContent = string.Empty;
            string[] stringMsg;
            string VehNO = string.Empty;
            // fInvoParsed decides at the end of a file whether it is moved, given a row and saved;
            // fQrCodeOk records that a QR payload with a comma was decoded.
            bool fInvoParsed = false;
            bool fQrCodeOk = false;

            //获取当前文件exe路径
            string basedir = AppDomain.CurrentDomain.BaseDirectory;
            // Marks the form busy and disables the controls that start or configure a run;
            // GetInvoiceInfoCompleted enables them again and sets curProcingTpye back to NULL.
            curProcingTpye = ProcingTpye.GETTING_INVO_MSG;
            button10.Enabled = false;
            groupBox5.Enabled = false;
            groupBox8.Enabled = false;

            // Clears the shared result object before the first file, because the progress handler
            // only clears the flags it finds set.
            getInvoiceInfo.fExportToExcel = false;
            getInvoiceInfo.fGetFail = false;
            getInvoiceInfo.fSaveToDatabase = false;
            getInvoiceInfo.fRepeat = false;
            getInvoiceInfo.fileName = string.Empty;
            getInvoiceInfo.invoiceNo = string.Empty;
            getInvoiceInfo.items = null;
            getInvoiceInfo.invoiceAmount = string.Empty;
            getInvoiceInfo.invoiceCode = string.Empty;
            getInvoiceInfo.invoiceCheckCode = string.Empty;
            ProcfileCnt = 0;
            // ExcelRowCnt starts at 1, so a value above 1 later means at least one record was
            // stored; the end message reports ExcelRowCnt - 1 invoices.
            ExcelRowCnt = 1;
            InvoiceRepeatCnt = 0;
            CanNotRecognizeFileCnt = 0;
            BuyerMsgErrFileCnt = 0;
            fExportToExcelOk = false;
            // Text-parse state: which party's name and tax number have been read and whether a tax
            // rate was found. All of it is reset for each file before that file's lines are
            // scanned.
            char sSplit=(char)0;
            bool fSellFang_name = false;
            bool fBuyFang_name = false;
            bool fBuyFang_taxno = false;
            bool fSellFang_taxno = false;
            bool fTaxRateOk = false;

            // GetFiles returns files of every type; non-PDF files still count in ProcfileCnt and
            // reach L1 with no flags set, so only the progress report happens for them.
            DirectoryInfo folder = new DirectoryInfo(pdfPath);
            foreach (FileInfo invoFile in folder.GetFiles())
            {
                // Cancellation is checked once per file, before the next file is touched.
                if (GetInvoInfoBgWorker.CancellationPending)
                {
                    e.Cancel = true;
                    // On cancel with rows pending, one more progress report carries the export
                    // flag, so the rows done are written to the report.
                    if (!fExportToExcelOk && ExcelRowCnt > 1)
                    {
                        getInvoiceInfo.fExportToExcel = true;
                        getInvoiceInfo.ExcelName = ExcelReportName;
                        this.GetInvoInfoBgWorker.ReportProgress(ProcfileCnt, getInvoiceInfo);
                    }
                    return;
                }
            
                // Only the per-file text fields are cleared here; flags are left to the progress
                // handler, and fileName is overwritten only when a file is logged.
                getInvoiceInfo.invoiceType = "";
                getInvoiceInfo.invoiceNo = "";
                getInvoiceInfo.invoiceCode = "";
                getInvoiceInfo.invoiceDate = "";
                getInvoiceInfo.invoiceAmount = "";
                getInvoiceInfo.invoiceCheckCode = "";

                // Counted before the extension check, so skipped files still advance the progress
                // bar and the end test at L1.
                ProcfileCnt++;
                if (invoFile.Extension.ToUpper() == ".PDF")
                {
                    try
                    {
                        // doc is one Spire.Pdf document object reused for every file; a file that
                        // cannot be loaded is logged as unrecognised.
                        doc.LoadFromFile(pdfPath + @"\" + invoFile.Name);
                    }
                    catch (Exception)
                    {
                        getInvoiceInfo.fGetFail = true;
                        getInvoiceInfo.fileName = invoFile.Name;                      
                        goto L1;
                    }

                    // Only the first page is searched for the QR code image.
                    PdfPageBase page = doc.Pages[0];
                    fInvoParsed = false;
                    fQrCodeOk = false;
                    qrCodeText = string.Empty;
                    // Each image is saved as PNG into a memory stream and passed to ReadQRCode.
                    // The first decoded text that is non-empty and contains a comma is taken as
                    // the payload and ends the search.
                    Image[] images = page.ExtractImages();
                    if (null != images && images.Length > 0)
                    {
                        foreach (Image imge in images)
                            using (MemoryStream ms = new MemoryStream())
                            {
                                imge.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                qrCodeText = ReadQRCode(ms);
                                if (!qrCodeText.Equals(string.Empty) && qrCodeText.Contains(","))
                                {
                                    fQrCodeOk = true;
                                    ms.Flush();
                                    break;
                                }
                                ms.Flush();
                            }
                        // The images are read; their bitmaps are released at once.
                        Array.ForEach(images, imge => imge.Dispose());
                        if (fQrCodeOk)
                        {
                            // The payload is comma-separated: fields 1 to 6 are the type code,
                            // invoice code, invoice number, amount, issue date as yyyyMMdd and
                            // check code. With fewer than 7 fields nothing is taken and the text
                            // parse has to supply the number.
                            string[] qrcodeinfo = qrCodeText.Split(',');
                            if (qrcodeinfo.Length >= 7)
                            {
                                try
                                {
                                    // A true result from MatchItemValue for the trimmed number in
                                    // the record table's InvoiceNo column marks a repeat; then
                                    // only the number and file name are kept and the text parse is
                                    // skipped.
                                    if (myAccessHelp.MatchItemValue(DbFileFullName, DbPsw, "record", "InvoiceNo", qrcodeinfo[3].Trim()))
                                    {
                                        getInvoiceInfo.fRepeat = true;
                                        getInvoiceInfo.invoiceNo = qrcodeinfo[3].Trim();
                                        getInvoiceInfo.fileName = invoFile.Name;
                                    }
                                    else
                                    {
                                        // Type code "10" maps to the electronic ordinary VAT
                                        // invoice, "04" to the ordinary VAT invoice and "01" to
                                        // the special VAT invoice; any other code leaves
                                        // invoiceType empty.
                                        if (qrcodeinfo[1].Trim() == "10")
                                        {
                                            getInvoiceInfo.invoiceType = "增值税电子普通发票";
                                        }
                                        else if (qrcodeinfo[1].Trim() == "04")
                                        {
                                            getInvoiceInfo.invoiceType = "增值税普通发票";
                                        }
                                        else if (qrcodeinfo[1].Trim() == "01")
                                        {
                                            getInvoiceInfo.invoiceType = "增值税专用发票";
                                        }
                                        // Unlike the number used for the repeat check, these
                                        // fields are stored untrimmed.
                                        getInvoiceInfo.invoiceCode = qrcodeinfo[2];
                                        getInvoiceInfo.invoiceNo = qrcodeinfo[3];
                                        getInvoiceInfo.invoiceAmount = qrcodeinfo[4];
                                        // ParseExact needs exactly the yyyyMMdd form and the date
                                        // is stored as yyyy-MM-dd. A bad date throws, and the
                                        // catch below logs the file as unrecognised even though
                                        // the fields before it were already set.
                                        getInvoiceInfo.invoiceDate = DateTime.ParseExact(qrcodeinfo[5], "yyyyMMdd", CultureInfo.CurrentCulture).ToString("yyyy-MM-dd");
                                        getInvoiceInfo.invoiceCheckCode = qrcodeinfo[6];
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any failure in the QR step sends the file to the
                                    // unrecognised log.
                                    Console.WriteLine(ex.Message);
                                    getInvoiceInfo.fGetFail = true;
                                    getInvoiceInfo.fileName = invoFile.Name;                                 
                                    goto L1;
                                }
                            }
                        }
                    }
                    // The document is closed before getPdfFullContent reads the same file again by
                    // its path.
                    images = null;
                    doc.Close();

                    // Repeats found from the QR code skip the text parse. fInvoParsed then stays
                    // false, so the file is neither moved nor saved.
                    if (!getInvoiceInfo.fRepeat)
                    {
                        try
                        {
                            // A failure to read the text also logs the file as unrecognised.
                            strContent = getPdfFullContent(pdfPath + @"\" + invoFile.Name);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            getInvoiceInfo.fGetFail = true;
                            getInvoiceInfo.fileName = invoFile.Name;
                            goto L1;
                        }

                        try
                        {
                            // The text must contain the words for invoice, pass date and plate
                            // number; otherwise the file is taken as not being a toll invoice and
                            // logged as unrecognised.
                            if (!strContent.Contains("发票") || !strContent.Contains("通行日期") || !strContent.Contains("车牌号"))
                            {
                                getInvoiceInfo.fGetFail = true;
                                getInvoiceInfo.fileName = invoFile.Name;
                                goto L1;
                            }
                            // i is incremented before each line's checks, so when the header line
                            // at index k is matched it holds k + 1. strFTitle_index therefore
                            // points at the line after the header, the first goods line.
                            int i = 0;
                            bool fJshjOk = false;
                            int strFTitle_index = 0;
                            // Lines are split on CRLF only, and empty entries are kept so the
                            // indexes match the text.
                            stringMsg = strContent.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                            // Fallback when no number came from the QR code. Only text holding the
                            // electronic ordinary VAT invoice title is accepted, and the number
                            // comes from the first line with the invoice-number label, after an
                            // ASCII colon or else a full-width one.
                            if (getInvoiceInfo.invoiceNo.Equals(string.Empty))
                            {
                                if (strContent.Contains("增值税电子普通发票"))
                                {
                                    getInvoiceInfo.invoiceType = "增值税电子普通发票";
                                    foreach (string item in stringMsg)
                                    {
                                        if (item.Contains("发票号码"))
                                        {
                                            string[] temp = item.Trim().Split(':');
                                            if (temp.Length < 2)
                                            {
                                                temp = item.Trim().Split('：');
                                            }
                                            if (temp.Length < 2)
                                            {
                                                // A label line with no colon of either kind ends the
                                                // search and leaves the number empty, so the file is
                                                // logged as unrecognised.
                                                break;
                                            }
                                            getInvoiceInfo.invoiceNo = temp[1].Trim();
                                            // A number found in the text gets the same repeat
                                            // check against the record table as one from the QR
                                            // code.
                                            if (myAccessHelp.MatchItemValue(DbFileFullName, DbPsw, "record", "InvoiceNo", getInvoiceInfo.invoiceNo))
                                            {
                                                getInvoiceInfo.fRepeat = true;
                                                getInvoiceInfo.fileName = invoFile.Name;
                                            }
                                            break;
                                        }
                                    }
                                    if (getInvoiceInfo.invoiceNo.Equals(string.Empty))
                                    {
                                        getInvoiceInfo.fGetFail = true;
                                        getInvoiceInfo.fileName = invoFile.Name;
                                        goto L1;
                                    }
                                }
                                else
                                {
                                    getInvoiceInfo.fGetFail = true;
                                    getInvoiceInfo.fileName = invoFile.Name;
                                    goto L1;
                                }
                            }

                            // A repeat found by the text fallback also skips the line scan.
                            if(!getInvoiceInfo.fRepeat)
                            {
                                sSplit = (char)0;
                                fBuyFang_name = false;
                                fBuyFang_taxno = false;
                                fSellFang_taxno = false;
                                fSellFang_name = false;
                                fTaxRateOk = false;

                                // Each field goes to SetExcelCellValUser with the current row, the
                                // value 2 and a Chinese header label naming the field; type and
                                // number are written before the scan starts.
                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "发票种类", getInvoiceInfo.invoiceType, ExcelCellStyle);                              
                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "发票号码", getInvoiceInfo.invoiceNo, ExcelCellStyle);
                           
                                foreach (var item in stringMsg)
                                {
                                    // Sleeps 2 ms per line, so a page of 60 lines adds about 120
                                    // ms to each file.
                                    System.Threading.Thread.Sleep(2);
                                    int fIndex = 0;
                                    i++;
                                    // Set as soon as any line is scanned, so a file that reached
                                    // this point is saved even if some fields stay empty, unless a
                                    // later step jumps to L1.
                                    fInvoParsed = true;
                                    // The branches are tested in order and a line takes only the
                                    // first that matches, so a line holding both the code and the
                                    // date labels fills only the code.
                                    if (item.Contains("发票代码"))
                                    {
                                        // A value from the QR code wins; the text is used only
                                        // when the field is still empty, and the cell is written
                                        // either way.
                                        if (getInvoiceInfo.invoiceCode.Equals(string.Empty))
                                        {
                                            string[] temp = item.Trim().Split(':');
                                            if (temp.Length < 2)
                                            {
                                                temp = item.Trim().Split('：');
                                            }
                                            if (temp.Length >= 2)
                                            {
                                                getInvoiceInfo.invoiceCode = temp[1].Trim();
                                            }
                                        }
                                        SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "发票代码", getInvoiceInfo.invoiceCode, ExcelCellStyle);
                                    }
                                    else if (item.Contains("开票日期"))
                                    {
                                        if (getInvoiceInfo.invoiceDate.Equals(string.Empty))
                                        {
                                            string[] temp = item.Trim().Split(':');
                                            if (temp.Length < 2)
                                            {
                                                temp = item.Trim().Split('：');
                                            }
                                            if (temp.Length >= 2)
                                            {
                                                DateTime dtm;
                                                // TryParse uses the current culture; a date it
                                                // cannot parse is kept as the raw text after the
                                                // colon.
                                                if (DateTime.TryParse(temp[1].Trim(), out dtm))
                                                {
                                                    getInvoiceInfo.invoiceDate = dtm.ToString("yyyy-MM-dd");
                                                }
                                                else
                                                {
                                                    getInvoiceInfo.invoiceDate = temp[1].Trim();
                                                }
                                            }
                                        }
                                        SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "开票日期", getInvoiceInfo.invoiceDate, ExcelCellStyle);
                                    }
                                    else if (item.Contains("校") && item.Contains("验") && item.Contains("码"))
                                    {
                                        if (getInvoiceInfo.invoiceCheckCode.Equals(string.Empty))
                                        {
                                            string strTmp = string.Empty;
                                            string w1 = item.Trim();
                                            string s2;
                                            if (item.Contains("码:"))
                                                s2 = "码:";
                                            else if (item.Contains("码："))
                                                s2 = "码：";
                                            else
                                                s2 = "码";
                                            // The value starts after the first label character
                                            // plus the separator length, and inner spaces are
                                            // removed. For "校 验 码: 1234 5678" this gives 4 + 2 =
                                            // 6, then "1234 5678", then "12345678".
                                            fIndex = w1.IndexOf("码") + s2.Length;
                                            strTmp = w1.Substring(fIndex, w1.Length - fIndex).Trim();
                                            getInvoiceInfo.invoiceCheckCode = strTmp.Replace(" ", "");
                                        }
                                        SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "发票校验码", getInvoiceInfo.invoiceCheckCode, ExcelCellStyle);
                                    }
                                    else if (item.Contains("价税合计"))
                                    {
                                        // Either the full-width or the half-width yuan sign can
                                        // appear. Runs of two or more spaces become commas so each
                                        // column is one piece, and the total is the text after the
                                        // sign in the first piece that holds it, e.g.
                                        // "(小写)¥100.00" gives "100.00".
                                        string rmbSign;
                                        if (item.Contains("￥"))
                                        {
                                            rmbSign = "￥";
                                        }
                                        else
                                        {
                                            rmbSign = "¥";
                                        }
                                        string[] sjheji = Regex.Replace(item.Trim(), @"\s{2,}", ",").Trim().Split(',');
                                        foreach (string sjhnejis in sjheji)
                                        {
                                            if (sjhnejis.Contains(rmbSign))
                                            {
                                                fIndex = sjhnejis.IndexOf(rmbSign) + rmbSign.Length;
                                                string sjhj = sjhnejis.Substring(fIndex, sjhnejis.Length - fIndex);
                                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "价税合计", sjhj.Trim(), ExcelCellStyle);
                                                // fJshjOk divides the name lines: a name before the
                                                // total line is the buyer's and the first name after
                                                // it is the seller's.
                                                fJshjOk = true;
                                                break;
                                            }
                                        }                                   
                                    }
                                    else if (item.Contains("名") && item.Contains("称") && (item.Contains("：") || item.Contains(":")))
                                    {
                                        if (fJshjOk && !fSellFang_name)
                                        {
                                            if (item.Contains("："))
                                            {
                                                sSplit = '：';
                                            }
                                            else
                                            {
                                                sSplit = ':';
                                            }
                                            // The value is the part after the colon in the first
                                            // column that has one, e.g. a column "名称：ABC" gives
                                            // "ABC".
                                            string[] myname = Regex.Replace(item.Trim(), @"\s{2,}", ",").Trim().Split(',');
                                            foreach (string name in myname)
                                            {
                                                if (name.Contains(sSplit.ToString()))
                                                {
                                                    myname = name.Trim().Split(sSplit);
                                                    fSellFang_name = true;
                                                    SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "销方名称", myname[1].Trim(), ExcelCellStyle);
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (fBuyFang_name)
                                            {
                                                continue;
                                            }
                                            if (item.Contains("："))
                                            {
                                                sSplit = '：';
                                            }
                                            else
                                            {
                                                sSplit = ':';
                                            }
                                            string[] myname2 = Regex.Replace(item.Trim(), @"\s{2,}", ",").Trim().Split(',');
                                            foreach (string name2 in myname2)
                                            {
                                                if (name2.Contains(sSplit.ToString()))
                                                {
                                                    fBuyFang_name = true;
                                                    myname2 = name2.Trim().Split(sSplit);
                                                    SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "购方名称", myname2[1].Trim(), ExcelCellStyle);
                                                    // With the buyer check box ticked, a name that
                                                    // differs from BuyerName_tb (both trimmed) flags the
                                                    // file, moves it to BuyerMsgErrFileSavePath and
                                                    // leaves the scan, so no row is saved for it.
                                                    if (CheckFpGfxx_cb.Checked && !myname2[1].Trim().Equals(BuyerName_tb.Text.Trim()))
                                                    {
                                                        getInvoiceInfo.fBuyerMsgErr = true;
                                                        getInvoiceInfo.fileName = invoFile.Name;
                                                        File.Move(pdfPath + @"\" + invoFile.Name, BuyerMsgErrFileSavePath + @"\" + invoFile.Name);
                                                        goto L1;
                                                    }
                                                    break;
                                                }
                                            }
                                        }                                                        
                                    }
                                    else if (item.Contains("纳税人识别号"))
                                    {
                                        if (item.Contains("："))
                                        {
                                            sSplit = '：';
                                        }
                                        else
                                        {
                                            sSplit = ':';
                                        }
                                        string[] taxNo = Regex.Replace(item.Trim(), @"\s{2,}", ",").Trim().Split(',');
                                        // The flags decide whose tax number a line is. Right after
                                        // the buyer name, with no seller data yet, it is the
                                        // buyer's. Once buyer name, buyer number and seller name
                                        // are all read, it is the seller's. At any other point the
                                        // line is ignored.
                                        if (fBuyFang_name && !fBuyFang_taxno && !fSellFang_name && !fSellFang_taxno)
                                        {
                                            foreach (string tnName in taxNo)
                                            {
                                                if (tnName.Contains(sSplit.ToString()))
                                                {
                                                    taxNo = tnName.Trim().Split(sSplit);
                                                    // A buyer tax number that differs from BuyerTaxNo_tb
                                                    // while the check is on flags the file and jumps to
                                                    // L1; unlike a name mismatch, the file is left in
                                                    // pdfPath.
                                                    if (CheckFpGfxx_cb.Checked && !taxNo[1].Trim().Equals(BuyerTaxNo_tb.Text.Trim()))
                                                    {
                                                        getInvoiceInfo.fBuyerMsgErr = true;
                                                        getInvoiceInfo.fileName = invoFile.Name;
                                                        goto L1;
                                                    }
                                                    fBuyFang_taxno = true;
                                                    SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "购方税号", taxNo[1].Trim(), ExcelCellStyle);
                                                    break;
                                                }
                                            }
                                        }
                                        else if (fBuyFang_name & fBuyFang_taxno && fSellFang_name && !fSellFang_taxno)
                                        {
                                            foreach (string tnName in taxNo)
                                            {
                                                if (tnName.Contains(sSplit.ToString()))
                                                {
                                                    fSellFang_taxno = true;
                                                    taxNo = tnName.Trim().Split(sSplit);
                                                    SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "销方税号", taxNo[1].Trim(), ExcelCellStyle);
                                                    break;
                                                }
                                            }                                        
                                        }
                                    }
                                    else if (item.Contains("税") && item.Contains("率") && item.Contains("金") && item.Contains("额"))
                                    {
                                        strFTitle_index = i;
                                    }
                                    else if(strFTitle_index > 0 && !fTaxRateOk && item.Contains("*") && item.Contains("."))
                                    {
                                        if (item.Contains("不征税") || item.Contains("%"))
                                        {
                                            if(item.Contains("不征税"))
                                            {
                                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "税率", "不征税", ExcelCellStyle);
                                                // With FindNoTaxInvo_cb ticked the untaxed file is
                                                // moved here. The move to ProcOkFileSavePath at the
                                                // end of the file then has no file to move, and its
                                                // catch only writes to the console.
                                                if (FindNoTaxInvo_cb.Checked)
                                                {
                                                    File.Move(pdfPath + @"\" + invoFile.Name, NoTaxInvoFileSavePath + @"\" + invoFile.Name);
                                                }
                                            }
                                            else
                                            {
                                                // Takes the first piece with a percent sign. If it
                                                // has a dot, the two characters before the sign are
                                                // parsed as an integer, and values over 20 keep only
                                                // their last digit, which handles a tax amount
                                                // joined to the rate. "0.093%" gives "93", then 93 %
                                                // 10 = 3 and "3%"; "2.913%" gives "13%". A failed
                                                // parse writes "0%".
                                                string[] sl = Regex.Replace(item.Trim(), @"\s{2,}", ",").Split(',');
                                                foreach (string vv in sl)
                                                {
                                                    if (vv.Contains("%"))
                                                    {
                                                        string sl_TmpStr;
                                                        if (vv.Contains("."))
                                                        {
                                                            string temp = vv.Trim();
                                                            int hh = temp.IndexOf("%") - 2;
                                                            string ss = temp.Substring(hh, temp.Length - hh - 1).Trim();
                                                            int sl_temp = 0;
                                                            int.TryParse(ss, out sl_temp);
                                                            if (sl_temp > 20)
                                                            {
                                                                sl_temp = sl_temp % 10;
                                                            }
                                                            sl_TmpStr = sl_temp.ToString() + "%";
                                                        }
                                                        else
                                                        {
                                                            // Without a dot the piece is written as it stands,
                                                            // e.g. "3%".
                                                            sl_TmpStr = vv.Trim();
                                                        }
                                                        SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "税率", sl_TmpStr, ExcelCellStyle);
                                                        fTaxRateOk = true;
                                                        break;
                                                    }
                                                } 
                                            }
                                            string[] tmp = Regex.Replace(stringMsg[strFTitle_index].Trim(), @"\s{2,}", ",").Split(',');
                                            // Columns come from splitting on runs of two or more
                                            // spaces. 0 is the item name, 1 the plate, 2 the type,
                                            // 3 the pass time, 5 the amount and the last the tax.
                                            // Type and time are only taken when there are at least
                                            // 7 columns.
                                            SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "项目名称", tmp[0], ExcelCellStyle);
                                            SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "车牌号", tmp[1], ExcelCellStyle);
                                            // The plate taken here is used for the database record
                                            // and for the plate-and-number rename.
                                            VehNO = tmp[1];
                                            if (tmp.Length >= 7)
                                            {
                                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "类型", tmp[2], ExcelCellStyle);
                                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "通行时间", tmp[3], ExcelCellStyle);
                                                // An amount from the QR code is kept; column 5 of
                                                // the goods line is used only when the amount is
                                                // still empty.
                                                if (getInvoiceInfo.invoiceAmount.Equals(string.Empty))
                                                {
                                                    getInvoiceInfo.invoiceAmount = tmp[5];
                                                }
                                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "开票金额", getInvoiceInfo.invoiceAmount, ExcelCellStyle);
                                                // An untaxed goods line gets a tax of 0.00 instead
                                                // of the last column.
                                                if (item.Contains("不征税"))
                                                {
                                                    SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "税额", "0.00", ExcelCellStyle);
                                                }
                                                else
                                                    SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "税额", tmp[tmp.Length - 1], ExcelCellStyle);
                                            }
                                            else
                                            {
                                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "类型", "", ExcelCellStyle);
                                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "通行时间", "", ExcelCellStyle);
                                                if (getInvoiceInfo.invoiceAmount.Equals(string.Empty))
                                                {
                                                    getInvoiceInfo.invoiceAmount = tmp[5];
                                                }
                                                SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "开票金额", getInvoiceInfo.invoiceAmount, ExcelCellStyle);
                                                if (item.Contains("不征税"))
                                                {
                                                    SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "税额", "0.00", ExcelCellStyle);
                                                }
                                                else
                                                    SetExcelCellValUser(myexcel, ExcelRowCnt, 2, "税额", tmp[tmp.Length - 1], ExcelCellStyle);
                                            }
                                            // Clearing the index means the goods columns are
                                            // written once per file, even on the untaxed path
                                            // where fTaxRateOk stays false.
                                            strFTitle_index = 0;
                                        }
                                    }
                                }
                            }                        
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            getInvoiceInfo.fGetFail = true;
                            getInvoiceInfo.fileName = invoFile.Name;
                            goto L1;
                        }
                    }
                    // Reached with the flag set only when the line scan ran and nothing jumped to
                    // L1 before this point.
                    if (fInvoParsed)
                    {
                        fInvoParsed = false;
                        try
                        {
                            string fname;
                            if (SelRenameInvoFile_cb.Checked)
                            {
                                // Rename options: radioButton3 gives number.pdf and radioButton4
                                // gives plate_number.pdf, e.g. "ABC_123.pdf" for plate "ABC" and
                                // number "123". Any other choice keeps the original name.
                                if (radioButton3.Checked)
                                {
                                    fname = getInvoiceInfo.invoiceNo + ".pdf";
                                }
                                else if (radioButton4.Checked)
                                {
                                    fname = VehNO + "_" + getInvoiceInfo.invoiceNo + ".pdf";
                                }
                                else
                                {
                                    fname = invoFile.Name;
                                }
                                // GetFileName drops everything up to the last path separator in
                                // the built name, so the file lands directly in
                                // ProcOkFileSavePath; an empty result falls back to the original
                                // name.
                                fname = Path.GetFileName(fname);
                                if (string.IsNullOrEmpty(fname))
                                {
                                    fname = invoFile.Name;
                                }
                            }
                            else
                            {
                                fname = invoFile.Name;
                            }
                            // If the move fails, for example because a file of that name is
                            // already there, the error is only written to the console and the row
                            // and record are still produced.
                            File.Move(pdfPath + @"\" + invoFile.Name, ProcOkFileSavePath + @"\" + fname);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("文件：" + invoFile.Name + "移动失败；原因：" + ex.Message);
                        }
                        // Columns 0 and 1 of the row get its running number and today's date; the
                        // parsed fields were placed on the same row during the scan.
                        myexcel.SetValue(ExcelRowCnt, 0, ExcelRowCnt.ToString(), ExcelCellStyle);
                        myexcel.SetValue(ExcelRowCnt, 1, DateTime.Now.ToString("yyyy-MM-dd"), ExcelCellStyle);
                        //add Software Database
                        AccessItem[] items = new AccessItem[5];//{ InputDate, InvoiceNo, Amount, InvoiceDate, VehNo };
                        for (var index = 0; index < 5; ++index)
                        {
                            items[index] = new AccessItem();
                        }
                        items[0].name = "InputDate";
                        items[0].val = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        items[1].name = "InvoiceNo";
                        items[1].val = getInvoiceInfo.invoiceNo;
                        items[2].name = "Amount";
                        items[2].val = getInvoiceInfo.invoiceAmount;
                        items[3].name = "InvoiceDate";
                        items[3].val = getInvoiceInfo.invoiceDate;
                        items[4].name = "VehNo";
                        items[4].val = VehNO;
                        getInvoiceInfo.fSaveToDatabase = true;
                        getInvoiceInfo.items = items;
                    }
                } 
            

            // Every file reaches this label, parsed or not. When ProcfileCnt reaches
            // FileCntInPdfDir the export flag is raised, so the report is written with the last
            // file's progress call.
            L1:
                if (ProcfileCnt >= FileCntInPdfDir)
                {
                    getInvoiceInfo.fExportToExcel = true;
                    getInvoiceInfo.ExcelName = ExcelReportName;
                }


                // The same getInvoiceInfo object is passed on every report. The worker resets only
                // the per-file text fields at the top of the loop, while
                // GetInvoiceInfoProgressChanged clears the fRepeat, fGetFail, fBuyerMsgErr,
                // fSaveToDatabase and fExportToExcel flags after acting on them, and moves
                // ExcelRowCnt on. So the report is handled on the window's thread before the
                // worker goes on to the next file.
                this.Invoke(new Action(() => GetInvoiceInfoProgressChanged(this.GetInvoInfoBgWorker, new System.ComponentModel.ProgressChangedEventArgs(ProcfileCnt, getInvoiceInfo))));
            }
        }

        /// <summary>
        /// Called through Invoke from the worker after each file, on the window thread, and acts on
        /// whatever flags the worker set in the shared object.
        /// </summary>
        public void GetInvoiceInfoProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The bar is set to the count of files handled, so its Maximum must be at least
            // FileCntInPdfDir or the assignment throws.
            toolStripProgressBar1.Value = e.ProgressPercentage;
            getInvoiceInfoClass retinfo = e.UserState as getInvoiceInfoClass;
            
            
            // The insert comes first and ExcelRowCnt only moves on when it succeeds; after a
            // failure the error is shown, the run goes on and the next file writes to the same
            // row.
            if (retinfo.fSaveToDatabase && retinfo.items.Length > 0)
            {
                retinfo.fSaveToDatabase = false;

                try
                {
                    myAccessHelp.InsertNewVals(DbFileFullName, DbPsw, "record", retinfo.items);
                    ExcelRowCnt++;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }


            // At most one of these three outcomes is logged per call, in this order. Each appends
            // one line to its own text file and raises the count shown at the end.
            if (retinfo.fGetFail)
            {
                retinfo.fGetFail = false;
                AppendNewData2TxtFile(CanNotRecognizeFile, ("PDF文件名：" + retinfo.fileName));
                CanNotRecognizeFileCnt++;
            }
            else if (retinfo.fRepeat)
            {
                retinfo.fRepeat = false;
                AppendNewData2TxtFile(RepeatFiles, ("发票文件名：" + retinfo.fileName + "\t\t发票号码：" + retinfo.invoiceNo));

                InvoiceRepeatCnt++;
            }
            else if(retinfo.fBuyerMsgErr)
            {
                retinfo.fBuyerMsgErr = false;
                AppendNewData2TxtFile(BuyerMsgErrFile, ("发票文件名：" + retinfo.fileName));

                BuyerMsgErrFileCnt++;
            }

            // fExportToExcelOk is set even when nothing is exported, which stops the worker's
            // cancel path from asking for a second export.
            if (retinfo.fExportToExcel)
            {
                retinfo.fExportToExcel = false;
                fExportToExcelOk = true;
                // The export is skipped when no record was stored.
                if (ExcelRowCnt > 1)
                {

                    try
                    {
                        myexcel.ExportToExcel(ExcelReportDir + @"\" + retinfo.ExcelName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Excel导出失败\r\n" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            // Asks the worker to stop after the last counted file. If the folder holds more files
            // than FileCntInPdfDir, the next loop pass sees the request and returns, without
            // exporting again since fExportToExcelOk is already set.
            if (ProcfileCnt >= FileCntInPdfDir)
            {
                GetInvoInfoBgWorker.CancelAsync();
            }
        }
        /// <summary>
        /// Runs after the worker ends. It reports the rows saved, then the repeated, unrecognised
        /// and wrong-buyer counts, each message followed by opening that log file in Notepad.
        /// </summary>
        public void GetInvoiceInfoCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (ExcelRowCnt > 1)
            {
                MessageBox.Show("已成功汇总" + (ExcelRowCnt - 1) + "张ETC电子发票", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (InvoiceRepeatCnt > 0)
            {
                MessageBox.Show("PDF文件夹存在" + InvoiceRepeatCnt + "条重复的发票信息。\r\n\t请确认！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Process.Start("notepad.exe", RepeatFiles);
            }
            if (CanNotRecognizeFileCnt > 0)
            {
                MessageBox.Show("PDF文件夹中有" + CanNotRecognizeFileCnt + "张PDF未能被正确识别。\r\n可能原因：PDF格式无法识别，或该PDF文件不是ETC电子发票！\r\n\t请确认！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Process.Start("notepad.exe", CanNotRecognizeFile);
            }
            if(BuyerMsgErrFileCnt > 0)
            {
                MessageBox.Show("PDF文件夹中有" + BuyerMsgErrFileCnt + "张ETC电子发票购方信息与软件设定购方信息不符!\r\n请确认！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Process.Start("notepad.exe", BuyerMsgErrFile);
            }

            // Re-enables the controls and closes and disposes the PDF document and spreadsheet
            // object that the run used.
            button10.Enabled = true;
            groupBox5.Enabled = true;
            groupBox8.Enabled = true;
            doc.Close();
            doc.Dispose();
            myexcel.Dispose();
            toolStripProgressBar1.Visible = false;
            toolStripProgressBar1.Value = 0;
            curProcingTpye = ProcingTpye.NULL;
        }

        /// <summary>
        /// Copies each listBox1 entry not already in listBox2 into listBox2 and appends it to the
        /// config file, one per line in the system default encoding. The file is created first when
        /// fExpCfgFileExist is false, and any exception is rethrown unchanged.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            if (fExpCfgFileExist == false)
            {
                fExpCfgFileExist = true;
                File.CreateText(outItemsCfgFike).Close();
            }

            try
            {
                StreamWriter aa = new StreamWriter(outItemsCfgFike, true, Encoding.Default);
                foreach (var item in listBox1.Items)
                {
                    if (listBox2.Items.Contains(item) == false)
                    {
                        listBox2.Items.Add(item);
                        aa.WriteLine(item);
                    }
                }
                aa.Close();
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Removes the selected entry, then rewrites the whole config file from listBox2 so file
        /// and list keep the same entries in the same order. Removing by the item's string takes
        /// out the first equal entry.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            if (listBox2.SelectedItems.Count > 0)
            {
                var temp = listBox2.SelectedItem.ToString();
                listBox2.Items.Remove(temp);
                // The file is only rewritten when fExpCfgFileExist says it was created; otherwise
                // only the list changes.
                if (fExpCfgFileExist == true)
                {
                    File.WriteAllText(outItemsCfgFike, string.Empty, Encoding.Default);
                    StreamWriter aa = new StreamWriter(outItemsCfgFike, true, Encoding.Default);
                    for (int i = 0; i < listBox2.Items.Count; i++)
                    {
                        aa.WriteLine(listBox2.Items[i]);
                    }
                    aa.Close();
                }
            }
            else
            {
                MessageBox.Show("请先选中要移除的对象！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Empties the config file when it is known to exist, then removes the list entries one by
        /// one from the top.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            if (fExpCfgFileExist == true)
            {
                File.WriteAllText(outItemsCfgFike, string.Empty, Encoding.Default);
            }
            while (listBox2.Items.Count > 0)
            {
                listBox2.Items.RemoveAt(0);
                listBox2.Refresh();
            }
        }

        /// <summary>
        /// Looks for the hardware key only when no path is cached in DevicePath, and keeps the path
        /// for later clicks; a nonzero return from FindPort or GetID counts as failure.
        /// </summary>
        private void button16_Click(object sender, EventArgs e)
        {
            if (DevicePath.Equals(string.Empty))
            {
                if (mSoftkey.FindPort(0, ref DevicePath) != 0)
                {
                    DevicePath = string.Empty;
                    MessageBox.Show("未找到加密锁,请插入加密锁后，再进行操作。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            int m_ID1 = 0;
            int m_ID2 = 0;
            if (mSoftkey.GetID(ref m_ID1, ref m_ID2, DevicePath) != 0)
            {
                MessageBox.Show("返回ID错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Both IDs are shown as eight uppercase hex digits each, zero-padded, e.g. 255 and 16
            // give "000000FF00000010".
            textBox7.Text = m_ID1.ToString("X8") + m_ID2.ToString("X8");
            MessageBox.Show("请将加密锁的ID号发软件开发人员!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Copies the trimmed ID text to the clipboard; nothing happens while the box is empty.
        /// </summary>
        private void button18_Click(object sender, EventArgs e)
        {
            if (textBox7.Text.Trim().Length > 0)
            {
                Clipboard.SetDataObject(textBox7.Text.Trim());
                MessageBox.Show("复制成功！");
            }
        }
    }
}
