/*
 * Checks the device-facing parts against this machine and against a card file: the camera and
 * audio check, the device-test form, the ID card reader, the card images it draws, and the
 * RemoteControl voice bar. The reader reads its card from the file named by CARDAPI2_CARD, which
 * PutCard writes and Dispose clears. Server events reach the bar through direct calls to
 * NNSServerSend, and the bar's panel side is driven through CallFromMovie.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using caltaNia.HardwareLib;
using FenroTor;
using FenroTor.AppControls;
using Xunit;

public class DeviceTests : UiTest
{
    /// <summary>
    /// Pushes server events to the bar; the tests pass type 0, a user code or an empty one, a state
    /// name, and -1 for the length.
    /// </summary>
    [DllImport("NNScreen.dll")]
    private static extern void NNSServerSend(int type, string user, string text, int len);

    private readonly string card = Path.Combine(Path.GetTempPath(), "fenrotor-card.txt");

    public override void Dispose()
    {
        // Clearing the variable after each test keeps one test's card from being found by the
        // next; the no-reader test needs no card set.
        Environment.SetEnvironmentVariable("CARDAPI2_CARD", null);
        base.Dispose();
    }

    private static int Count(string folder, string pattern)
    {
        // A missing folder counts as no devices, so the expected flags are false on machines
        // without /dev/snd.
        return Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).Length : 0;
    }

    /// <summary>A card on the reader: its fields, and its photo beside it.</summary>
    private void PutCard()
    {
        // One field per line; the read test expects the first, fifth, sixth and ninth lines back
        // as Name, Address, CardID and ValidEnd.
        File.WriteAllLines(card, new[] { "张三", "男", "汉", "19900101", "广东省广州市天河区体育西路一号", "440101199001011234",
            "广州市公安局天河分局", "20200101", "20400101", "1", "01", "" });
        // A blank 102 by 126 bitmap saved beside the card file as its photo; that size is checked
        // after the Base64 round trip.
        new Bitmap(102, 126).Save(card + ".bmp", ImageFormat.Bmp);
        Environment.SetEnvironmentVariable("CARDAPI2_CARD", card);
    }

    [Fact]
    public void CheckReportsThisMachinesCamerasMicrophonesAndSpeakers()
    {
        CameraAndAudioDevicesState state = CameraAndAudioDevicesChecker.Check();
        // Expected values come from device nodes: any /dev/video* means a camera, pcm capture
        // nodes ending in c a microphone, playback nodes ending in p a speaker.
        Assert.Equal(Count("/dev", "video*") > 0, state.IsCameraInstall);
        Assert.Equal(Count("/dev/snd", "pcmC*D*c") > 0, state.IsAudioInstall);
        Assert.Equal(Count("/dev/snd", "pcmC*D*p") > 0, state.IsSpeakerInstall);
    }

    [Fact]
    public void DeviceTestShowsEachLinesResultAndReturnDisconnects()
    {
        CameraAndAudioCheckForm form = new CameraAndAudioCheckForm();
        form.Show();
        Button test = Field<Button>(form, "btnTest"), back = Field<Button>(form, "btnReturn");
        Label microphone = Field<Label>(form, "lblMicrophoneMessage");
        // Test disables itself at once and the result arrives later, so Pump waits for the return
        // button to come on.
        test.PerformClick();
        Assert.False(test.Enabled);
        Assert.True(Pump(() => back.Enabled));
        // The microphone line shows DeviceNotExist only when no capture node exists; otherwise the
        // label is hidden or empty.
        string expected = Count("/dev/snd", "pcmC*D*c") > 0 ? "" : "DeviceNotExist";
        Assert.Equal(expected, microphone.Visible ? microphone.Text : "");

        back.PerformClick();
        Assert.True(test.Enabled);
        Assert.False(back.Enabled);
    }

    [Fact]
    public void ReadingACardGivesItsFieldsAndPhotoAndRaisesReadEnd()
    {
        PutCard();
        IDCardReader reader = IDCardReader.Instance;
        string ended = null;
        ReadEndEventHandler handler = (s, e) => ended = e.Data;
        reader.ReadEnd += handler;
        // The returned XML must equal the data ReadEnd carried; the handler is removed so the
        // shared Instance keeps no listener.
        string xml = reader.InitIDCardReader(true, true);
        reader.ReadEnd -= handler;

        Assert.Equal(xml, ended);
        DataSet read = new DataSet();
        read.ReadXml(new StringReader(xml));
        DataRow row = read.Tables[0].Rows[0];
        Assert.Equal("张三", row["Name"]);
        Assert.Equal("440101199001011234", row["CardID"]);
        Assert.Equal("广东省广州市天河区体育西路一号", row["Address"]);
        Assert.Equal("20400101", row["ValidEnd"]);
        // The photo comes back as Base64 image bytes; loading them must give the same 102 by 126
        // size.
        Assert.Equal(new Size(102, 126), new Bitmap(new MemoryStream(Convert.FromBase64String((string)row["Photo"]))).Size);
    }

    [Fact]
    public void WithoutAReaderReadingFailsWithItsMessageAndItIsNotReady()
    {
        // With no card set the reader isn't ready and reading throws its not-connected message;
        // putting a card makes it ready.
        Assert.False(IDCardReader.Instance.CheckIsReady());
        Exception e = Assert.Throws<Exception>(() => IDCardReader.Instance.InitIDCardReader(true, true));
        Assert.Equal("未连接读卡器", e.Message);
        PutCard();
        Assert.True(IDCardReader.Instance.CheckIsReady());
    }

    [Fact]
    public void ClosingTheReaderEndsTheWaitForACard()
    {
        // The file doesn't exist, so the read waits; an instance from the private constructor
        // keeps the wait off the shared Instance.
        Environment.SetEnvironmentVariable("CARDAPI2_CARD", card + ".none");
        IDCardReader reader = (IDCardReader)Activator.CreateInstance(typeof(IDCardReader), true);
        string read = null;
        // A background thread, so a read that never ends can't keep the test process alive.
        System.Threading.Thread waiting = new System.Threading.Thread(() => read = reader.InitIDCardReader(true, true)) { IsBackground = true };
        waiting.Start();
        // Waits for isOpen so CloseReader reaches a read that is already waiting.
        Assert.True(Pump(() => (bool)Field<object>(reader, "isOpen")));
        reader.CloseReader();
        // Closing must end the wait within two seconds and give an empty result.
        Assert.True(waiting.Join(2000));
        Assert.Equal("", read);
    }

    [Fact]
    public void SaveToImageDrawsTheReadCardsFrontAndBackOnTheTemplates()
    {
        PutCard();
        IDCardReader reader = (IDCardReader)Activator.CreateInstance(typeof(IDCardReader), true);
        DataSet read = new DataSet();
        read.ReadXml(new StringReader(reader.InitIDCardReader(true, true)));
        // saveToImage writes front_ and back_ JPEGs named by the card number under IDCardImage in
        // the startup folder.
        reader.saveToImage(read);
        Bitmap front = new Bitmap(Application.StartupPath + "/IDCardImage/front_440101199001011234.jpg");
        Bitmap back = new Bitmap(Application.StartupPath + "/IDCardImage/back_440101199001011234.jpg");
        // The front is 337 by 214; the text and the photo must leave dark pixels in their areas,
        // and a corner of the back must stay light.
        Assert.Equal(new Size(337, 214), front.Size);
        Assert.True(Drawn(front, new Rectangle(62, 32, 40, 16)));
        Assert.True(Drawn(front, new Rectangle(220, 40, 102, 126)));
        Assert.True(Drawn(back, new Rectangle(145, 155, 100, 16)));
        Assert.False(Drawn(back, new Rectangle(10, 10, 100, 100)));
    }

    private static bool Drawn(Bitmap image, Rectangle area)
    {
        // Stops at the first pixel whose red is below 128, so any dark mark in the area counts as
        // drawn.
        for (int x = area.Left; x < area.Right; x++)
            for (int y = area.Top; y < area.Bottom; y++)
                if (image.GetPixel(x, y).R < 128) return true;
        return false;
    }

    [Fact]
    public void VoiceBarLogsInFollowsTheServersCallStatesAndClosesWhenDeclined()
    {
        RemoteControl bar = new RemoteControl();
        TextBox log = Field<TextBox>(bar, "txtLog");
        Button request = Field<Button>(bar, "btnRequestService");
        // READY comes before Login, and after login currentStatus must hold it.
        NNSServerSend(0, "", "READY", -1);
        bar.Login(ContextPackager.ContextArgToXML(new[,] {
            { "SERVICER_EMPLOYEE_CODE", "E01" }, { "SERVICER_EMPLOYEE_NAME", "王" }, { "SERVICER_EMPLOYEE_RANK", "3" } }));
        Assert.Contains("登录成功", log.Text);
        Assert.Equal("READY", Field<string>(bar, "currentStatus"));

        // An empty user enables the request button; S01 events then follow one call: CONNECTING
        // turns the status yellow, CONNECTED disables request, NOANSWER enables it again.
        NNSServerSend(0, "", "CONNECTED", -1);
        Assert.True(request.Enabled);
        NNSServerSend(0, "S01", "CONNECTING", -1);
        Assert.Equal(Color.Yellow, Field<Label>(bar, "lblStatus").BackColor);
        NNSServerSend(0, "S01", "CONNECTED", -1);
        Assert.False(request.Enabled);
        NNSServerSend(0, "S01", "NOANSWER", -1);
        Assert.True(request.Enabled);
        // Output catches the call to the movie, which the panel's host writes to standard output.
        Assert.Contains("<EBAPP_OBJECT_METHOD>SetServicerInfo</EBAPP_OBJECT_METHOD><ARG><VALUE>王</VALUE></ARG>", Output(() => bar.SetControlerInfo("王")));
        NNSServerSend(0, "S01", "DECLINE", -1);
        // DECLINE closes the bar, which Pump sees once it is disposed.
        Assert.True(Pump(() => bar.IsDisposed));
    }

    [Fact]
    public void EnterKeyFromThePanelStopsTheChatAndClosesTheBar()
    {
        RemoteControl bar = new RemoteControl();
        // KEY and VALUE are packed as Context XML and HTML-encoded inside the invoke string, as a
        // movie call carries them.
        string keys = ContextPackager.ContextArgToXML(new[,] { { "KEY", "KEYDOWN_ENTER" }, { "VALUE", "" } });
        bar.CallFromMovie("<invoke EBAPP_OBJECT_METHOD=\"SetCallBackKeys\"><ARG><string>" + System.Net.WebUtility.HtmlEncode(keys) + "</string></ARG></invoke>");
        // Enter stops the chat: the log shows the disconnect message, the bar hides at once and is
        // disposed later.
        Assert.Contains("断开连接!", Field<TextBox>(bar, "txtLog").Text);
        Assert.False(bar.Visible);
        Assert.True(Pump(() => bar.IsDisposed));
    }
}
