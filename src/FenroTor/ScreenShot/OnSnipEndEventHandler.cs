/*
 * Declares the callback signature used when a snip ends, passing SnipEndEventArgs.
 */
namespace FenroTor.ScreenShot {
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    public delegate void OnSnipEndEventHandler(object sender, SnipEndEventArgs e);
}
