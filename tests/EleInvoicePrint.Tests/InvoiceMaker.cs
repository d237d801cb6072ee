// 测试用：以 PdfPig 的 PdfDocumentBuilder 生成 ETC 通行费电子发票 PDF（文字版式按 Form1.ExtractionWorker.cs 的解析规则排布），
// 二维码为 ZXing 生成的 PNG 图片。
using System.Drawing.Imaging;
using System.IO;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;
using ZXing;
using ZXing.QrCode;

namespace EleInvoicePrint.Tests
{
    public static class InvoiceMaker
    {
        /// <summary>
        /// Make and MakePlain both read and embed this TrueType file so the Chinese text can be
        /// drawn; where the file is absent they throw from File.ReadAllBytes before writing
        /// anything.
        /// </summary>
        public const string FontFile = "/usr/share/fonts/truetype/arphic-gkai00mp/gkai00mp.ttf";
        public const string InvoiceCode = "011001900111";
        public const string InvoiceDate = "2019-08-05";
        public const string CheckCode = "12345678901234567890";
        /// <summary>
        /// Total agrees with both variants: with tax 95.24 + 2.86 = 98.10, and without tax the
        /// amount alone is 98.10.
        /// </summary>
        public const string Total = "98.10";
        public const string PassTime = "20190801";
        public const string SellerName = "某某高速公路有限公司";
        public const string SellerTaxNo = "91110000100000000X";

        // 开票金额（税率 3% 时为不含税金额）、税率、税额
        public static string Amount(bool noTax) { return noTax ? "98.10" : "95.24"; }
        public static string Rate(bool noTax) { return noTax ? "不征税" : "3%"; }
        public static string Tax(bool noTax) { return noTax ? "***" : "2.86"; }

        // 二维码内容：01,类型,代码,号码,金额,日期,校验码,ABCD
        public static string QrText(string invoiceNo, bool noTax)
        {
            // The amount is Amount(noTax), not Total, and the date loses its dashes; for example
            // QrText("00000001", false) gives
            // "01,10,011001900111,00000001,95.24,20190805,12345678901234567890,ABCD".
            return "01,10," + InvoiceCode + "," + invoiceNo + "," + Amount(noTax) + "," + InvoiceDate.Replace("-", "") + "," + CheckCode + ",ABCD";
        }

        /// <summary>
        /// dropColumns holds indexes 0–7 into the eight table columns to leave out; withQr false
        /// omits the picture, and twoPages adds a page carrying only a heading.
        /// </summary>
        public static void Make(string path, string invoiceNo, string plate, string buyerName, string buyerTaxNo,
            bool noTax = false, bool withQr = true, bool twoPages = false, params int[] dropColumns)
        {
            var b = new PdfDocumentBuilder();
            var font = b.AddTrueTypeFont(File.ReadAllBytes(FontFile));
            // Page size is 680×400 points with the origin at the bottom left, so a larger y lies
            // higher: the title at 388 is the top line and the item row at 212 sits below the
            // header at 230.
            var p = b.AddPage(680, 400);
            if (withQr)
            {
                var writer = new BarcodeWriter
                {
                    Format = BarcodeFormat.QR_CODE,
                    Options = new QrCodeEncodingOptions { Width = 200, Height = 200, Margin = 1 }
                };
                // The QR is made as a 200×200 bitmap with a one-module margin, saved as PNG and
                // scaled into the 80×80 square from (20,300) to (100,380) in the top-left corner.
                using (var bmp = writer.Write(QrText(invoiceNo, noTax)))
                using (var ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    p.AddPng(ms.ToArray(), new PdfRectangle(20, 300, 100, 380));
                }
            }
            p.AddText("增值税电子普通发票", 16, new PdfPoint(250, 388), font);
            p.AddText("发票代码: " + InvoiceCode, 9, new PdfPoint(500, 370), font);
            p.AddText("发票号码: " + invoiceNo, 9, new PdfPoint(500, 355), font);
            // The date is fixed text matching InvoiceDate; changing InvoiceDate alone leaves this
            // line and the QR date out of step.
            p.AddText("开票日期: 2019年08月05日", 9, new PdfPoint(500, 340), font);
            p.AddText("校 验 码: " + CheckCode, 9, new PdfPoint(500, 325), font);
            p.AddText("名    称: " + buyerName, 9, new PdfPoint(40, 280), font);
            p.AddText("纳税人识别号: " + buyerTaxNo, 9, new PdfPoint(40, 265), font);
            string[] head = { "项目名称", "车牌号", "类型", "通行日期起", "通行日期止", "金额", "税率", "税额" };
            string[] item = { "*经营租赁*通行费", plate, "客车", PassTime, PassTime, Amount(noTax), Rate(noTax), Tax(noTax) };
            double[] x = { 40, 150, 230, 290, 370, 450, 520, 590 };
            // 去掉的列不印，其后各列左移
            for (int i = 0, col = 0; i < x.Length; i++)
            {
                // i walks all eight source columns while col advances only for printed ones; with
                // dropColumns {1} the plate is skipped, 类型 lands at x 150, and the last slot at
                // 590 stays empty.
                if (System.Array.IndexOf(dropColumns, i) >= 0) continue;
                p.AddText(head[i], 9, new PdfPoint(x[col], 230), font);
                // col++ comes after the value is placed, so the header and its value share the
                // same x.
                p.AddText(item[i], 9, new PdfPoint(x[col++], 212), font);
            }
            // The amount in words is fixed and does not follow noTax; it matches Total in both
            // cases.
            p.AddText("价税合计(大写)    玖拾捌圆壹角整    (小写)￥" + Total, 9, new PdfPoint(40, 150), font);
            p.AddText("名    称: " + SellerName, 9, new PdfPoint(40, 120), font);
            p.AddText("纳税人识别号: " + SellerTaxNo, 9, new PdfPoint(40, 105), font);
            if (twoPages)
            {
                // The second page has no invoice fields at all, only this heading line.
                b.AddPage(680, 400).AddText("通行费清单 第2页", 12, new PdfPoint(40, 360), font);
            }
            File.WriteAllBytes(path, b.Build());
        }

        // 非发票的普通 PDF
        public static void MakePlain(string path)
        {
            var b = new PdfDocumentBuilder();
            var font = b.AddTrueTypeFont(File.ReadAllBytes(FontFile));
            // An A4 page, 595×842 points, with one line near the top and neither a QR picture nor
            // any invoice field.
            b.AddPage(595, 842).AddText("会议通知: 本周五下午三点开会", 12, new PdfPoint(60, 780), font);
            File.WriteAllBytes(path, b.Build());
        }
    }
}
