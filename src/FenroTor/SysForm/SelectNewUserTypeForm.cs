/*
 * Shows two buttons for picking a new user's dealer type and exposes the choice through
 * SelectType. Each click stores the numeric DealerType value as a string and sets DialogResult to
 * OK, which closes the form when it is shown modally. On Load the window is clipped to a rounded
 * rectangle and a red line is drawn near the top.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using FenroTor.Properties;

namespace FenroTor.SysForm
{
    public partial class SelectNewUserTypeForm : PopupBaseForm
    {
        string selectType;

        public SelectNewUserTypeForm()
        {
            InitializeComponent();
            // Stays empty until a button is clicked, so a caller reading SelectType after any
            // other kind of close gets an empty string.
            this.selectType = "";
        }

        private void btnAgentSelect_Click(object sender, EventArgs e)
        {
            this.selectType = "" + (int)DealerType.Agent;
            this.DialogResult = DialogResult.OK;
        }
        private void btnSellerSelect_Click(object sender, EventArgs e)
        {
            this.selectType = "" + (int)DealerType.Seller;
            this.DialogResult = DialogResult.OK;
        }

        public String SelectType
        {
            get
            {
                return this.selectType;
            }
        }

        private void SelectNewUserTypeForm_Deactivate(object sender, EventArgs e)
        {
        }

        private void CloseForm(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds a closed path with a quarter-circle arc of diameter d in each corner, going
        /// clockwise from the top-left. For a 100×50 rectangle at the origin and d = 8, the arc
        /// boxes sit at x 0 or 92 and y 0 or 42.
        /// </summary>
        private GraphicsPath RoundRectangle(Rectangle r, int d)
        {
            int diameter = d;
            Rectangle arcRectangle = new Rectangle(r.Location, new Size(diameter, diameter));
            GraphicsPath path = new GraphicsPath();
            // 左上角加半径圆弧
            path.AddArc(arcRectangle, 180, 90);
            // 右上角加半径圆弧
            arcRectangle.X = r.Right - diameter;
            path.AddArc(arcRectangle, 270, 90);
            // 右下角加半径圆弧
            arcRectangle.Y = r.Bottom - diameter;
            path.AddArc(arcRectangle, 0, 90);
            // 左下角加半径圆弧
            arcRectangle.X = r.Left;
            path.AddArc(arcRectangle, 90, 90);
            // 形成封闭线
            path.CloseFigure();
            return path;
        }
        public void SetWindowRegion()
        {
            GraphicsPath FormPath;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            using (FormPath = RoundRectangle(rect, 8))
                this.Region = new Region(FormPath);
        }

        private void SelectNewUserTypeForm_Load(object sender, EventArgs e)
        {
            SetWindowRegion();
            DrawTopLine(20);
        }

        private void DrawTopLine(int i)
        {
            using (Graphics g = this.CreateGraphics())
            using (Pen pen = new Pen(Color.FromArgb(255, 0, 0), 5))
                g.DrawLine(pen, new Point(0, i), new Point(this.Width, i));
        }
    }
}
