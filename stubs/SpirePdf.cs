// 代替 Spire.PDF（此处没有该库）：只含本程序调用的成员，读取 PDF 交给 PdfPig 0.1.16。
// Print() 只是 Spire 渲染器的简单替身：经 System.Drawing.Printing 打出一张纸，
// 按 cols×rows 分格，每格画框并写明源文件名、旋转角度和页面前几行文字，不渲染页面本身。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using Pig = UglyToad.PdfPig;

namespace Spire.Pdf
{
    public enum PdfPageRotateAngle
    {
        RotateAngle0 = 0,
        RotateAngle90 = 1,
        RotateAngle180 = 2,
        RotateAngle270 = 3
    }

    public class PdfPageBase
    {
        private readonly Pig.Content.Page page;
        private string text;
        private PdfPageRotateAngle rotation;
        internal readonly string FileName;

        internal PdfPageBase(Pig.Content.Page page, string fileName)
        {
            this.page = page;
            FileName = fileName;
            rotation = (PdfPageRotateAngle)((page.Rotation.Value / 90 % 4 + 4) % 4);
        }

        public PdfPageRotateAngle Rotation
        {
            get { return rotation; }
            // Only stores the angle, reduced to 0–3 (5 becomes RotateAngle90); the PdfPig page and
            // ExtractText are unaffected, whereas Spire rotates the page itself.
            set { rotation = (PdfPageRotateAngle)(((int)value % 4 + 4) % 4); }
        }

        // 行自上而下（每行以 \r\n 结尾），行内字自左而右；间隔超过约一个字宽写成两个以上空格，窄间隔写成一个空格
        public string ExtractText()
        {
            if (text != null) return text;
            var letters = page.Letters.Where(l => !string.IsNullOrWhiteSpace(l.Value))
                .OrderByDescending(l => l.StartBaseLine.Y).ToList();
            var lines = new List<List<Pig.Content.Letter>>();
            foreach (var l in letters)
            {
                var last = lines.Count > 0 ? lines[lines.Count - 1] : null;
                if (last != null && Math.Abs(last[0].StartBaseLine.Y - l.StartBaseLine.Y) < Size(last[0]) * 0.5)
                    last.Add(l);
                else
                    lines.Add(new List<Pig.Content.Letter> { l });
            }
            var sb = new StringBuilder();
            foreach (var line in lines)
            {
                Pig.Content.Letter prev = null;
                foreach (var l in line.OrderBy(x => x.StartBaseLine.X))
                {
                    if (prev != null)
                    {
                        double em = Math.Max(Size(prev), Size(l));
                        double gap = l.StartBaseLine.X - prev.EndBaseLine.X;
                        if (gap > em * 0.8)
                            sb.Append(' ', Math.Max(2, (int)Math.Round(gap / (em * 0.5))));
                        else if (gap > em * 0.15)
                            sb.Append(' ');
                    }
                    sb.Append(l.Value);
                    prev = l;
                }
                sb.Append("\r\n"); // 每行以 \r\n 结尾，多页文字拼接时各行仍分开
            }
            return text = sb.ToString();
        }

        private static double Size(Pig.Content.Letter l)
        {
            return l.PointSize > 0 ? l.PointSize : Math.Max(l.BoundingBox.Height, 1);
        }

        public Image[] ExtractImages()
        {
            var list = new List<Image>();
            foreach (var img in page.GetImages())
            {
                byte[] bytes;
                if (!img.TryGetPng(out bytes)) bytes = img.RawMemory.ToArray(); // 例如 DCT(JPEG) 原样可读
                try { list.Add(Image.FromStream(new MemoryStream(bytes))); }
                catch (Exception) { } // 无法解码的图片跳过
            }
            return list.ToArray();
        }
    }

    public class PdfPageCollection : IEnumerable<PdfPageBase>
    {
        internal readonly List<PdfPageBase> List = new List<PdfPageBase>();

        public PdfPageBase this[int index] { get { return List[index]; } }

        public int Count
        {
            get { return List.Count; }
            set { if (value < List.Count) List.RemoveRange(value, List.Count - value); }
        }

        public void RemoveAt(int index) { List.RemoveAt(index); }

        public IEnumerator<PdfPageBase> GetEnumerator() { return List.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return List.GetEnumerator(); }
    }

    public class PdfPrintSettings
    {
        internal bool? color;
        internal int cols = 1, rows = 1;

        public string PrinterName { get; set; }
        public bool Color { get { return color ?? true; } set { color = value; } }
        public PaperSize PaperSize { get; set; }
        public PrintController PrintController { get; set; }

        public void SelectMultiPageLayout(int cols, int rows)
        {
            this.cols = Math.Max(1, cols);
            this.rows = Math.Max(1, rows);
        }
    }

    public class PdfDocument : IDisposable
    {
        private Pig.PdfDocument pig;

        public PdfDocument()
        {
            Pages = new PdfPageCollection();
            PrintSettings = new PdfPrintSettings();
        }

        public PdfPageCollection Pages { get; private set; }
        public PdfPrintSettings PrintSettings { get; private set; }

        // 文件一次读入内存，之后文件不被占用，可随即移动
        public void LoadFromFile(string fileName)
        {
            Close();
            pig = Pig.PdfDocument.Open(File.ReadAllBytes(fileName));
            string name = fileName.Substring(fileName.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            for (int i = 1; i <= pig.NumberOfPages; i++)
                Pages.List.Add(new PdfPageBase(pig.GetPage(i), name));
        }

        public void InsertPage(PdfDocument doc, int index)
        {
            Pages.List.Insert(index, doc.Pages[0]);
        }

        // 打印一张纸：队列中的页按 cols×rows 分格
        public void Print()
        {
            if (Pages.Count == 0) return;
            var ps = PrintSettings;
            using (var pd = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(ps.PrinterName)) pd.PrinterSettings.PrinterName = ps.PrinterName;
                if (ps.color.HasValue) pd.DefaultPageSettings.Color = ps.color.Value;
                if (ps.PaperSize != null) pd.DefaultPageSettings.PaperSize = ps.PaperSize;
                if (ps.PrintController != null) pd.PrintController = ps.PrintController;
                pd.DocumentName = Pages[0].FileName;
                pd.PrintPage += (s, e) =>
                {
                    // 以点为单位作图：Mono 在百分之一英寸单位下文字位置与框线不一致
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    RectangleF b = e.MarginBounds;
                    b = new RectangleF(b.X * 0.72f, b.Y * 0.72f, b.Width * 0.72f, b.Height * 0.72f);
                    float w = b.Width / ps.cols, h = b.Height / ps.rows;
                    using (var font = new Font(FontFamily.GenericSansSerif, 7f))
                    {
                        // Pages beyond cols×rows are left out, and HasMorePages is set false, so
                        // they are never printed; Spire prints every page, going on to further
                        // sheets.
                        for (int i = 0; i < Pages.Count && i < ps.cols * ps.rows; i++)
                        {
                            var cell = new RectangleF(b.Left + i % ps.cols * w, b.Top + i / ps.cols * h, w, h);
                            e.Graphics.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                            var lines = new List<string> { Pages[i].FileName, "旋转: " + ((int)Pages[i].Rotation * 90) + "°" };
                            lines.AddRange(Pages[i].ExtractText().Split(new[] { "\r\n" }, StringSplitOptions.None).Take(12));
                            e.Graphics.SetClip(cell);
                            e.Graphics.DrawString(string.Join("\n", lines), font, Brushes.Black, cell.X + 3, cell.Y + 3);
                            e.Graphics.ResetClip();
                        }
                    }
                    e.HasMorePages = false;
                };
                pd.Print();
            }
        }

        public void Close()
        {
            Pages.List.Clear();
            if (pig != null) pig.Dispose();
            pig = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
