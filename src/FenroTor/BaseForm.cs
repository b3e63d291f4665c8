/*
 * Provides a borderless WinForms window that draws its own title bar, caption buttons and edge
 * strips from panels and labels. Pressing on the top middle panel starts a drag, and later mouse
 * moves place the window so the cursor keeps the offset it had when pressed. The right edge,
 * bottom edge and bottom-right corner resize the window in three steps: ResizeBegin draws an
 * inverted outline of the current bounds, ResizeChanging erases and redraws that outline as the
 * mouse moves, and ResizeEnd erases the last outline and applies its size. The reframe, isResizing
 * and width/height fields carry this outline state from one event to the next.
 * baseForm_SizeChanged hides the edge strips while the window is maximized and shows them
 * otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenroTor
{
	/// <summary>
	/// 窗口基类
	/// </summary>
	[ComVisible(true)]
	public class BaseForm : Form
	{
        /// <summary>
        /// Title bar container docked to the top. It holds pelTopMiddle, which receives the drag
        /// and double-click events.
        /// </summary>
        private Panel panel17;
        private Label lblTittle;
        protected Panel pelTopMiddle;
        private Label label14;
        private Label label13;
        protected Panel pelTopleft;
        protected Panel pelBottomMiddle;
        private Panel panel18;
        private Panel panel19;
        protected Panel pelBody;
        protected Panel pelMiddleleft;
        protected Panel pelMiddleRight;
        private Panel panel27;
        protected Panel pelTopRight;
        private Label label12;
        private System.ComponentModel.Container components;
		/// <summary>
		/// Set on title-bar mouse down and cleared on mouse up. Mouse moves reposition the window
		/// only while it is true.
		/// </summary>
		private bool isDraging=false;
        /// <summary>
        /// Cursor position relative to the window's top-left corner at drag start. Screen cursor
        /// position minus this value gives the new window Location.
        /// </summary>
        private Point MouseOrigianl;
		/// <summary>
		/// Size most recently computed from the cursor during a resize. ResizeEnd applies it, and
		/// the Load handler seeds it with the form size.
		/// </summary>
		int oldWidth;
		int	oldHeight;
		/// <summary>
		/// Size of the outline currently drawn on screen, kept so the same rectangle can be drawn
		/// again to erase it. Zero means no size has been recorded yet.
		/// </summary>
		int OrigianlWidth;
		int	OrigianlHeight;
		/// <summary>
		/// True once ResizeChanging has drawn an outline during the current drag. While false,
		/// reframe still holds the frame that ResizeBegin drew.
		/// </summary>
		private bool isResizing=false;
        /// <summary>
        /// Screen rectangle last passed to DrawReversibleFrame. Drawing an identical rectangle a
        /// second time inverts the pixels back, which erases it.
        /// </summary>
        private Rectangle reframe;
        private Rectangle resized;
		/// <summary>
		/// Edge being dragged. ResizeEnd uses it to decide which dimensions come from
		/// oldWidth/oldHeight and which keep the current form size.
		/// </summary>
		private Direction resizedDirection;

		[MethodImpl(MethodImplOptions.NoInlining)]
        public BaseForm()
		{
            components = null;
            this.isResizing = false;
            this.reframe = new Rectangle();
            this.resized = new Rectangle();
            this.resizedDirection = Direction.none;

			InitializeComponent();
			// These paint styles reduce flicker for the image-backed panels. UpdateStyles applies
			// the flags to the window.
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();

            //最大化尺寸设为工作区尺寸
			Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;
			// Limits maximizing to the primary screen's working area, so the borderless window
			// leaves the taskbar visible.
			this.MaximumSize = new Size(workingRectangle.Width, workingRectangle.Height);
			// The edge strips start hidden and appear only when a SizeChanged event arrives while
			// the window is not maximized.
			this.pelMiddleRight.Visible =false;
			this.panel27.Visible =false;
			this.pelMiddleleft.Visible =false;
			this.TittleText = string.Empty;
		}
		#region 【公有属性：标题】
		/// <summary>
		/// 窗口标题文字
		/// </summary>
		public string TittleText
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this.lblTittle.Text;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				this.lblTittle.Text = value;
				// Also sets Form.Text, so the taskbar caption matches the drawn title.
				this.Text = value;
			}
		}
		/// <summary>
		/// 是否显示最大化按钮
		/// </summary>
		public bool MaxButtonVisible
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				// Unlike the other two button properties, this getter reports Enabled rather than
				// Visible.
				return this.label13.Enabled;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				// label13 is the maximize button. Its visibility also turns corner resizing on and
				// off.
				this.label13.Enabled  =value;
				this.label13.Visible =value;
				if(value)
				{
					panel19.Cursor = Cursors.SizeNWSE;
					// Unsubscribing first leaves exactly one handler attached however many times
					// true is assigned. Removing a handler that is not attached does nothing.
					panel19.MouseDown -=new MouseEventHandler(ResizeBegin);
					panel19.MouseMove-=new MouseEventHandler(OnBottomRightMouseMove);
					panel19.MouseUp -=new MouseEventHandler(ResizeEnd);
					panel19.MouseDown +=new MouseEventHandler(ResizeBegin);
					panel19.MouseMove+=new MouseEventHandler(OnBottomRightMouseMove);
					panel19.MouseUp +=new MouseEventHandler(ResizeEnd);
				}
				else
				{
					// Only the corner grip is disabled here. The right and bottom edges keep their
					// resize handlers.
					panel19.Cursor = Cursors.Default;
					panel19.MouseDown -=new MouseEventHandler(ResizeBegin);
					panel19.MouseMove-=new MouseEventHandler(OnBottomRightMouseMove);
					panel19.MouseUp -=new MouseEventHandler(ResizeEnd);
				}
			}
		}
		/// <summary>
		/// 是否显示最小化按钮
		/// </summary>
		public bool MixButtonVisible
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return label14.Visible;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				// label14 is the minimize button.
				this.label14.Enabled  =value;
				this.label14.Visible =value;
			}
		}
		/// <summary>
		/// 是否显示关闭按钮
		/// </summary>
		public bool CloseButtonVisible
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
			    return this.label12.Visible;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
			{
				// label12 is the close button.
				this.label12.Enabled  =value;
				this.label12.Visible =value;
			}
		}
		#endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components!= null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
        /// <summary>
        /// Builds the layout and wires the events. Docked controls are laid out in reverse order of
        /// addition, so panel17 (added last) takes the top, the bottom and side strips take their
        /// edges, and pelBody (added first) fills the remainder. The form has no system border or
        /// control box, so dragging and resizing are handled entirely by the handlers below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
            label13 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            panel17 = new System.Windows.Forms.Panel();
            pelTopMiddle = new System.Windows.Forms.Panel();
            label12 = new System.Windows.Forms.Label();
            pelTopRight = new System.Windows.Forms.Panel();
            pelTopleft = new System.Windows.Forms.Panel();
            lblTittle = new System.Windows.Forms.Label();
            panel27 = new System.Windows.Forms.Panel();
            pelBottomMiddle = new System.Windows.Forms.Panel();
            panel18 = new System.Windows.Forms.Panel();
            panel19 = new System.Windows.Forms.Panel();
            pelMiddleleft = new System.Windows.Forms.Panel();
            pelMiddleRight = new System.Windows.Forms.Panel();
            pelBody = new System.Windows.Forms.Panel();
            panel17.SuspendLayout();
            pelTopMiddle.SuspendLayout();
            panel27.SuspendLayout();
            this.SuspendLayout();
            label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label13.BackColor = System.Drawing.Color.Transparent;
            label13.Cursor = System.Windows.Forms.Cursors.Hand;
            label13.Image = ((System.Drawing.Image)(resources.GetObject("label13.Image")));
            label13.Location = new System.Drawing.Point(296, 6);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(24, 24);
            label13.TabIndex = 0;
            label13.MouseLeave += new System.EventHandler(OnMouseLeave);
            label13.Click += new System.EventHandler(OnMaxBtnClick);
            label13.MouseEnter += new System.EventHandler(OnMouseEnter);
            label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label14.BackColor = System.Drawing.Color.Transparent;
            label14.Cursor = System.Windows.Forms.Cursors.Hand;
            label14.Image = ((System.Drawing.Image)(resources.GetObject("label14.Image")));
            label14.Location = new System.Drawing.Point(264, 6);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(24, 24);
            label14.TabIndex = 0;
            label14.MouseLeave += new System.EventHandler(OnMouseLeave);
            label14.Click += new System.EventHandler(OnMinBtnClick);
            label14.MouseEnter += new System.EventHandler(OnMouseEnter);
            panel17.Controls.Add(pelTopMiddle);
            panel17.Dock = System.Windows.Forms.DockStyle.Top;
            panel17.Location = new System.Drawing.Point(0, 0);
            panel17.Name = "panel17";
            panel17.Size = new System.Drawing.Size(365, 36);
            panel17.TabIndex = 0;
            pelTopMiddle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pelTopMiddle.BackgroundImage")));
            pelTopMiddle.Controls.Add(label12);
            pelTopMiddle.Controls.Add(pelTopRight);
            pelTopMiddle.Controls.Add(pelTopleft);
            pelTopMiddle.Controls.Add(lblTittle);
            pelTopMiddle.Controls.Add(label14);
            pelTopMiddle.Controls.Add(label13);
            pelTopMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            pelTopMiddle.Location = new System.Drawing.Point(0, 0);
            pelTopMiddle.Name = "pelTopMiddle";
            pelTopMiddle.Size = new System.Drawing.Size(365, 36);
            pelTopMiddle.TabIndex = 4;
            pelTopMiddle.Tag = "pelTopMiddle";
            pelTopMiddle.DoubleClick += new System.EventHandler(OnTopPanelDoubleClick);
            pelTopMiddle.MouseMove += new System.Windows.Forms.MouseEventHandler(OnTopPanelMouseMove);
            pelTopMiddle.MouseDown += new System.Windows.Forms.MouseEventHandler(OnTopPanelMouseDown);
            pelTopMiddle.MouseUp += new System.Windows.Forms.MouseEventHandler(OnTopPanelMouseUp);
            label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label12.BackColor = System.Drawing.Color.Transparent;
            label12.Cursor = System.Windows.Forms.Cursors.Hand;
            label12.Image = ((System.Drawing.Image)(resources.GetObject("label12.Image")));
            label12.Location = new System.Drawing.Point(328, 6);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(24, 24);
            label12.TabIndex = 3;
            label12.MouseLeave += new System.EventHandler(OnCloseBtnMouseLeave);
            label12.Click += new System.EventHandler(OnCloseBtnClick);
            label12.MouseEnter += new System.EventHandler(OnCloseBtnMouseEnter);
            pelTopRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pelTopRight.BackgroundImage")));
            pelTopRight.Dock = System.Windows.Forms.DockStyle.Right;
            pelTopRight.Location = new System.Drawing.Point(360, 0);
            pelTopRight.Name = "pelTopRight";
            pelTopRight.Size = new System.Drawing.Size(5, 36);
            pelTopRight.TabIndex = 2;
            pelTopleft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pelTopleft.BackgroundImage")));
            pelTopleft.Dock = System.Windows.Forms.DockStyle.Left;
            pelTopleft.Location = new System.Drawing.Point(0, 0);
            pelTopleft.Name = "pelTopleft";
            pelTopleft.Size = new System.Drawing.Size(5, 36);
            pelTopleft.TabIndex = 1;
            lblTittle.AutoSize = true;
            lblTittle.BackColor = System.Drawing.Color.Transparent;
            lblTittle.Font = new System.Drawing.Font("宋体", 10.5f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            lblTittle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(153)))), ((int)(((byte)(169)))));
            lblTittle.Location = new System.Drawing.Point(16, 8);
            lblTittle.Name = "lblTittle";
            lblTittle.Size = new System.Drawing.Size(128, 19);
            lblTittle.TabIndex = 0;
            lblTittle.Text = "lblTittle";
            lblTittle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            panel27.Controls.Add(pelBottomMiddle);
            panel27.Controls.Add(panel18);
            panel27.Controls.Add(panel19);
            panel27.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel27.Location = new System.Drawing.Point(0, 216);
            panel27.Name = "panel27";
            panel27.Size = new System.Drawing.Size(365, 5);
            panel27.TabIndex = 6;
            panel27.Visible = false;
            pelBottomMiddle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pelBottomMiddle.BackgroundImage")));
            pelBottomMiddle.Cursor = System.Windows.Forms.Cursors.SizeNS;
            pelBottomMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            pelBottomMiddle.Location = new System.Drawing.Point(5, 0);
            pelBottomMiddle.Name = "pelBottomMiddle";
            pelBottomMiddle.Size = new System.Drawing.Size(355, 5);
            pelBottomMiddle.TabIndex = 4;
            pelBottomMiddle.MouseMove += new System.Windows.Forms.MouseEventHandler(OnBottomMouseMove);
            pelBottomMiddle.MouseDown += new System.Windows.Forms.MouseEventHandler(ResizeBegin);
            pelBottomMiddle.MouseUp += new System.Windows.Forms.MouseEventHandler(ResizeEnd);
            panel18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel18.BackgroundImage")));
            panel18.Dock = System.Windows.Forms.DockStyle.Left;
            panel18.Location = new System.Drawing.Point(0, 0);
            panel18.Name = "panel18";
            panel18.Size = new System.Drawing.Size(5, 5);
            panel18.TabIndex = 3;
            panel19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel19.BackgroundImage")));
            panel19.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            panel19.Dock = System.Windows.Forms.DockStyle.Right;
            panel19.Location = new System.Drawing.Point(360, 0);
            panel19.Name = "panel19";
            panel19.Size = new System.Drawing.Size(5, 5);
            panel19.TabIndex = 1;
            panel19.MouseMove += new System.Windows.Forms.MouseEventHandler(OnBottomRightMouseMove);
            panel19.MouseDown += new System.Windows.Forms.MouseEventHandler(ResizeBegin);
            panel19.MouseUp += new System.Windows.Forms.MouseEventHandler(ResizeEnd);
            pelMiddleleft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pelMiddleleft.BackgroundImage")));
            pelMiddleleft.Dock = System.Windows.Forms.DockStyle.Left;
            pelMiddleleft.Location = new System.Drawing.Point(0, 36);
            pelMiddleleft.Name = "pelMiddleleft";
            pelMiddleleft.Size = new System.Drawing.Size(5, 180);
            pelMiddleleft.TabIndex = 7;
            pelMiddleleft.Visible = false;
            pelMiddleRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pelMiddleRight.BackgroundImage")));
            pelMiddleRight.Cursor = System.Windows.Forms.Cursors.SizeWE;
            pelMiddleRight.Dock = System.Windows.Forms.DockStyle.Right;
            pelMiddleRight.Location = new System.Drawing.Point(360, 36);
            pelMiddleRight.Name = "pelMiddleRight";
            pelMiddleRight.Size = new System.Drawing.Size(5, 180);
            pelMiddleRight.TabIndex = 8;
            pelMiddleRight.Visible = false;
            pelMiddleRight.MouseMove += new System.Windows.Forms.MouseEventHandler(OnRightMouseMove);
            pelMiddleRight.MouseDown += new System.Windows.Forms.MouseEventHandler(ResizeBegin);
            pelMiddleRight.MouseUp += new System.Windows.Forms.MouseEventHandler(ResizeEnd);
            pelBody.BackColor = System.Drawing.SystemColors.Window;
            pelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            pelBody.Location = new System.Drawing.Point(5, 36);
            pelBody.Name = "pelBody";
            pelBody.Size = new System.Drawing.Size(355, 180);
            pelBody.TabIndex = 9;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(365, 221);
            this.ControlBox = false;
            this.Controls.Add(pelBody);
            this.Controls.Add(pelMiddleRight);
            this.Controls.Add(pelMiddleleft);
            this.Controls.Add(panel27);
            this.Controls.Add(panel17);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BaseForm";
            this.Text = "BaseForm";
            this.Load += new System.EventHandler(this.baseForm_Load);
            this.SizeChanged += new System.EventHandler(this.baseForm_SizeChanged);
            panel17.ResumeLayout(false);
            pelTopMiddle.ResumeLayout(false);
            pelTopMiddle.PerformLayout();
            panel27.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		/// <summary>
		/// 关闭窗口
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCloseBtnClick(object sender, EventArgs e)
		{
			CloseWin();
		}

		/// <summary>
		/// 关闭当前窗口;
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CloseWin()
		{
			this.Close();
		}
		/// <summary>
		/// 标题栏鼠标按下
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTopPanelMouseDown(object sender, MouseEventArgs e)
		{
			// Any mouse button starts a drag. e is relative to pelTopMiddle, and adding the
			// panel's Location converts it to window coordinates. With no border, window and
			// client origins coincide. Example: a press at (40,10) in the panel, followed by the
			// cursor reaching screen point (500,300), places the window at (460,290).
			this.isDraging=true;
			Point old=new Point(e.X,e.Y);
			old.Offset(((Panel) sender).Location.X,((Panel) sender).Location.Y);
			this.MouseOrigianl=old;
		}
		/// <summary>
		/// 标题栏鼠标移动
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTopPanelMouseMove(object sender, MouseEventArgs e)
		{
			if(this.isDraging)
			{
				// Uses the screen cursor position rather than e, because e is relative to a panel
				// that moves with the window.
				Point p=new Point(Control.MousePosition.X-this.MouseOrigianl.X,Control.MousePosition.Y-this.MouseOrigianl.Y);
				this.Location =p;
			}
		}
		/// <summary>
		/// 标题栏鼠标弹起
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTopPanelMouseUp(object sender, MouseEventArgs e)
		{
			this.isDraging=false;
			this.Refresh(); 
		}
		/// <summary>
		/// 改变位置之前按下鼠标
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResizeBegin(object sender, MouseEventArgs e)
		{
			// Draws the first outline at the current bounds. The first ResizeChanging call erases
			// it, because isResizing is still false then.
			this.reframe.Location =this.Location;
			this.reframe.Size =new Size(this.Width ,this.Height );
			ControlPaint.DrawReversibleFrame (reframe, Color.Empty, FrameStyle.Thick );
		}
		/// <summary>
		/// 改变位置后鼠标弹起
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResizeEnd(object sender, MouseEventArgs e)
		{
			// After the last move, oldWidth/oldHeight equal OrigianlWidth/OrigianlHeight, so this
			// rebuilds the rectangle on screen and draws it again to erase it before applying the
			// size. Example: dragging the right edge until the cursor is 520 px right of
			// Location.X erases a 520 × Height frame and sets Width to 520.
			this.isResizing=false;
			this.reframe.Location =this.Location;  //设置重绘矩形的起始坐标，就是当前窗口的坐标
			if(this.resizedDirection==Direction.rightandbottom)
				this.reframe.Size =new Size(this.oldWidth,this.oldHeight);
			if(this.resizedDirection==Direction.right)
				this.reframe.Size =new Size(this.oldWidth,this.Height);
			if(this.resizedDirection==Direction.bottom)
				this.reframe.Size =new Size(this.Width,this.oldHeight);

			ControlPaint.DrawReversibleFrame (reframe, Color.Empty, FrameStyle.Thick );
			this.Width = this.reframe.Width ;
			this.Height =this.reframe.Height ;

		}
		/// <summary>
		/// 窗口右移
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRightMouseMove(object sender, MouseEventArgs e)
		{
			ResizeChanging(e,Direction.right);
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ResizeChanging(MouseEventArgs e, Direction d)
        {
            // MouseMove also fires while hovering, so only left-button moves change the outline.
            if (e.Button == MouseButtons.Left)
            {
                this.resizedDirection = d;
                // Cursor offset from the window's top-left corner gives the outline's width and
                // height. Each is raised to MinimumSize. Example: with Location.X 100 and cursor X
                // 90, x is -10 and becomes MinimumSize.Width.
                int x = Control.MousePosition.X - this.Location.X;
                int y = Control.MousePosition.Y - this.Location.Y;
                if (x < this.MinimumSize.Width)
                    x = this.MinimumSize.Width;
                if (y < this.MinimumSize.Height)
                    y = this.MinimumSize.Height;
                this.oldWidth = x;  //存放矩形的坐标大小
                this.oldHeight = y;
                // On the very first call, the recorded size is seeded with the new size so it is
                // never left at zero.
                if (this.OrigianlWidth == 0)
                    this.OrigianlWidth = this.oldWidth;
                if (this.OrigianlHeight == 0)
                    this.OrigianlHeight = this.oldHeight;
                // Rebuilds the previously drawn outline so the following draw erases it. On the
                // first move of a drag this is skipped, and the ResizeBegin frame still in reframe
                // is erased instead.
                if (this.isResizing)
                {
                    this.reframe.Location = this.Location;
                    if (d == Direction.rightandbottom)
                        this.reframe.Size = new Size(this.OrigianlWidth, this.OrigianlHeight);
                    if (d == Direction.right)
                        this.reframe.Size = new Size(this.OrigianlWidth, this.Height);
                    if (d == Direction.bottom)
                        this.reframe.Size = new Size(this.Width, this.OrigianlHeight);
                }
                this.isResizing = true;
                //DrawReversibleFrame 方法：绘制一个其大小和位置代表可重绘矩形，为可逆帧
                ControlPaint.DrawReversibleFrame(reframe, Color.Empty, FrameStyle.Thick);  //因为重绘了矩形，所以原来矩形就没用了，要画新的矩形
                // Records the new size as the one on screen, so the next move or ResizeEnd can
                // erase it.
                this.OrigianlWidth = oldWidth;
                this.OrigianlHeight = oldHeight;
                this.reframe.Location = Location;
                if (d == Direction.rightandbottom)
                    this.reframe.Size = new Size(this.OrigianlWidth, this.OrigianlHeight);
                if (d == Direction.right)
                    this.reframe.Size = new Size(this.OrigianlWidth, this.Height);
                if (d == Direction.bottom)
                    this.reframe.Size = new Size(this.Width, this.OrigianlHeight);
                ControlPaint.DrawReversibleFrame(reframe, Color.Empty, FrameStyle.Thick);
            }
        }
		/// <summary>
		/// 窗口右下角
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBottomRightMouseMove(object sender, MouseEventArgs e)
		{
			ResizeChanging(e,Direction.rightandbottom);
		}
		/// <summary>
		/// 窗口下移
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBottomMouseMove(object sender, MouseEventArgs e)
		{
			ResizeChanging(e,Direction.bottom);
		}
		/// <summary>
		/// 双击 标题栏
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTopPanelDoubleClick(object sender, EventArgs e)
		{
			// Toggles between maximized and normal. Maximizing is bounded by the MaximumSize set
			// in the constructor.
			if (this.WindowState == FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
			}
			else
			{
				this.WindowState=FormWindowState.Maximized;
			}
		}
		/// <summary>
		/// 点击最大化按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMaxBtnClick(object sender, EventArgs e)
		{
			if (this.WindowState ==FormWindowState.Maximized)
			{
				this.WindowState =FormWindowState.Normal;
			}
			else
			{
				this.WindowState=FormWindowState.Maximized;
			}
		}
		/// <summary>
		/// 点击最小化按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMinBtnClick(object sender, EventArgs e)
		{
			this.WindowState=FormWindowState.Minimized;
		}
		/// <summary>
		/// form 加载时间 获得窗口宽高
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void baseForm_Load(object sender, EventArgs e)
		{
			// Seeds the resize size with the initial form size before any drag has set it.
			this.oldWidth=this.Width;
			this.oldHeight=this.Height;
		}
		/// <summary>
		/// 窗口尺寸变化时事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void baseForm_SizeChanged(object sender, EventArgs e)
		{
            // The visibility of pelMiddleleft stands in for all three strips. Minimized falls into
            // the else branch, so the strips are shown then too.
            if (this.WindowState == FormWindowState.Maximized)
            {
                if (this.pelMiddleleft.Visible)
                {
                    this.pelMiddleleft.Visible = false;   //隐藏窗体距离边沿
                    this.pelMiddleRight.Visible = false;
                    this.panel27.Visible = false;
                }
            }
            else
            {
                if (!this.pelMiddleleft.Visible)
                {
                    this.pelMiddleleft.Visible = true;
                    this.pelMiddleRight.Visible = true;
                    this.panel27.Visible = true;
                }
            }
		}
		/// <summary>
		/// 鼠标移动到关闭按钮上时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCloseBtnMouseEnter(object sender, EventArgs e)
		{
			// Red background highlights the close button while hovered.
			this.label12.BackColor =Color.Red;
		}
		/// <summary>
		/// 鼠标离开关闭按钮时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCloseBtnMouseLeave(object sender, EventArgs e)
		{
			this.label12.BackColor =Color.Transparent;
		}
		/// <summary>
		/// 鼠标移动到最大化按钮和最小化按钮上时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMouseEnter(object sender, EventArgs e)
		{
			// Wired only to label13 and label14, so sender is always a Label here.
			Label l=sender as Label;
			l.BackColor =Color.White;
		}
		/// <summary>
		/// 鼠标离开最大化按钮和最小化按钮时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMouseLeave(object sender, EventArgs e)
		{
			Label l=sender as Label;
			l.BackColor =Color.Transparent ;
		}

		/// <summary>
		/// 尺寸最大化
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SizeToMax()
		{
			// Also hides the edge strips directly, rather than relying on a SizeChanged event.
			this.WindowState =FormWindowState.Maximized;
			if(this.pelMiddleleft.Visible )
			{
				this.pelMiddleleft.Visible =false;   //隐藏窗体距离边沿
				this.pelMiddleRight.Visible =false;
				this.panel27.Visible =false;
			}
		}

        /// <summary>
        /// none is the value before any edge has been dragged. The other values select which
        /// outline dimensions follow the cursor.
        /// </summary>
        private enum Direction
        {
            none,
            right,
            bottom,
            rightandbottom
        }
	}
}
