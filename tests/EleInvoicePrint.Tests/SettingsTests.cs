/*
 * Tests that drive the settings controls of a running app through ProgramHarness and check what
 * they persist. Each test begins with FreshMachine, starts an instance, sets controls and raises
 * their events, then reads the saved state: export fields from OutItems.ini and options through
 * SystemConfigHelper. Most tests then start a second instance to check that the controls are
 * restored from that state. The company test also follows the company tab page as it is attached
 * and detached, and answers the confirmation box with each of its three buttons.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace EleInvoicePrint.Tests
{
    /// <summary>Export fields, folders, options, company and buyer check.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Reads one saved setting by key; the tests compare its strings, such as "True", "Y" and
        /// "N", exactly.
        /// </summary>
        static string Cfg(string key) { return SystemConfigHelper.GetConfigData(key, null); }

        /// <summary>
        /// OutItems.ini holds the chosen export fields one per line, and its order is expected to
        /// match listBox2 item for item.
        /// </summary>
        static string[] Ini()
        {
            return File.ReadAllLines(Path.Combine(ProgramHarness.BaseDir, "OutItems.ini"), Encoding.Default);
        }

        /// <summary>
        /// Snapshot of listBox2's items taken through ProgramHarness.OnUi, compared against the ini
        /// and the expected field lists.
        /// </summary>
        static string[] Chosen(ProgramHarness app)
        {
            return ProgramHarness.OnUi(() => app.Get<ListBox>("listBox2").Items.Cast<string>().ToArray());
        }

        [Fact]
        public void ExportFields_AddOne_AddAll_Remove_Clear_KeptAcrossStarts()
        {
            // FreshMachine leaves the chosen list empty, so the first assertion sees no fields.
            ProgramHarness.FreshMachine();
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                Assert.Empty(Chosen(app));
                // Adding the item at index 2 of the available list must write that single field
                // both to the chosen list and to the ini.
                app.Set<ListBox>("listBox1", l => l.SelectedIndex = 2);
                app.Raise("button13", "Click");
                Assert.Equal(new[] { "发票号码" }, Chosen(app));
                Assert.Equal(new[] { "发票号码" }, Ini());
                // A second add of the same field is expected to show exactly one already-added
                // message box.
                app.Raise("button13", "Click");
                Assert.Single(app.BoxesWith("“发票号码”已经添加过"));
                // Add-all must give 17 distinct fields: the one already chosen plus 16 new ones,
                // with no duplicate. That is the same count listBox1 offers at a fresh start.
                app.Raise("button12", "Click");
                Assert.Equal(17, Chosen(app).Distinct().Count());
                Assert.Equal(Chosen(app), Ini());
                // Remove with nothing selected only warns.
                app.Raise("button14", "Click");
                Assert.Single(app.BoxesWith("请先选中要移除的对象"));
                // Removing 税额 leaves 17 - 1 = 16 lines in the ini.
                app.Set<ListBox>("listBox2", l => l.SelectedItem = "税额");
                app.Raise("button14", "Click");
                Assert.Equal(16, Ini().Length);
                Assert.DoesNotContain("税额", Ini());
            }
            // A second start must reload the chosen list from the ini in the same order; Clear
            // then empties both the list and the file.
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                Assert.Equal(Ini(), Chosen(app));
                app.Raise("button15", "Click");
                Assert.Empty(Chosen(app));
                Assert.Empty(Ini());
            }
        }

        [Fact]
        public void Folders_ChosenInTheDialog_AreKept()
        {
            ProgramHarness.FreshMachine();
            // Both temp folders are created so that the dialog answers point at directories that
            // exist.
            string pdf = Path.Combine(Path.GetTempPath(), "eip-pdfdir"), xls = Path.Combine(Path.GetTempPath(), "eip-xlsdir");
            Directory.CreateDirectory(pdf);
            Directory.CreateDirectory(xls);
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                // The folder each titled dialog returns is given before the clicks that open the
                // dialogs.
                app.Answer("请选择PDF格式的电子发票路径", pdf).Answer("请选择Excel报表保存路径", xls);
                app.Raise("SelPdfPath_btm", "Click");
                app.Raise("SelExcelPath_btm", "Click");
                // The PDF folder is checked in textBox4, the Excel folder in the saved ExcelPath
                // setting, and after a restart both text boxes show them.
                Assert.Equal(pdf, app.OnUiText("textBox4"));
                Assert.Equal(xls, Cfg("ExcelPath"));
            }
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                Assert.Equal(pdf, app.OnUiText("textBox4"));
                Assert.Equal(xls, app.OnUiText("textBox5"));
            }
        }

        [Fact]
        public void Options_AreSavedAfterTheClick_AndRestoredAtStart()
        {
            ProgramHarness.FreshMachine();
            string paper;
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                // Checking the radio button is paired with the MouseClick, raised with the FucSel
                // value it should produce. The test then expects button1 enabled and button10
                // disabled.
                app.Set<RadioButton>("radioButton2", r => r.Checked = true);
                app.Raise("radioButton2", "MouseClick", () => Cfg("FucSel") == "PdfPrint");
                Assert.True(app.Get<Button>("button1").Enabled);
                Assert.False(app.Get<Button>("button10").Enabled);
                // These four controls are changed without a click, and the config is read only
                // after the single MouseClick on the rename box. That one click is expected to
                // have saved the rename way and all three flags.
                app.Set<CheckBox>("SelRenameInvoFile_cb", c => c.Checked = true);
                app.Set<RadioButton>("radioButton4", r => r.Checked = true);
                app.Set<CheckBox>("PrintNoTaxInvo_cb", c => c.Checked = true);
                app.Set<CheckBox>("FindNoTaxInvo_cb", c => c.Checked = true);
                app.Raise("SelRenameInvoFile_cb", "MouseClick", () => Cfg("RenamePdfWay") == "VehAndInvoNo");
                Assert.Equal("True", Cfg("RenamePdfEn"));
                Assert.Equal("True", Cfg("OnlyPrintNoTaxInvo"));
                Assert.Equal("True", Cfg("FindNoTaxInvo"));
                // Setting SelectedIndex raises SelectedIndexChanged, so each combo is expected to
                // save its text with no further event: index 4 gives 每张6页 and index 1 gives 灰度打印.
                app.Set<ComboBox>("comboBox2", c => c.SelectedIndex = 4);
                app.Set<ComboBox>("comboBox4", c => c.SelectedIndex = 1);
                // The paper size is taken as the last item and read back, so the test compares the
                // saved and restored values against that text rather than a fixed string.
                app.Set<ComboBox>("comboBox3", c => c.SelectedIndex = c.Items.Count - 1);
                paper = app.OnUiText("comboBox3");
                Assert.Equal("每张6页", Cfg("PageLayout"));
                Assert.Equal("灰度打印", Cfg("PrintColor"));
                Assert.Equal(paper, Cfg("PrintSize"));
            }
            // A new instance must restore every control from the saved values, including
            // radioButton3 being enabled alongside the ticked rename option.
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                Assert.True(app.Get<RadioButton>("radioButton2").Checked);
                Assert.True(app.Get<Button>("button1").Enabled);
                Assert.True(app.Get<CheckBox>("SelRenameInvoFile_cb").Checked);
                Assert.True(app.Get<RadioButton>("radioButton4").Checked);
                Assert.True(app.Get<RadioButton>("radioButton3").Enabled);
                Assert.True(app.Get<CheckBox>("PrintNoTaxInvo_cb").Checked);
                Assert.True(app.Get<CheckBox>("FindNoTaxInvo_cb").Checked);
                Assert.Equal("每张6页", app.OnUiText("comboBox2"));
                Assert.Equal("灰度打印", app.OnUiText("comboBox4"));
                Assert.Equal(paper, app.OnUiText("comboBox3"));
            }
        }

        [Fact]
        public void Company_IsSet_ThenTheBuyerCheckBoxAnswersEachButton()
        {
            ProgramHarness.FreshMachine();
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                TabControl tabs = app.Get<TabControl>("tabControl1");
                TabPage company = app.Get<TabPage>("gsxxSetPage");
                // With no company saved yet, ticking the buyer check shows one 请先设定公司信息 box and
                // switches to the company page.
                app.Set<CheckBox>("CheckFpGfxx_cb", c => c.Checked = true);
                app.Raise("CheckFpGfxx_cb", "MouseClick");
                Assert.Single(app.BoxesWith("请先设定公司信息"));
                Assert.Same(company, ProgramHarness.OnUi(() => tabs.SelectedTab));
                // Saving with an empty name or tax number is refused with one box.
                app.Raise("button2", "Click");
                Assert.Single(app.BoxesWith("购方名称和税号不能为空"));
                app.SetText("BuyerName_tb", "北京测试科技有限公司");
                app.SetText("BuyerTaxNo_tb", "91110108MA00000001");
                app.Set<Button>("button2", b => b.Focus());   // pressed as a user does: the page being hidden holds the focus
                app.Raise("button2", "Click");
                // A valid save stores both values and sets CheckBuyerMsg to Y. It also removes the
                // company page from the tab control and returns to softSetPage, with the box still
                // ticked.
                Assert.Equal("北京测试科技有限公司", Cfg("BuyerName"));
                Assert.Equal("91110108MA00000001", Cfg("BuyerTaxNo"));
                Assert.Equal("Y", Cfg("CheckBuyerMsg"));
                Assert.Null(ProgramHarness.OnUi(() => company.Parent));
                Assert.Same(app.Get<TabPage>("softSetPage"), ProgramHarness.OnUi(() => tabs.SelectedTab));
                Assert.True(app.Get<CheckBox>("CheckFpGfxx_cb").Checked);

                // unticked: "N"; ticked again, the box asks 不更改 / 更改 / 取消
                app.Set<CheckBox>("CheckFpGfxx_cb", c => c.Checked = false);
                // Unticking saves N without asking.
                app.Raise("CheckFpGfxx_cb", "MouseClick");
                Assert.Equal("N", Cfg("CheckBuyerMsg"));
                // 更改 unticks the box again and reopens the company page for editing.
                app.Answer("请核对软件当前设定的公司/单位信息", "更改");
                app.Set<CheckBox>("CheckFpGfxx_cb", c => c.Checked = true);
                app.Raise("CheckFpGfxx_cb", "MouseClick");
                Assert.False(app.Get<CheckBox>("CheckFpGfxx_cb").Checked);
                Assert.Same(company, ProgramHarness.OnUi(() => tabs.SelectedTab));
                app.Set<TabControl>("tabControl1", t => t.SelectedIndex = 0);   // leaving the tab hides it
                Assert.Null(ProgramHarness.OnUi(() => company.Parent));
                // 取消 leaves the box unticked, the page detached and the value N.
                app.Answer("请核对软件当前设定的公司/单位信息", "取消");
                app.Set<CheckBox>("CheckFpGfxx_cb", c => c.Checked = true);
                app.Raise("CheckFpGfxx_cb", "MouseClick");
                Assert.False(app.Get<CheckBox>("CheckFpGfxx_cb").Checked);
                Assert.Null(ProgramHarness.OnUi(() => company.Parent));
                Assert.Equal("N", Cfg("CheckBuyerMsg"));
                // 不更改 keeps the box ticked and stores Y.
                app.Answer("请核对软件当前设定的公司/单位信息", "不更改");
                app.Set<CheckBox>("CheckFpGfxx_cb", c => c.Checked = true);
                app.Raise("CheckFpGfxx_cb", "MouseClick");
                Assert.True(app.Get<CheckBox>("CheckFpGfxx_cb").Checked);
                Assert.Equal("Y", Cfg("CheckBuyerMsg"));
                // The confirmation box shows the saved company name once per re-tick, so 更改, 取消
                // and 不更改 give 3. The first tick came before any company was set, and the untick
                // asks nothing.
                Assert.Equal(3, app.BoxesWith("提示|请核对软件当前设定的公司/单位信息\r\n公司名称：北京测试科技有限公司").Count);
            }
        }
    }
}
