/*
 * Tests what a start of the app does. The first test covers the trial registry values, the
 * database, printers, export fields and desktop shortcut of a first start. The second checks
 * through reflection that every designer component exists and every handler-shaped method of Form1
 * is wired to some event. The trial tests seed HKCU with values encrypted by EncryptHelper before
 * Start, then check whether the work controls are locked and how the counter moves. Each test
 * calls FreshMachine before anything else.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using General.Utility;
using Microsoft.Win32;
using Xunit;

namespace EleInvoicePrint.Tests
{
    /// <summary>Start, the window, the trial rules behind Form1_Load.</summary>
    public class StartTests
    {
        /// <summary>
        /// Returns null when the key is missing, and GetValue gives null for a missing name, so
        /// neither case throws.
        /// </summary>
        static string Reg(string path, string name)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(path))
            {
                return k == null ? null : (string)k.GetValue(name);
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, so seeding works whether or not the key
        /// already exists.
        /// </summary>
        static void SetReg(string path, string name, string val)
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(path)) k.SetValue(name, val);
        }

        [Fact]
        public void FreshStart_BeginsTrial_CreatesDb_ListsPrintersAndFields()
        {
            ProgramHarness.FreshMachine();
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                EncryptHelper aes = new EncryptHelper();
                // A first start writes an encrypted yyyyMMdd end date 30 days from today. Both
                // registry paths get identical ciphertext, and the backup counter starts at
                // 20130430.
                Assert.Equal(DateTime.Now.AddDays(30).ToString("yyyyMMdd"), aes.AESDecrypt(Reg(Form1.RegPath, "per")));
                Assert.Equal(Reg(Form1.RegPath, "per"), Reg(Form1.RegPathBak, "per"));
                Assert.Equal("20130430", aes.AESDecrypt(Reg(Form1.RegPathBak, "cnt")));
                // The database creation date is read with the form's DbPsw and must begin with
                // today's date.
                string created = new AccessHelper.AccessHelp().getFirstRowValue(
                    Path.Combine(ProgramHarness.BaseDir, Form1.DbFileName), app.Form.DbPsw, "dbFileMsg", "dbCreateDate");
                Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), created);
                Assert.Contains("PDF", app.Get<ComboBox>("comboBox1").Items.Cast<string>());
                Assert.Equal("PDF", app.OnUiText("comboBox1"));
                // 17 export fields are offered, and the authorization tab stays detached during a
                // trial.
                Assert.Equal(17, app.Get<ListBox>("listBox1").Items.Count);
                Assert.True(app.Get<Button>("SelPdfPath_btm").Enabled);
                Assert.Null(app.Get<TabPage>("getSoftAuth").Parent);
                // the one box of a first start: the desktop shortcut
                Assert.Equal(new[] { "提示|已在桌面创建快捷方式\r\n后续使用建议从桌面快捷方式打开本软件！" }, app.Boxes);
                Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "EleInvoicePrint.url")));
            }
        }

        [Fact]
        public void Window_CreatesEveryControl_AndWiresEveryHandler()
        {
            ProgramHarness.FreshMachine();
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;
                // Components the test lists as created in code are excluded; every other component
                // field must be non-null after start.
                string[] codeMade = { "GetInvoInfoBgWorker", "PrintInvoBgWorker", "wxgzhForm" };
                List<FieldInfo> controls = typeof(Form1).GetFields(all)
                    .Where(f => typeof(Component).IsAssignableFrom(f.FieldType) && !codeMade.Contains(f.Name)).ToList();
                // The lower bounds keep the check from passing on a near-empty reflection result.
                Assert.True(controls.Count > 100);
                Assert.Empty(controls.Where(f => f.GetValue(app.Form) == null).Select(f => f.Name));

                // Handler names are gathered by walking each component's private EventHandlerList
                // entries and expanding multicast delegates, the form itself included.
                HashSet<string> wired = new HashSet<string>();
                foreach (object c in controls.Select(f => f.GetValue(app.Form)).Concat(new[] { app.Form }))
                {
                    EventHandlerList list = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);
                    for (object e = ProgramHarness.Field(list, "_head"); e != null; e = ProgramHarness.Field(e, "_next"))
                    {
                        Delegate d = (Delegate)ProgramHarness.Field(e, "_handler");
                        if (d != null) foreach (Delegate h in d.GetInvocationList()) wired.Add(h.Method.Name);
                    }
                    // Timers also have their Tick field read, adding that handler to the wired
                    // set.
                    System.Windows.Forms.Timer t = c as System.Windows.Forms.Timer;
                    if (t != null) wired.Add(((Delegate)ProgramHarness.Field(t, "Tick")).Method.Name);
                }
                // Every method shaped like an event handler, apart from those attached in code,
                // must be found among the wired names.
                string[] attachedByCode = { "GetInvoiceInfoDoWork", "GetInvoiceInfoProgressChanged", "GetInvoiceInfoCompleted",
                    "PrintInvooDoWork", "PrintInvooProgressChanged", "PrintInvooCompleted", "wxgzhForm_FormClosed" };
                List<string> handlers = typeof(Form1).GetMethods(all)
                    .Where(m => m.GetParameters().Length == 2 && m.GetParameters()[0].ParameterType == typeof(object)
                        && typeof(EventArgs).IsAssignableFrom(m.GetParameters()[1].ParameterType) && !attachedByCode.Contains(m.Name))
                    .Select(m => m.Name).ToList();
                Assert.True(handlers.Count > 55);
                Assert.Empty(handlers.Where(h => !wired.Contains(h)));
            }
        }

        /// <summary>
        /// Each row locks the trial a different way. In the first, the end date was yesterday. In
        /// the second, the backup end date is one day later than the main copy. In the third, the
        /// counter reads 20130460, thirty above 20130430, while 20130431 in the first two rows is
        /// below that.
        /// </summary>
        [Theory]
        [InlineData(-1, 0, 20130431)]   // the end date has passed
        [InlineData(10, 1, 20130431)]   // the two copies of the end date differ
        [InlineData(10, 0, 20130460)]   // thirty days of use are counted
        public void Trial_Ends_LocksTheWork(int endInDays, int otherCopy, int count)
        {
            ProgramHarness.FreshMachine();
            EncryptHelper aes = new EncryptHelper();
            SetReg(Form1.RegPath, "per", aes.AESEncrypt(DateTime.Now.AddDays(endInDays).ToString("yyyyMMdd")));
            SetReg(Form1.RegPathBak, "per", aes.AESEncrypt(DateTime.Now.AddDays(endInDays + otherCopy).ToString("yyyyMMdd")));
            SetReg(Form1.RegPathBak, "cnt", aes.AESEncrypt(count.ToString()));
            SetReg(Form1.RegPath, "lasopedat", aes.AESEncrypt(DateTime.Now.ToString("yyyyMMdd")));
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                // A locked trial shows one 试用已结束 box, disables the PDF folder button and the
                // operation panel, and attaches the authorization tab.
                Assert.Single(app.BoxesWith("试用已结束"));
                Assert.False(app.Get<Button>("SelPdfPath_btm").Enabled);
                Assert.False(app.Get<Panel>("OpBtmGroup_panel").Enabled);
                Assert.Same(app.Get<TabControl>("tabControl1"), app.Get<TabPage>("getSoftAuth").Parent);
            }
        }

        [Fact]
        public void Trial_ALaterDay_IsCountedOnce()
        {
            ProgramHarness.FreshMachine();
            EncryptHelper aes = new EncryptHelper();
            string end = aes.AESEncrypt(DateTime.Now.AddDays(20).ToString("yyyyMMdd"));
            SetReg(Form1.RegPath, "per", end);
            SetReg(Form1.RegPathBak, "per", end);
            SetReg(Form1.RegPathBak, "cnt", aes.AESEncrypt("20130440"));
            // Yesterday is the last-open date and 20 days remain. The first start turns 20130440
            // into 20130441 and writes today's date, so the second start finds the same day and
            // leaves 20130441.
            SetReg(Form1.RegPath, "lasopedat", aes.AESEncrypt(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
            for (int start = 0; start < 2; start++)
            {
                using (ProgramHarness app = new ProgramHarness().Start())
                {
                    Assert.Empty(app.BoxesWith("试用已结束"));
                    Assert.True(app.Get<Button>("SelPdfPath_btm").Enabled);
                }
            }
            Assert.Equal("20130441", aes.AESDecrypt(Reg(Form1.RegPathBak, "cnt")));
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), aes.AESDecrypt(Reg(Form1.RegPath, "lasopedat")));
        }
    }
}
