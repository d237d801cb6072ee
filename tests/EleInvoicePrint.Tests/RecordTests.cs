/*
 * Exercises the records tab of Form1 together with the AccessHelp and ExcelHelp helpers. It covers
 * querying by invoice number, plate and date range, building conditional queries directly,
 * exporting to .xls, deleting selected rows or all rows, and backing up and restoring the
 * database. Most tests start clean through FreshMachine, insert three known records, select the
 * records tab page, then click buttons and compare the grid or the database with what they expect.
 * Restore and the yearly renewal end in a program restart, so those two tests run inside a
 * separate application domain.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AccessHelper;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace EleInvoicePrint.Tests
{
    /// <summary>Record query, export, delete, backup and restore, and AccessHelp's query rules.</summary>
    public class RecordTests
    {
        /// <summary>
        /// Columns follow the names array in StartWithRecords. Two records share plate 京A11111, and
        /// the input times sit at day edges, 23:59:59 on the 7th and 00:00:00 on the 8th, to test
        /// whether range ends are included.
        /// </summary>
        static readonly string[][] Records =
        {
            new[] { "2026-03-05 08:00:00", "30000001", "95.24", "2026-03-01", "京A11111" },
            new[] { "2026-03-07 23:59:59", "30000002", "48.00", "2026-03-03", "京A11111" },
            new[] { "2026-03-08 00:00:00", "30000003", "12.50", "2026-03-04", "京B22222" },
        };

        /// <summary>
        /// The caller disposes the returned harness, which hides and disposes the form.
        /// </summary>
        static ProgramHarness StartWithRecords()
        {
            ProgramHarness.FreshMachine();
            ProgramHarness app = new ProgramHarness().Start();
            string[] names = { "InputDate", "InvoiceNo", "Amount", "InvoiceDate", "VehNo" };
            foreach (string[] r in Records)
            {
                // Each value is paired with the column name at the same index, so one record is
                // one InsertNewVals call.
                new AccessHelp().InsertNewVals(app.Form.DbFileFullName, app.Form.DbPsw, "record",
                    names.Select((n, i) => new AccessItem { name = n, val = r[i] }).ToArray());
            }
            ProgramHarness.OnUi(() => app.Get<TabControl>("tabControl1").SelectedTab = app.Get<TabPage>("tabPage4"));
            return app;
        }

        /// <summary>
        /// Sorting makes the comparison independent of the order in which the grid shows rows.
        /// </summary>
        static string[] Shown(ProgramHarness app)
        {
            return ProgramHarness.OnUi(() => app.Get<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells["InvoiceNo"].Value.ToString()).OrderBy(n => n).ToArray());
        }

        /// <summary>
        /// Counts rows in the table itself rather than in the grid, so deletes can be checked past
        /// whatever the grid shows.
        /// </summary>
        static int Stored(ProgramHarness app)
        {
            return new AccessHelp().GetTabAllRecord(app.Form.DbFileFullName, app.Form.DbPsw, "record").Tables[0].Rows.Count;
        }

        [Fact]
        public void Query_All_ByNumber_ByPlate_ByDateRanges_AndReset()
        {
            using (ProgramHarness app = StartWithRecords())
            {
                // With no filter set, the query returns all three records and reports the count in
                // a box.
                app.Raise("button21", "Click");
                Assert.Equal(new[] { "30000001", "30000002", "30000003" }, Shown(app));
                Assert.Single(app.BoxesWith("查询到3条记录"));
                Assert.Equal("发票号码", ProgramHarness.OnUi(() => app.Get<DataGridView>("dataGridView1").Columns["InvoiceNo"].HeaderText));
                app.SetText("textBox11", "30000002");
                app.Raise("button21", "Click");
                Assert.Equal(new[] { "30000002" }, Shown(app));
                // Clears the filters so the next query does not carry the number filter along.
                app.Raise("button22", "Click");
                Assert.Equal("", app.OnUiText("textBox11"));
                app.SetText("textBox12", "京A11111");
                app.Raise("button21", "Click");
                Assert.Equal(new[] { "30000001", "30000002" }, Shown(app));
                app.Raise("button22", "Click");

                // the start box opens its date picker; the picked date comes back into the box
                // (Mono raises no CloseUp: a day chosen in the calendar changes the value)
                app.Raise("qry_ksrq_tb", "MouseClick");
                Assert.True(app.Get<DateTimePicker>("dateTimePicker1").Visible);
                app.Set<DateTimePicker>("dateTimePicker1", d => d.Value = new DateTime(2026, 3, 5));
                Assert.Equal("2026-03-05", app.OnUiText("qry_ksrq_tb"));
                Assert.False(app.Get<DateTimePicker>("dateTimePicker1").Visible);
                app.Set<CheckBox>("SelInputDate_cb", c => c.Checked = true);
                app.Raise("button21", "Click");
                // A start date without an end date is refused with a box asking for the end date.
                Assert.Single(app.BoxesWith("请指定查询截至日期"));
                app.Raise("qry_jsrq_tb", "MouseClick");
                app.Set<DateTimePicker>("dateTimePicker2", d => d.Value = new DateTime(2026, 3, 7));
                app.Raise("button21", "Click");
                // Input dates from the 5th to the 7th take 30000002 at 23:59:59 on the 7th but not
                // 30000003 at 00:00:00 on the 8th.
                Assert.Equal(new[] { "30000001", "30000002" }, Shown(app));   // both end days included

                app.Set<CheckBox>("SelInvoDate_cb", c => c.Checked = true);
                // Setting Checked raises no MouseClick, so the click is raised by hand; its
                // handler clears the input-date option.
                app.Raise("SelInvoDate_cb", "MouseClick");
                Assert.False(app.Get<CheckBox>("SelInputDate_cb").Checked);
                app.SetText("qry_ksrq_tb", "2026-03-03");
                app.SetText("qry_jsrq_tb", "2026-03-04");
                app.Raise("button21", "Click");
                // Invoice dates 03-03 and 03-04 match 30000002 and 30000003.
                Assert.Equal(new[] { "30000002", "30000003" }, Shown(app));

                app.Raise("button22", "Click");
                Assert.Equal("", app.OnUiText("qry_ksrq_tb") + app.OnUiText("qry_jsrq_tb"));
                // the calendar opens on the day last chosen; choosing that day again changes no value
                app.Raise("qry_jsrq_tb", "MouseClick");
                // The picker loses focus with no new day chosen, and the box gets back the value
                // it last held, 2026-03-07.
                app.Raise("dateTimePicker2", "LostFocus");
                Assert.Equal("2026-03-07", app.OnUiText("qry_jsrq_tb"));
                Assert.True(app.Get<TextBox>("qry_jsrq_tb").Visible);
                app.SetText("textBox11", "99999999");
                app.Raise("button21", "Click");
                Assert.Single(app.BoxesWith("未查询到匹配的记录"));

                // a damaged record file cannot be opened: one error box, and the program goes on
                app.Raise("button22", "Click");
                // Three hundred x characters are not a database file: one database error box and
                // no query-exception box.
                File.WriteAllText(app.Form.DbFileFullName, new string('x', 300));
                app.Raise("button21", "Click");
                Assert.Single(app.BoxesWith("数据库操作出错"));
                Assert.Empty(app.BoxesWith("查询异常"));
                // a database without the record table opens, and its query fails
                File.WriteAllBytes(app.Form.DbFileFullName, new byte[0]);
                app.Raise("button21", "Click");
                Assert.Single(app.BoxesWith("查询异常"));
            }
        }

        [Fact]
        public void QueryBuilding_BlankFiltersIgnored_FuzzyAndExact_DateEdges()
        {
            using (ProgramHarness app = StartWithRecords())
            {
                AccessHelp db = new AccessHelp();
                // Builds an invoice-number condition; count gives -1 when the result has no table
                // at all.
                Func<string, bool, AccessMultItems> item = (v, fuzzy) => new AccessMultItems { name = "InvoiceNo", val = v, fFuzzyQuery = fuzzy };
                Func<DataSet, int> count = ds => ds.Tables.Count == 0 ? -1 : ds.Tables[0].Rows.Count;
                string file = app.Form.DbFileFullName, psw = app.Form.DbPsw;
                // A blank exact value is expected to yield no table at all.
                Assert.Equal(-1, count(db.MultCondGetTabRecord(file, psw, "record", item("", false))));
                // A fuzzy "3000000" matches all three numbers; an exact one matches none.
                Assert.Equal(3, count(db.MultCondGetTabRecord(file, psw, "record", item("3000000", true))));
                Assert.Equal(0, count(db.MultCondGetTabRecord(file, psw, "record", item("3000000", false))));
                // Blank date column and bounds add no date condition, so all 3 match.
                Assert.Equal(3, count(db.MultCondGetTabRecordBetweenTime(file, psw, "record", "", "", "", item("", false))));
                Assert.Equal(1, count(db.MultCondGetTabRecordBetweenTime(file, psw, "record", "InvoiceDate", "2026-03-01", "2026-03-01", item("", false))));
                // The same day at both ends on InputDate still takes the record at 00:00:00 on the
                // 8th.
                Assert.Equal(1, count(db.MultCondGetTabRecordBetweenTime(file, psw, "record", "InputDate", "2026-03-08", "2026-03-08", item("", false))));
                // The date range and the number must both hold: 30000001 was input on the 5th,
                // outside the 6th to 8th.
                Assert.Equal(0, count(db.MultCondGetTabRecordBetweenTime(file, psw, "record", "InputDate", "2026-03-06", "2026-03-08", item("30000001", false))));
                // Deleting by plate removes the two 京A11111 records, leaving 1.
                Assert.True(db.MultCondDelTabRecord(file, psw, "record", new AccessMultItems { name = "VehNo", val = "京A11111" }));
                Assert.Equal(1, Stored(app));
            }
        }

        [Fact]
        public void Export_TheQueryResult_ToXls()
        {
            string xls = Path.Combine(Path.GetTempPath(), "eip-export-" + Guid.NewGuid().ToString("N") + ".xls");
            using (ProgramHarness app = StartWithRecords())
            {
                // Exporting before any query shows a no-data box.
                app.Raise("button23", "Click");
                Assert.Single(app.BoxesWith("没有数据可以导出"));
                app.SetText("textBox12", "京A11111");
                app.Raise("button21", "Click");
                // The harness answers file dialogs by their type name, so this path goes into the
                // save dialog.
                app.Answer("SaveFileDialog", xls);
                app.Raise("button23", "Click");
                Assert.Single(app.BoxesWith("保存成功"));
                ISheet sheet;
                using (FileStream fs = File.OpenRead(xls)) sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                // The header uses column captions; two data rows follow for the two 京A11111
                // records.
                Assert.Equal(new[] { "录入日期", "发票号码", "发票金额", "发票日期", "车牌号" }, sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
                Assert.Equal(2, sheet.LastRowNum);
                Assert.Equal(new[] { "30000001", "30000002" }, new[] { sheet.GetRow(1), sheet.GetRow(2) }.Select(r => r.GetCell(1).StringCellValue).OrderBy(n => n));
            }
        }

        [Fact]
        public void ExcelHelp_ManyCells_Merge_OverwriteAndAppend_GridCells_BusyFile()
        {
            string xls = Path.Combine(Path.GetTempPath(), "eip-excel-" + Guid.NewGuid().ToString("N") + ".xls");
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                // The file is pre-filled with 300000 bytes; a smaller size after export shows it
                // was overwritten, not appended to.
                File.WriteAllBytes(xls, new byte[300000]);
                ExcelHelper.ExcelHelp eh = new ExcelHelper.ExcelHelp();
                // Row i/10 and column i%10 spread 5000 values over 500 rows of 10, so 4999 lands
                // at row 499, column 9.
                for (int i = 0; i < 5000; i++) eh.SetValue2(i / 10, i % 10, i);
                // The assertion below reads this merge as rows 0 to 1 and columns 0 to 2.
                eh.Merge(0, 0, 1, 2);
                Assert.True(eh.ExportToExcel(xls));
                Assert.True(new FileInfo(xls).Length < 300000);
                // The cell is set through a second instance, yet eh's append writes it at row 500,
                // just below the 500 rows already saved.
                new ExcelHelper.ExcelHelp().SetValue2(0, 0, "追加");
                Assert.True(eh.AppendExportToExcel(xls));
                ISheet sheet;
                using (FileStream fs = File.OpenRead(xls)) sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal("0:1, 0:2", sheet.GetMergedRegion(0).FirstRow + ":" + sheet.GetMergedRegion(0).LastRow + ", "
                    + sheet.GetMergedRegion(0).FirstColumn + ":" + sheet.GetMergedRegion(0).LastColumn);
                Assert.Equal("4999", sheet.GetRow(499).GetCell(9).StringCellValue);
                Assert.Equal("追加", sheet.GetRow(500).GetCell(0).StringCellValue);
                // a file that cannot be opened for writing is reported busy
                Assert.False(eh.CheckFiles("/sys/kernel/notes"));

                // a grid export: an empty cell, the new-row line, and a text longer than a column can be
                xls = xls.Replace(".xls", "-grid.xls");
                app.Answer("SaveFileDialog", xls);
                ProgramHarness.OnUi(() =>
                {
                    // One cell holds 300 characters, more than a column can be wide, and one cell
                    // is null.
                    DataGridView grid = new DataGridView();
                    grid.Columns.Add("a", "甲");
                    grid.Columns.Add("b", "乙");
                    grid.Rows.Add(new string('长', 300), "x");
                    grid.Rows.Add("短", null);
                    new ExcelHelper.ExcelHelp().DataGridViewExportExcel("grid", grid, "Arial", 12);
                });
                using (FileStream fs = File.OpenRead(xls)) sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                // Row 2 is the second data row; its null cell is written as "".
                Assert.Equal("短", sheet.GetRow(2).GetCell(0).StringCellValue);
                Assert.Equal("", sheet.GetRow(2).GetCell(1).StringCellValue);
                // Column width is in 1/256 of a character, so 255 * 256 is a width of 255
                // characters, the capped width for the 300-character text.
                Assert.Equal(255 * 256, sheet.GetColumnWidth(0));
            }
        }

        [Fact]
        public void Delete_TheSelectedRows_ThenAllRows()
        {
            using (ProgramHarness app = StartWithRecords())
            {
                // A fourth record with only number and plate, so 30000004 can survive the first
                // delete.
                new AccessHelp().InsertNewVals(app.Form.DbFileFullName, app.Form.DbPsw, "record", new[] {
                    new AccessItem { name = "InvoiceNo", val = "30000004" }, new AccessItem { name = "VehNo", val = "京C33333" } });
                // Deleting before any query is refused with a box.
                app.Raise("button24", "Click");
                Assert.Single(app.BoxesWith("请查询后再删除"));
                app.Raise("button21", "Click");
                // Selects only the rows of 30000001 and 30000003.
                ProgramHarness.OnUi(() =>
                {
                    DataGridView grid = app.Get<DataGridView>("dataGridView1");
                    grid.ClearSelection();
                    foreach (DataGridViewRow r in grid.Rows)
                        r.Selected = r.Cells["InvoiceNo"].Value.ToString() == "30000001" || r.Cells["InvoiceNo"].Value.ToString() == "30000003";
                });
                app.Raise("button24", "Click");
                Assert.Single(app.BoxesWith("已成功删除2条记录"));
                Assert.Equal(new[] { "30000002", "30000004" }, Shown(app));
                Assert.Equal(new object[] { "30000002", "30000004" }, new AccessHelp().GetTabAllRecord(app.Form.DbFileFullName,
                    app.Form.DbPsw, "record").Tables[0].Rows.Cast<DataRow>().Select(r => r["InvoiceNo"]).OrderBy(n => n));
                // every row of a filtered result: only those rows go
                new AccessHelp().InsertNewVals(app.Form.DbFileFullName, app.Form.DbPsw, "record", new[] {
                    new AccessItem { name = "InvoiceNo", val = "30000005" }, new AccessItem { name = "VehNo", val = "京C33333" } });
                app.SetText("textBox12", "京C33333");
                app.Raise("button21", "Click");
                ProgramHarness.OnUi(() => app.Get<DataGridView>("dataGridView1").SelectAll());
                app.Raise("button24", "Click");
                // Selecting every row of a filtered result deletes those rows without the
                // delete-all prompt: 30000004 and 30000005 go, leaving 30000002.
                Assert.Empty(app.BoxesWith("确定要删除所有数据吗"));
                Assert.Equal(2, app.BoxesWith("已成功删除2条记录").Count);
                Assert.Equal(1, Stored(app));
                new AccessHelp().InsertNewVals(app.Form.DbFileFullName, app.Form.DbPsw, "record", new[] { new AccessItem { name = "InvoiceNo", val = "30000006" } });
                app.Raise("button22", "Click");
                app.Raise("button21", "Click");
                ProgramHarness.OnUi(() => app.Get<DataGridView>("dataGridView1").SelectAll());
                // Every row of an unfiltered query is selected, so the delete-all prompt appears
                // and, answered by default, empties the table.
                app.Raise("button24", "Click");
                Assert.Single(app.BoxesWith("确定要删除所有数据吗"));
                Assert.Equal(0, Stored(app));
            }
        }

        [Fact]
        public void Backup_ToTheDefaultFolder_AndToAChosenOne()
        {
            string chosen = Path.Combine(Path.GetTempPath(), "eip-backup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(chosen);
            using (ProgramHarness app = StartWithRecords())
            {
                // Keeping the default path puts the copy under Bakup, and it must match the
                // database byte for byte.
                app.Answer("是否更改备份路径", "No");
                app.Raise("button25", "Click");
                string copy = Directory.GetFiles(Path.Combine(ProgramHarness.BaseDir, "Bakup", "手动备份"), "DBInfo_*.mdb").Single();
                Assert.Equal(File.ReadAllBytes(app.Form.DbFileFullName), File.ReadAllBytes(copy));
                // This time the path is changed to the chosen folder.
                app.Answer("是否更改备份路径", "Yes").Answer("请选择数据库备份路径", chosen);
                System.Threading.Thread.Sleep(1000);   // the copy is named by the second
                app.Raise("button25", "Click");
                Assert.Single(Directory.GetFiles(chosen, "DBInfo_*.mdb"));
                // One success box from each of the two backups.
                Assert.Equal(2, app.BoxesWith("数据库备份成功").Count);
            }
        }

        /// <summary>
        /// Restore and the yearly renewal end in Application.Restart, which in the test host would
        /// start the host again; they run in a domain of their own, where there is no entry assembly,
        /// so that Restart fails there (and the handler's catch shows it) instead.
        /// </summary>
        static void InOwnDomain(CrossAppDomainDelegate job)
        {
            // The new domain has the same application base, so the test and program assemblies
            // load there and the harness's statics, including its UI thread, are set up afresh.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            AppDomain.CreateDomain("restart", null, setup).DoCallBack(job);
        }

        [Fact]
        public void Restore_FromAChosenFile_KeepsTheOldDbInAutoBackup()
        {
            InOwnDomain(() =>
            {
                using (ProgramHarness app = StartWithRecords())
                {
                    app.Answer("是否更改备份路径", "No");
                    app.Raise("button25", "Click");
                    string copy = Directory.GetFiles(Path.Combine(ProgramHarness.BaseDir, "Bakup", "手动备份"), "DBInfo_*.mdb").Single();
                    // Emptying the table first proves the three records after restore come from
                    // the backup.
                    new AccessHelp().DelTabAllRec(app.Form.DbFileFullName, app.Form.DbPsw, "record");
                    app.Answer("OpenFileDialog", copy);
                    app.Raise("button26", "Click");
                    Assert.Single(app.BoxesWith("数据库恢复成功"));
                    Assert.Equal(3, Stored(app));
                    // The database that was replaced, now empty, is expected in the
                    // automatic-backup folder.
                    string old = Directory.GetFiles(Path.Combine(ProgramHarness.BaseDir, "Bakup", "自动备份"), "DBInfo_*.mdb").Single();
                    Assert.Empty(new AccessHelp().GetTabAllRecord(old, app.Form.DbPsw, "record").Tables[0].Rows);
                }
            });
        }

        [Fact]
        public void Renewal_ADbOfAnotherYear_IsBackedUpAndRemoved()
        {
            InOwnDomain(() =>
            {
                string db;
                using (ProgramHarness app = StartWithRecords())
                {
                    db = app.Form.DbFileFullName;
                    // Dating the database 2019 makes the next start treat it as one from another
                    // year.
                    new AccessHelp().UpdateValue(db, app.Form.DbPsw, "dbFileMsg", "dbCreateDate", "2019-05-01 10:00:00");
                }
                // Starting again runs the form's load, which shows the renewal boxes, removes the
                // old database and leaves a backup holding all three records.
                using (ProgramHarness app = new ProgramHarness().Start())
                {
                    Assert.Single(app.BoxesWith("数据库文件是2019年创建的"));
                    Assert.Single(app.BoxesWith("数据库备份成功,软件重启后自动创建"));
                    Assert.False(File.Exists(db));
                    string copy = Directory.GetFiles(Path.Combine(ProgramHarness.BaseDir, "Bakup", "手动备份"), "DBInfo_*.mdb").Single();
                    Assert.Equal(3, new AccessHelp().GetTabAllRecord(copy, app.Form.DbPsw, "record").Tables[0].Rows.Count);
                }
            });
        }
    }
}
