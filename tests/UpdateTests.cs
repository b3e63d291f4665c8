/*
 * Tests the update form and the web downloader, using a file written next to the executable and
 * pages from the local Site. List builds a one-component update list with the md5 and isactive
 * values a test chooses; Md5 hashes the file with the update thread's own private method, so
 * expected and computed hashes match. Each form's UpdateProcess reports are collected as "state
 * message" strings, and Dispose deletes the test file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FenroTor.SysForm;
using FenroTor.Utility;
using Xunit;

public class UpdateTests : UiTest
{
    /// <summary>
    /// The listed component points here, beside the executable.
    /// </summary>
    private readonly string file = Path.Combine(Application.StartupPath, "update-test.dll");
    private readonly List<string> reports = new List<string>();

    /// <summary>A component list as the update server gives it: one component, the file beside the exe.</summary>
    private string List(string md5, string isactive)
    {
        return "<NewDataSet><Table><md5>" + md5 + "</md5><filepath>update-test.dll</filepath><filename>update-test.dll</filename>" +
            "<CompiledFilePath>update-test.dll</CompiledFilePath><isactive>" + isactive + "</isactive><totalbytes>5</totalbytes></Table></NewDataSet>";
    }

    private UpdateForm Form(string list, string url)
    {
        UpdateForm form = new UpdateForm("3.1", "新增发票查询", "2026-12-01", list, url);
        form.UpdateProcess += (state, message) => reports.Add(state + " " + message);
        return form;
    }

    private string Md5()
    {
        // The thread is built only to reach its private GetMD5HashFromFile.
        return (string)Call(new UpdateSystemThread(List("", "1"), "", ""), "GetMD5HashFromFile", file);
    }

    public override void Dispose()
    {
        File.Delete(file);
        base.Dispose();
    }

    [Fact]
    public void CheckIsUpdateComparesTheListedComponentsWithTheFilesBesideTheExe()
    {
        File.WriteAllText(file, "old");
        string md5 = Md5();
        Assert.False(Form(List(md5, "1"), "").CheckIsUpdate());
        // The test expects a component marked 2 to need no update even when its hash differs.
        Assert.False(Form(List("changed", "2"), "").CheckIsUpdate());
        File.WriteAllText(file, "new");
        Assert.True(Form(List(md5, "1"), "").CheckIsUpdate());
        File.Delete(file);
        // With the file deleted, an update is expected even for a component marked 2.
        Assert.True(Form(List(md5, "2"), "").CheckIsUpdate());
    }

    [Fact]
    public void UpToDateComponentsReportLatestAndCloseTheForm()
    {
        File.WriteAllText(file, "same");
        UpdateForm form = Form(List(Md5(), "1"), "");
        form.Show();
        // Showing the form starts the check; pumping lets it run until the form disposes itself.
        Assert.True(Pump(() => form.IsDisposed));
        Assert.Equal(new[] { "1 组件都是最新版本,无需更新。" }, reports);
    }

    [Fact]
    public void FailedDownloadIsShownAndReportedAsAnError()
    {
        // Site answers paths beginning with "missing" with 404, so the download fails.
        UpdateForm form = Form(List("", "1"), Site.Instance.Url("missing"));
        form.Show();
        Assert.True(Pump(() => reports.Count > 0));
        Assert.StartsWith("0 更新组件时发生了错误:", reports[0]);
        Assert.Contains("404", reports[0]);
        // Alongside the error, the text box shows the version and description given to the form.
        string shown = Field<TextBox>(form, "textBoxUpdateInfo").Text;
        Assert.Contains("系统最新版本号:3.1", shown);
        Assert.Contains("新增发票查询", shown);
        Assert.Contains("请重新启动或从管理处下载完整安装程序", shown);
    }

    [Fact]
    public void WebDownloadReportsProgressUpToTheTotalAndReturnsTheBytes()
    {
        // Large enough that the test expects more than one progress report.
        byte[] component = Encoding.ASCII.GetBytes(new string('x', 100000));
        Site.Files["component.dll"] = component;
        List<int[]> progress = new List<int[]>();
        byte[] got = new WebDownload().Download(Site.Instance.Url("component.dll"), (read, total) => progress.Add(new[] { read, total }));
        Assert.Equal(component, got);
        // The last report has read equal to total, 100000 bytes.
        Assert.Equal(new[] { 100000, 100000 }, progress[progress.Count - 1]);
        Assert.True(progress.Count > 1);
    }
}
