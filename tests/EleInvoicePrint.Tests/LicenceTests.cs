/*
 * xUnit tests that drive the running Form1 through ProgramHarness and check what the user would
 * see. The UI tests each start from ProgramHarness.FreshMachine, start the program, raise control
 * events by control name, then check text boxes, the clipboard, message boxes and the registry.
 * They cover the machine code built from MAC address and CPU ID, the USB-key buttons with no key
 * present, the contact QR pictures and links, closing during a batch run, and the owner-drawn
 * field lists. The RSA test needs no window: it makes its own key pair and encrypts in 117-byte
 * blocks for decryptData. Reads of controls and the clipboard go through ProgramHarness.OnUi.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Xunit;
using ZXing;

namespace EleInvoicePrint.Tests
{
    /// <summary>Machine licence, USB key, contact and info, window rules, the RSA rule.</summary>
    public class LicenceTests
    {
        /// <summary>
        /// Clipboard text read through OnUi; the copy buttons are checked against it.
        /// </summary>
        static string Clip() { return ProgramHarness.OnUi(() => Clipboard.GetText()); }

        [Fact]
        public void MachineLicence_ShowCopyPaste_AndAnActivationCodeIsRefused()
        {
            ProgramHarness.FreshMachine();
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                // Double-clicking the status strip must put the getSoftAuth page into tabControl1;
                // the check compares that page's Parent.
                app.Raise("statusStrip1", "DoubleClick");
                Assert.Same(app.Get<TabControl>("tabControl1"), app.Get<TabPage>("getSoftAuth").Parent);
                app.Raise("button3", "Click");
                // The expected machine code is the MAC address with dashes removed followed by the
                // CPU ID; the regex below demands at least 16 uppercase hex digits and nothing
                // else, so an empty or lowercase code fails.
                string expected = ComputerMsg.GetHardwareMsg.GetMacAddressByNetworkInformation().Replace("-", "")
                    + new ComputerMsg.GetHardwareMsg().GetCpuID();
                Assert.Equal(expected, app.OnUiText("textBox2"));
                Assert.Matches("^[0-9A-F]{16,}$", expected);
                Assert.Single(app.BoxesWith("获取成功"));
                // button5 must copy the code to the clipboard, then button6 must paste it into
                // textBox3, the activation field used by button4.
                app.Raise("button5", "Click");
                Assert.Equal(expected, Clip());
                app.Raise("button6", "Click");
                Assert.Equal(expected, app.OnUiText("textBox3"));
                // the key is withheld: no code decrypts, and button4 ends as its comment says
                Assert.Throws<IndexOutOfRangeException>(() => app.Raise("button4", "Click"));
                // The refused code must leave no AuthMsg value under Form1.RegPath.
                Assert.Null(Registry.CurrentUser.OpenSubKey(Form1.RegPath).GetValue("AuthMsg"));
                // An empty code is checked first and ends in one "激活码不能为空" box instead of an
                // exception.
                app.SetText("textBox3", "");
                app.Raise("button4", "Click");
                Assert.Single(app.BoxesWith("激活码不能为空"));
            }
        }

        [Fact]
        public void UsbKey_EveryButtonFindsNoKey()
        {
            ProgramHarness.FreshMachine();
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                app.Raise("button16", "Click");
                app.Raise("button19", "Click");
                app.Raise("button20", "Click");
                // Each of the three buttons shows its own "未找到加密锁" box, so exactly three are
                // expected, and none of them may fill textBox7, rename button20 or set the status
                // label.
                Assert.Equal(3, app.BoxesWith("未找到加密锁").Count);
                Assert.Equal("", app.OnUiText("textBox7"));
                Assert.Equal("查看", app.OnUiText("button20"));
                Assert.Equal("", ProgramHarness.OnUi(() => app.Get<ToolStripStatusLabel>("toolStripStatusLabel3").Text));
                // Copy and paste still work without a key: button18 copies textBox7 to the
                // clipboard and button17 pastes it into textBox6.
                app.SetText("textBox7", "000000FF00000001");
                app.Raise("button18", "Click");
                Assert.Equal("000000FF00000001", Clip());
                app.Raise("button17", "Click");
                Assert.Equal("000000FF00000001", app.OnUiText("textBox6"));
            }
            // the key's HID capabilities: 5 shorts, 17 reserved, 10 counts, as the native structure
            Assert.Equal(64, System.Runtime.InteropServices.Marshal.SizeOf(typeof(SoftKeyYT88Helper.HIDP_CAPS)));
        }

        [Fact]
        public void Contact_QrPictures_WeChatWindow_Version_Links()
        {
            ProgramHarness.FreshMachine();
            using (ProgramHarness app = new ProgramHarness().Start())
            {
                foreach (string box in new[] { "pictureBox1", "pictureBox2" })
                {
                    // Both pictures must decode to the same text; a picture that holds no readable
                    // QR gives a null Result and fails at qr.Text.
                    Result qr = ProgramHarness.OnUi(() => new BarcodeReader().Decode((Bitmap)app.Get<PictureBox>(box).Image));
                    Assert.Equal("http://wpa.qq.com/msgrd?v=3&uin=123456789&site=qq&menu=yes", qr.Text);
                }
                app.Raise("label27", "Click");
                Assert.Single(app.BoxesWith("微信扫码关注"));
                app.Raise("label26", "Click");
                Assert.Single(app.BoxesWith("更新日期为：2019-10-08"));
                // Hover must colour the link Orchid and leaving must restore Transparent.
                app.Raise("linkLabel1", "MouseHover");
                Assert.Equal(Color.Orchid, app.Get<LinkLabel>("linkLabel1").BackColor);
                app.Raise("linkLabel1", "MouseLeave");
                Assert.Equal(Color.Transparent, app.Get<LinkLabel>("linkLabel1").BackColor);
                // no browser here: the web link ends in an error
                LinkLabel.Link web = ProgramHarness.OnUi(() => app.Get<LinkLabel>("linkLabel1").Links[0]);
                Assert.ThrowsAny<Exception>(() => app.Raise("linkLabel1", "LinkClicked", null, new LinkLabelLinkClickedEventArgs(web)));
            }
        }

        [Fact]
        public void Window_ClosingDuringExtractionAsksFirst_FieldListsAreOwnerDrawn()
        {
            ProgramHarness.FreshMachine();
            using (ProgramHarness app = new ProgramHarness().Start())
            using (System.Threading.ManualResetEventSlim release = new System.Threading.ManualResetEventSlim())
            {
                // The worker blocks on release, so it is still busy while FormClosing is raised;
                // it is put into the private GetInvoInfoBgWorker field by reflection so the form
                // sees a batch in progress.
                System.ComponentModel.BackgroundWorker busy = new System.ComponentModel.BackgroundWorker();
                busy.DoWork += (s, e) => release.Wait();
                busy.RunWorkerAsync();
                typeof(Form1).GetField("GetInvoInfoBgWorker", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(app.Form, busy);
                FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                app.Raise(null, "FormClosing", null, closing);
                Assert.True(closing.Cancel);
                Assert.Single(app.BoxesWith("软件正在批量处理发票信息"));
                // Lets the worker's DoWork return instead of waiting for ever.
                release.Set();

                MeasureItemEventArgs measure = ProgramHarness.OnUi(() =>
                {
                    // Index 0 with a starting height of 13; the Graphics is made through OnUi on
                    // the form.
                    MeasureItemEventArgs m = new MeasureItemEventArgs(app.Form.CreateGraphics(), 0, 13);
                    return m;
                });
                app.Raise("listBox2", "MeasureItem", null, measure);
                // The listBox2 handler must set 19 whatever height it is given.
                Assert.Equal(19, measure.ItemHeight);
                Assert.Equal(DrawMode.OwnerDrawVariable, app.Get<ListBox>("listBox1").DrawMode);
            }
        }

        [Fact]
        public void RsaDecryption_RoundTripsBlockByBlock_AndRefusesWhatItCannotDecrypt()
        {
            // a throw-away key pair made here only
            RsaKeyPairGenerator gen = new RsaKeyPairGenerator();
            // A 1024-bit key takes at most 128 − 11 = 117 plain bytes per PKCS#1 block; the
            // 172-byte text (11 + 150 + 11) becomes (172 + 116) / 117 = 2 blocks of 117 and 55
            // bytes, so the ciphertext has 256 bytes.
            gen.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair pair = gen.GenerateKeyPair();
            // The private key is handed over as Base64 of the DER-encoded PKCS#8 PrivateKeyInfo.
            string privateKey = Convert.ToBase64String(PrivateKeyInfoFactory.CreatePrivateKeyInfo(pair.Private).GetDerEncoded());
            string text = "2030-01-01," + new string('A', 150) + ",ETCCPU1006";
            IAsymmetricBlockCipher enc = new Pkcs1Encoding(new RsaEngine());
            enc.Init(true, pair.Public);
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] cipher = Enumerable.Range(0, (plain.Length + 116) / 117)
                .SelectMany(i => enc.ProcessBlock(plain, i * 117, Math.Min(117, plain.Length - i * 117))).ToArray();
            // Passes only if decryptData splits the 256 bytes into two 128-byte blocks and joins
            // their plain text in order.
            Assert.Equal(text, rsaHelper.RSACrypt.decryptData(Convert.ToBase64String(cipher), privateKey, "UTF-8"));
            // A key string that does not parse and input that is not Base64 must both give ""
            // rather than throw.
            Assert.Equal("", rsaHelper.RSACrypt.decryptData(Convert.ToBase64String(cipher), "<RSA_PRIVATE_KEY>", "UTF-8"));
            Assert.Equal("", rsaHelper.RSACrypt.decryptData("not base64!", privateKey, "UTF-8"));
        }
    }
}
