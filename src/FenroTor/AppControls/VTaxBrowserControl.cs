/*
 * Subclasses ChromeBrowserControl with an empty constructor and adds no behaviour.
 */
namespace FenroTor.AppControls
{
    using System.Windows.Forms;
    using FenroTor.Browser;

    public class VTaxBrowserControl : ChromeBrowserControl
    {
        public VTaxBrowserControl()
        {
        }
    }
}
