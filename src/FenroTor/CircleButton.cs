/*
 * A small round button drawn by hand: a filled circle with a white plus sign across its centre, 18
 * by 18 by default. The four mouse overrides only swap the fill colour and call Invalidate, so all
 * drawing happens in OnPaint with whatever mColor holds at that moment. The inset of the plus arms
 * is fixed once in the constructor from the starting width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenroTor
{
    public class CircleButton : UserControl
    {
        /// <summary>
        /// The 2F start value is replaced in the constructor; it is the gap between the control's
        /// edge and the ends of each arm of the plus.
        /// </summary>
        private float mBarWidth = 2F;//可设置水平线的左右边缘值

        private Color mColor= Color.LightGray;//画刷颜色，初使为LightGray
        private IContainer components = null;

        public CircleButton()
        {         
            // InitializeComponent must run before mBarWidth is set so Width is already 18; integer
            // division then gives 18 / 4 = 4, and later resizing does not recompute it.
            InitializeComponent();
            //Initial mBarWidth value
            mBarWidth = this.Width / 4;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //抗锯齿，可使画出来的图形更平滑，边缘更自然
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            base.OnPaint(e);

            //e.Graphics中的e，即为窗体或控件的paint事件（e）
            //根据控件的宽高来确定
//一些计算：
//控件右下边沿的坐标值为：宽－1，高－1；
//控件左上边沿的坐标值为：0，0；
            int width = this.Width - 1;
            // Integer halves are used: with the 18 by 18 size, width = height = 17, so both lines
            // sit at 17 / 2 + 0.5 = 8.5 and the horizontal arm runs from x = 4 to 17 - 4 + 0.5 =
            // 13.5.
            int height = this.Height - 1;

            //画刷笔
            using (SolidBrush brush = new SolidBrush(mColor))
                e.Graphics.FillEllipse(brush, 0, 0, width, height);

            //白色横竖两条线
            using (Pen pen = new Pen(Color.White, 2))
            {
                e.Graphics.DrawLine(pen,
                    mBarWidth, (height / 2) + 0.5F, width - mBarWidth + 0.5F, (height / 2) + 0.5F);//水平线
                e.Graphics.DrawLine(pen,
                    (width / 2) + 0.5F, mBarWidth, (width / 2) + 0.5F, height - mBarWidth + 0.5F);//垂直线
            }
        }

        /// <summary>
        /// 当鼠标移动到该按钮上时，设置按钮颜色
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            //RGB值来自示意图
            this.mColor = Color.FromArgb(229, 233, 227);
            this.Invalidate();
        }

        /// <summary>
        /// 当鼠标离开该按钮时，设置按钮颜色
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.mColor = Color.LightGray;
            this.Invalidate();
        }

        /// <summary>
        /// 当鼠标按下时，设置按钮样式
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Orange lasts only while pressed; OnMouseUp sets the hover colour back rather than
            // LightGray.
            this.mColor = Color.Orange;
            this.Invalidate();
        }

        /// <summary>
        /// 当鼠标放开该按钮时，设置按钮颜色
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            //RGB值来自示意图
            this.mColor = Color.FromArgb(229, 233, 227);
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CircleButton";
            //设置控件宽高，这个宽高值指的是整个控件的，不仅仅是画出来的图形的宽高
            this.Size = new System.Drawing.Size(18, 18);

            this.ResumeLayout(false);
        }
    }
}
