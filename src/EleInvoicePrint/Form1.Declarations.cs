/*
 * Holds Form1's shared static settings and state: key identifier strings, report and log file
 * paths in the program's base directory, run counters, and one record each for invoice data and
 * print results. Every field here is static, so all Form1 instances read and change the same
 * values. The printHelper class lists the local printers with the default one first.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using AccessHelper;
using System.Drawing.Printing;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// These start out as the SoftType ETC identifiers, but they are ordinary mutable statics
        /// that any code can reassign.
        /// </summary>
        public static string UsbKeyValidFlag = SoftType.EtcUsb;
        public static string PcCpuValidFlag = SoftType.EtcCpu;
        public static string DevicePath = string.Empty;
        public static string keyid = string.Empty;
        private static bool fExpCfgFileExist = false;
        public static string DbFileName = "DBInfo.mdb";  
        public static string RegPath2 = "Software\\Dranovex\\EtcInvoAcc";
        public static string RegPathBak2 = "Software\\gooqle\\var\\EtcInvoAcc";
        public static string RegPath = "Software\\ZenteTor\\var\\EtcInvoAcc";
        public static string RegPathBak = "Software\\MsConfig\\System\\CurrentControlSet\\Var\\EtcInvoAcc";
        
        /// <summary>
        /// Its members are static and non-readonly, so they are used through the type name and can
        /// be changed at run time.
        /// </summary>
        public struct SoftType
        {
            public static string CommInvoExcel2XmlUsb = "CIE2XUSB1001"; //普通发票Excel转Xml版权保护锁标识
            public static string CommInvoExcel2XmlCpu = "ETCCPU1001"; //普通发票Excel转Xml版权保护锁标识
            public static string InvoExcel2XmlUsb = "E2XUSB1002"; //ETC发票Excel转Xml版权保护锁标识
            public static string InvoExcel2XmlCpu = "ETCCPU1002"; //ETC发票Excel转Xml版权保护锁标识
            public static string EtcUsb = "ETCUSB1006"; //ETC版权保护锁标识-USB方式
            public static string EtcCpu = "ETCCPU1006"; //ETC版权保护锁标识-PCKEY方式
            public static string CommEleInvoStandAloneUsb = "EIUSB1008";
            public static string CommEleInvoStandAloneCpu = "EICPU1008";
            public static string CommEleInvoNetWorkUsb = "EIUSB1009";
            public static string CommEleInvoNetWorkCpu = "EICPU1009";
            public static string CommEleInvoServUsb = "EIUSB1010";
            public static string CommEleInvoServCpu = "EICPU1010";
        }

        /// <summary>
        /// Each report and log file sits in the program's base directory, next to the executable.
        /// </summary>
        public static string RepeatFiles = System.AppDomain.CurrentDomain.BaseDirectory + "发票重复报告.txt";
        public static string CanNotRecognizeFile = System.AppDomain.CurrentDomain.BaseDirectory + "处理失败报告.txt";
        public static string BuyerMsgErrFile = System.AppDomain.CurrentDomain.BaseDirectory + "购方信息不符报告.txt";
        public static string outItemsCfgFike = System.AppDomain.CurrentDomain.BaseDirectory + "\\OutItems.ini";
        public static string ErrLogFile = System.AppDomain.CurrentDomain.BaseDirectory  + "log.txt";
        public static string pdfPath = string.Empty;
        /// <summary>
        /// These counters are static, so they keep their values across runs until some code resets
        /// them.
        /// </summary>
        public static int ProcfileCnt = 0;
        public static int FileCntInPdfDir = 0;
        public static int InvoiceRepeatCnt = 0;
        public static int CanNotRecognizeFileCnt = 0;
        public static int BuyerMsgErrFileCnt = 0;
        public static bool fExportToExcelOk = false;

        /// <summary>
        /// UNKOWN comes first and is therefore 0, which makes it the default value of any KEY_TYPE
        /// field.
        /// </summary>
        public enum KEY_TYPE//硬件类型的key
        {
            UNKOWN,
            PC_HW,//软加密
            USB_KEY,   
        }

        /// <summary>
        /// NULL is explicitly 0, so a default-initialized field of this type means no operation is
        /// in progress.
        /// </summary>
        public enum ProcingTpye
        {
            NULL = 0,//无操作
            GETTING_INVO_MSG,
            PRINT_INVO,
        }

        /// <summary>
        /// Carries one invoice's fields, its source file, its item list and its outcome flags from
        /// one processing step to the next.
        /// </summary>
        class getInvoiceInfoClass
        {
            public string invoiceType;
            public string invoiceNo;
            public string invoiceCode;
            public string invoiceDate;
            public string invoiceAmount;
            public string invoiceCheckCode;
            public bool fSaveToDatabase;
            public bool fExportToExcel;
            public bool fGetFail;
            public bool fRepeat;
            public bool fBuyerMsgErr;
            public string fileName;
            public AccessItem[] items;
            public string ExcelName;
        }

        class printInvoiceInfoClass
        {
            //打印相关
            public string PrintedFileSavePath;
            public bool fPrintProcOk;
        }

        /// <summary>
        /// There is one instance of each record for the whole program, created when Form1's statics
        /// are initialized.
        /// </summary>
        static getInvoiceInfoClass getInvoiceInfo = new getInvoiceInfoClass();
        static printInvoiceInfoClass PrintInvoiceClass = new printInvoiceInfoClass();
    }

    class printHelper//pdf打印类
    {
        public string DefaultPrinter
        {
            get
            {
                // A new PrintDocument starts with the system default printer in its settings, so
                // this returns that printer's name.
                return fPrintDocument.PrinterSettings.PrinterName;
            }
        }
        /// <summary>
        /// The default printer is listed first, and installed printers follow in system order with
        /// duplicates skipped. Example: default B with installed A, B, C gives B, A, C.
        /// </summary>
        public List<string> GetLocalPrinter()
        {
            List<string> printerlist = new List<string>();
            printerlist.Add(DefaultPrinter);
            foreach (string i in PrinterSettings.InstalledPrinters)
            {
                if (!printerlist.Contains(i))
                {
                    printerlist.Add(i);
                }
            }
            return printerlist;
        }
        /// <summary>
        /// This field is static, so every printHelper instance reads the same PrintDocument.
        /// </summary>
        private static PrintDocument fPrintDocument = new PrintDocument();
    }
}
