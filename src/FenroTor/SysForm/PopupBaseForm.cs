using System.Windows.Forms;

namespace FenroTor.SysForm
{
    /// <summary>
    /// 弹出窗口基类，内容放在 pelContent 中
    /// </summary>
    public class PopupBaseForm : BaseForm
    {
        protected Panel pelContent;

        public PopupBaseForm()
        {
            this.pelContent = new Panel();
            this.pelContent.Dock = DockStyle.Fill;
            this.pelContent.Name = "pelContent";
            // pelBody belongs to BaseForm. Derived forms put their controls in pelContent, which
            // fills the body.
            this.pelBody.Controls.Add(this.pelContent);
        }
    }
}
