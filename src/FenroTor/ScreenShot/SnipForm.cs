namespace FenroTor.ScreenShot {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 截图结束的参数：选中的屏幕区域
    /// </summary>
    public class SnipEndEventArgs : EventArgs
    {
        private Rectangle selectionRectangle;
        public SnipEndEventArgs(Rectangle selectionRectangle) { this.selectionRectangle = selectionRectangle; }
        public Rectangle SelectionRectangle
        {
            get { return selectionRectangle; }
        }
    }

    /// <summary>
    /// 区域截图：全屏显示当前屏幕，拖动鼠标选取区域，Esc取消
    /// </summary>
    public class SnipForm : Form
    {
        /// <summary>
        /// Static event, so every subscriber hears every snip until it unsubscribes. The args are
        /// null when the snip is cancelled or the selection is empty.
        /// </summary>
        public static event OnSnipEndEventHandler OnSnipEnd;

        private Point start;
        private Rectangle selection;

        public static void doSnip()
        {
            new SnipForm(ScreenCapture.CaptureScreen()).Show();
        }

        private SnipForm(Bitmap screen)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            // Covers the primary screen exactly, so mouse coordinates match the pixels of the
            // captured background.
            this.Bounds = Screen.PrimaryScreen.Bounds;
            this.BackgroundImage = screen;
            this.DoubleBuffered = true;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.Cursor = Cursors.Cross;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            start = e.Location;
            selection = Rectangle.Empty;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // Normalised so dragging up or left still gives positive sizes. For example, start
            // (50,80) to (10,20) gives x 10, y 20, width 40, height 60.
            selection = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Adds the release point to the selection before it is reported.
            OnMouseMove(e);
            Rectangle area = selection;
            // Turns form coordinates into screen coordinates.
            area.Offset(Bounds.Location);
            // A click without a drag gives a zero-size area and is reported as null, the same as
            // Esc.
            End(area.Width > 0 && area.Height > 0 ? new SnipEndEventArgs(area) : null);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) End(null);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Red, selection);
        }

        private void End(SnipEndEventArgs e)
        {
            Close();
            // The captured screen was created for this form alone, so it is released here.
            BackgroundImage.Dispose();
            if (OnSnipEnd != null) OnSnipEnd(this, e);
        }
    }
}
