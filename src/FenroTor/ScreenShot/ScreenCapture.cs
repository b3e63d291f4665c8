namespace FenroTor.ScreenShot {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// 屏幕截图
    /// </summary>
    public class ScreenCapture
    {
        /// <summary>
        /// 截取整个主屏幕
        /// </summary>
        public static Bitmap CaptureScreen()
        {
            // Only the primary screen is captured; other monitors are left out.
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            // The caller owns the returned bitmap and must dispose it.
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            return bitmap;
        }

        /// <summary>
        /// 图片转为PNG的Base64字符串
        /// </summary>
        public static string GetImageBase64String(Bitmap bitmap)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // PNG keeps the image lossless. The Base64 text is about 4/3 the size of the PNG
                // bytes.
                bitmap.Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
