/*
 * A Flash-hosting window that serves as a voice and video service control bar. On construction it
 * loads an embedded SWF movie, docks itself near the bottom-left of the primary screen and listens
 * for XML calls from the movie. When the form loads, it creates the native screen window and video
 * device and registers OnNnsData as the native callback. That callback turns events from the
 * native library into log lines in the hidden debug panel, and passes status events to
 * HandleStatus, which tracks the connected peer. Login reads servicer fields from a context
 * string, keeps them for later replies and logs in to the fixed server, and Dispose tears down the
 * native library last.
 */
namespace FenroTor.AppControls
{
    /// <summary>
    /// 功能：语音服务控制条
    /// </summary>
    using f_in_box__lib;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Derives from the f_in_box form, so the window renders a Flash movie and exchanges string
    /// calls with it; dragging with the mouse anywhere on the form moves the window.
    /// </summary>
    public class RemoteControl : f_in_box__form
    {
        /// <summary>
        /// Screen coordinates of the pointer at mouse-down and the window position at that moment;
        /// OnMouseMove offsets the window by the pointer's travel from these.
        /// </summary>
        private int mouseDownX;
        private int mouseDownY;
        private int startLeft;
        private int startTop;
        /// <summary>
        /// Value returned by NNSCreateWindow; when it is zero the video device is not initialised.
        /// </summary>
        private int screenWindow;
        /// <summary>
        /// Result of NNSInitVideoDevice, later passed to SetWindowText as the window whose caption
        /// shows who started the call.
        /// </summary>
        private int videoWindow;
        /// <summary>
        /// Peer name read through status type 4 when a connection comes up; null means no peer, and
        /// HandleStatus branches on it.
        /// </summary>
        private string peerUser;
        private string currentStatus;
        /// <summary>
        /// Kept in a field so the delegate handed to native code stays reachable and is not
        /// collected while the library can still call it.
        /// </summary>
        private pDataRec dataCallback;
        /// <summary>
        /// Length value that marks a status string in OnNnsData; the constructor sets it to -1.
        /// </summary>
        private int statusLength;
        /// <summary>
        /// Message codes compared with the data type in OnNnsData; each selects its own log branch,
        /// and each is set in the constructor.
        /// </summary>
        private int msgLogin;
        private int msgError;
        private int msgServerDrop;
        private int msgVideoServer;
        private int msgScheduler;
        private int msgCallState;
        private int msgIgnored;
        private int msgDisconnect;
        /// <summary>
        /// typeServicerConnect is the type sent when a peer connects; it and typeIgnored are
        /// skipped by the catch-all log in OnNnsData, while typeUserStatus carries user online and
        /// offline notices.
        /// </summary>
        private int typeIgnored;
        private byte typeServicerConnect;
        private byte typeUserStatus;
        private string serverAddress;
        private string serverSerial;
        /// <summary>
        /// Filled by Login and reused when OnNnsData answers a user-status packet.
        /// </summary>
        private string employeeCode;
        private string localId;
        private string employeeRank;
        private IContainer components;
        private Label lblStatus;
        private Panel pnlDebug;
        private Button btnExit;
        private CheckBox chkLocalSoundCard;
        private TextBox txtLog;
        private Button btnRequestService;

        /// <summary>
        /// Entry points of the native library; the StringBuilder overloads let the library write
        /// into a buffer whose capacity the caller sets.
        /// </summary>
        [DllImport("NNScreen.dll", EntryPoint = "NNSCreateWindow")]
        public static extern int NNSCreateWindow(IntPtr Int32Parent);
        [DllImport("NNScreen.dll", EntryPoint = "NNSDestory")]
        public static extern void NNSDestory();
        [DllImport("NNScreen.dll", EntryPoint = "NNSLogin")]
        public static extern int NNSLogin(string strIP, string strSerial);
        [DllImport("NNScreen.dll", EntryPoint = "NNSConnect")]
        public static extern int NNSConnect(string strUser, int bUserServer);
        [DllImport("NNScreen.dll", EntryPoint = "NNSConnectName")]
        public static extern int NNSConnectName(string strUser, int bUserServer);
        [DllImport("NNScreen.dll", EntryPoint = "NNSStopChat")]
        public static extern void NNSStopChat();
        [DllImport("NNScreen.dll", EntryPoint = "NNSGetStatus")]
        public static extern string NNSGetStatus(int nType);
        [DllImport("NNScreen.dll", EntryPoint = "NNSGetStatusVB")]
        public static extern int NNSGetStatusVB(int nType, StringBuilder pBuf);
        [DllImport("NNScreen.dll", EntryPoint = "NNSSetDevice")]
        public static extern int NNSSetDevice(int nDevice);
        [DllImport("NNScreen.dll", EntryPoint = "NNSIsFromServer")]
        public static extern int NNSIsFromServer();
        [DllImport("NNScreen.dll", EntryPoint = "NNSInitVideoDevice")]
        public static extern int NNSInitVideoDevice(IntPtr Int32Show, int nDevice);
        [DllImport("NNScreen.dll", EntryPoint = "NNSSendData")]
        public static extern int NNSSendData(string strUser, string strText, int nLen, byte nType);
        [DllImport("NNScreen.dll", EntryPoint = "NNSSendData")]
        public static extern int NNSSendData(string strUser, StringBuilder strText, int nLen, byte nType);
        [DllImport("NNScreen.dll", EntryPoint = "NNSSendDataName")]
        public static extern int NNSSendDataName(string strUser, string strText, int nLen, byte nType);
        [DllImport("NNScreen.dll", EntryPoint = "NNSSetCallBack")]
        public static extern void NNSSetCallBack(pDataRec CallbackFunction, uint handle);
        /// <summary>
        /// ANSI SetWindowText, taking the handle as a plain int.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Ansi, EntryPoint = "SetWindowText")]
        public static extern int SetWindowText(int hwnd, string lpString);

        /// <summary>
        /// Sets the message codes and server values before InitializeComponent, then loads the
        /// Flash movie; the native window is created later, in RemoteControl_Load.
        /// </summary>
        public RemoteControl()
        {
            this.mouseDownX = 0;
            this.mouseDownY = 0;
            this.startLeft = 0;
            this.startTop = 0;
            this.statusLength = -1;
            this.msgLogin = 0x204;
            this.msgError = 0x205;
            this.msgServerDrop = 0x206;
            this.msgVideoServer = 0x207;
            // 520 is 0x208, so the message codes run from 0x204 to 0x20A and then 0x20C.
            this.msgScheduler = 520;
            this.msgCallState = 0x209;
            this.msgIgnored = 0x20a;
            this.msgDisconnect = 0x20c;
            this.typeIgnored = 250;
            this.typeServicerConnect = 0xfe;
            this.typeUserStatus = 0xff;
            this.serverAddress = "voice.example";
            this.serverSerial = "9898";
            this.employeeCode = "";
            this.localId = "";
            this.employeeRank = "";
            this.components = null;
            InitializeComponent();

            this.InitFlash();
        }

        /// <summary>
        /// Loads the SWF from an embedded resource, sizes the bar to 400 by 108, places it 10
        /// pixels from the left edge and starts playback before hooking the Flash call event.
        /// </summary>
        private void InitFlash()
        {
            this.Visible = true;
            Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RemoteControl.swf");
            this.PutMovieFromStream(manifestResourceStream);
            this.Width = 400;
            this.Height = 108;
            this.Left = 10;
            // The bottom of the bar sits 32 pixels above the bottom of the working area; for
            // example, a working-area height of 1040 gives Top = 1040 - 108 - 32 = 900.
            this.Top = Screen.PrimaryScreen.WorkingArea.Height - this.Height - 32;
            this.FlashMethod_Play();
            base.OnFlashCall+= new f_in_box__lib.f_in_box__form.OnFlashCallEventHandler(this.FlashCallHandler);
        }

        /// <summary>
        /// Reads the method name from the root element's EBAPP_OBJECT_METHOD attribute and takes
        /// the first ARG element. Only SetCallBackKeys is acted on, and the text of its first
        /// argument is a context string holding KEY and VALUE.
        /// </summary>
        private void FlashCallHandler(object sender, string request)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, the parser does not fetch external entities or DTDs named in the
            // request.
            document.XmlResolver = null;
            document.LoadXml(request);
            string method = document.FirstChild.Attributes.GetNamedItem("EBAPP_OBJECT_METHOD").Value;
            XmlNode node = document.GetElementsByTagName("ARG").Item(0);
            if (method == "SetCallBackKeys")
            {
                string xml = node.ChildNodes[0].FirstChild.Value;
                string key = ContextPackager.GetValueFromContext(xml, "KEY");
                string value = ContextPackager.GetValueFromContext(xml, "VALUE");
                // Enter stops the chat and hides the window at once, while the Close itself runs
                // later from CloseTimer_Tick, 300 ms on, rather than inside this handler.
                if (key == "KEYDOWN_ENTER")
                {
                    NNSStopChat();
                    this.Hide();
                    this.Visible = false;
                    Timer timer = new Timer();
                    timer.Interval = 300;
                    timer.Tick += new EventHandler(this.CloseTimer_Tick);
                    timer.Enabled = true;
                    timer.Start();
                }
                if (key == "KEYDOWN_SELECT_AUDIO_DEVICE")
                {
                    // VALUE is compared case-insensitively: "true" selects device 1 and any other
                    // value device 2, the same mapping chkLocalSoundCard uses for its checked and
                    // unchecked states.
                    if (value.ToLower() == "true")
                    {
                        NNSSetDevice(1);
                    }
                    else
                    {
                        NNSSetDevice(2);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the Enter key and the DECLINE status; the timer is stopped before Close, so it
        /// fires only once.
        /// </summary>
        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            Timer timer = (Timer)sender;
            timer.Enabled = false;
            timer.Stop();
            this.Close();
        }

        /// <summary>
        /// Native callback. It checks the message codes first, then the status-length marker, then
        /// types 0x63 and typeUserStatus, and finally logs whatever is left. Because the message
        /// codes come first, a control message is never read as a status string, even when its
        /// length is -1.
        /// </summary>
        private int OnNnsData(uint userData, string strUser, IntPtr data, int length, int dataType)
        {
            if (dataType == this.msgVideoServer)
            {
                // For the video-server and login messages the length carries the result: zero
                // means failure and any other value success.
                if (length == 0)
                {
                    this.txtLog.AppendText("连接视频服务器失败!");
                }
                else
                {
                    this.txtLog.AppendText("连接视频服务器成功!");
                }
                return 0;
            }
            if (dataType == this.msgScheduler)
            {
                this.txtLog.AppendText("启动调度器!");
                return 0;
            }
            if (dataType == this.msgLogin)
            {
                this.txtLog.AppendText("正在登录......");
                if (length == 0)
                {
                    this.txtLog.AppendText("登录失败!");
                }
                else
                {
                    this.txtLog.AppendText("登录成功!");
                }
                return 0;
            }
            if (dataType == this.msgError)
            {
                // For error messages the text arrives in strUser, not in data.
                this.txtLog.AppendText("错误:" + strUser + "\r\n");
                return 0;
            }
            if (dataType == this.msgServerDrop)
            {
                this.txtLog.AppendText("服务器主动掉线!");
                return 0;
            }
            if (dataType == this.msgCallState)
            {
                // Call-state text also arrives in strUser; apart from the two named states, values
                // of three characters or fewer are dropped.
                if (strUser == "CALLING")
                    this.txtLog.AppendText("对方已经收到呼叫!");
                else if (strUser == "CONNECTING")
                    this.txtLog.AppendText("已经接通对方!");
                else if (strUser.Length > 3)
                {
                    this.txtLog.AppendText(strUser + "\r\n");
                }
                return 0;
            }
            if (dataType == this.msgIgnored)
            {
                return 0;
            }
            if (dataType == this.msgDisconnect)
            {
                this.txtLog.AppendText("断开连接!");
                return 0;
            }
            // A length equal to statusLength (-1) means data is a NUL-terminated ANSI status
            // string, which is passed to HandleStatus together with the sender.
            if (length == this.statusLength)
            {
                this.HandleStatus(Marshal.PtrToStringAnsi(data), strUser);
                return 0;
            }
            // Type 0x63 is a chat text. A leading '-' or '+' on strUser marks a friend going
            // offline or online and is stripped before display, so "+u1" is logged as online, from
            // "u1".
            if (dataType == 0x63)
            {
                string str = Marshal.PtrToStringAnsi(data);
                if (strUser[0] == '-')
                {
                    str = "好友离线：来自";
                    str = str + strUser.Substring(1);
                }
                else if (strUser[0] == '+')
                {
                    str = "好友上线：来自";
                    str = str + strUser.Substring(1);
                }
                else
                {
                    str = "来自:";
                    str = str + strUser;
                }
                str = str + "    \r\n";
                str = str + Marshal.PtrToStringAnsi(data);
                str = str + "\r\n";
                this.txtLog.AppendText(str);
            }
            else if (dataType == this.typeUserStatus)
            {
                string message;
                if (strUser[0] == '-')
                {
                    message = "用户下线，类型------：";
                }
                else
                {
                    message = "用户上线，类型：++++++++：";
                }

                // Payloads of up to three bytes are a system request, and only the first byte is
                // read; codes 8, 1 and 2 each append a list label to the log line.
                if (length <= 3)
                {
                    byte[] destination = new byte[length];
                    Marshal.Copy(data, destination, 0, length);
                    message = message + "请求系统消息  \x00ff\x0096" + destination[0].ToString();
                    if (destination[0] == 8)
                    {
                        message = message + "好友在线状态列表";
                    }
                    if (destination[0] == 1)
                    {
                        message = message + "所有好友列表";
                    }
                    if (destination[0] == 2)
                    {
                        message = message + "已经在线好友列表";
                    }
                }
                else
                {
                    // Longer payloads are a user-type string. It is echoed to employeeCode as a
                    // 0x63 packet built from TYPE, VID (localId) and VNAME (employeeRank).
                    string userType = Marshal.PtrToStringAnsi(data);
                    message = message + userType;
                    string[,] values = new string[,] { { "TYPE", userType }, { "VID", this.localId }, { "VNAME", this.employeeRank } };
                    string sendData = ContextPackager.ContextArgToXML(values);
                    NNSSendDataName(this.employeeCode, sendData, -1, 0x63);
                }
                message = message + "\r\n";
                this.txtLog.AppendText(message);
            }
            else if (((dataType != this.typeIgnored) && (dataType != this.typeServicerConnect)))
            {
                this.txtLog.AppendText(dataType.ToString() + "-" + Marshal.PtrToStringAnsi(data));
            }
            return 0;
        }

        private string ConvertText(string text)
        {
            return "";
        }

        /// <summary>
        /// Lets the library fill a 1024-character buffer and returns its text; Login reads type 1
        /// into currentStatus, and HandleStatus reads type 4 as the peer name.
        /// </summary>
        private string GetStatus(int statusType)
        {
            StringBuilder pBuf = new StringBuilder(0x400);
            NNSGetStatusVB(statusType, pBuf);
            return pBuf.ToString();
        }


        private void btnRequestService_Click(object sender, EventArgs e)
        {
            this.Login("<ARG KEY=*SERVICER_EMPLOYEE_CODE*>EMP01*</ARG><ARG KEY=*SERVICER_EMPLOYEE_NAME*>Admin*</ARG>");
        }

        /// <summary>
        /// Reads the servicer code, name and rank from a context string and stores the code and
        /// rank for status replies. It then sets a device, sends three empty packets and logs in,
        /// and the request button stays disabled until HandleStatus enables it again.
        /// </summary>
        public void Login(string servicerInfoXML)
        {
            string employeeCode = ContextPackager.GetValueFromContext(servicerInfoXML, "SERVICER_EMPLOYEE_CODE");
            string employeeName = ContextPackager.GetValueFromContext(servicerInfoXML, "SERVICER_EMPLOYEE_NAME");
            this.employeeRank = ContextPackager.GetValueFromContext(servicerInfoXML, "SERVICER_EMPLOYEE_RANK");
            this.employeeCode = employeeCode;
            NNSSetDevice(0x3eb);
            NNSSendData("", "", 0, 0);
            NNSSendData("", "", 0, 0);
            StringBuilder strText = new StringBuilder(0x400);
            // The StringBuilder overload lets the library write into strText, whose text becomes
            // localId before NNSLogin runs.
            NNSSendData("", strText, 0, 0);
            this.localId = strText.ToString();
            NNSLogin(this.serverAddress, this.serverSerial);
            btnRequestService.Enabled = false;
            this.currentStatus = this.GetStatus(1);
        }

        /// <summary>
        /// Uses the form handle. It creates the native window, initialises video only if that
        /// succeeded, sets a device, and registers OnNnsData before the first send so that replies
        /// reach the callback.
        /// </summary>
        private void RemoteControl_Load(object sender, EventArgs e)
        {
            this.screenWindow = NNSCreateWindow(base.Handle);
            if (this.screenWindow != 0)
            {
                this.videoWindow = NNSInitVideoDevice(base.Handle, 1);
            }
            NNSSetDevice(0x20);
            this.dataCallback = new pDataRec(this.OnNnsData);
            // The handle is converted through int to uint to fit the callback's user-data
            // parameter.
            NNSSetCallBack(this.dataCallback, ((uint)((int)base.Handle)));
            string sendData = "hello ,client has connect!";
            NNSSendData("", sendData, 0, 0);
            NNSSetDevice(0x3ee);
            NNSSetDevice(0x3f0);
        }


        /// <summary>
        /// Two-state handler keyed on peerUser. With no peer, CONNECTED reads the peer name and
        /// announces the servicer, and CONNECTFAIL re-enables the request button. With a peer,
        /// NOANSWER and GOOUT clear it and a CHTSE prefix is stripped. Every status is then stored,
        /// logged and passed to UpdateStatusIndicator.
        /// </summary>
        private void HandleStatus(string status, string fromUser)
        {
            if (this.peerUser == null)
            {
                if (status == "CONNECTED")
                {
                    this.peerUser = this.GetStatus(4);
                    if (this.peerUser == "")
                    {
                        this.btnRequestService.Enabled = true;
                        // An empty name counts as no peer, so the next CONNECTED is again handled
                        // as a first connection.
                        this.peerUser = null;
                    }
                    else
                    {
                        this.btnRequestService.Enabled = false;
                        NNSSendData("", "ServicerConnectIM", 3, this.typeServicerConnect);
                    }
                }
                else if (status == "CONNECTFAIL")
                {
                    this.btnRequestService.Enabled = true;
                }
            }
            else
            {
                if (status == "CONNECTED")
                {
                    NNSIsFromServer();
                    SetWindowText(this.videoWindow, "  发起人(" + fromUser);
                }
                else if (status == "NOANSWER")
                {
                    this.btnRequestService.Enabled = true;
                    this.peerUser = null;
                }
                else if (status == "GOOUT")
                {
                    this.btnRequestService.Enabled = true;
                    this.peerUser = null;
                    // The logged and stored text replaces GOOUT, so UpdateStatusIndicator matches
                    // none of its prefixes for it.
                    status = "自动下线:切换调峰后直拨";
                }
                else if (status.StartsWith("CHTSE"))
                {
                    // For example, "CHTSEhello" becomes "hello", while a bare "CHTSE" is kept
                    // unchanged.
                    if(status.Length>5)
                        status = status.Substring(5);
                }
            }
            this.currentStatus = status;
            this.txtLog.AppendText(status + "\r\n");
            this.UpdateStatusIndicator(status);
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Uses the decimal text of the form handle as the user string.
            NNSConnectName(base.Handle.ToString(), 0x891);
        }

        private void chkLocalSoundCard_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkLocalSoundCard.Checked)
            {
                NNSSetDevice(1);
            }
            else
            {
                NNSSetDevice(2);
            }
        }

        /// <summary>
        /// Colours lblStatus by status prefix; a DECLINE status closes the form through the same
        /// 300 ms timer path that the Enter key uses.
        /// </summary>
        private void UpdateStatusIndicator(string status)
        {
            if (status.StartsWith("CONNECTING"))
                this.lblStatus.BackColor = Color.Yellow;
            if (status.StartsWith("CALLING"))
                this.lblStatus.BackColor = Color.Red;
            if (status.StartsWith("READY"))
                this.lblStatus.BackColor = Color.Black;
            if (status.StartsWith("DECLINE"))
            {
                Timer timer = new Timer();
                timer.Interval = 300;
                timer.Tick += new EventHandler(this.CloseTimer_Tick);
                timer.Enabled = true;
                timer.Start();
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            NNSStopChat();
        }

        /// <summary>
        /// Forwards the info string as the single argument of the movie's SetServicerInfo function.
        /// </summary>
        public void SetControlerInfo(string info)
        {
            string methodName = "SetServicerInfo";
            string[] args = new string[] { info };
            this.CallFlashFunction(methodName, args);
        }

        /// <summary>
        /// 调用前台函数
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="args"></param>
        private void CallFlashFunction(string methodName, string[] args)
        {
            // Builds
            // "<EBAPP_OBJECT_METHOD>name</EBAPP_OBJECT_METHOD><ARG><VALUE>a</VALUE>…</ARG>", one
            // VALUE per argument; a null args array gives an empty ARG.
            string str = "<EBAPP_OBJECT_METHOD>" + methodName + "</EBAPP_OBJECT_METHOD><ARG>";
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    str = str + "<VALUE>" + args[i] + "</VALUE>";
                }
            }
            str = str + "</ARG>";
            base.FlashMethod_CallFunction(str);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Stores the pointer in screen coordinates (window position plus client offset) and
            // captures the mouse, so move events keep arriving while the pointer is outside the
            // form.
            this.mouseDownX = base.Left + e.X;
            this.mouseDownY = base.Top + e.Y;
            this.startLeft = base.Left;
            this.startTop = base.Top;
            base.Capture = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (base.Capture)
            {
                // New position is the start position plus pointer travel; for example, with Left
                // at 100, a press at screen x 110 and a move to screen x 130 set Left to 120.
                base.Left = this.startLeft + ((base.Left + e.X) - this.mouseDownX);
                base.Top = this.startTop + ((base.Top + e.Y) - this.mouseDownY);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.Capture = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Releases the components only when disposing, then disposes the base form, and calls
        /// NNSDestory last on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components!=null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
            NNSDestory();
        }

        /// <summary>
        /// Builds the debug panel holding the request and exit buttons, the sound-card checkbox,
        /// the status label and the multiline log; the panel starts hidden, and the form's Load
        /// event is wired to RemoteControl_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStatus = new Label();
            this.pnlDebug = new Panel();
            this.btnExit = new Button();
            this.chkLocalSoundCard = new CheckBox();
            this.txtLog = new TextBox();
            this.btnRequestService = new Button();
            this.pnlDebug.SuspendLayout();
            base.SuspendLayout();
            this.lblStatus.Location = new Point(0x113, 0x20);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(0x2f, 20);
            this.lblStatus.TabIndex = 0x12;
            this.pnlDebug.Controls.Add(this.btnExit);
            this.pnlDebug.Controls.Add(this.lblStatus);
            this.pnlDebug.Controls.Add(this.chkLocalSoundCard);
            this.pnlDebug.Controls.Add(this.txtLog);
            this.pnlDebug.Controls.Add(this.btnRequestService);
            this.pnlDebug.Location = new Point(8, 2);
            this.pnlDebug.Name = "pnlDebug";
            this.pnlDebug.Size = new Size(340, 0xe9);
            this.pnlDebug.TabIndex = 0x13;
            this.pnlDebug.Visible = false;
            this.btnExit.Location = new Point(0x11a, 0x26);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(0x38, 0x17);
            this.btnExit.TabIndex = 0x17;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.chkLocalSoundCard.Checked = true;
            this.chkLocalSoundCard.CheckState = CheckState.Checked;
            this.chkLocalSoundCard.Location = new Point(6, 0x29);
            this.chkLocalSoundCard.Name = "chkLocalSoundCard";
            this.chkLocalSoundCard.Size = new Size(0xef, 0x13);
            this.chkLocalSoundCard.TabIndex = 0x16;
            this.chkLocalSoundCard.Text = "使用本机声卡";
            this.chkLocalSoundCard.UseVisualStyleBackColor = true;
            this.txtLog.Location = new Point(6, 0x4c);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new Size(0x14c, 0x9c);
            this.txtLog.TabIndex = 0x15;
            this.btnRequestService.Location = new Point(6, 1);
            this.btnRequestService.Name = "btnRequestService";
            this.btnRequestService.Size = new Size(0xe5, 0x17);
            this.btnRequestService.TabIndex = 20;
            this.btnRequestService.Text = "请求服务";
            this.btnRequestService.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x160, 0xe9);
            base.Controls.Add(this.pnlDebug);
            base.Name = "RemoteControl";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Load += new EventHandler(this.RemoteControl_Load);
            this.pnlDebug.ResumeLayout(false);
            this.pnlDebug.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Signature the native library calls back with: the user data given at registration, a
        /// sender or text string, a data pointer, a length and a data type.
        /// </summary>
        public delegate int pDataRec(uint userData, string strUser, IntPtr pdata, int ilen, int idatatype);

    }
}
