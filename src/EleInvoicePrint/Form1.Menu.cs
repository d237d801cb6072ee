using System;
using System.Web;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net.Sockets;
using Microsoft.Win32;
using Spire.Pdf;
using Spire;
using System.Drawing.Printing;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.Datamatrix;
using SoftKeyYT88Helper;
using ExcelHelper;
using AccessHelper;
using rsaHelper;

namespace EleInvoicePrint
{
    public partial class Form1: Form
    {
        #region 菜单方法
        private void statusStrip1_DoubleClick(object sender, EventArgs e)
        {
            // Reparenting the authorization page into tabControl1 is what makes it visible.
            // Double-clicking the status strip is the only way shown here to reveal it.
            getSoftAuth.Parent = this.tabControl1;
        }
        //  截止
        #endregion
    }
}
