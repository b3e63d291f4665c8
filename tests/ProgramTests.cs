/*
 * Runs the main panel form, alone or through the assembly's entry point, and drives it with the
 * calls its Flash movie would make. Context packs each call's arguments, a module name under
 * flashTipCall plus taxName, and FlashCall wraps them for CallFromMovie. The tests then check
 * which windows open or hide, what the tray icon and its timer do, and how JSInvoker routes page
 * calls.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenroTor;
using FenroTor.Browser;
using Microsoft.Win32;
using Xunit;

public class ProgramTests : UiTest
{
    private static string Context(string module)
    {
        // taxName must be present; a call packed without it throws.
        return ContextPackager.ContextArgToXML(new[,] { { "flashTipCall", module }, { "taxName", "增值税" } });
    }

    [Fact]
    public void StartShowsTheFlashPanelAndTrayExitEndsTheProgramWithTheBrowserOpen()
    {
        MainForm shown = null;
        int leftOpen = -1;
        // The entry point runs its own message loop and returns only when that loop ends, so the
        // checks run from a timer tick once a MainForm is visible.
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            shown = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
            if (shown == null) return;
            timer.Stop();
            // The browser is shown first, so the tray's exit item must close it too; leftOpen
            // counts the forms still open afterwards.
            shown.CallFromMovie(FlashCall(Context("showFormOrHide")));
            Field<NotifyIcon>(shown, "notifyIcon").ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "退出").PerformClick();
            leftOpen = Application.OpenForms.Count;
            // If forms remain, the browser is disposed and the loop ended by hand so Invoke
            // returns and the assertion can report the count.
            if (leftOpen == 0) return;
            Field<BrowserForm>(shown, "browserForm").Dispose();
            Application.Exit();
        };
        timer.Start();
        typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);

        Assert.Equal(0, leftOpen);
        Assert.Equal("税款计算器", shown.Text);
        Assert.NotEmpty(shown.Movie);
        RegistryKey emulation = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION");
        // After a run with no IE version in the registry, the emulation value for this process is
        // 0.
        Assert.Equal(0, emulation.GetValue(Process.GetCurrentProcess().ProcessName + ".exe"));
    }

    [Fact]
    public void HomePageOpensTheTaxSiteInAnIETabAndTaxWakerTheChromeCore()
    {
        Settings["DZSWJ_URL"] = Site.Instance.Url("home");
        Settings["HQGZH_URL"] = Site.Instance.Url("waker");
        MainForm main = new MainForm();
        main.Show();
        string served = null;
        main.OnFlashCallServices += (s, e) => served = e.Data;
        BrowserForm browser = Field<BrowserForm>(main, "browserForm");

        // homePage opens an IE tab with an empty Url and raises OnFlashCallServices carrying
        // "flashTipCall".
        main.CallFromMovie(FlashCall(Context("homePage")));
        Assert.True(browser.Visible);
        Assert.IsType<IEBrowserControl>(browser.GetCurrentBrowser);
        Assert.Equal("", browser.GetCurrentBrowser.Url);
        Assert.Equal("flashTipCall", served);

        // taxWakerForm opens HQGZH_URL in the Chrome core.
        main.CallFromMovie(FlashCall(Context("taxWakerForm")));
        Assert.Equal(BrowserCoreType.ChromeCore, browser.GetCurrentBrowser.BrowserCoreType);
        Assert.Equal(Site.Instance.Url("waker"), browser.GetCurrentBrowser.Url);
        Assert.Equal("waker", browser.GetCurrentBrowser.Title);
    }

    [Fact]
    public void PanelShowsTheBrowserOpensSettingsAndHidesItself()
    {
        MainForm main = new MainForm();
        main.Show();
        // Each module name picks one action: show the browser, open a single settings form, or
        // hide the panel.
        main.CallFromMovie(FlashCall(Context("showFormOrHide")));
        Assert.True(Field<BrowserForm>(main, "browserForm").Visible);
        main.CallFromMovie(FlashCall(Context("settingForm")));
        Assert.Single(Application.OpenForms.OfType<SettingForm>());
        main.CallFromMovie(FlashCall(Context("closeFlashForm")));
        Assert.False(main.Visible);
    }

    [Fact]
    public void PanelCallWithoutTaxNameFailsWithContextPackagersMessage()
    {
        MainForm main = new MainForm();
        string call = FlashCall(ContextPackager.ContextArgToXML(new[,] { { "flashTipCall", "homePage" } }));
        Exception e = Assert.Throws<Exception>(() => main.CallFromMovie(call));
        Assert.Equal("在RunTimeContext里找不到属性：taxName", e.Message);
    }

    [Fact]
    public void NoticeWhileHiddenCallsTheMovieAndFlashesTheTrayUntilDoubleClicked()
    {
        MainForm main = new MainForm();
        main.Show();
        // Hidden before the notice, so the tray starts flashing.
        main.Visible = false;
        NotifyIcon tray = Field<NotifyIcon>(main, "notifyIcon");
        Timer flashing = Field<Timer>(main, "timer1");

        // RefreshChatMsgNum passes both counts to the movie as a quoted-argument eval call and
        // starts timer1.
        string movie = Output(() => main.RefreshChatMsgNum(1, 2));
        Assert.Contains("eval(\"RefreshChatMsgNum('1','2')\")", movie);
        Assert.True(flashing.Enabled);
        // Pump waits for a tick to swap in flashIcon.
        Assert.True(Pump(() => tray.Icon == Field<System.Drawing.Icon>(main, "flashIcon")));

        // Double-clicking the tray shows the panel again and stops the flashing.
        Call(tray, "OnDoubleClick", EventArgs.Empty);
        Assert.True(main.Visible);
        Assert.False(flashing.Enabled);
    }

    [Fact]
    public void PageCallsReachTheSubscribedWindowsAndAnswerEmptyWithoutOne()
    {
        // Creating a MainForm is enough for ShowTaxTip to reach it: a message box with the name, a
        // null answer, and an empty answer from GetObjctFromCS.
        new MainForm();
        Assert.Null(JSInvoker.Instance.CallCS("ShowTaxTip", "1"));
        Assert.Equal(new[] { "ShowTaxTip" }, MessageBoxes);
        Assert.Equal("", JSInvoker.Instance.GetObjctFromCS("GetUser", "1"));
        // Setting the OnJSCall field to null drops every subscriber, and with none CallCS answers
        // an empty string.
        typeof(JSInvoker).GetField("OnJSCall", Any).SetValue(JSInvoker.Instance, null);
        Assert.Equal("", JSInvoker.Instance.CallCS("ShowTaxTip", "1"));
    }
}
