/*
 * Starts the Windows Forms program. After the DLL registration call, it installs handlers for
 * UI-thread and other unhandled exceptions and then runs Form1. Every error that reaches a handler
 * is shown in a message box, using the text that GetExceptionMsg builds from the time, the type,
 * the message and the stack trace.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Threading;


namespace EleInvoicePrint
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // This call runs before the try block and before any handler is attached, so an
            // exception thrown here reaches none of them.
            LoadResoureDll.RegistDLL("*.dll");
                // SetUnhandledExceptionMode throws once a window exists, so these steps must stay
                // ahead of new Form1().
                try
                {
                    //设置应用程序处理异常方式：ThreadException处理
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                    //处理UI线程异常
                    Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                    //处理非UI线程异常
                    AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                

                    //应用程序优化支持
                    Application.EnableVisualStyles();
                    //应用程序兼容处理
                    Application.SetCompatibleTextRenderingDefault(false);
                    //启动主窗体
                   
                    Application.Run(new Form1());
                }
                catch (Exception ex)
                {
                    // Catches errors that occur outside the message loop, such as one thrown by
                    // Form1's constructor. UI-thread exceptions raised inside the loop go to
                    // Application_ThreadException instead.
                    MessageBox.Show(GetExceptionMsg(ex, string.Empty), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

        }

 

        /// <summary>
        /// 处理UI线程异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // The event args' text is used only if the exception is null.
            MessageBox.Show(GetExceptionMsg(e.Exception, e.ToString()), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 处理非UI线程异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception. When it isn't, the cast yields null and
            // the event args' text is shown instead. Showing this box does not stop the process
            // from ending.
            MessageBox.Show(GetExceptionMsg(e.ExceptionObject as Exception, e.ToString()), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 生成自定义异常消息
        /// </summary>
        /// <param name="ex">异常对象</param>
        /// <param name="backStr">备用异常消息：当ex为null时有效</param>
        /// <returns>异常字符串文本</returns>
        static string GetExceptionMsg(Exception ex, string backStr)
        {
            // The timestamp records when the message is built, not when the exception was thrown.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("****************************异常文本****************************");
            sb.AppendLine("【出现时间】：" + DateTime.Now.ToString());
            if (ex != null)
            {
                sb.AppendLine("【异常类型】：" + ex.GetType().Name);
                sb.AppendLine("【异常信息】：" + ex.Message);
                sb.AppendLine("【堆栈调用】：" + ex.StackTrace);
            }
            else
            {
                sb.AppendLine("【未处理异常】：" + backStr);
            }
            sb.AppendLine("***************************************************************");
            return sb.ToString();
        }
    }
}
