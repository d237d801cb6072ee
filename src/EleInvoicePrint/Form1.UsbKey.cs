/*
 * Form1 handlers for licence renewal through a USB key, clipboard helpers, owner-drawn list boxes,
 * a one-shot mode timer, export-item setup and database restore. Renewal finds the key and reads
 * its id, then decrypts the code in textBox6 with privatekey into comma-separated fields. It
 * checks the flag, the key id and the expiry date, writes today's date and the code itself to the
 * key, and restarts. Restore swaps the database file for a chosen one and keeps the replaced file
 * in the automatic-backup folder.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace EleInvoicePrint
{
    public partial class Form1: Form
    {
        private void button19_Click(object sender, EventArgs e)
        {
           // A cached DevicePath is reused; only when it is empty is FindPort asked, and any
           // nonzero return means no key, so the path is cleared again.
           if (DevicePath.Equals(string.Empty) && mSoftkey.FindPort(0, ref DevicePath) != 0)
            {
                DevicePath = string.Empty;
                MessageBox.Show("未找到加密锁,请插入加密锁后，再进行操作。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // keyid is cached as well, so GetID runs only while keyid is empty.
            if (keyid.Equals(string.Empty))
            {
                int snH = 0;
                int snL = 0;
                if (mSoftkey.GetID(ref snH, ref snL, DevicePath) != 0)
                {
                    MessageBox.Show("获取加密锁ID错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                
                // Each half becomes eight uppercase hex digits, so snH 0x1A2B and snL 255 give
                // 00001A2B000000FF, the form compared against the second field of the code.
                keyid = snH.ToString("X8") + snL.ToString("X8");
            }

            // The decrypted text splits on commas into field 0, the expiry date, field 1, the key
            // id, and field 2, which must equal UsbKeyValidFlag.
            string[] fileFre = rsaHelper.RSACrypt.decryptData(textBox6.Text.Trim(), privatekey, "UTF-8").Split(new char[] { ',' });

            //检查授权码是否有效；
            if (!fileFre[2].Equals(UsbKeyValidFlag))
            {
                MessageBox.Show("不是有效的授权号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //检查授权码是否与当前加密锁匹配；
            if (fileFre[1] != keyid)
            {
                // fKeyValid is cleared on a key mismatch and on expiry, but not when the flag
                // check fails.
                fKeyValid = false;
                MessageBox.Show("不是与当前加密狗相匹配的授权号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //获取授权码中的到期时间；
            string availableDate = fileFre[0].Replace("-", "");
            // Removing the dashes from a yyyy-MM-dd expiry gives an eight-digit number that
            // compares in date order with today's yyyyMMdd; equal values count as expired, so a
            // code is refused on its expiry day itself.
            string sdf = System.DateTime.Now.ToString("yyyyMMdd");
            //检查授权时间是否有效；
            if (ParseInt(availableDate, 0) != 0 && ParseInt(sdf, 0) != 0)
            {
                if (ParseInt(sdf, 0) >= ParseInt(availableDate, 0))
                {
                    fKeyValid = false;
                    MessageBox.Show("授权码已过期！\r\n请联系软件作者索取新的激活码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // A zero from ParseInt for either date is treated as unreadable and stops the
                // renewal.
                MessageBox.Show("软件出现异常！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (DialogResult.Cancel == MessageBox.Show("请确认本次授权信息：\r\n软件下次到期时间为：" + fileFre[0] + "\r\n如果授权信息有误，请点“取消”按钮，并与客服沟通确认！", "授权提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information))
            {
                return;
            }

            string currData = System.DateTime.Now.ToString("yyyy-MM-dd");
            short addr = 0;
            // Today's date goes to key address 0 and the full code text to address 50; a nonzero
            // result from either write stops before the restart and shows the error code.
            int result = writeData(currData, addr, "ffffffff", "ffffffff");
            if (result != 0)
            {
                MessageBox.Show("未能将数据与加密锁同步，错误码为：" + result.ToString() + "\r\n请将错误码反馈给软件开发人员!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
           
            addr = 50;
            result = writeData(textBox6.Text.Trim(), addr, "ffffffff", "ffffffff");
            if (result != 0)
            {
                MessageBox.Show("未能将数据与加密锁同步，错误码为：" + result.ToString() + "\r\n请将错误码反馈给软件开发人员!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            MessageBox.Show("本次重新授权成功，软件马上自动重启！\r\n软件下次将于" + fileFre[0] + "到期!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The application relaunches only after both writes succeed.
            Application.Restart();
        }

        private void button17_Click(object sender, EventArgs e)
        {
            // Only plain text on the clipboard is pasted into the code box; anything else leaves
            // it unchanged.
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.Text))
            {
                textBox6.Text = (string)iData.GetData(DataFormats.Text);
            }
        }

        private void button20_Click(object sender, EventArgs e)
        {
  
            if (DevicePath.Equals(string.Empty) && mSoftkey.FindPort(0, ref DevicePath) != 0)
            {
                DevicePath = string.Empty;
                MessageBox.Show("未找到加密锁,请插入加密锁后，再进行操作。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }      

            // The button's caption holds the state: "查看" reads the key's production code into
            // textBox8 and switches to "复制", which copies that text and switches back.
            if (button20.Text.Equals("查看"))
            {
                string str = "";
                if (mSoftkey.GetProduceDate(ref str, DevicePath) != 0)
                {
                    MessageBox.Show("获取加密锁出厂编码失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    textBox8.Text = str;
                }
                button20.Text = "复制";
                return;
            }
            if (textBox8.Text.Trim().Length > 0)
            {
                Clipboard.SetDataObject(textBox8.Text.Trim());
            }
            button20.Text = "查看";
            MessageBox.Show("已复制！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            e.DrawFocusRectangle();

            // A negative index, as for an empty list, gets only its background and focus
            // rectangle.
            if (e.Index < 0)
            {
                return;
            }
            
            using (StringFormat sf = new StringFormat())
            using (SolidBrush brush = new SolidBrush(e.ForeColor))
            {
                // Each item's text is centred vertically within its row, in the item's own
                // foreground colour and font.
                sf.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(listBox1.Items[e.Index].ToString(), e.Font, brush, e.Bounds, sf);
            }
        }

        /// <summary>
        /// Adds 6 pixels to each row's default height, the extra space in which the DrawItem
        /// handler centres the text.
        /// </summary>
        private void listBox1_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            //设置项之间间距
            e.ItemHeight = e.ItemHeight + 6;
        }

        /// <summary>
        /// Draws listBox2 in the same way as listBox1.
        /// </summary>
        private void listBox2_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            e.DrawFocusRectangle();

            if (e.Index < 0)
            {
                return;
            }

            using (StringFormat sf = new StringFormat())
            using (SolidBrush brush = new SolidBrush(e.ForeColor))
            {
                sf.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(listBox2.Items[e.Index].ToString(), e.Font, brush, e.Bounds, sf);
            }
        }

        private void listBox2_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            //设置项之间间距
            e.ItemHeight = e.ItemHeight + 6;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // On its one run, the checked radio button chooses between Excel export and PDF
            // printing, enables the matching buttons and saves the choice under FucSel; then three
            // cache files are emptied.
            if (radioButton1.Checked)
            {
                button1.Enabled = false;
                button10.Enabled = true;
                SelExcelPath_btm.Enabled = true;
                //更改设置文件，保存操作参数
                SystemConfigHelper.WriteConfigData("FucSel", "OutExcel");
            }
            else if (radioButton2.Checked)
            {
                button1.Enabled = true;
                button10.Enabled = false;
                SelExcelPath_btm.Enabled = false;
                //更改设置文件，保存操作参数
                SystemConfigHelper.WriteConfigData("FucSel", "PdfPrint");
            }
            //清空缓存文件中的记录
            ClearFileContent(RepeatFiles);
            ClearFileContent(CanNotRecognizeFile);
            ClearFileContent(BuyerMsgErrFile);

            // Stopping here keeps the tick from repeating the config write and file clearing.
            timer1.Stop();
            timer1.Enabled = false;
        }

        private void button13_Click(object sender, EventArgs e)
        {
            try
            {
                if (listBox1.SelectedItem == null)
                {
                    MessageBox.Show("请在左侧可选项目中选择需要添加的项目！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                string tmpStr = listBox1.SelectedItem.ToString();
                // Duplicates are refused by text; a new item goes both into listBox2 and, as one
                // line, into the file at outItemsCfgFike.
                if (!listBox2.Items.Contains(tmpStr))
                {
                    listBox2.Items.Add(tmpStr);
                   
                    // While fExpCfgFileExist is set the line is appended in the system default
                    // encoding; otherwise File.CreateText starts the file anew in UTF-8 and the
                    // flag is set.
                    if (fExpCfgFileExist)
                    {
                        StreamWriter SW;
                        SW = new StreamWriter(outItemsCfgFike, true, Encoding.Default);
                        SW.WriteLine(tmpStr);
                        SW.Close();
                    }
                    else
                    {
                        fExpCfgFileExist = true;
                        StreamWriter SW;
                        SW = File.CreateText(outItemsCfgFike);
                        SW.WriteLine(tmpStr);
                        SW.Close();
                    }
                }
                else
                {
                    MessageBox.Show("“" + tmpStr +"”已经添加过，无法重复添加！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("添加失败！" + "\r\n" + er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
        }

        private void button26_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("恢复数据库操作为不可逆操作，确定要恢复？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            string selDBFilePath = "";
            OpenFileDialog selDBFileDialog = new OpenFileDialog();
            selDBFileDialog.Title = "选择数据库文件";
            selDBFileDialog.Filter = "数据库文件(*.mdb;*accdb)|*.mdb;*.accdb"; //设置文件类型
            if (selDBFileDialog.ShowDialog() == DialogResult.OK)
            {
                selDBFilePath = selDBFileDialog.FileName;
            }
            else
            {
                selDBFileDialog.Dispose();
                return;
            }
            //判断备份文件路径是否存在，不存在则创建
            if (!Directory.Exists(bakupPath + "\\自动备份"))
            {
                // The folder must exist because File.Replace below writes the replaced database
                // there.
                Directory.CreateDirectory(bakupPath + "\\自动备份");
            }
            try
            {
                //在根目录中生成tmp文件
                int idx = selDBFilePath.LastIndexOf(".");
                // fileExtName keeps its dot, so a chosen file ending in .accdb gives .accdb, and
                // the backup name uses the chosen file's extension rather than the current
                // database's.
                string fileExtName = selDBFilePath.Substring(idx, selDBFilePath.Length - idx);
                string tmpDbFile = AppDomain.CurrentDomain.BaseDirectory + "tmp." + fileExtName;
                // A tmp file left by an earlier failed restore is overwritten.
                File.Copy(selDBFilePath, tmpDbFile, true);

                //将当前数据库备份到备份路径中
                //生成文件名weiyi
                idx = DbFileName.LastIndexOf(".");
                string fileName = DbFileName.Substring(0, idx);
                string fileFullName = bakupPath + "\\自动备份\\" + fileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + fileExtName;
                // File.Replace puts the copy's contents in place of DbFileFullName, moves the
                // previous database to the timestamped backup name and removes the tmp copy; the
                // current database must exist for this to succeed.
                File.Replace(tmpDbFile, DbFileFullName, fileFullName);
                MessageBox.Show("数据库恢复成功！\r\n软件即将重启！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                selDBFileDialog.Dispose();
                //重启
                Application.Restart();
            }
            catch (Exception er)
            {
                // On a failure the message is shown and no restart happens.
                MessageBox.Show("数据库恢复异常！\r\n" + er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            selDBFileDialog.Dispose();
        }
    }
}
