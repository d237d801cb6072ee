using System.Drawing;
using ZXing;
using ZXing.QrCode;

namespace DemoQrCode
{
    /// <summary>
    /// 二维码生成
    /// </summary>
    public class BarcodeHelper
    {
        /// <summary>
        /// 生成二维码图片
        /// </summary>
        /// <param name="content">二维码内容</param>
        /// <param name="width">图片宽度</param>
        /// <param name="height">图片高度</param>
        /// <returns>二维码图片</returns>
        public static Bitmap Generate1(string content, int width, int height)
        {
            QrCodeEncodingOptions options = new QrCodeEncodingOptions();
            options.DisableECI = true;
            //设置内容编码，支持中文
            options.CharacterSet = "UTF-8";
            options.Width = width;
            options.Height = height;
            //二维码四周的空白边距
            options.Margin = 1;

            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE;
            writer.Options = options;
            return writer.Write(content);
        }
    }
}
