/*
 * Compares an XML component list against files in the application folder and, when any are stale,
 * downloads them, installs replacement executables and restarts through a helper program. The list
 * is read into a DataSet whose first table holds one row per component. IsUpdated prunes that
 * table to the rows that still need fetching, and Download fetches exactly those rows into a fresh
 * Temp\<guid> folder. Start runs UpdataETax3 on a thread-pool thread, which drives the check and
 * the download and reports stages through DownLoadProgressChanged using one shared, mutable
 * DownLoadProgressChangedArgs. A successful update ends the current process.
 */
namespace FenroTor.SysForm
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using FenroTor.Utility;

    public class UpdateSystemThread
    {
        private DoUpdateDelegate m_deleg;
        /// <summary>
        /// Cleared at the start of each UpdataETax3 run, and MessageList hands out copies of it.
        /// </summary>
        private ArrayList m_messageList;
        /// <summary>
        /// UpdataETax3 creates this single progress object, so Download, SaveFile and OnUpdatedStep
        /// need that method to have run first or they dereference null.
        /// </summary>
        private DownLoadProgressChangedArgs m_args;
        /// <summary>
        /// Tables[0] is read throughout the class, so a list that failed to parse may leave no
        /// table, and those reads then throw.
        /// </summary>
        private DataSet m_dataSet;
        private string m_mainVersion;
        /// <summary>
        /// Set while UpdataETax3 runs and cleared on each of its exits and by OnCallback, and Start
        /// launches nothing while it is true.
        /// </summary>
        private bool m_bIsDownLoading;
        /// <summary>
        /// Becomes true once IsUpdated has pruned the table, so later calls only count the
        /// remaining rows instead of hashing the files again.
        /// </summary>
        private bool m_bIsDLL;
        /// <summary>
        /// Each component is fetched from this base plus "/" plus its CompiledFilePath.
        /// </summary>
        private string m_HttpWebServerPath;
        /// <summary>
        /// 1-based number of the component being downloaded, which SaveFile also quotes in its
        /// message.
        /// </summary>
        private int m_DownLoadFileNum;
        private int m_TotalFileNum;
        private string m_downLoadFile;
        public event DownLoadProgressChangedHandler DownLoadProgressChanged;
        /// <summary>
        /// Parses the list with an inferred schema, so the column names read later (md5, filepath,
        /// isactive, totalbytes, CompiledFilePath) come straight from the XML element names. A
        /// parse error is swallowed.
        /// </summary>
        public UpdateSystemThread(string componentList, string url, string version)
        {
            this.m_messageList = new ArrayList();
            this.m_dataSet = new DataSet();
            this.m_mainVersion = "";
            this.m_bIsDownLoading = false;
            this.m_bIsDLL = false;
            this.m_HttpWebServerPath = "";
            this.m_DownLoadFileNum = 0;
            this.m_TotalFileNum = 0;
            this.m_downLoadFile = "";
            StringReader read = new StringReader(componentList);
            try
            {
                this.m_dataSet.ReadXml(read, XmlReadMode.InferSchema);
            }
            catch (Exception)
            {
            }
            this.m_HttpWebServerPath = url;
            this.m_mainVersion = version;
        }

        /// <summary>
        /// Raises the event synchronously on the calling thread, which during a run is the worker
        /// thread started by Start.
        /// </summary>
        private void OnDownLoadProgressChanged(DownLoadProgressChangedArgs args)
        {
            if (this.DownLoadProgressChanged != null)
            {
                this.DownLoadProgressChanged(this, args);
            }
        }

        private bool IsUpdated()
        {
            if (this.m_bIsDLL)
            {
                return (this.m_dataSet.Tables[0].Rows.Count > 0);
            }
            string path = Application.StartupPath + @"\";
            // Walks backwards so that removing the current row does not shift the rows not yet
            // visited.
            for (int i = this.m_dataSet.Tables[0].Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = this.m_dataSet.Tables[0].Rows[i];
                string md5 = row["md5"].ToString();
                string filename = path + row["filepath"].ToString();
                string name = row["filename"].ToString();
                string compiledFilePath = row["CompiledFilePath"].ToString();
                string isActive = row["isactive"].ToString();
                string totalBytes = row["totalbytes"].ToString();
                // An isactive of "1" keeps the row only when the local file is missing or its hash
                // differs, "2" keeps it only when the file is missing, and any other value keeps
                // it. For example, a "1" row whose file exists with a matching hash is removed and
                // is not downloaded.
                if (isActive != null)
                {
                    if (!(isActive == "1"))
                    {
                        if (isActive != "2")
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (File.Exists(filename))
                        {
                            if (this.GetMD5HashFromFile(filename) == md5)
                            {
                                this.m_dataSet.Tables[0].Rows.Remove(row);
                            }
                        }
                        continue;
                    }
                    if (File.Exists(filename))
                    {
                        this.m_dataSet.Tables[0].Rows.Remove(row);
                    }
                }
            }
            // Marks the table as pruned, so the early return above ensures rows are never filtered
            // twice.
            this.m_bIsDLL = true;
            return (this.m_dataSet.Tables[0].Rows.Count > 0);
        }

        /// <summary>
        /// After the first call the result stays in the pruned table, so a later UpdataETax3 run
        /// downloads exactly the rows left here.
        /// </summary>
        public bool CheckIsUpdate()
        {
            return this.IsUpdated();
        }

        /// <summary>
        /// Renders each hash byte as lowercase hex without zero padding, so 0x0A becomes "a" and
        /// 0xFF becomes "ff". The md5 values in the list must use the same format to match, and the
        /// result can be shorter than 32 characters.
        /// </summary>
        private string GetMD5HashFromFile(string fileName)
        {
            FileStream inputStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] buffer = new MD5CryptoServiceProvider().ComputeHash(inputStream);
            inputStream.Close();
            string str = "";
            foreach (byte b in buffer)
            {
                str = str + Convert.ToString(b, 16);
            }
            return str;
        }

        /// <summary>
        /// Creates a throwaway AppDomain, constructs the named type inside it, reads whatever sits
        /// in that domain's "DriveSN" data slot, then unloads the domain. It returns null if the
        /// slot was never set.
        /// </summary>
        private string GetAppDomainMethodResult()
        {
            AppDomain newDomain = AppDomain.CreateDomain("TempProcessDomain");
            newDomain.CreateInstance("VTax3_TempProcess", "VTax3_TempProcess.ProcessInfo.Process_GetPhysicalDriveSN");
            string data = (string) newDomain.GetData("DriveSN");
            AppDomain.Unload(newDomain);
            return data;
        }

        /// <summary>
        /// Same pattern as GetAppDomainMethodResult, but with a different type and the "GetDriveSN"
        /// slot.
        /// </summary>
        private string GetAppDomainMethodResult2()
        {
            AppDomain newDomain = AppDomain.CreateDomain("TempProcessDomain");
            newDomain.CreateInstance("VTax3_TempProcess", "VTax3_TempProcess.ProcessInfo.Process_GetDriveSN");
            string data = (string) newDomain.GetData("GetDriveSN");
            AppDomain.Unload(newDomain);
            return data;
        }

        /// <summary>
        /// Kills every running process with the given name (without extension) and releases each
        /// Process handle, and does nothing when none are running.
        /// </summary>
        private void KillProcess(string processName, string filename)
        {
            Process[] processesByName = Process.GetProcessesByName(processName);
            if (processesByName.Length > 0)
            {
                for (int i = processesByName.Length - 1; i >= 0; i--)
                {
                    processesByName[i].Kill();
                    processesByName[i].Close();
                }
            }
        }

        /// <summary>
        /// Serves as the progress callback for WebDownload.Download. A total of -1 only resets
        /// CurrentValue, while any other total sets the per-file bar and adds iDownLoadCount to the
        /// overall count, clamped at TotalMax. For example, TotalMax 1000, TotalValue 900 and
        /// iDownLoadCount 150 give 1050, which is not below 1000, so TotalValue becomes 1000.
        /// </summary>
        private void OnUpdatedStep(int iDownLoadCount, int iTotalCount)
        {
            if (iTotalCount != -1)
            {
                this.m_args.CurrentMax = iTotalCount;
                this.m_args.CurrentValue = iDownLoadCount;
                if ((this.m_args.TotalValue + iDownLoadCount) < this.m_args.TotalMax)
                {
                    this.m_args.TotalValue += iDownLoadCount;
                }
                else
                {
                    this.m_args.TotalValue = this.m_args.TotalMax;
                }
                // Clears the text so listeners do not show the previous stage message again on
                // every tick.
                this.m_args.Message = null;
            }
            else
            {
                this.m_args.CurrentValue = 0;
            }
            this.OnDownLoadProgressChanged(this.m_args);
        }

        private void SaveFile(byte[] newVersion, string tempFile)
        {
            // The finished-download state is reported before the bytes are written.
            this.m_args.Message = "文件下载完毕!开始更新组件 共(" + this.m_DownLoadFileNum.ToString() + ")个组件";
            this.m_args.StateType = DownLoadProgressStateType.完成组件下载;
            this.OnDownLoadProgressChanged(this.m_args);
            // Turns forward slashes from the list's filepath values into backslashes so the folder
            // walk below can split on them.
            string path = tempFile.Replace(@"/", @"\");
            tempFile = path;
            string directory = "";
            // Deleting first means the OpenOrCreate write starts from an empty file, so a shorter
            // download leaves no old trailing bytes.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            bool done = false;
            // Peels off one segment per pass and creates each prefix folder, so
            // "C:\App\Temp\g\sub\a.dll" yields "C:\", "C:\App\" and so on up to
            // "C:\App\Temp\g\sub\". The loop stops at the file name, which has no backslash.
            while (!done)
            {
                int index = path.IndexOf(@"\");
                if (index != -1)
                {
                    directory = directory + path.Substring(0, index + 1);
                    path = path.Substring(index + 1, (path.Length - index) - 1);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                }
                else
                {
                    done = true;
                }
            }
            FileStream stream = new FileStream(tempFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            stream.Write(newVersion, 0, newVersion.Length);
            stream.Flush();
            stream.Close();
        }

        /// <summary>
        /// Stages every remaining row, stops processes tied to the replaced components, installs
        /// two known executables directly, then starts VTax3TempProcess.exe and kills this process,
        /// so it never returns normally on success.
        /// </summary>
        public void Download()
        {
            string compiledFilePath;
            bool isFrameworkInvoicerDownLoaded = false;
            bool isFrameWorkFilesDownLoaded = false;
            // The same GUID names the staging folder and is passed to the helper at the end.
            string tempFile = Guid.NewGuid().ToString();
            string path = Application.StartupPath + @"\Temp\";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path = path + tempFile + @"\";
            Directory.CreateDirectory(path);
            int totalBytes = 0;
            this.m_TotalFileNum = 0;
            this.m_DownLoadFileNum = 0;
            this.m_downLoadFile = "";
            // Sums the declared sizes for the overall bar, so rows of 200, "" and 300 give 500. A
            // non-numeric value throws here, outside the try below.
            foreach (DataRow row in this.m_dataSet.Tables[0].Rows)
            {
                totalBytes += (row["totalbytes"].ToString() == "") ? 0 : int.Parse(row["totalbytes"].ToString());
            }
            try
            {
                WebDownload webDownload = new WebDownload();
                this.m_TotalFileNum = this.m_dataSet.Tables[0].Rows.Count;
                this.m_args.TotalMax = totalBytes;
                this.m_args.TotalComponent = this.m_TotalFileNum;
                foreach (DataRow row in this.m_dataSet.Tables[0].Rows)
                {
                    this.m_DownLoadFileNum++;
                    this.m_args.CurrentComponentNO = this.m_DownLoadFileNum;
                    this.m_args.StateType = DownLoadProgressStateType.正在下载中;
                    this.m_args.Message = "正在下载第 " + this.m_DownLoadFileNum.ToString() + "/" + this.m_TotalFileNum.ToString() + " 个组件";
                    this.OnDownLoadProgressChanged(this.m_args);
                    string downLoadFile = this.m_HttpWebServerPath + "/" + row["CompiledFilePath"].ToString();
                    string localFile = path + row["filepath"].ToString();
                    byte[] newVersion = webDownload.Download(downLoadFile, new DownloadProgressHandler(this.OnUpdatedStep));
                    this.SaveFile(newVersion, localFile);
                }
            }
            catch (Exception exception)
            {
                // Only the message survives the rethrow, and UpdataETax3 turns it into an error
                // event.
                throw new Exception(exception.Message);
            }
            // Runs after every file is saved, and each row decides which running process must
            // stop.
            foreach (DataRow row in this.m_dataSet.Tables[0].Rows)
            {
                compiledFilePath = row["CompiledFilePath"].ToString().ToLower();
                // "1" or "frameworkinvoicer" sets the flag that later installs and starts
                // VTax3Data_TC_MM.exe, while "2" or "clientsformedit" sets the one that installs
                // Process_TemplateView_TC_MM.exe.
                if ((compiledFilePath == "1") || (compiledFilePath == "frameworkinvoicer"))
                {
                    isFrameworkInvoicerDownLoaded = true;
                    this.KillProcess("TCPFileServer", "TCPFileServer.exe");
                }
                else
                {
                    if ((compiledFilePath == "2") || (compiledFilePath == "clientsformedit"))
                    {
                        isFrameWorkFilesDownLoaded = true;
                        this.KillProcess("Process_TemplateView_TC_MM", "Process_TemplateView_TC_MM.exe");
                    }
                    else
                    {
                        // Any other value ending in ".dll" stops processes named after it without
                        // the extension, so "helper.dll" stops "helper".
                        if ((compiledFilePath.Substring(compiledFilePath.Length - 4, 4).ToUpper() == ".DLL") && (compiledFilePath.ToLower() != "process_templateview_tc_mm"))
                        {
                            this.KillProcess(compiledFilePath.Substring(0, compiledFilePath.Length - 4), null);
                        }
                    }
                }
            }
            if (isFrameworkInvoicerDownLoaded)
            {
                // Overwrites the installed copy with the staged one and removes the staged file
                // before starting the new copy with /runasexe.
                File.Copy(Application.StartupPath + @"\Temp\" + tempFile + @"\VTax3Data_TC_MM.exe", Application.StartupPath + @"\VTax3Data_TC_MM.exe", true);
                File.Delete(Application.StartupPath + @"\Temp\" + tempFile + @"\VTax3Data_TC_MM.exe");
                ProcessStartInfo info = new ProcessStartInfo(Application.StartupPath + @"\VTax3Data_TC_MM.exe");
                info.Arguments = "/runasexe";
                Process.Start(info);
            }
            if (isFrameWorkFilesDownLoaded)
            {
                // This executable is only copied into place and is not started here.
                File.Copy(Application.StartupPath + @"\Temp\" + tempFile + @"\Process_TemplateView_TC_MM.exe", Application.StartupPath + @"\Process_TemplateView_TC_MM.exe", true);
                File.Delete(Application.StartupPath + @"\Temp\" + tempFile + @"\Process_TemplateView_TC_MM.exe");
            }
            this.m_args.Message = "更新完成";
            this.m_args.StateType = DownLoadProgressStateType.全部完成;
            this.OnDownLoadProgressChanged(this.m_args);
            this.m_bIsDownLoading = false;
            // Blocks the worker thread until the user closes the box.
            MessageBox.Show("成功更新了系统的主要组件,系统将重新启动！", "成功更新", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            ProcessStartInfo startInfo = new ProcessStartInfo(Application.StartupPath + @"\VTax3TempProcess.exe");
            // Passes the staging folder name, the count of updated components and the main version
            // as space-separated arguments, so a version containing spaces would arrive as several
            // arguments.
            startInfo.Arguments = " " + tempFile + " " + this.m_dataSet.Tables[0].Rows.Count.ToString() + " " + this.m_mainVersion;
            Process.Start(startInfo);
            GC.Collect();
            // Terminates this process at once, leaving the helper to continue.
            Process.GetCurrentProcess().Kill();
            Application.Exit();
        }

        /// <summary>
        /// Runs one full update: a version check, then either a "latest" event or Download. Errors
        /// from either step become an error event instead of escaping, and the busy flag is cleared
        /// on every return path.
        /// </summary>
        public void UpdataETax3()
        {
            // A new object per run keeps values from an earlier run out of this run's first
            // events.
            this.m_args = new DownLoadProgressChangedArgs();
            this.m_bIsDownLoading = true;
            this.m_messageList.Clear();
            this.m_args.StateType = DownLoadProgressStateType.分析版本中;
            this.m_args.Message = "检测组件版本中...";
            this.OnDownLoadProgressChanged(this.m_args);
            bool hasUpdate = false;
            try
            {
                hasUpdate = this.IsUpdated();
            }
            catch (Exception exception)
            {
                this.m_args.Message = "获取版本信息时发生了错误:" + exception.Message;
                this.m_args.StateType = DownLoadProgressStateType.错误;
                this.OnDownLoadProgressChanged(this.m_args);
                this.m_bIsDownLoading = false;
                return;
            }
            if (!hasUpdate)
            {
                this.m_args.Message = "组件都是最新版本,无需更新。";
                this.m_args.StateType = DownLoadProgressStateType.最新;
                this.OnDownLoadProgressChanged(this.m_args);
            }
            else
            {
                try
                {
                    this.Download();
                }
                catch (Exception exception2)
                {
                    this.m_args.Message = "更新组件时发生了错误:" + exception2.Message;
                    this.m_args.StateType = DownLoadProgressStateType.错误;
                    this.OnDownLoadProgressChanged(this.m_args);
                    this.m_bIsDownLoading = false;
                    return;
                }
            }
            this.m_bIsDownLoading = false;
        }

        public string[] MessageList
        {
            get
            {
                // Returns a copy, so callers cannot change the internal list.
                string[] array = new string[this.m_messageList.Count];
                this.m_messageList.CopyTo(array);
                return array;
            }
        }

        public bool IsDownLoading
        {
            get
            {
                return this.m_bIsDownLoading;
            }
        }

        /// <summary>
        /// Runs UpdataETax3 through delegate BeginInvoke, which .NET Framework supports and .NET
        /// Core does not, and returns at once. Progress events and the final message box then occur
        /// on a thread-pool thread, so UI handlers must marshal to the UI thread.
        /// </summary>
        public void Start()
        {
            if (!this.m_bIsDownLoading)
            {
                this.m_deleg = new DoUpdateDelegate(this.UpdataETax3);
                AsyncCallback callback = new AsyncCallback(this.OnCallback);
                this.m_deleg.BeginInvoke(callback, null);
            }
        }

        /// <summary>
        /// Clears the busy flag when the asynchronous call completes.
        /// </summary>
        private void OnCallback(IAsyncResult ar)
        {
            if (ar.IsCompleted)
            {
                this.m_bIsDownLoading = false;
            }
        }

        /// <summary>
        /// Parameterless delegate type that lets Start invoke UpdataETax3 asynchronously.
        /// </summary>
        private delegate void DoUpdateDelegate();
    }
}
