/*
 * Shows a modal dialog with three buttons that return Yes, No and Cancel, with the first two
 * captions chosen by the caller. The label's wrapped size is measured first. The client area and a
 * right-aligned button row are then computed from that size. ShowDialog returns the DialogResult
 * assigned to whichever button is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MessageBoxExHelper
{
    /// <summary>
    /// 可自定义按钮文字的消息框
    /// </summary>
    public static class MessageBoxEx
    {
        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="text">提示内容</param>
        /// <param name="caption">标题</param>
        /// <param name="buttons">按钮组合，为YesNoCancel</param>
        /// <param name="buttonTexts">前两个按钮（是、否）的文字</param>
        /// <returns>按下的按钮；关闭消息框返回Cancel</returns>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, params string[] buttonTexts)
        {
            //按钮依次为 是、否、取消（YesNoCancel）
            DialogResult[] results = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };

            using (Form form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;

                Label label = new Label();
                label.AutoSize = true;
                // A height of 0 in MaximumSize means no height limit, so long text wraps at 420
                // pixels and grows downward.
                label.MaximumSize = new Size(420, 0);
                label.Text = text;
                label.Location = new Point(20, 20);
                form.Controls.Add(label);
                // Measured with the same 420-pixel constraint, so the computed height matches the
                // wrapped label.
                Size textSize = label.GetPreferredSize(new Size(420, 0));

                //按钮从左到右排列，靠右对齐
                int btnWidth = 80, btnHeight = 26, btnSpace = 10;
                // For three buttons: 3*80 + 2*10 = 260 pixels.
                int btnsWidth = results.Length * btnWidth + (results.Length - 1) * btnSpace;
                // 20-pixel margins on each side; a label 100 wide gives max(140, 300) = 300, so
                // the button row sets the minimum width.
                int clientWidth = Math.Max(textSize.Width + 40, btnsWidth + 40);
                int btnTop = 20 + textSize.Height + 20;
                // Vertical layout: 20 top margin, label height, 20 gap, 26-pixel buttons, 15
                // bottom margin.
                form.ClientSize = new Size(clientWidth, btnTop + btnHeight + 15);

                for (int i = 0; i < results.Length; i++)
                {
                    Button btn = new Button();
                    btn.Size = new Size(btnWidth, btnHeight);
                    // Right-aligned: with clientWidth 300 the buttons start at 300-20-260 = 20,
                    // then 110, then 200, so the last ends 20 pixels from the right edge.
                    btn.Location = new Point(clientWidth - 20 - btnsWidth + i * (btnWidth + btnSpace), btnTop);
                    btn.DialogResult = results[i];
                    //前两个按钮使用给出的文字，第三个按钮为"取消"
                    if (i < buttonTexts.Length)
                    {
                        // Captions past index 2 are never used, since only three buttons exist.
                        btn.Text = buttonTexts[i];
                    }
                    else
                    {
                        btn.Text = "取消";
                    }
                    form.Controls.Add(btn);
                    if (i == 0)
                    {
                        // Enter presses the first button, which returns Yes.
                        form.AcceptButton = btn;
                    }
                    if (results[i] == DialogResult.Cancel)
                    {
                        // Esc presses this button, giving Cancel, which is also what closing the
                        // window returns.
                        form.CancelButton = btn;
                    }
                }

                //关闭消息框时ShowDialog返回Cancel
                return form.ShowDialog();
            }
        }
    }
}
