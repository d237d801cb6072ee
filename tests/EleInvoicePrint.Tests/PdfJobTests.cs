/*
 * Drives Form1 through ProgramHarness to run batch extraction and batch printing over invoice PDFs
 * that InvoiceMaker writes into fresh temp folders. It then checks where files were moved, the
 * report workbook, the record database and the boxes the program showed. Each test first calls
 * FreshMachine so no registry key, database or report from an earlier test carries over. It then
 * starts a harness, fills textboxes and option controls on the UI thread, and raises a button
 * click, pumping until the worker named through Done has finished. For printing, new PDFs under
 * $HOME/PDF count as printed sheets, measured against a snapshot taken just before each print.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace EleInvoicePrint.Tests
{
    /// <summary>Batch extraction and batch printing, on invoices the tests make.</summary>
    public class PdfJobTests
    {
        /// <summary>
        /// The form's buyer fields get these same values, so invoices made with them pass the buyer
        /// check; d.pdf is given another buyer to fail it.
        /// </summary>
        const string Buyer = "北京测试科技有限公司", BuyerTax = "91110108MA00000001";

        /// <summary>
        /// Eight hex digits of a new GUID make the folder unique, so files left by an earlier run
        /// never mix into a test's input.
        /// </summary>
        static string NewDir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "eip-" + name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Pump evaluates the returned predicate on the UI thread. It holds only when the named
        /// worker field exists, is not busy, and curProcingTpye is back to 0, so a worker not yet
        /// created, or a form still marked as processing, keeps the wait going.
        /// </summary>
        static Func<bool> Done(ProgramHarness app, string worker)
        {
            return () =>
            {
                BackgroundWorker w = (BackgroundWorker)ProgramHarness.Field(app.Form, worker);
                return w != null && !w.IsBusy && (int)ProgramHarness.Field(app.Form, "curProcingTpye") == 0;
            };
        }

        /// <summary>
        /// Maps each header text in row 0 to the string in row r's cell of the same column, with ""
        /// for a missing cell. LastCellNum is one past the last index, so a 20-column header yields
        /// keys for columns 0 to 19.
        /// </summary>
        static Dictionary<string, string> Row(ISheet sheet, int r)
        {
            IRow head = sheet.GetRow(0), row = sheet.GetRow(r);
            return Enumerable.Range(0, head.LastCellNum).ToDictionary(c => head.GetCell(c).StringCellValue,
                c => row.GetCell(c) == null ? "" : row.GetCell(c).StringCellValue);
        }

        [Fact]
        public void Extraction_WritesReportAndRecords_SortsFiles_ListsRepeatsAndFailures()
        {
            // Starting from an empty record table is what makes the exact record counts below (3,
            // then 3 again, then 6) hold.
            ProgramHarness.FreshMachine();
            string pdf = NewDir("pdf"), report = NewDir("report");
            // a is a normal invoice, b has no QR code, c is not taxed, d has another buyer, and e
            // is a PDF that the test expects the program not to recognise.
            InvoiceMaker.Make(Path.Combine(pdf, "a.pdf"), "10000001", "京A11111", Buyer, BuyerTax);
            InvoiceMaker.Make(Path.Combine(pdf, "b.pdf"), "10000002", "京B22222", Buyer, BuyerTax, withQr: false);
            InvoiceMaker.Make(Path.Combine(pdf, "c.pdf"), "10000003", "京C33333", Buyer, BuyerTax, noTax: true);
            InvoiceMaker.Make(Path.Combine(pdf, "d.pdf"), "10000004", "京D44444", "别的公司", "91000000000000000Y");
            InvoiceMaker.MakePlain(Path.Combine(pdf, "e.pdf"));
            File.WriteAllText(Path.Combine(pdf, "f.txt"), "not a pdf");
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                app.Raise("button12", "Click");
                app.SetText("textBox4", pdf);
                app.SetText("textBox5", report);
                app.SetText("BuyerName_tb", Buyer);
                app.SetText("BuyerTaxNo_tb", BuyerTax);
                // The assertions below rely on these options: renamed processed files, a folder
                // for untaxed invoices and one for buyer mismatches.
                ProgramHarness.OnUi(() =>
                {
                    foreach (string cb in new[] { "SelRenameInvoFile_cb", "FindNoTaxInvo_cb", "CheckFpGfxx_cb" })
                        ((CheckBox)ProgramHarness.Field(app.Form, cb)).Checked = true;
                    ((RadioButton)ProgramHarness.Field(app.Form, "radioButton4")).Checked = true;
                });
                app.Raise("button10", "Click", Done(app, "GetInvoInfoBgWorker"));

                // Processed invoices are expected to be renamed plate_number, e.g. a.pdf with
                // plate 京A11111 and number 10000001 becomes 京A11111_10000001.pdf.
                string ok = Path.Combine(pdf, "已处理的发票文件");
                Assert.True(File.Exists(Path.Combine(ok, "京A11111_10000001.pdf")));
                Assert.True(File.Exists(Path.Combine(ok, "京B22222_10000002.pdf")));
                Assert.True(File.Exists(Path.Combine(pdf, "不征税的发票文件", "c.pdf")));
                Assert.True(File.Exists(Path.Combine(pdf, "购方不符的发票文件", "d.pdf")));
                // The unrecognised file stays in the input folder and is listed in the
                // CanNotRecognizeFile report.
                Assert.True(File.Exists(Path.Combine(pdf, "e.pdf")));
                Assert.Contains("e.pdf", File.ReadAllText(Form1.CanNotRecognizeFile));
                Assert.Contains("d.pdf", File.ReadAllText(Form1.BuyerMsgErrFile));
                // Three are summed up, a, b and c; d is excluded by the buyer check and e is
                // unrecognised.
                Assert.Single(app.BoxesWith("已成功汇总3张ETC电子发票"));
                Assert.Single(app.BoxesWith("1张PDF未能被正确识别"));
                Assert.Single(app.BoxesWith("1张ETC电子发票购方信息与软件设定购方信息不符"));

                string xls = Directory.GetFiles(report, "report*.xls").Single();
                ISheet sheet;
                using (FileStream fs = File.OpenRead(xls)) sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                // Rows whose serial-number column is empty are dropped, so only invoice rows are
                // counted.
                List<Dictionary<string, string>> rows = Enumerable.Range(1, sheet.LastRowNum).Select(r => Row(sheet, r))
                    .Where(r => r["序号"] != "").ToList();
                Assert.Equal(3, rows.Count);
                Dictionary<string, string> a = rows.Single(r => r["发票号码"] == "10000001");
                Assert.Equal("增值税电子普通发票", a["发票种类"]);
                Assert.Equal(InvoiceMaker.InvoiceCode, a["发票代码"]);
                Assert.Equal(InvoiceMaker.InvoiceDate, a["开票日期"]);
                Assert.Equal(InvoiceMaker.CheckCode, a["发票校验码"]);
                Assert.Equal("*经营租赁*通行费", a["项目名称"]);
                Assert.Equal("京A11111", a["车牌号"]);
                Assert.Equal("客车", a["类型"]);
                Assert.Equal(InvoiceMaker.PassTime, a["通行时间"]);
                // The 3% tax on 95.24 is 2.857, rounded to 2.86.
                Assert.Equal("95.24", a["开票金额"]);
                Assert.Equal("2.86", a["税额"]);
                Assert.Equal("3%", a["税率"]);
                Assert.Equal(InvoiceMaker.Total, a["价税合计"]);
                Assert.Equal(Buyer, a["购方名称"]);
                Assert.Equal(BuyerTax, a["购方税号"]);
                Assert.Equal(InvoiceMaker.SellerName, a["销方名称"]);
                Assert.Equal(InvoiceMaker.SellerTaxNo, a["销方税号"]);
                Dictionary<string, string> c = rows.Single(r => r["发票号码"] == "10000003");
                Assert.Equal("不征税", c["税率"]);
                Assert.Equal("0.00", c["税额"]);
                // Invoice b, made without a QR code, still gets its plate into the report.
                Assert.Equal("京B22222", rows.Single(r => r["发票号码"] == "10000002")["车牌号"]);

                // The record table holds the three summed-up invoice numbers and not the
                // buyer-mismatched one.
                AccessHelper.AccessHelp db = new AccessHelper.AccessHelp();
                foreach (string no in new[] { "10000001", "10000002", "10000003" })
                    Assert.True(db.MatchItemValue(app.Form.DbFileFullName, app.Form.DbPsw, "record", "InvoiceNo", no));
                Assert.False(db.MatchItemValue(app.Form.DbFileFullName, app.Form.DbPsw, "record", "InvoiceNo", "10000004"));

                // the same invoice again is a repeat: listed, shown, not recorded twice
                InvoiceMaker.Make(Path.Combine(pdf, "a2.pdf"), "10000001", "京A11111", Buyer, BuyerTax);
                // Deleting e.pdf means no unrecognised-file box is expected from the second run;
                // only the repeat is.
                File.Delete(Path.Combine(pdf, "e.pdf"));
                app.Raise("button10", "Click", Done(app, "GetInvoInfoBgWorker"));
                Assert.Single(app.BoxesWith("存在1条重复的发票信息"));
                Assert.Contains("a2.pdf", File.ReadAllText(Form1.RepeatFiles));
                Assert.Contains("10000001", File.ReadAllText(Form1.RepeatFiles));
                // Still 3 records: the repeated invoice number is not inserted a second time.
                Assert.Equal(3, db.GetTabAllRecord(app.Form.DbFileFullName, app.Form.DbPsw, "record").Tables[0].Rows.Count);
                Assert.True(app.Get<Button>("button10").Enabled);

                // item rows of seven and six columns (the tax is the last); the window is busy
                // for a while after the start, and still every invoice gets its row and record
                File.Delete(Path.Combine(pdf, "a2.pdf"));
                // The old report is removed so Single() below finds only the one this run writes.
                File.Delete(Directory.GetFiles(report, "report*.xls").Single());
                InvoiceMaker.Make(Path.Combine(pdf, "g.pdf"), "10000005", "京E55555", Buyer, BuyerTax, false, true, false, 4);
                InvoiceMaker.Make(Path.Combine(pdf, "h.pdf"), "10000006", "京F66666", Buyer, BuyerTax, false, true, false, 2, 4);
                InvoiceMaker.Make(Path.Combine(pdf, "i.pdf"), "10000007", "京G77777", Buyer, BuyerTax);
                // The click is raised without a wait; the UI thread is then blocked for 3 s while
                // the worker runs, and only afterwards pumped, so progress the worker posts during
                // that time must still reach every invoice.
                app.Raise("button10", "Click");
                ProgramHarness.OnUi(() => System.Threading.Thread.Sleep(3000));
                app.Pump(Done(app, "GetInvoInfoBgWorker"));
                // Boxes accumulate over the whole test, so the first run's box plus this run's
                // makes 2.
                Assert.Equal(2, app.BoxesWith("已成功汇总3张ETC电子发票").Count);
                // The 3 earlier records plus g, h and i make 6.
                Assert.Equal(6, db.GetTabAllRecord(app.Form.DbFileFullName, app.Form.DbPsw, "record").Tables[0].Rows.Count);
                using (FileStream fs = File.OpenRead(Directory.GetFiles(report, "report*.xls").Single())) sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                rows = Enumerable.Range(1, sheet.LastRowNum).Select(r => Row(sheet, r)).ToList();
                Assert.Equal(new[] { "10000005", "10000006", "10000007" }, rows.Select(r => r["发票号码"]).OrderBy(n => n));
                // Every item layout yields the same tax, 2.86, so the tax column is read correctly
                // in each.
                Assert.All(rows, r => Assert.Equal("2.86", r["税额"]));
                Assert.Equal("客车", rows.Single(r => r["发票号码"] == "10000005")["类型"]);
            }
        }

        /// <summary>
        /// Printed output is taken to be the PDFs in $HOME/PDF; a missing folder gives an empty
        /// list.
        /// </summary>
        static string[] Sheets()
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf") : new string[0];
        }

        /// <summary>
        /// Polls every 200 ms, for up to 60 s, until count files absent from before have appeared.
        /// It then waits 1.5 s more and asserts the exact count, so a sheet that arrives late makes
        /// the test fail.
        /// </summary>
        static void WaitForSheets(int count, string[] before)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (Sheets().Except(before).Count() < count && DateTime.Now < end) System.Threading.Thread.Sleep(200);
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(count, Sheets().Except(before).Count());
        }

        [Fact]
        public void Printing_FourToASheet_ThenOnlyNoTax_MovesPrintedFiles()
        {
            ProgramHarness.FreshMachine();
            string pdf = NewDir("print"), chosen = NewDir("printed");
            // i <= 2 makes p1 and p2 untaxed; p3 to p5 are taxed, with numbers 20000003 to
            // 20000005.
            for (int i = 1; i <= 5; i++)
                InvoiceMaker.Make(Path.Combine(pdf, "p" + i + ".pdf"), "2000000" + i, "京A1111" + i, Buyer, BuyerTax, noTax: i <= 2);
            // The two-page invoice is expected to fail printing and stay in the input folder.
            InvoiceMaker.Make(Path.Combine(pdf, "two.pdf"), "20000009", "京A99999", Buyer, BuyerTax, twoPages: true);
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                app.SetText("textBox4", pdf);
                ProgramHarness.OnUi(() =>
                {
                    ((RadioButton)ProgramHarness.Field(app.Form, "radioButton2")).Checked = true;
                    ((ComboBox)ProgramHarness.Field(app.Form, "comboBox2")).SelectedIndex = 3;   // 4 per sheet
                    ((ComboBox)ProgramHarness.Field(app.Form, "comboBox4")).SelectedIndex = 1;   // grey
                });
                string[] before = Sheets();
                app.Raise("button1", "Click", Done(app, "PrintInvoBgWorker"));
                // Five printable invoices at four per sheet need two sheets: 4 on the first, 1 on
                // the second.
                WaitForSheets(2, before);
                string dated = Path.Combine(pdf, "已打印的发票文件", DateTime.Now.ToString("yyyy年MM月dd日"));
                // The five printed invoices are moved into a folder named after today's date;
                // two.pdf is not among them.
                Assert.Equal(5, Directory.GetFiles(dated).Length);
                Assert.True(File.Exists(Path.Combine(pdf, "two.pdf")));
                Assert.Contains("two.pdf", File.ReadAllText(Form1.CanNotRecognizeFile));
                Assert.Single(app.BoxesWith("已打印5张电子发票"));
                Assert.Single(app.BoxesWith("1张发票打印失败"));
                Assert.True(app.Get<Button>("button1").Enabled);

                // only the no-tax invoices, one to a sheet, into a folder the user chooses
                foreach (string f in Directory.GetFiles(dated)) File.Move(f, Path.Combine(pdf, Path.GetFileName(f)));
                File.Delete(Path.Combine(pdf, "two.pdf"));
                // The first box is answered with the change button, then the folder dialog is
                // answered with the chosen path, so printed files go there.
                app.Answer("是否需要更改此路径", "更改").Answer("选择已打印发票文件的存放路径", chosen);
                ProgramHarness.OnUi(() =>
                {
                    ((ComboBox)ProgramHarness.Field(app.Form, "comboBox2")).SelectedIndex = 0;
                    ((CheckBox)ProgramHarness.Field(app.Form, "PrintNoTaxInvo_cb")).Checked = true;
                });
                before = Sheets();
                app.Raise("button1", "Click", Done(app, "PrintInvoBgWorker"));
                // Only p1 and p2 are untaxed, and at one per sheet that is two sheets.
                WaitForSheets(2, before);
                Assert.Equal(new[] { "p1.pdf", "p2.pdf" }, Directory.GetFiles(chosen).Select(Path.GetFileName).OrderBy(n => n));
                // p3 to p5 were not printed and are still in the input folder.
                Assert.Equal(3, Directory.GetFiles(pdf, "*.pdf").Length);
            }
        }

        [Fact]
        public void Stop_EndsExtractionAndPrinting_BeforeTheLastFile()
        {
            ProgramHarness.FreshMachine();
            string pdf = NewDir("stop");
            // Eight invoices, so the run is likely to still be going when the stop click is
            // raised.
            for (int i = 1; i <= 8; i++)
                InvoiceMaker.Make(Path.Combine(pdf, "s" + i + ".pdf"), "4000000" + i, "京A2222" + i, Buyer, BuyerTax);
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                app.Raise("button12", "Click");
                app.SetText("textBox4", pdf);
                // Waits only until processing has begun (curProcingTpye not 0), then clicks stop
                // and waits for the worker to end.
                app.Raise("button10", "Click", () => (int)ProgramHarness.Field(app.Form, "curProcingTpye") != 0);
                app.Raise("button11", "Click", Done(app, "GetInvoInfoBgWorker"));
                Assert.Single(app.BoxesWith("当前正在执行批量提取ETC电子发票内容！\r\n确定停止吗"));
                // Files still in the top folder were not processed; the range 1 to 7 requires at
                // least one done and one left.
                int left = Directory.GetFiles(pdf, "*.pdf").Length;
                Assert.InRange(left, 1, 7);
                // the invoices done before the stop are counted, and all of them are in the report
                Assert.Single(app.BoxesWith("已成功汇总" + (8 - left) + "张ETC电子发票"));
                // No report folder was set, so the report is expected under the program folder's
                // Report; with the header in row 0, LastRowNum equals the number of invoice rows.
                string xls = Directory.GetFiles(Path.Combine(ProgramHarness.BaseDir, "Report"), "report*.xls").Single();
                using (FileStream fs = File.OpenRead(xls)) Assert.Equal(8 - left, new HSSFWorkbook(fs).GetSheetAt(0).LastRowNum);
                Assert.True(app.Get<Button>("button10").Enabled);

                string first = Directory.GetFiles(pdf, "*.pdf")[0];
                // Thirty copies make the print run long enough to be stopped part way through.
                for (int i = 0; i < 30; i++) File.Copy(first, Path.Combine(pdf, "copy" + i + ".pdf"));
                string[] before = Sheets();
                app.Raise("button1", "Click", () => (int)ProgramHarness.Field(app.Form, "curProcingTpye") != 0);
                app.Raise("button11", "Click", Done(app, "PrintInvoBgWorker"));
                Assert.Single(app.BoxesWith("当前正在执行批量打印ETC电子发票"));
                // Each printed invoice leaves the folder, so printed is the drop in file count,
                // e.g. left 3 and 20 remaining gives 13.
                int printed = left + 30 - Directory.GetFiles(pdf, "*.pdf").Length;
                Assert.InRange(printed, 1, left + 29);
                // One new sheet is expected for each invoice printed before the stop.
                WaitForSheets(printed, before);
            }
        }
    }
}
