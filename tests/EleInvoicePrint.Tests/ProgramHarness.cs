using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EleInvoicePrint.Tests
{
    /// <summary>
    /// Starts the program's Form1 as Program.Main does, on one UI thread shared by all tests, and
    /// answers every modal box it opens: message boxes, the program's own MessageBoxEx, and the
    /// folder / file dialogs. Each box seen is kept in Boxes as "caption|text".
    /// </summary>
    public sealed class ProgramHarness : IDisposable
    {
        static Control marshal;
        static ProgramHarness()
        {
            // The program joins its files to BaseDirectory, which ends with a separator when it is
            // started as an exe; the test runner's domain gives the folder without one.
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/"))
            {
                AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy",
                    BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory + "/";
            }
            // One UI thread with a message loop, as Application.Run gives the program.
            // (the thread must not touch this class's statics while this constructor runs)
            Control ui = null;
            using (ManualResetEventSlim ready = new ManualResetEventSlim())
            {
                Thread t = new Thread(() =>
                {
                    ui = new Control();
                    IntPtr handle = ui.Handle;
                    ready.Set();
                    Application.Run();
                });
                t.IsBackground = true;
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                ready.Wait();
            }
            marshal = ui;
        }

        /// <summary>Runs f on the UI thread and returns its result.</summary>
        public static T OnUi<T>(Func<T> f)
        {
            T result = default(T);
            Exception error = null;
            marshal.Invoke((MethodInvoker)(() => { try { result = f(); } catch (Exception ex) { error = ex; } }));
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        public static void OnUi(Action a) { OnUi(() => { a(); return 0; }); }

        public static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
        public Form1 Form;
        public readonly List<string> Boxes = new List<string>();
        /// <summary>Answers by a part of the box text: a button text ("Yes", "No", "Cancel", "更改" …) or, for a dialog, a path.</summary>
        public readonly List<KeyValuePair<string, string>> Answers = new List<KeyValuePair<string, string>>();
        System.Windows.Forms.Timer answerer;

        /// <summary>Clears what the program keeps between starts: trial state, DB, settings, reports.</summary>
        public static void FreshMachine()
        {
            foreach (string key in new[] { Form1.RegPath, Form1.RegPathBak })
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
            foreach (string f in new[] { Form1.DbFileName, SystemConfigHelper.CONFIG_FILE, "OutItems.ini", "log.txt",
                "发票重复报告.txt", "处理失败报告.txt", "购方信息不符报告.txt" })
            {
                File.Delete(Path.Combine(BaseDir, f));
            }
            foreach (string d in new[] { "Bakup", "Report" })
            {
                if (Directory.Exists(Path.Combine(BaseDir, d))) Directory.Delete(Path.Combine(BaseDir, d), true);
            }
        }

        /// <summary>Replaces the answer to boxes whose text contains textPart.</summary>
        public ProgramHarness Answer(string textPart, string reply)
        {
            lock (Boxes)
            {
                Answers.RemoveAll(a => a.Key == textPart);
                Answers.Add(new KeyValuePair<string, string>(textPart, reply));
            }
            return this;
        }

        /// <summary>Creates Form1 and shows it, so that Form1_Load runs to its end.</summary>
        public ProgramHarness Start()
        {
            OnUi(() =>
            {
                answerer = new System.Windows.Forms.Timer { Interval = 50 };
                answerer.Tick += (s, e) => AnswerOpenBoxes();
                answerer.Start();
                Form = new Form1();
                Form.Show();
            });
            return this;
        }

        void AnswerOpenBoxes()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == Form || !f.Visible || f.Tag as string == "answered") continue;
                // a box that the print worker shows runs on its own thread: answer it there
                if (f.InvokeRequired) f.BeginInvoke((MethodInvoker)(() => AnswerBox(f)));
                else AnswerBox(f);
            }
        }

        void AnswerBox(Form f)
        {
            List<Button> buttons = All(f).OfType<Button>().ToList();
            bool messageBox = f.GetType().Name == "MessageBoxForm";
            if (f.Tag as string == "answered" || !f.Visible || (messageBox && buttons.Count == 0)) return;
            f.Tag = "answered";
            string text = messageBox ? (string)Field(f, "msgbox_text") : string.Join("\r\n", All(f).OfType<Label>().Select(l => l.Text));
            object dialog = f.GetType().Name == "DialogForm" ? Field(f, "owner") : null;
            string reply;
            lock (Boxes)
            {
                Boxes.Add(f.Text + "|" + (dialog != null ? dialog.GetType().Name : text));
                reply = Answers.Where(a => (dialog is FileDialog ? a.Key == dialog.GetType().Name : text.Contains(a.Key)))
                    .Select(a => a.Value).FirstOrDefault();
            }
            if (dialog is FolderBrowserDialog)
            {
                ((FolderBrowserDialog)dialog).SelectedPath = reply ?? "";
                ((Button)Field(dialog, reply == null ? "cancelButton" : "okButton")).PerformClick();
            }
            else if (dialog is FileDialog)
            {
                ((ComboBox)Field(dialog, "fileNameComboBox")).Text = reply ?? "";
                ((Button)Field(dialog, reply == null ? "cancelButton" : "openSaveButton")).PerformClick();
            }
            else if (buttons.Count == 0)
            {
                f.Close();
            }
            else
            {
                Button b = buttons.FirstOrDefault(x => x.Text == reply)
                    ?? buttons.FirstOrDefault(x => x.Text == "OK" || x.Text == "Yes" || x.Text == "不更改") ?? buttons.First();
                b.PerformClick();
            }
        }

        /// <summary>Boxes whose text contains part.</summary>
        public List<string> BoxesWith(string part)
        {
            lock (Boxes) return Boxes.Where(b => b.Contains(part)).ToList();
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control x in All(child)) yield return x;
            }
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>A control or other field of Form1, read on the UI thread.</summary>
        public T Get<T>(string name)
        {
            return OnUi(() => (T)Field(Form, name));
        }

        /// <summary>
        /// Raises an event of a control of Form1 (or of the form, control null) through its protected
        /// On&lt;Event&gt; method, so the handler the window wired runs, then pumps until done() holds.
        /// </summary>
        public void Raise(string control, string evt, Func<bool> done = null, EventArgs args = null)
        {
            OnUi(() =>
            {
                object target = control == null ? Form : Field(Form, control);
                MethodInfo m = null;
                for (Type t = target.GetType(); m == null; t = t.BaseType)
                {
                    m = t.GetMethod("On" + evt, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                }
                Type argType = m.GetParameters()[0].ParameterType;
                object e = args ?? (argType == typeof(MouseEventArgs) ? new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) : (object)EventArgs.Empty);
                try { m.Invoke(target, new[] { e }); }
                catch (TargetInvocationException ex) { throw ex.InnerException; }
            });
            Pump(done ?? (() => true));
        }

        /// <summary>Waits until cond holds on the UI thread (60 s at most), then a little more.</summary>
        public void Pump(Func<bool> cond)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!OnUi(cond) && DateTime.Now < end) Thread.Sleep(20);
            Thread.Sleep(100);
        }

        public string OnUiText(string control)
        {
            return OnUi(() => ((Control)Field(Form, control)).Text);
        }

        /// <summary>Changes a control of Form1 on the UI thread, as a user would.</summary>
        public void Set<T>(string control, Action<T> set) where T : Control
        {
            OnUi(() => set((T)Field(Form, control)));
        }

        public void SetText(string control, string text)
        {
            OnUi(() => ((Control)Field(Form, control)).Text = text);
        }

        public void Dispose()
        {
            OnUi(() =>
            {
                answerer.Stop();
                if (Form != null) { Form.Hide(); Form.Dispose(); }
            });
        }
    }
}
