/*
 * Covers the smaller windows and helpers: the inquiry chat window and its screen capture,
 * registration, user-type choice, the mask form, Context packing, CircleButton colours,
 * VTaxBrowserControl and the IE emulation registry value. Page-to-program calls go through
 * JSInvoker.Instance.CallCS with a method name and a string argument. A captured image comes back
 * inside a script that Output catches, and SentImage loads it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FenroTor;
using FenroTor.AppControls;
using FenroTor.Browser;
using FenroTor.ScreenShot;
using FenroTor.SysForm;
using Microsoft.Win32;
using Xunit;

public class DialogTests : UiTest
{
    private static Bitmap SentImage(string script)
    {
        // Takes the Base64 inside receiveImageBase64('...'); with no such call the group is empty,
        // the decoded array has no bytes and the Bitmap constructor throws.
        Match sent = Regex.Match(script, @"receiveImageBase64\('([^']+)'\);");
        return new Bitmap(new MemoryStream(Convert.FromBase64String(sent.Groups[1].Value)));
    }

    private static InquiryForm Inquiry(string userInfo)
    {
        // Each inquiry window loads the chat page with the given user info and is shown at once.
        InquiryForm form = new InquiryForm(userInfo, Site.Instance.Url("chat"));
        form.Show();
        return form;
    }

    [Fact]
    public void InquiryPageGetsTheUserInfoAndAFullScreenCapture()
    {
        InquiryForm form = Inquiry("{\"user\":\"张三\"}");
        // TransferData hands the page the window's user info; a full capture ("true") sends an
        // image the size of the primary screen and leaves the window visible.
        Assert.Equal("{\"user\":\"张三\"}", JSInvoker.Instance.CallCS("TransferData", ""));
        string script = Output(() => JSInvoker.Instance.CallCS("CaptureScreenImage", "true"));
        Assert.Equal(Screen.PrimaryScreen.Bounds.Size, SentImage(script).Size);
        Assert.True(form.Visible);

        // A second window opened after the first closes must answer with its own user info.
        form.Close();
        form = Inquiry("{\"user\":\"李四\"}");
        Assert.Equal("{\"user\":\"李四\"}", JSInvoker.Instance.CallCS("TransferData", ""));
        script = Output(() => JSInvoker.Instance.CallCS("CaptureScreenImage", "true"));
        Assert.Equal(Screen.PrimaryScreen.Bounds.Size, SentImage(script).Size);
        Assert.True(form.Visible);
    }

    [Fact]
    public void InquirySnipSendsTheDraggedRegionAndEscapeShowsTheWindowAgain()
    {
        InquiryForm form = Inquiry("{}");
        // "false" asks for a region instead: the window hides and one SnipForm opens.
        JSInvoker.Instance.CallCS("CaptureScreenImage", "false");
        Assert.False(form.Visible);
        SnipForm snip = Application.OpenForms.OfType<SnipForm>().Single();
        string script = Output(() =>
        {
            // Dragging from (10, 20) to (110, 70) gives a 110-10 by 70-20 = 100 by 50 image, and
            // then the window shows again.
            Call(snip, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 20, 0));
            Call(snip, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 110, 70, 0));
        });
        Assert.Equal(new Size(100, 50), SentImage(script).Size);
        Assert.True(form.Visible);

        JSInvoker.Instance.CallCS("CaptureScreenImage", "false");
        snip = Application.OpenForms.OfType<SnipForm>().Single();
        // Escape cancels: nothing is written and the window comes back.
        Assert.Equal("", Output(() => Call(snip, "OnKeyDown", new KeyEventArgs(Keys.Escape))));
        Assert.True(form.Visible);

        // Repeated with a fresh window, so the cancel path also works after an earlier window has
        // closed.
        form.Close();
        form = Inquiry("{}");
        JSInvoker.Instance.CallCS("CaptureScreenImage", "false");
        snip = Application.OpenForms.OfType<SnipForm>().Single();
        Call(snip, "OnKeyDown", new KeyEventArgs(Keys.Escape));
        Assert.True(form.Visible);
    }

    [Fact]
    public void InquiryRefreshChatWinHidesItAndNewUserInfoReloadsThePage()
    {
        InquiryForm form = Inquiry("old");
        int loads = 0;
        Field<ChromeBrowserControl>(form, "browser").WebView.LoadCompleted += (s, e) => loads++;
        // RefreshChatWin hides the window without reloading; RefreshWeb then reloads once, and
        // TransferData gives the new info.
        JSInvoker.Instance.CallCS("RefreshChatWin", "");
        Assert.False(form.Visible);
        Assert.Equal(0, loads);
        form.RefreshWeb("new");
        Assert.Equal(1, loads);
        Assert.Equal("new", JSInvoker.Instance.CallCS("TransferData", ""));
    }

    [Fact]
    public void RegistrationPageChecksTheUserNameAndClosesTheWindow()
    {
        // The registration window loads ZC_URL, whose page title must be "regist".
        Settings["ZC_URL"] = Site.Instance.Url("regist");
        RegistForm form = new RegistForm();
        string name = null;
        form.OnJSCallCheckUserName += (s, e) => { name = e.Data; e.Result = "free"; };
        form.Show();
        Assert.Equal("regist", Field<ChromeBrowserControl>(form, "browser").Title);
        // CheckUserName passes the name to OnJSCallCheckUserName and answers with the Result the
        // handler set.
        Assert.Equal("free", JSInvoker.Instance.CallCS("CheckUserName", "alice"));
        Assert.Equal("alice", name);
        JSInvoker.Instance.CallCS("CloseRegistWin", "");
        Assert.True(form.IsDisposed);

        name = null;
        // A second window with no handler answers null, and the first window's handler isn't
        // reached.
        RegistForm again = new RegistForm();
        again.Show();
        Assert.Null(JSInvoker.Instance.CallCS("CheckUserName", "bob"));
        Assert.Null(name);
        JSInvoker.Instance.CallCS("CloseRegistWin", "");
        Assert.True(again.IsDisposed);
    }

    [Fact]
    public void ChoosingAgentSetsTheUserTypeAndClosesWithOK()
    {
        SelectNewUserTypeForm form = new SelectNewUserTypeForm();
        // Clicking the agent button must close the dialog with OK and set SelectType to "0".
        OnDialog = dialog => Field<Button>(dialog, "btnAgentSelect").PerformClick();
        Assert.Equal(DialogResult.OK, form.ShowDialog());
        Assert.Equal("0", form.SelectType);
    }

    [Fact]
    public void ClosingEitherTheMaskOrItsDialogClosesBoth()
    {
        MaskForm mask = new MaskForm();
        Form dialog = new Form();
        // The mask shows on top with the dialog; closing either one must dispose the other.
        mask.ShowCustomForm(dialog);
        Assert.True(mask.Visible && dialog.Visible && mask.TopMost);
        dialog.Close();
        Assert.True(mask.IsDisposed);

        mask = new MaskForm();
        dialog = new Form();
        mask.ShowCustomForm(dialog);
        mask.Close();
        Assert.True(dialog.IsDisposed);
    }

    [Fact]
    public void ContextPacksValuesAndReadsThemBackOrNamesTheMissingOne()
    {
        // Each row becomes one element named by its first column, inside a Context root, in row
        // order.
        string xml = ContextPackager.ContextArgToXML(new[,] { { "KEY", "KEYDOWN_ENTER" }, { "VALUE", "true" } });
        Assert.Equal("<Context><KEY>KEYDOWN_ENTER</KEY><VALUE>true</VALUE></Context>", xml);
        Assert.Equal("true", ContextPackager.GetValueFromContext(xml, "VALUE"));
        // A missing name throws with a message that names it.
        Exception e = Assert.Throws<Exception>(() => ContextPackager.GetValueFromContext(xml, "NAME"));
        Assert.Equal("在RunTimeContext里找不到属性：NAME", e.Message);
    }

    [Fact]
    public void CircleButtonTakesItsHoverPressAndRestColours()
    {
        CircleButton button = new CircleButton();
        // Hover, press and leave each set mColor: the hover RGB value, then Orange, then
        // LightGray.
        Call(button, "OnMouseEnter", EventArgs.Empty);
        Assert.Equal(Color.FromArgb(229, 233, 227), Field<Color>(button, "mColor"));
        Call(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        Assert.Equal(Color.Orange, Field<Color>(button, "mColor"));
        Call(button, "OnMouseLeave", EventArgs.Empty);
        Assert.Equal(Color.LightGray, Field<Color>(button, "mColor"));
    }

    [Fact]
    public void VTaxBrowserControlBrowsesWithTheChromeCore()
    {
        VTaxBrowserControl control = new VTaxBrowserControl();
        string title = null;
        control.TitleChanged += (s, e) => title = e.Data;
        // AttachPage comes before Navigate; the page title reaches TitleChanged and the control
        // reports the Chrome core.
        control.AttachPage();
        control.Navigate(Site.Instance.Url("vtax"));
        Assert.Equal("vtax", title);
        Assert.Equal(BrowserCoreType.ChromeCore, control.BrowserCoreType);
    }

    [Fact]
    public void IEEmulationFollowsTheInstalledInternetExplorer()
    {
        // CreateSubKey opens the key writable on each call, so every SetValue and DeleteValue
        // below can write.
        Func<RegistryKey> ie = () => Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer");
        try
        {
            // Version 9.0.8112 alone gives 9; with svcVersion 11.0.9600 present, the emulation
            // value for this process's exe becomes 11000.
            ie().SetValue("Version", "9.0.8112");
            Assert.Equal(9, IEVersion.ieVersion());
            ie().SetValue("svcVersion", "11.0.9600");
            IEVersion.BrowserEmulationSet();
            RegistryKey emulation = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
            Assert.Equal(11000, emulation.GetValue(Process.GetCurrentProcess().ProcessName + ".exe"));
        }
        finally
        {
            // Both values are removed even on failure, so later tests, such as the start test
            // expecting emulation 0, see no installed version.
            ie().DeleteValue("Version");
            ie().DeleteValue("svcVersion");
        }
    }
}
