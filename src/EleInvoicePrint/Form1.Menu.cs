/*
 * Double-clicking the status strip sets getSoftAuth's Parent to tabControl1, adding it to that
 * control's children.
 */
using System;
using System.Windows.Forms;

namespace EleInvoicePrint
{
    public partial class Form1: Form
    {
        #region 菜单方法
        private void statusStrip1_DoubleClick(object sender, EventArgs e)
        {
            getSoftAuth.Parent = this.tabControl1;
        }
        //  截止
        #endregion
    }
}
