// Stand-in for CustomTabControl, the published tab control with styled tabs and tab closers that
// BrowserForm.mainTabs is. No registry serves it. A small working replacement: a TabControl whose
// tabs draw a closer; clicking it raises TabClosing and removes the tab unless the handler cancels.
using System.Drawing;

namespace System.Windows.Forms
{
    public enum TabStyle { Default, Chrome }

    /// <summary>The look BrowserForm sets; this replacement draws only the closer and the text.</summary>
    public class TabStyleProvider
    {
        public Color BorderColor { get; set; }
        public Color BorderColorHot { get; set; }
        public Color BorderColorSelected { get; set; }
        public Color CloserColor { get; set; }
        public Color CloserColorActive { get; set; }
        public bool FocusTrack { get; set; }
        public bool HotTrack { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public float Opacity { get; set; }
        public int Overlap { get; set; }
        public Point Padding { get; set; }
        public int Radius { get; set; }
        public bool ShowTabCloser { get; set; }
        public Color TextColor { get; set; }
        public Color TextColorDisabled { get; set; }
        public Color TextColorSelected { get; set; }
    }

    public class CustomTabControl : TabControl
    {
        private const int CloserSize = 10;
        private readonly TabStyleProvider displayStyleProvider = new TabStyleProvider();

        public event EventHandler<TabControlCancelEventArgs> TabClosing;

        public CustomTabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
            Padding = new Point(12 + CloserSize, 4);
        }

        public TabStyle DisplayStyle { get; set; }

        public TabStyleProvider DisplayStyleProvider
        {
            get { return displayStyleProvider; }
        }

        public Rectangle GetTabCloserRect(int index)
        {
            Rectangle tab = GetTabRect(index);
            return new Rectangle(tab.Right - CloserSize - 4, tab.Top + (tab.Height - CloserSize) / 2, CloserSize, CloserSize);
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new TabCollection(this);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle tab = GetTabRect(e.Index);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, new Point(tab.X + 4, tab.Y + 3), ForeColor);
            Rectangle closer = GetTabCloserRect(e.Index);
            using (Pen pen = new Pen(Color.DimGray, 2))
            {
                e.Graphics.DrawLine(pen, closer.Left, closer.Top, closer.Right, closer.Bottom);
                e.Graphics.DrawLine(pen, closer.Left, closer.Bottom, closer.Right, closer.Top);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for (int i = 0; i < TabCount; i++)
            {
                if (!GetTabCloserRect(i).Contains(e.Location)) continue;
                SelectedIndex = i;
                TabControlCancelEventArgs args = new TabControlCancelEventArgs(TabPages[i], i, false, TabControlAction.Deselecting);
                if (TabClosing != null) TabClosing(this, args);
                if (!args.Cancel) TabPages.RemoveAt(i);
                return;
            }
        }

        /// <summary>As on .NET, removing the selected tab selects the first one and raises SelectedIndexChanged
        /// (Mono keeps the index and raises nothing unless the removed tab was the last one).</summary>
        private class TabCollection : TabControl.ControlCollection
        {
            private readonly CustomTabControl owner;

            public TabCollection(CustomTabControl owner) : base(owner)
            {
                this.owner = owner;
            }

            public override void Remove(Control value)
            {
                bool selected = value != null && value == owner.SelectedTab;
                base.Remove(value);
                if (!selected || owner.TabCount == 0) return;
                if (owner.SelectedIndex != 0) owner.SelectedIndex = 0;
                else owner.OnSelectedIndexChanged(EventArgs.Empty);
            }
        }
    }
}
