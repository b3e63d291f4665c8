/*
 * Wraps a native ID card reader as a single-instance component that polls for a card and returns
 * the holder's data as DataSet XML. InitIDCardReader opens the device and loops on ReadOnce, which
 * calls the native read, optionally saving the photo to a file, and passes the filled struct to
 * PersonInfoToXml. That method builds the XML, embeds the photo as Base64 JPEG, raises ReadEnd and
 * optionally closes the reader. CloseReader clears the shared isOpen flag, which ends the loop.
 * saveToImage separately draws a read result onto two template images via ScaleBitmap and
 * MakeTransparentGif.
 */
using System;
using System.ComponentModel;
using System.Data;

using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace caltaNia.HardwareLib
{
    /// <summary>
    /// 华视身份证读卡器
    /// </summary>
    public class IDCardReader:System.ComponentModel.Component
    {
        /// <summary>
        /// Layout must match the native person record field for field: sequential, 4-byte packing,
        /// UTF-16 text. Each SizeConst is a character count, so the 12 fields total 172 characters,
        /// or 344 bytes. ByValTStr keeps the last slot for the terminator, so name, for example,
        /// holds at most 15 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
        public struct PERSONINFOW
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string sex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string nation;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string birthday;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
            public string address;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string cardId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string police;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string validStart;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string validEnd;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            public string sexCode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string nationCode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
            public string appendMsg;
        };

        /// <summary>
        /// Path of the photo for the current read. ReadOnce gives it a new unique name when
        /// pictures are requested, and PersonInfoToXml reads and then deletes that file.
        /// </summary>
        private string photoFile;
        /// <summary>
        /// Boxed bool shared by the polling loop and CloseReader. Writes go through openLock, and
        /// InitIDCardReader unboxes it on every pass to decide whether to keep polling.
        /// </summary>
        private object isOpen;
        private readonly object openLock = new object();
        /// <summary>
        /// Set by InitIDCardReader. When true, PersonInfoToXml closes the reader after the first
        /// successful read, which also stops the polling loop.
        /// </summary>
        private bool closeAfterRead;
        private bool readPicture;
        /// <summary>
        /// Starts at -1 and is only assigned after GetPersonMsgW returns 0, so after any successful
        /// read it holds 0.
        /// </summary>
        private int lastResult;
     
        #region dll
        /// <summary>
        /// 打开身份证阅读器
        /// </summary>
        /// <param name="lPort">0代表usb</param>
        /// <param name="ulFlag">0连续扫描 1读取一次</param>
        /// <returns></returns>
        [DllImport("cardapi2.dll", CharSet = CharSet.Unicode)]
        public static extern int OpenCardReader(int lPort, uint ulFlag);
        /// <summary>
        /// 获取身份证数据
        /// </summary>
        /// <param name="pInfo"></param>
        /// <param name="pszImageFile">头像存ImageFile</param>
        /// <returns>0成功 其他失败</returns>
        [DllImport("cardapi2.dll", EntryPoint = "GetPersonMsgW", CharSet = CharSet.Unicode)]
        public static extern int GetPersonMsgW(ref PERSONINFOW pInfo, string pszImageFile);
        /// <summary>
        /// 关闭身份证读卡器
        /// </summary>
        /// <returns></returns>
        [DllImport("cardapi2.dll", CharSet = CharSet.Unicode)]
        public static extern int CloseCardReader();

        #endregion
        /// <summary>
        /// 必须调用CloseReader来释放读卡器
        /// </summary>
        /// <param name="disposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the native reader is released and isOpen
            // cleared on both the dispose and finalizer paths.
            CloseReader();
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
        }
        #endregion
        /// <summary>
        /// Both constructors are private, so outside code can only get an instance through the
        /// Instance property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IDCardReader()
        {
            this.components = null;
            // Initial photo path; PersonInfoToXml deletes this path until a picture read replaces
            // it.
            this.photoFile = Application.StartupPath + UltraFastManager.Instance[2724];
            this.isOpen = false;
            this.closeAfterRead = false;
            this.readPicture = false;
            this.lastResult = -1;
            InitializeComponent();
        }
        /// <summary>
        /// 读卡异步返回时候的事件
        /// </summary>
        public event ReadEndEventHandler ReadEnd;
        private static IDCardReader instance = null;
        /// <summary>
        /// 获取单实例
        /// </summary>
        public static IDCardReader Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Created lazily on first access; later calls return the same object.
                if (instance == null)
                    instance = new IDCardReader();
                return instance;
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IDCardReader(System.ComponentModel.IContainer container)
        {
            this.components = null;
            this.photoFile = Application.StartupPath + UltraFastManager.Instance[2724];
            this.isOpen = false;
            this.closeAfterRead = false;
            this.readPicture = false;
            this.lastResult = -1;
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);

            InitializeComponent();
        }
        #endregion

        #region IDCardReader接口
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="autoClose">读到资料就自动关闭</param>
        /// <param name="withPicture">读照片</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string InitIDCardReader(bool autoClose, bool withPicture) 
        {
            // The flags are stored before opening so that ReadOnce and PersonInfoToXml see them
            // for this session.
            this.closeAfterRead = autoClose;
            this.readPicture = withPicture;
            // Port 0 and flag 0, which the import's doc describes as USB and continuous scanning.
            int res = OpenCardReader(0, 0);
           
            if (res != 0)
            {
                // Any non-zero open code becomes an exception carrying the text from
                // GetErrorMessage, and isOpen stays unchanged.
                throw new Exception(GetErrorMessage(res));
            }
             lock (this.openLock)
             {
                 this.isOpen = true;
             }
            string resStr = "";
            // Blocks the calling thread until a read yields XML or isOpen turns false, either
            // through CloseReader from another thread or through auto-close. Failed reads sleep
            // 500 ms, so this polls roughly twice a second. It returns "" if the reader is closed
            // before a card is read.
            while (resStr=="" && (bool)this.isOpen)
            {
                resStr=ReadOnce();
            }
            return resStr;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadOnce()
        {
            // Returns empty without touching the device when the lower-cased text of isOpen
            // ("true" or "false") equals the lookup string.
            if (this.isOpen.ToString().ToLower() == UltraFastManager.Instance[2742])
            {
                return "";
            }
          
            int readResult;
            int result;
            string photoDirectory = Application.StartupPath + UltraFastManager.Instance[2756];
            try
            {
                // Directory.Delete without recursion only removes an empty directory. Any failure,
                // such as leftover files, is ignored, and CreateDirectory then succeeds on the
                // existing directory.
                System.IO.Directory.Delete(photoDirectory);
            }
            catch
            {
            }
            System.IO.Directory.CreateDirectory(photoDirectory);
            // An empty path is passed when no picture is wanted.
            string pszImageFile = "";
            if (this.readPicture)
            {
                // Each picture read gets a fresh GUID file name so that a file from an earlier
                // read is not reused. The path is kept in photoFile for PersonInfoToXml.
                this.photoFile = photoDirectory + Guid.NewGuid().ToString() + UltraFastManager.Instance[2778];
                pszImageFile = photoFile;
            }
            int startMillisecond = DateTime.Now.Millisecond;
            PERSONINFOW pINFOW;
            pINFOW = new PERSONINFOW();
            result = GetPersonMsgW(ref pINFOW, pszImageFile);
            int endMillisecond = DateTime.Now.Millisecond;
            // Only the millisecond component of the clock is used, so the difference wraps. For
            // example, a start of 900 and an end of 100 give -800, which is corrected to 1000 -
            // 800 = 200.
            int readMilliseconds = (endMillisecond - startMillisecond) > 0 ? (endMillisecond - startMillisecond) : 1000 + (endMillisecond - startMillisecond);
            if (result != 0)
            {
                // A failed read, such as one with no card on the reader, waits 500 ms and yields
                // empty so that the caller's loop tries again.
                Thread.Sleep(500); return "";
            }
            else
            {
                readResult = result;
            }
            this.lastResult = readResult;
            return PersonInfoToXml(pINFOW);
        }
        /// <summary>
        /// 检测读卡器是否准备好
        /// </summary>
        /// <returns>准备好了返回true</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckIsReady()
        {
            // Opening the device is the readiness test. The reader is closed again at once, which
            // also sets isOpen false and would end a running polling loop.
            int res = OpenCardReader(0, 0);
            this.CloseReader();
            if (res != 0)
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// 释放读卡器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CloseReader()
        {
            // Clearing the flag first means the polling loop in InitIDCardReader exits after its
            // current ReadOnce.
            lock (this.openLock)
            {
                this.isOpen = false;
            }
           // The native close is called even if the reader was never opened.
           CloseCardReader();
        }

        /// <summary>
        /// 返回string对应错误代码
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetErrorMessage(int errorCode)
        {
            // Only codes 0, 1, 2, 10, 11, 20, 30 and 40 have their own message; every other code
            // gets the default text.
            switch (errorCode)
            {
                case 0:
                  return  UltraFastManager.Instance[2790];
                case 1:
                    return  UltraFastManager.Instance[2798];
                case 2:
                    return  UltraFastManager.Instance[2814];
                case 10:
                    return  UltraFastManager.Instance[2830];
                case 11:
                    return  UltraFastManager.Instance[2844];
                case 20:
                    return  UltraFastManager.Instance[2860];
                case 30:
                    return  UltraFastManager.Instance[2872];
                case 40:
                    return  UltraFastManager.Instance[2884];
                default:
                    return  UltraFastManager.Instance[2900];
            }

        }

        /// <summary>
        /// 讲身份证信息转换为dataset
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string PersonInfoToXml(PERSONINFOW info)
        {
            // Builds one table with 11 columns and a single row. The struct's sexCode and
            // appendMsg are not included.
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add( UltraFastManager.Instance[2912]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[2926]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[2934]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[2948]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[2956]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[2964]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[2976]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[2988]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[2996]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[3008]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[3022]);
            dataSet.Tables[0].Columns.Add( UltraFastManager.Instance[3036]);

            DataRow dataRow = dataSet.Tables[0].NewRow();

            dataRow[UltraFastManager.Instance[2926]] = info.name.Trim();
            dataRow[UltraFastManager.Instance[2934]] = info.cardId.Trim();
            dataRow[UltraFastManager.Instance[2948]] = info.sex.Trim();
            dataRow[UltraFastManager.Instance[2956]] = info.nation.Trim();
            dataRow[UltraFastManager.Instance[2964]] = info.nationCode.Trim();
            dataRow[UltraFastManager.Instance[2976]] = info.birthday.Trim();
            dataRow[UltraFastManager.Instance[2988]] = info.address.Trim();
            dataRow[UltraFastManager.Instance[2996]] = info.police.Trim();
            dataRow[UltraFastManager.Instance[3008]] = info.validStart.Trim();
            dataRow[UltraFastManager.Instance[3022]] = info.validEnd.Trim();
            // The photo column holds a Base64 JPEG when pictures are requested and an empty string
            // otherwise. saveToImage needs it to be a non-empty Base64 image.
            if (this.readPicture)
            {
                dataRow[UltraFastManager.Instance[3036]] = GetImageBase64String(photoFile);
            }
            else
                dataRow[UltraFastManager.Instance[3036]] = "";
            dataSet.Tables[0].Rows.Add(dataRow);
            try
            {
                // The photo is deleted once it is embedded; errors, such as a missing file, are
                // ignored.
                System.IO.File.Delete(photoFile);
            }
            catch { }
            if (this.ReadEnd != null)
            {
                // Subscribers get the XML before any auto-close, so the reader is still open while
                // the event runs. Handlers run on the thread that called InitIDCardReader.
                this.ReadEnd(this, new ReadEndArg(dataSet.GetXml()));
            }
            if (this.closeAfterRead)
            {
                // Closing here sets isOpen false, which makes InitIDCardReader return this read's
                // XML.
                CloseReader();
            }
            return dataSet.GetXml();


        }

        /// <summary>
        /// 把文件读取成字符串
        /// </summary>
        /// <param name="imageFile"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetImageBase64String(string imageFile)
        {
            // Image.FromFile keeps the file locked until the image is disposed, so it is disposed
            // before returning; this lets PersonInfoToXml delete the file afterwards. Because the
            // image is re-encoded, the Base64 always holds JPEG data, whatever format the file
            // had.
            System.Drawing.Image image = System.Drawing.Image.FromFile(imageFile);
            
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                image.Dispose();
                image = null;
                return Convert.ToBase64String(ms.ToArray());
            }
        }
        /// <summary>
        /// 读取为字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string BytesToBase64Text(byte[] bytes)
        {
            // The MSXML element converts the bytes to text according to the data type set on it,
            // and that text is returned.
            MSXML2.DOMDocumentClass document = new MSXML2.DOMDocumentClass();
            MSXML2.IXMLDOMElement element = document.createElement( UltraFastManager.Instance[3044]);
            element.dataType =  UltraFastManager.Instance[3054];
            element.nodeTypedValue = bytes;
            string text = element.text;
            element = null;
            document = null;
            return text;
        }
        /// <summary>
        /// 从身份证读取得信息生成图片
        /// </summary>
        /// <param name="idCardInfoSet"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void saveToImage(DataSet idCardInfoSet)
        {
            // The output directory is deleted with all its contents and recreated, so each call
            // leaves only the two images for this card.
            string directoryName = Application.StartupPath + UltraFastManager.Instance[3078];
            if (System.IO.Directory.Exists(directoryName))
            {
                System.IO.Directory.Delete(directoryName, true);
            }
            System.IO.Directory.CreateDirectory(directoryName);

            // Only the first row of the first table is used, in the layout that PersonInfoToXml
            // produces.
            DataRow row = idCardInfoSet.Tables[0].Rows[0];

            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Application.StartupPath + UltraFastManager.Instance[3100]);
            // ScaleBitmap disposes the loaded template and returns a new 337 x 214 bitmap, so the
            // local variable is replaced.
            bitmap = ScaleBitmap(bitmap);
            using (System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
            {
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
                try
                {
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                    string birthday = row[UltraFastManager.Instance[2976]].ToString().Trim();
                    // The birthday is read as eight digits: year, month, day. Parsing to int drops
                    // leading zeros, so "19900305" prints as 1990, 3 and 5. Shorter or non-numeric
                    // text throws.
                    string year = int.Parse(birthday.Substring(0, 4)).ToString();
                    string month = int.Parse(birthday.Substring(4, 2)).ToString();
                    string day = int.Parse(birthday.Substring(6, 2)).ToString();

                    string addressText = "";
                    string address = row[UltraFastManager.Instance[2988]].ToString().Trim();
                    // Wraps the address into lines of 11 characters joined by the separator
                    // lookup. For example, a 25-character address becomes chunks of 11, 11 and 3.
                    while (address.Length > 11)
                    {
                        if (addressText != "")
                            addressText += UltraFastManager.Instance[3132];
                        addressText += address.Substring(0, 11);

                        address = address.Substring(11, address.Length - 11);
                    }
                    if (addressText != "")
                        addressText += UltraFastManager.Instance[3132];
                    addressText += address;
                    // The photo column must hold a non-empty Base64 image, as produced by a read
                    // with pictures.
                    System.Drawing.Bitmap cardPhoto = new System.Drawing.Bitmap(new System.IO.MemoryStream(Convert.FromBase64String(row[UltraFastManager.Instance[3036]].ToString())));
                    // White in the photo is made transparent so that the template shows through
                    // where the photo is drawn at 220, 40 on the front template.
                    System.Drawing.Bitmap photo = MakeTransparentGif(cardPhoto);
                    graphics.DrawImage(photo, 220, 40);
                    cardPhoto.Dispose();
                    photo.Dispose();
                    // Coordinates are pixels on the scaled 337 x 214 bitmap.
                    graphics.DrawString(row[UltraFastManager.Instance[2926]].ToString().Trim(), new System.Drawing.Font(UltraFastManager.Instance[3138],11), solidBrush, 62f, 32f);
                    graphics.DrawString(row[UltraFastManager.Instance[2948]].ToString().Trim(), new System.Drawing.Font(UltraFastManager.Instance[3138], 9), solidBrush, 62f, 59f);
                    graphics.DrawString(row[UltraFastManager.Instance[2956]].ToString().Trim(), new System.Drawing.Font(UltraFastManager.Instance[3138], 9), solidBrush, 140f, 59f);
                    graphics.DrawString(year, new System.Drawing.Font(UltraFastManager.Instance[3138], 11), solidBrush, 62f, 84f);
                    graphics.DrawString(month, new System.Drawing.Font(UltraFastManager.Instance[3138], 11), solidBrush, 111f, 84f);
                    graphics.DrawString(day, new System.Drawing.Font(UltraFastManager.Instance[3138], 11), solidBrush, 142f, 84f);
                    graphics.DrawString(addressText, new System.Drawing.Font(UltraFastManager.Instance[3138], 11), solidBrush, 62f, 112f);
                    graphics.DrawString(row[UltraFastManager.Instance[2934]].ToString().Trim(), new System.Drawing.Font(UltraFastManager.Instance[3154], 12), solidBrush, 120f, 178f);
                    // The file name is a lookup prefix, the card number and a lookup suffix; the
                    // image is saved as JPEG.
                    bitmap.Save(directoryName + UltraFastManager.Instance[3180] + row[UltraFastManager.Instance[2934]].ToString().Trim() + UltraFastManager.Instance[3188] , System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                finally
                {
                    if (graphics != null) graphics.Dispose();
                    bitmap.Dispose();
                }

                // The second template is filled with the issuing authority and the end of
                // validity, then saved with another prefix.
                bitmap = new System.Drawing.Bitmap(Application.StartupPath + UltraFastManager.Instance[3200]);
                bitmap = ScaleBitmap(bitmap);
                graphics = System.Drawing.Graphics.FromImage(bitmap);
                try
                {
                    graphics.DrawString(row[UltraFastManager.Instance[2996]].ToString().Trim(), new System.Drawing.Font(UltraFastManager.Instance[3138],9), solidBrush, 145f, 155f);
                    graphics.DrawString(row[UltraFastManager.Instance[3022]].ToString().Trim(), new System.Drawing.Font(UltraFastManager.Instance[3138], 9), solidBrush, 145f, 180f);
                    bitmap.Save(directoryName + UltraFastManager.Instance[3234] + row[UltraFastManager.Instance[2934]].ToString().Trim() + UltraFastManager.Instance[3188], System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                finally
                {
                    if (graphics != null) graphics.Dispose();
                    bitmap.Dispose();
                }
            }
        }
        /// <summary>
        /// 根据比例依次缩放图片
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.Bitmap ScaleBitmap(System.Drawing.Bitmap source)
        {
            // The source region is fixed at 1012 x 644 pixels regardless of the bitmap's real
            // size. It is scaled to a third with integer division, giving 337 x 214.
            int oldWidth = 1012;
            int oldHeight = 644;
            int newWidth = oldWidth / 3;
            int newHeight = oldHeight / 3;
            System.Drawing.Bitmap tempBitmap = new System.Drawing.Bitmap(newWidth, newHeight);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(tempBitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            System.Drawing.Rectangle tempRectangle = new System.Drawing.Rectangle(0, 0, newWidth, newHeight);
            g.DrawImage(source, tempRectangle, 0, 0, oldWidth, oldHeight, System.Drawing.GraphicsUnit.Pixel);
            g.Dispose();
            // The source is disposed here, so callers must not use it afterwards.
            source.Dispose();

            return tempBitmap;
        }
        /// <summary>
        /// GIF改变为透明色
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Drawing.Bitmap MakeTransparentGif(System.Drawing.Bitmap bitmap)
        {
            // White (255, 255, 255) is the color made transparent.
            byte red = 255;
            byte green = 255;
            byte blue = 255;

            System.IO.MemoryStream memInput = new System.IO.MemoryStream();
            // Re-encoding as GIF gives a palette image. Its bytes are then patched while being
            // copied to a second stream.
            bitmap.Save(memInput, System.Drawing.Imaging.ImageFormat.Gif);

            System.IO.MemoryStream memOutput = new System.IO.MemoryStream((int)memInput.Length);
            int bytesRead = 0;
            byte[] input = new byte[256];
            byte dwTransparentIndex = 0;

            memInput.Seek(0, System.IO.SeekOrigin.Begin);

            // The first 13 bytes are the GIF signature, version and logical screen descriptor.
            // Data that is not a GIF returns null.
            bytesRead = memInput.Read(input, 0, 13);

            if (input[0] != 'G' || input[1] != 'I' || input[2] != 'F')
                return null;

            memOutput.Write(input, 0, 13);

            int sizeOfGlobalColorTable = 0;
            // Byte 10 is a packed field: bit 0x80 flags a global color table, and the low 3 bits
            // give its size as 2^(n+1). Only a 256-entry table (n = 7) is scanned; other sizes
            // leave the count at 0.
            if ((input[10] & 0x80) > 0)
                sizeOfGlobalColorTable = (1 << ((input[10] & 7) + 1) == 256 ? 256 : 0);

            while (sizeOfGlobalColorTable != 0)
            {
                memInput.Read(input, 0, 3);

                if (input[0] == red && input[1] == green && input[2] == blue)
                {
                    // The index is 256 minus the entries still to read, so the first entry gives 0
                    // and the last gives 255. If several entries are white, the last one wins.
                    dwTransparentIndex = (byte)(256 - sizeOfGlobalColorTable);
                }
                memOutput.Write(input, 0, 3);
                sizeOfGlobalColorTable--;
            }

            bool bReadSingle = false;

            // Each '!' byte starts an extension: a label byte, then sub-blocks each prefixed by
            // its length and ended by a zero byte. The first other byte ends this loop.
            while (true)
            {
                memInput.Read(input, 0, 1);
                memOutput.Write(input, 0, 1);

                // extension blocks are rewritten, everything after them is copied as is
                if (input[0] != '!')
                    break;

                memInput.Read(input, 0, 1);
                memOutput.Write(input, 0, 1);

                // 0xF9 is the graphic control extension label.
                bReadSingle = input[0] == 0xF9;

                while (true)
                {
                    memInput.Read(input, 0, 1);
                    memOutput.Write(input, 0, 1);

                    if (input[0] == 0)
                        break;

                    int len = input[0];

                    if (memInput.Read(input, 0, len) != len)
                        return null;

                    if (bReadSingle)
                    {
                        // In that extension's 4-byte block, bit 0 of the first byte is the
                        // transparency flag and the fourth byte is the transparent color index;
                        // both are set here.
                        if (len == 4)
                        {
                            input[0] |= 0x01;
                            input[3] = dwTransparentIndex;
                        }
                    }
                    memOutput.Write(input, 0, len);
                }
            }

            // Everything after the extensions, starting with the image data, is copied one byte at
            // a time until the input is exhausted.
            while (bytesRead > 0)
            {
                bytesRead = memInput.Read(input, 0, 1);
                memOutput.Write(input, 0, 1);
            }

            memInput.Close();

            memOutput.Flush();

            return new System.Drawing.Bitmap(memOutput);
        }

        #endregion
        
        
    }
}
