/*
 * Lists the download progress states, numbered from 0 in declared order, so 错误 is 7 and 其他 is 8.
 */
namespace FenroTor.SysForm
{
    public enum DownLoadProgressStateType
    {
        分析版本中=0,
        最新,
        系统新功能,
        下载地址,
        正在下载中,
        完成组件下载,
        全部完成,
        错误,
        其他

    }
}
