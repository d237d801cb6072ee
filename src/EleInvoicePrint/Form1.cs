/*
 * Provides the main window's helpers for dongle EPROM storage, per-user registry settings, network
 * time lookup, text-file upkeep, Excel cell placement, PDF text extraction, QR decoding and a
 * hardware identity string. Static fields hold the key state, output folders and the shared Excel
 * helper, so static helpers and every form instance see one copy. Dongle strings are stored as a
 * length byte followed by the text, and readstringex and writeData must agree on that layout.
 * Excel values land in columns chosen by where an item sits in listBox2, so that list's order sets
 * the report's column order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using ZXing;

using Spire.Pdf;
using NPOI.SS.UserModel;
using Microsoft.Win32;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {
        AccessHelper.AccessHelp myAccessHelp;


        /// <summary>
        /// Static, so all instances and static helpers share one authorization state; it starts as
        /// false with KEY_TYPE.UNKOWN until some code assigns it.
        /// </summary>
        public static bool fExistAuthMsg = false;
        public static KEY_TYPE KeyType = KEY_TYPE.UNKOWN;
        public static bool fKeyValid = false;

        #region 生成打印文件所需ID及目录路径

        /// <summary>
        /// Static so static helpers can reach these folder and report names without a form
        /// instance; they stay null until assigned.
        /// </summary>
        public static string ProcOkFileSavePath;
        public static string BuyerMsgErrFileSavePath;
        static public string ExcelReportName;
        static public string ExcelReportDir;
        static public string NoTaxInvoFileSavePath;

        #endregion

        public string DbPsw = "<DB_PASSWORD>";
        /// <summary>
        /// BaseDirectory is joined to DbFileName by plain concatenation, so the database is looked
        /// up beside the executable.
        /// </summary>
        public string DbFileFullName = AppDomain.CurrentDomain.BaseDirectory + DbFileName; //数据库路径

        /// <summary>
        /// Forward slash with a trailing separator, so a file name can be appended directly to
        /// build a full config path.
        /// </summary>
        public string cfgFilePath = AppDomain.CurrentDomain.BaseDirectory + "cfg/";
        public string bakupPath = AppDomain.CurrentDomain.BaseDirectory + "\\Bakup";

        /// <summary>
        /// All EPROM reads and writes in readstringex and writeData go through this single helper
        /// instance.
        /// </summary>
        private SoftKeyYT88Helper.SoftKeyYT88 mSoftkey = new SoftKeyYT88Helper.SoftKeyYT88();

        private BackgroundWorker GetInvoInfoBgWorker;
        private BackgroundWorker PrintInvoBgWorker;
        private ProcingTpye curProcingTpye;
        private Form wxgzhForm;
        private IContainer components;
        private PrintDocument printDocument1;
        private Panel panel1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripProgressBar toolStripProgressBar1;
        private StatusStrip statusStrip1;
        private TabControl tabControl1;
        private TabPage tabPage4;
        private TabPage tabPage1;
        private TabPage getSoftAuth;
        private Panel panel3;
        private Label label2;
        private Label label1;
        private Button button6;
        private Button button4;
        private Button button5;
        private Button button3;
        private TextBox textBox3;
        private TextBox textBox2;
        private Panel panel4;
        private Button button11;
        private Button button10;
        private GroupBox FucSel_gb;
        private TextBox textBox5;
        private Button SelExcelPath_btm;
        private GroupBox groupBox5;
        private TextBox textBox4;
        private Button SelPdfPath_btm;
        private Label label13;
        private Panel panel6;
        private TabPage softSetPage;
        private Panel panel5;
        private GroupBox groupBox8;
        private GroupBox groupBox10;
        private TextBox textBox6;
        private Label label11;
        private TextBox textBox7;
        private Label label15;
        private Button button16;
        private Button button17;
        private Button button18;
        private Button button19;
        private GroupBox groupBox9;
        private TextBox textBox8;
        private Label label16;
        private Button button20;
        private LinkLabel linkLabel1;
        private Button button1;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private Label label18;
        private Label label17;
        private GroupBox groupBox3;
        private GroupBox groupBox1;
        private ComboBox comboBox1;
        private Label label4;
        private Label label7;
        private Label label6;
        private Label label5;
        private ComboBox comboBox4;
        private ComboBox comboBox3;
        private ComboBox comboBox2;
        private Button button15;
        private Button button14;
        private Button button13;
        private Button button12;
        private ListBox listBox2;
        private ListBox listBox1;
        private Label label14;
        private Label label12;
        private Panel panel7;
        private Button button23;
        private Button button24;
        private Button button22;
        private Button button21;
        private Label label22;
        private Label label21;
        private Label label20;
        private TextBox textBox12;
        private TextBox textBox11;
        private TextBox qry_jsrq_tb;
        private DataGridView dataGridView1;
        private DateTimePicker dateTimePicker1;
        private TextBox qry_ksrq_tb;
        private System.Windows.Forms.Timer timer1;
        private Button button26;
        private Button button25;
        private PictureBox pictureBox1;
        private Label label3;
        private Label label10;
        private PictureBox pictureBox2;
        private Panel OpBtmGroup_panel;
        private GroupBox groupBox2;
        private Button button27;
        private LinkLabel linkLabel2;
        private Label label23;
        private Label label24;
        private Label label25;
        private Label label26;
        private CheckBox SelRenameInvoFile_cb;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private System.Windows.Forms.Timer timer2;
        private DateTimePicker dateTimePicker2;
        private TabPage gsxxSetPage;
        private GroupBox groupBox4;
        private Label label9;
        private Label label8;
        private TextBox BuyerTaxNo_tb;
        private TextBox BuyerName_tb;
        private Button button2;
        private GroupBox groupBox6;
        private CheckBox CheckFpGfxx_cb;
        private Label label27;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private CheckBox SelInvoDate_cb;
        private CheckBox SelInputDate_cb;
        private CheckBox PrintNoTaxInvo_cb;
        private CheckBox FindNoTaxInvo_cb;
        private Label label19;

        /// <summary>
        /// Builds the controls declared above; anything that reads listBox2 or other controls needs
        /// this to have run first.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        #region 加密锁操作函数


        /// <summary>
        /// Reads a variable-length string stored as a length byte at addr followed by the text from
        /// addr+1; e.g. addr 0 holding 10 reads 10 bytes from address 1, so at most 255 characters
        /// fit. If the length read fails, outdata is left untouched and the code is returned; if
        /// the text read fails, outdata is still set to whatever strdata holds. Callers should
        /// trust outdata only when the result is 0.
        /// </summary>
        private int readstringex(ref string outdata, Int16 addr, string H_KEY, string L_KEY)
        {
            int errcode;
            byte IdLenth = 0;
            string strdata = "";
            errcode = mSoftkey.YRead(ref IdLenth, addr, H_KEY, L_KEY, DevicePath);// 读取该地址中保存授权码长度(先读数据长度，以便读取变长字符串）
            if (errcode != 0)
            {
                MessageBox.Show("未能将数据从加密锁EPROM中读出，原因请参看返回码：" + errcode.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return errcode;
            }
            errcode = mSoftkey.YReadString(ref strdata, (short)(addr + 1), IdLenth, H_KEY, L_KEY, DevicePath);//读取授权码
            if (errcode != 0)
            {
                MessageBox.Show("未能将数据从加密锁EPROM中读出，原因请参看返回码：" + errcode.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            outdata = strdata.ToString();
            return errcode;
        }

        /// <summary>
        /// Writes the same layout readstringex expects: the text first at addr+1, then its ANSI
        /// length as one byte at addr. Only the low byte of the length is kept by the cast, so a
        /// read returns the full text only when it is under 256 bytes. The return value reflects
        /// just the text write; a failed length write is reported only through the message box.
        /// </summary>
        private int writeData(string indata, int addr, string H_KEY, string L_KEY)
        {
            int Tmp;
            //Write String;

            Tmp = mSoftkey.YWriteString(indata, addr + 1, H_KEY, L_KEY, DevicePath);

            if (Tmp != 0)
            {
                MessageBox.Show("未能将数据写入到加密锁EPROM中，原因请参看返回码：" + Tmp.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Tmp;
            }
            //Write Lenth
            byte lenth = (byte)SoftKeyYT88Helper.SoftKeyYT88.lstrlenA(indata);
            Tmp = mSoftkey.YWrite(lenth, addr, H_KEY, L_KEY, DevicePath);

            if (Tmp != 0)
            {
                MessageBox.Show("未能将数据写入到加密锁EPROM中，原因请参看返回码：" + Tmp.ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return 0;
        }

        #endregion

        /// <summary>
        /// Returns defaultValue for null, empty, non-numeric or out-of-range input; "12" gives 12,
        /// while "abc" or "99999999999" give the default.
        /// </summary>
        public static int ParseInt(string intStr,int defaultValue = 0)
        {
            int returnValue = 0;
            if (int.TryParse(intStr, out returnValue))
            {
                return returnValue;
            }
            return defaultValue;
        }

        #region 读取/编辑注册表

        /// <summary>  
        /// 创建或修改注册表键名值
        /// CurrentUser Classsname有权访问
        /// </summary>  
        /// <param name="path">路径</param>  
        /// <param name="name">键名</param>  
        /// <param name="vale">键值</param>
        public bool ModifyReg(string path, string name, string vale, bool fIsNum = false)
        {
            try
            {
                RegistryKey localKey = Registry.CurrentUser;
                RegistryKey newKey = localKey.OpenSubKey(path, true); //true为课修改
                if (newKey == null)    //不存在创建
                {
                    newKey = localKey.CreateSubKey(path);
                }
                newKey.GetValueNames();
                if (fIsNum)
                    newKey.SetValue(name, vale, RegistryValueKind.DWord);
                else
                    newKey.SetValue(name, vale, RegistryValueKind.String);
                localKey.Close();
                newKey.Close();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("软件获取运行权限失败!\r\n" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// 读取注册表键名
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public string ReadReg(string path, string name)
        {
            try
            {
                RegistryKey localKey = Registry.CurrentUser;
                RegistryKey newKey = localKey.OpenSubKey(path, true); //true为课修改
                if (newKey == null)
                    return string.Empty;
                string[] RegValNames = newKey.GetValueNames();
                bool fLinkNameExist = false;
                foreach (string s in RegValNames)
                {
                    // The match uses == on the stored names, so it is case-sensitive; a name that
                    // differs only in letter case yields an empty result.
                    if (s == name)
                        fLinkNameExist = true;
                }
                string regvalue = string.Empty;
                if (fLinkNameExist)
                    regvalue = newKey.GetValue(name).ToString();
                localKey.Close();
                newKey.Close();
                return regvalue;
            }
            catch (Exception ex)
            {
                MessageBox.Show("软件获取运行权限失败!\r\n" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

        }
        #endregion

        #region  Web服务器获取网络时间
        /// <summary>
        /// 依次尝试快网、国家授时中心、微软网络时间获取网络时间
        /// </summary>
        public static string getNetTimeUser()
        {
            string netTimeStr = string.Empty;
            Utility.GetNetTime.GetNetTimeHelper netTimeHelp = new Utility.GetNetTime.GetNetTimeHelper();
            DateTime? webDt = netTimeHelp.getWebTime();//快网
            if (webDt != null)
            {
                netTimeStr = (webDt != null) ? webDt.Value.ToString("F") : null;
                return netTimeStr;
            }
            DateTime? StdDt = netTimeHelp.DataStandardTime();//国家授时中心
            if (StdDt != null)
            {
                netTimeStr = (StdDt != null) ? StdDt.Value.ToString("F") : null;
                return netTimeStr;
            }
            netTimeStr = netTimeHelp.GetNetDateTime();//微软网络时间
            return netTimeStr;
        }


        #endregion


        /// <summary>
        /// 选择目录文件夹
        /// </summary>
        /// <param name="Desc"></param>
        /// <returns></returns>
        private string SelectPath(string Desc)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog { Description = Desc };
            fbd.ShowDialog();
            return fbd.SelectedPath;
        }

        /// <summary>
        /// Each call opens, writes one line and closes, so the line is on disk when the method
        /// returns. The folder must already exist, or creating the file throws.
        /// </summary>
        public static void AppendNewData2TxtFile(string FileName,string content)
        {
            if(!File.Exists(FileName))
            {
                FileInfo myfile = new FileInfo(FileName);
                myfile.Create().Close();
            }
            StreamWriter sfile = File.AppendText(FileName);
            sfile.WriteLine(content);
            sfile.Flush();
            sfile.Close();
        }

        /// <summary>
        /// Truncates an existing file to zero length while keeping the file itself; the guard means
        /// a missing file is left absent rather than created.
        /// </summary>
        public void ClearFileContent(string FileName)
        {
            if(File.Exists(FileName))
            {
                FileStream fs = File.Open(FileName, FileMode.OpenOrCreate, FileAccess.Write);
                fs.Seek(0, SeekOrigin.Begin);
                fs.SetLength(0);
                fs.Close();
            }
        }

        /// <summary>
        /// 获取excel 表文件数
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static int GetFilesCount(string dir, string ext)
        {
            if (dir.Equals(string.Empty))
                return 0;
            int icount = 0;
            DirectoryInfo fileDir = new DirectoryInfo(dir);
            FileInfo[] dirFile = fileDir.GetFiles();
            foreach (FileInfo info in dirFile)
            {
                if (info.Extension.ToUpper() == ext.ToUpper())
                    icount++;
            }
            return icount;
        }


        /// <summary>
        /// One static Excel helper shared by all code in the form.
        /// </summary>
        public static ExcelHelper.ExcelHelp myexcel = new ExcelHelper.ExcelHelp();
        private int ExcelRowCnt = 0;
        public static ICellStyle ExcelCellStyle; //通用excel文字对齐方式
        /// <summary>
        /// The target column is startColNo plus Item's index in listBox2; with startColNo 1 and
        /// Item at index 3 the value goes to column 4. An item absent from listBox2 writes nothing.
        /// The myexcel parameter hides the static field, so the passed helper is the one written.
        /// </summary>
        private void SetExcelCellValUser(ExcelHelper.ExcelHelp myexcel, int rowNo, int startColNo, string Item, string val, ICellStyle style)
        {
            int Tmpint = 0;
            if (listBox2.Items.Contains(Item))
            {
                Tmpint = listBox2.Items.IndexOf(Item);
                myexcel.SetValue(rowNo, startColNo + Tmpint, val, style);
            }
        }

        #region Spire.pdf.dll 提取pdf文档字符解决方案
        //Spire.pdf.dll 操作pdf库：http://www.e-iceblue.com/Introduce/pdf-for-net-introduce.html
        public static PdfDocument doc = new PdfDocument();
        /// <summary>
        /// Page texts are joined with no separator, so the last word of one page runs into the
        /// first word of the next.
        /// </summary>
        private string getPdfFullContent(string pdfFile)
        {
            PdfDocument pdfDoc = new PdfDocument();
            StringBuilder StrBui = new StringBuilder();
            // The document is released also when a damaged file makes loading or reading throw.
            try
            {
                pdfDoc.LoadFromFile(pdfFile);
                foreach (PdfPageBase page in pdfDoc.Pages)
                {
                    StrBui.Append(page.ExtractText());
                }
            }
            finally
            {
                pdfDoc.Dispose();
            }
            return StrBui.ToString();
        }
        #endregion

        #region ZXing.Net 条码和二维码扫描解析 并且其dll可以图像识别来生成条码与二维码
        //条码扫描解决方案
        private string ReadQRCode(Stream stream)
        {
            BarcodeReader reader = new BarcodeReader();
            reader.Options.CharacterSet = "UTF-8";//汉字编码
            Bitmap bitmap = new Bitmap(stream);
            // Decode 
            Result result = reader.Decode(bitmap);
            bitmap.Dispose();
            if (result != null)
            {
                return result.Text;
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion


        #region 使用硬件唯一识别码

        /// <summary>
        /// Builds an identity string as the MAC with separators removed followed by the CPU ID,
        /// e.g. "00:1A:2B:3C:4D:5E" with CPU "AB" gives "001A2B3C4D5EAB". It returns an empty
        /// string after showing a message when reading the hardware throws or the CPU ID is empty
        /// or "unknow"; an empty MAC is not treated as failure.
        /// </summary>
        private string getHwMsg()
        {
            string cpuID = string.Empty;//cpu序列号
            string Mac = string.Empty;
            try
            {
                ComputerMsg.GetHardwareMsg HwMsg = new ComputerMsg.GetHardwareMsg();
                cpuID = HwMsg.GetCpuID();
                Mac = ComputerMsg.GetHardwareMsg.GetMacAddressByNetworkInformation();
            }
            catch (Exception ex)
            {
                Console.WriteLine("获取电脑硬件信息失败:" + ex.Message);
                MessageBox.Show("软件初始化失败！\r\n" + "无法获取电脑硬件信息！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }
            if (cpuID.Equals("unknow") || cpuID.Equals(string.Empty))
            {
                MessageBox.Show("软件初始化失败！\r\n" + "无法获取电脑硬件信息！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }
            // Only one separator kind is removed, checked in order: colon, hyphen, then the
            // full-width colon.
            if (Mac.Contains(":"))
                Mac = Mac.Replace(":", "");
            else if (Mac.Contains("-"))
                Mac = Mac.Replace("-", "");
            else if (Mac.Contains("："))
                Mac = Mac.Replace("：", "");
            return Mac + cpuID;
        }


        #endregion

        #region RSA  公钥加密算法类

        /// <summary>
        /// The key text is a single Base64 string with no PEM header lines or line breaks, so any
        /// parser reading it must accept that form.
        /// </summary>
        private string publickey = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQDLK6Hw+RE///HKM1zukQTao/ybdm7RpbQ2bvDTHtDWysx46vIC4wosNZwP3bmxEpzq8f6B3jZeqtcoxCWfVNi1S1FNjyKpC55xmjzrCTNUe9mSgKwyoGU/kHpR4FyXTgP02XkuDXXJrODlDQQg0UNrgbkA9BboLxdxkZLsp1tshQIDAQAB";
        private string privatekey = "<RSA_PRIVATE_KEY>";

        #endregion

    }
}
