using System.Collections.Generic;

namespace FenroTor
{
    /// <summary>
    /// BrowserForm 的字符串表
    /// </summary>
    public static class Auto
    {
        /// <summary>
        /// Opaque keys map to display text. Several keys may share one text, and "{0}" entries are
        /// format strings.
        /// </summary>
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "3617c9d670c94357a0e8736414b79b82", "回退" },
            { "0f310c04c2a441cb89c2fc7fc6f92e44", "前进" },
            { "97067c04c3b545368d1a25b36f04a14d", "查看源代码" },
            { "f43cc147c7b94478baeac49831c9cbf2", "打印" },
            { "8907f20f126c4d19b7443cad4210a067", "忽略拼写" },
            { "993dcd52fadb4c1eb6d936e5ad4f3d75", "..." },
            { "976d1afe7e814440a53ca4bb2495b990", "notifyUrl" },
            { "2f1d0b3c-606e-4a6a-b000-b02efeb54c35", "BrowserForm" },
            { "35b7da121bd3419fa79bc35a8acc5f7c", "BrowserForm" },
            { "4b714a44d1cc409481b9ef4ab8dbae03", "税务服务浏览器" },
            { "ff5e590c8e4f43618118e03ff41ce877", "上传:" },
            { "f98282beaed14103aeb3ccfb30488c3c", "KB/s 下载:" },
            { "322f18d93f854e5a8a109a1ff49019d7", "KB/s" },
            { "cec06a27c57e47168c512b0806a61534", "默认页面不能关闭！" },
            { "c9d2a97d7fde4014ab4fc0c0ebf6837b", "提示" },
            { "6e412ab330dd4eb7961e8acf9fa6dfd1", "页面“{0}”没有响应，是否继续等待？" },
            { "7a2f6a442fb74de09602850b14e5e88b", "页面无响应" },
            { "eb20b090e4a8400da764509a66cb8d58", "SetStyle" }
        };

        /// <summary>
        /// An unknown key throws KeyNotFoundException rather than returning a default.
        /// </summary>
        public static string DeAuto(string key)
        {
            return texts[key];
        }
    }
}
