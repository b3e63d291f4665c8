// One short example that opens the dialogs and controls other programs use, and does the host's part
// where a page, the Flash movie, the user or the voice server would act. See README.md for each command.
// Leading --Name=Value arguments set a program setting (DZSWJ_URL, ZC_URL, ...) for this run.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using caltaNia.HardwareLib;
using FenroTor;
using FenroTor.AppControls;
using FenroTor.Browser;
using FenroTor.ScreenShot;
using FenroTor.SysForm;

static class Example
{
    [DllImport("NNScreen.dll")]
    static extern void NNSServerSend(int type, string user, string text, int len);

    [STAThread]
    static void Main(string[] args)
    {
        // The settings object is reached by reflection on MainForm's assembly, so the values set
        // here land in the same Default instance the library reads during this run.
        ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(MainForm).Assembly
            .GetType("FenroTor.Properties.Settings").GetProperty("Default").GetValue(null, null);
        // Settings must come before the command name, and a command name must follow them.
        int n = 0;
        for (; args[n].StartsWith("--"); n++)
        {
            // The split happens at the first '=' only, so a value may itself contain '=':
            // "--A=b=c" sets A to "b=c". The name must be an existing setting, or the indexer
            // throws before the try below.
            string[] pair = args[n].Substring(2).Split(new[] { '=' }, 2);
            settings[pair[0]] = pair[1];
        }
        string name = args[n];
        string[] inputs = args.Skip(n + 1).ToArray();
        // Any exception from a command ends it and prints only its message.
        try
        {
            Run(name, inputs);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    static void Run(string name, string[] inputs)
    {
        // An unknown command name does nothing.
        switch (name)
        {
            case "flash": Flash(inputs); break;
            case "inquiry": Inquiry(inputs); break;
            case "regist": Regist(inputs); break;
            case "usertype": UserType(inputs); break;
            case "update": Update(inputs); break;
            case "mask": Mask(); break;
            case "camera": Camera(inputs); break;
            case "idcard": IDCard(inputs); break;
            case "remote": Remote(inputs); break;
        }
    }

    /// <summary>Runs the windows' messages until the condition holds or the time is up.</summary>
    static void Pump(Func<bool> done, int ms = int.MaxValue)
    {
        // int.MaxValue means no time limit. The condition is tested before the first wait, so one
        // that already holds returns at once.
        DateTime end = ms == int.MaxValue ? DateTime.MaxValue : DateTime.Now.AddMilliseconds(ms);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            // The 20 ms sleep keeps the loop from spinning between message batches.
            System.Threading.Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Depth-first search by Text, starting with root itself, that returns the first match or null.
    /// Callers cast and use the result directly, so a caption that is not found throws.
    /// </summary>
    static Control Find(Control root, string text)
    {
        if (root.Text == text) return root;
        foreach (Control c in root.Controls)
        {
            Control found = Find(c, text);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>Page calls as Command=Data, made through JSInvoker as a page makes them.</summary>
    static void PageCalls(string[] calls)
    {
        foreach (string call in calls)
        {
            // Each call must contain '=' or pair[1] is out of range. Data may contain further '='.
            string[] pair = call.Split(new[] { '=' }, 2);
            Console.WriteLine(pair[0] + " -> " + JSInvoker.Instance.CallCS(pair[0], pair[1]));
            // Lets whatever the call started run before the next call.
            Application.DoEvents();
        }
    }

    // flash <call xml>...: the program's main window; the panel delivers each call; then what shows.
    static void Flash(string[] calls)
    {
        MainForm main = new MainForm();
        main.OnFlashCallServices += (s, e) => Console.WriteLine("OnFlashCallServices " + e.Data);
        main.Show();
        foreach (string xml in calls) main.CallFromMovie(xml);
        // The condition never holds, so this always waits the full two seconds.
        Pump(() => false, 2000);
        foreach (BrowserForm browser in Application.OpenForms.OfType<BrowserForm>().Where(b => b.Visible))
            Console.WriteLine("browser window: " + browser.mainTabs.TabCount + " tabs, current " +
                browser.GetCurrentBrowser.BrowserCoreType + " " + browser.GetCurrentBrowser.Url);
        Console.WriteLine("main window visible: " + main.Visible);
    }

    // inquiry <user info> <url> [Command=Data]...
    static void Inquiry(string[] inputs)
    {
        InquiryForm form = new InquiryForm(inputs[0], inputs[1]);
        form.Show();
        PageCalls(inputs.Skip(2).ToArray());
        // Returns at once when no SnipForm is open.
        Pump(() => !Application.OpenForms.OfType<SnipForm>().Any());
        Console.WriteLine("InquiryForm visible: " + form.Visible);
    }

    // regist [Command=Data]...: the page at ZC_URL calls CheckUserName / CloseRegistWin.
    static void Regist(string[] calls)
    {
        RegistForm form = new RegistForm();
        // Every user name check is answered "ok".
        form.OnJSCallCheckUserName += (s, e) => { Console.WriteLine("OnJSCallCheckUserName " + e.Data); e.Result = "ok"; };
        form.Show();
        PageCalls(calls);
        Console.WriteLine("RegistForm closed: " + form.IsDisposed);
    }

    // usertype [Agent|Seller]: the user's choice, clicked when given.
    static void UserType(string[] inputs)
    {
        SelectNewUserTypeForm form = new SelectNewUserTypeForm();
        // Once the form is shown, clicks the button whose caption equals the argument. ShowDialog
        // blocks until the form closes.
        if (inputs.Length > 0) form.Shown += delegate { ((Button)Find(form, inputs[0])).PerformClick(); };
        Console.WriteLine("DialogResult " + form.ShowDialog() + ", SelectType " + form.SelectType);
    }

    // update <version> <notes> <date> <component list file> <download url>
    static void Update(string[] inputs)
    {
        bool reported = false;
        // The fourth argument is a file path, and its contents are passed, not the path.
        UpdateForm form = new UpdateForm(inputs[0], inputs[1], inputs[2], File.ReadAllText(inputs[3]), inputs[4]);
        form.UpdateProcess += (state, message) => { Console.WriteLine("UpdateProcess " + state + " " + message); reported = true; };
        form.Show();
        // Waits with no limit until the first UpdateProcess report.
        Pump(() => reported);
    }

    // mask: a dialog over the mask for two seconds; closing the dialog closes the mask.
    static void Mask()
    {
        MaskForm mask = new MaskForm();
        Form dialog = new Form { Text = "Dialog", StartPosition = FormStartPosition.CenterScreen };
        mask.ShowCustomForm(dialog);
        Pump(() => mask.IsDisposed, 2000);
        // Closes the dialog only if the mask did not close within the two seconds.
        if (!dialog.IsDisposed) dialog.Close();
        Console.WriteLine("mask closed: " + mask.IsDisposed);
    }

    // camera [test]: the devices found; "test" presses 测 试 and shows each line's result.
    static void Camera(string[] inputs)
    {
        CameraAndAudioDevicesState state = CameraAndAudioDevicesChecker.Check();
        Console.WriteLine("camera " + state.IsCameraInstall + ", microphone " + state.IsAudioInstall + ", speaker " + state.IsSpeakerInstall);
        CameraAndAudioCheckForm form = new CameraAndAudioCheckForm();
        form.Show();
        if (inputs.Length == 0)
        {
            Pump(() => form.IsDisposed);
            return;
        }
        // The buttons are found by their captions, spaces included.
        Button test = (Button)Find(form, "测 试"), back = (Button)Find(form, "返 回");
        test.PerformClick();
        // Waits with no limit until 返 回 is enabled again, which is taken as the end of the test.
        Pump(() => back.Enabled);
        // Pairs of output label and control name, so the loop steps by 2.
        string[] lines = { "camera", "qmcHASXPUx", "microphone", "HpMH8mYnlX", "speaker", "WtZHodMX9u" };
        for (int i = 0; i < lines.Length; i += 2)
        {
            Control message = form.Controls.Find(lines[i + 1], true)[0];
            // A hidden message control is printed as "ok".
            Console.WriteLine(lines[i] + ": " + (message.Visible ? message.Text : "ok"));
        }
        form.Close();
    }

    // idcard: reads the card with its photo (CARDAPI2_CARD names the card file) and saves the card's images.
    static void IDCard(string[] inputs)
    {
        IDCardReader reader = IDCardReader.Instance;
        Console.WriteLine("ready: " + reader.CheckIsReady());
        reader.ReadEnd += (s, e) => Console.WriteLine("ReadEnd " + e.Data.Length + " chars");
        string xml = reader.InitIDCardReader(true, true);
        Console.WriteLine(xml);
        DataSet card = new DataSet();
        card.ReadXml(new StringReader(xml));
        reader.saveToImage(card);
        // The card's images are read from IDCardImage under the startup folder.
        foreach (string file in Directory.GetFiles(Application.StartupPath + "/IDCardImage"))
            Console.WriteLine(file + ": " + reader.GetImageBase64String(file).Length + " chars as base64");
    }

    // remote <context xml> [server:type:user:text:len | flash:KEY:VALUE | info:text]...
    static void Remote(string[] inputs)
    {
        RemoteControl bar = new RemoteControl();
        bar.Show();
        bar.Login(inputs[0]);
        foreach (string step in inputs.Skip(1))
        {
            // The split is on every ':', so no part can contain ':'. A server step needs five
            // parts.
            string[] p = step.Split(':');
            if (p[0] == "server") NNSServerSend(int.Parse(p[1]), p[2], p[3], int.Parse(p[4]));
            if (p[0] == "flash")
                bar.CallFromMovie("<invoke EBAPP_OBJECT_METHOD=\"SetCallBackKeys\"><ARG><string>" + System.Security.SecurityElement.Escape(
                    ContextPackager.ContextArgToXML(new[,] { { "KEY", p[1] }, { "VALUE", p[2] } })) + "</string></ARG></invoke>");
            if (p[0] == "info") bar.SetControlerInfo(p[1]);
            Application.DoEvents();
        }
        // txtLog and btnRequestService sit inside the hidden pnlDebug, so the searches are
        // recursive.
        Console.WriteLine(bar.Controls.Find("txtLog", true)[0].Text);
        Console.WriteLine("request button enabled: " + bar.Controls.Find("btnRequestService", true)[0].Enabled);
        // KEYDOWN_ENTER and DECLINE close the bar 300 ms later, so one second leaves room for
        // either.
        Pump(() => bar.IsDisposed, 1000);
        Console.WriteLine("bar closed: " + bar.IsDisposed);
    }
}
