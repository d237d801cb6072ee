/*
 * Closing the main window ends the whole application, and a button copies the current database
 * file into a backup folder under a timestamped name. The user may keep the default manual-backup
 * folder under bakupPath, which is created when missing, or pick another folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Application.Exit shuts down every open form and the message loop, not only this
            // form.
            Application.Exit();
        }

        private void button25_Click(object sender, EventArgs e)
        {
            string savePath = "";
            // Yes means choosing a new folder, No keeps the default folder, and Cancel stops.
            DialogResult Dresult = MessageBox.Show("当前备份路径为：" + bakupPath + "\\手动备份" + "\r\n是否更改备份路径？", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (Dresult == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            else if (Dresult == System.Windows.Forms.DialogResult.Yes)
            {
                // An empty result from SelectPath ends the backup with nothing copied.
                string tmp = SelectPath("请选择数据库备份路径");
                if (tmp.Length > 0)
                {
                    savePath = tmp.Trim();
                }
                else
                {
                    return;
                }
            }
            else
            {
                savePath = bakupPath + "\\手动备份";
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
            }

            //生成文件名weiyi
            FileInfo fileInfo = new FileInfo(DbFileFullName);
            int idx = fileInfo.Name.LastIndexOf(".");
            string fileName = fileInfo.Name.Substring(0, idx);
            // For a database named Data.MDB the copy is Data_ followed by the 14-digit timestamp
            // and .mdb, since the extension is lowercased.
            string fileFullName = savePath + "\\" + fileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + fileInfo.Extension.ToLower();
            try
            {
                // File.Copy here does not overwrite, so an existing target name raises an
                // exception that the catch reports.
                File.Copy(DbFileFullName, fileFullName);
                MessageBox.Show("数据库备份成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception er)
            {
                MessageBox.Show("数据库备份异常！\r\n" + er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            fileInfo = null;
        }
    }
}
