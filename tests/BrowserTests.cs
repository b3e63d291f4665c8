/*
 * Drives a shown BrowserForm through its tabs, address bar, toolbar buttons and menus, and checks
 * which browser control each tab holds and what the window shows for the selected tab. Each test
 * opens pages with AddPage or with a page's own actions. It then reads back TabCount,
 * SelectedIndex, the txtUrl text and the browserCoreSelect index. Non-public controls are reached
 * by name through Field and Call from UiTest, and every address comes from Site.Instance.Url. The
 * tab counts asserted assume a fresh form with no tabs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EO.WebBrowser;
using FenroTor;
using FenroTor.Browser;
using Xunit;

public class BrowserTests : UiTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own form and tab state
    /// doesn't carry over.
    /// </summary>
    private readonly BrowserForm browser = new BrowserForm();
    private readonly CustomTabControl tabs;

    public BrowserTests()
    {
        browser.Show();
        tabs = browser.mainTabs;
    }

    private static string Url(string page) { return Site.Instance.Url(page); }
    private T Control<T>(string name) { return Field<T>(browser, name); }
    /// <summary>
    /// Each tab page holds its browser as Controls[0]; the cast throws InvalidCastException if that
    /// tab holds an IE control.
    /// </summary>
    private ChromeBrowserControl Chrome(int tab) { return (ChromeBrowserControl)tabs.TabPages[tab].Controls[0]; }

    private void ClickCloser(int tab)
    {
        // Clicks 2 pixels in from the closer's top-left corner, so the hit lands inside the close
        // box; a box at (100, 4) gives a click at (102, 6).
        System.Drawing.Rectangle closer = tabs.GetTabCloserRect(tab);
        // OnMouseClick is invoked by name, so no window message, focus or real mouse is needed.
        Call(tabs, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, closer.X + 2, closer.Y + 2, 0));
    }

    [Fact]
    public void AddPageOpensIEAndChromeTabsReselectsOpenPagesAndSwitchesCoreKeepingTheUrl()
    {
        IBrowserControl chrome = browser.AddPage(Url("a"), BrowserCoreType.ChromeCore, false);
        IBrowserControl ie = browser.AddPage(Url("b"), BrowserCoreType.IECore, false);
        Assert.IsType<ChromeBrowserControl>(chrome);
        Assert.IsType<IEBrowserControl>(ie);

        // Asking again for an open URL with false returns the same control and selects its tab,
        // index 0, instead of adding one.
        Assert.Same(chrome, browser.AddPage(Url("a"), BrowserCoreType.ChromeCore, false));
        Assert.Equal(0, tabs.SelectedIndex);
        // With true the same URL opens a third tab anyway.
        browser.AddPage(Url("a"), BrowserCoreType.ChromeCore, true);
        Assert.Equal(3, tabs.TabCount);

        tabs.SelectedIndex = 0;
        // Index 0 of the core selector replaces the selected tab's control with an IE one, and the
        // address bar keeps the URL.
        Control<ComboBox>("browserCoreSelect").SelectedIndex = 0;
        Assert.IsType<IEBrowserControl>(tabs.TabPages[0].Controls[0]);
        Assert.Same(tabs.TabPages[0].Controls[0], browser.GetCurrentBrowser);
        Assert.Equal(Url("a"), Control<TextBox>("txtUrl").Text);
    }

    private void AssertBoundTo(string url, int core)
    {
        // The window's current browser, address bar and core selector must all follow the selected
        // tab; index 1 of the selector is what Chrome tabs show.
        Assert.Same(tabs.SelectedTab.Controls[0], browser.GetCurrentBrowser);
        Assert.Equal(url, Control<TextBox>("txtUrl").Text);
        Assert.Equal(core, Control<ComboBox>("browserCoreSelect").SelectedIndex);
    }

    [Fact]
    public void ClosingTheSelectedMiddleTabBindsTheWindowToTheTabNowShown()
    {
        browser.AddPage(Url("a"), BrowserCoreType.ChromeCore, false);
        browser.AddPage(Url("b"), BrowserCoreType.IECore, false);
        browser.AddPage(Url("c"), BrowserCoreType.ChromeCore, false);
        // Tabs are a, b, c; closing the selected b leaves a shown, so the window must bind to a
        // rather than keep b's control.
        tabs.SelectedIndex = 1;
        ClickCloser(1);
        AssertBoundTo(Url("a"), 1);

        browser.AddPage(Url("d"), BrowserCoreType.ChromeCore, false);
        tabs.SelectedIndex = 1;
        // The tabs are now a, c, d; closing c from its own page must leave two tabs and rebind to
        // a as the closer did.
        Chrome(1).WebView.PageClose();
        Assert.Equal(2, tabs.TabCount);
        AssertBoundTo(Url("a"), 1);
    }

    [Fact]
    public void ReopeningAnOpenPageBindsTheWindowToItsTabSoItsPageCanCloseIt()
    {
        browser.AddPage(Url("a"), BrowserCoreType.ChromeCore, false);
        browser.AddPage(Url("b"), BrowserCoreType.ChromeCore, false);
        browser.AddPage(Url("home"), BrowserCoreType.IECore, false);
        // Re-adding b while the IE home tab is current must select b and bind to it, so the close
        // at index 1 removes b's tab.
        browser.AddPage(Url("b"), BrowserCoreType.ChromeCore, false);
        AssertBoundTo(Url("b"), 1);

        Chrome(1).WebView.PageClose();
        Assert.Equal(2, tabs.TabCount);
    }

    [Fact]
    public void AddIEBrowserOpensAnIETabAndHandsBackItsAutomationObject()
    {
        // AddIEBrowser takes a new window's navigating arguments; it must add one IE tab bound to
        // that URL and leave AutomationObject null.
        BrowserExtendedNavigatingEventArgs e = new BrowserExtendedNavigatingEventArgs(new Uri(Url("popup")), "opener");
        browser.AddIEBrowser(e);
        Assert.Equal(1, tabs.TabCount);
        Assert.IsType<IEBrowserControl>(browser.GetCurrentBrowser);
        Assert.Null(e.AutomationObject);
        Assert.Equal(Url("popup"), Control<TextBox>("txtUrl").Text);
    }

    [Fact]
    public void PageNewWindowOpensATabAndAPageClosingItselfClosesItsTab()
    {
        browser.AddPage(Url("opener"), BrowserCoreType.ChromeCore, false);
        // A page opening a window adds a second Chrome tab captioned with the new page's title,
        // here "popup".
        Chrome(0).WebView.PageOpenWindow(Url("popup"));
        Assert.Equal(2, tabs.TabCount);
        Assert.Equal(Url("popup"), Chrome(1).Url);
        Assert.Equal("popup", tabs.TabPages[1].Text);

        Chrome(1).WebView.PageClose();
        Assert.Equal(1, tabs.TabCount);
    }

    [Fact]
    public void BackForwardAndRefreshFollowTheHistoryAndMoveTheAddressBar()
    {
        Button back = Control<Button>("toolBack"), forward = Control<Button>("toolForward");
        browser.AddPage(Url("first"), BrowserCoreType.ChromeCore, false);
        // One page in history leaves back off; one navigation turns it on while forward stays off.
        Assert.False(back.Enabled);
        Chrome(0).Navigate(Url("second"));
        Assert.True(back.Enabled);
        Assert.False(forward.Enabled);

        // Back then forward must each move the address bar, and the tab caption follows the page
        // shown.
        Call(back, "OnClick", EventArgs.Empty);
        Assert.Equal(Url("first"), Control<TextBox>("txtUrl").Text);
        Assert.True(forward.Enabled);
        Assert.False(back.Enabled);
        Call(forward, "OnClick", EventArgs.Empty);
        Assert.Equal(Url("second"), Control<TextBox>("txtUrl").Text);
        Assert.Equal("second", tabs.TabPages[0].Text);

        int loads = 0;
        // Counting LoadCompleted shows that refresh reloads exactly once and stays on the second
        // page.
        Chrome(0).WebView.LoadCompleted += (s, e) => loads++;
        Call(Control<Button>("toolRfresh"), "OnClick", EventArgs.Empty);
        Assert.Equal(1, loads);
        Assert.Equal(Url("second"), Chrome(0).Url);
    }

    [Fact]
    public void LongTitleIsCutInTheTabAndAFailureShowsInTheStatusBar()
    {
        // The decoded title has 23 characters; the tab keeps the first 10 plus "...", and the
        // tooltip keeps the whole title.
        browser.AddPage(Url("A%20title%20longer%20than%20ten"), BrowserCoreType.ChromeCore, false);
        Assert.Equal("A title lo...", tabs.TabPages[0].Text);
        Assert.Equal("A title longer than ten", tabs.TabPages[0].ToolTipText);

        // A missing page must put its 404 status in lbWarning.
        Chrome(0).Navigate(Url("missing"));
        Assert.Contains("404", Control<ToolStripStatusLabel>("lbWarning").Text);
    }

    [Fact]
    public void DefaultPageInTheFirstTabRefusesToCloseWhileAnotherTabCloses()
    {
        // With DefaultPage set to the home URL, the first tab holding it refuses to close while
        // tab 1 closes normally.
        Settings["DefaultPage"] = Url("home");
        browser.AddPage(Url("home"), BrowserCoreType.ChromeCore, false);
        browser.AddPage(Url("other"), BrowserCoreType.ChromeCore, false);

        ClickCloser(0);
        Assert.Equal(2, tabs.TabCount);
        // MessageBoxes records the texts shown; this one says the default page can't be closed.
        Assert.Equal(new[] { "默认页面不能关闭！" }, MessageBoxes);
        ClickCloser(1);
        Assert.Equal(1, tabs.TabCount);
        Assert.Equal(Url("home"), Chrome(0).Url);
    }

    [Fact]
    public void AddressBarSearchButtonAndNewTabButtonOpenPages()
    {
        TextBox address = Control<TextBox>("txtUrl");
        // Index 1 picks the Chrome core before Enter opens the typed URL, whose page title is then
        // checked.
        Control<ComboBox>("browserCoreSelect").SelectedIndex = 1;
        address.Text = Url("typed");
        Call(address, "OnKeyDown", new KeyEventArgs(Keys.Enter));
        Assert.Equal("typed", browser.GetCurrentBrowser.Title);

        // The new-tab button adds a tab and clears the address bar; toolAdd then loads the typed
        // URL so tab 1 takes its title.
        Call(Control<CircleButton>("btNewPage"), "OnClick", EventArgs.Empty);
        Assert.Equal(2, tabs.TabCount);
        Assert.Equal("", address.Text);
        address.Text = Url("searched");
        Call(Control<Button>("toolAdd"), "OnClick", EventArgs.Empty);
        Assert.Equal("searched", tabs.TabPages[1].Text);
    }

    [Fact]
    public void StatusBarShowsTheNetworkSpeed()
    {
        // The speed label fills in on a timer, so Pump waits until it starts with the upload part
        // before the download part is checked.
        Assert.True(Pump(() => Control<ToolStripStatusLabel>("tmrLabel").Text.StartsWith("上传:")));
        Assert.Contains("KB/s 下载:", Control<ToolStripStatusLabel>("tmrLabel").Text);
    }

    [Fact]
    public void SettingsButtonOpensTheSettingsWhichSaveAndTheAboutBox()
    {
        string about = null;
        // Answers the two dialogs the menu items open: the settings dialog gets a new RDS_Domain
        // and is accepted, and the about box's control texts are joined with "|" before it closes.
        OnDialog = dialog =>
        {
            if (dialog is SettingForm)
            {
                dialog.Controls.Find("RDS_Domain", false)[0].Text = "127.0.0.1";
                ((Button)dialog.AcceptButton).PerformClick();
            }
            if (dialog is AboutForm)
            {
                about = string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text));
                dialog.Close();
            }
        };
        ContextMenuStrip menu = Control<ContextMenuStrip>("contextMenuStrip1");
        menu.Items["tsmSetting"].PerformClick();
        // The accepted value must be saved back into Settings.
        Assert.Equal("127.0.0.1", Settings["RDS_Domain"]);
        menu.Items["tsmAbout"].PerformClick();
        Assert.Contains("FenroTor 税款计算器", about);
        Assert.Contains("http://www.vendor.example", about);
    }

    [Fact]
    public void ChromePageContextMenuGoesBackAndThePermissionPromptAnswers()
    {
        browser.AddPage(Url("one"), BrowserCoreType.ChromeCore, false);
        ChromeBrowserControl chrome = Chrome(0);
        chrome.Navigate(Url("two"));
        MenuItemCollection items = null;
        chrome.WebView.BeforeContextMenu += (s, e) => items = e.Menu.Items;
        // A right mouse-up raises BeforeContextMenu; its non-separator items must be back,
        // forward, view source and print, in that order.
        Call(chrome, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
        Assert.Equal(new[] { "回退", "前进", "查看源代码", "打印" }, items.Where(i => !i.IsSeparator).Select(i => i.Text));

        // Running the back item's command returns to the first page.
        chrome.WebView.InvokeCommand(items.First(i => i.Text == "回退").CommandId);
        Assert.Equal(Url("one"), chrome.Url);

        // Answer is the reply to the next message box; Yes must allow the permission request, and
        // the prompt must name the page's URL.
        Answer = DialogResult.Yes;
        Assert.True(chrome.WebView.PageAskPermission().Allowed);
        Assert.Contains(Url("one"), MessageBoxes.Single());
    }
}
