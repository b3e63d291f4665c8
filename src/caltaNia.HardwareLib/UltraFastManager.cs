using System.Collections.Generic;

namespace caltaNia.HardwareLib
{
    /// <summary>
    /// 读卡器用到的字符串表
    /// </summary>
    internal class UltraFastManager
    {
        /// <summary>
        /// The single instance is created when the type is first used and is never replaced.
        /// </summary>
        private static UltraFastManager instance = new UltraFastManager();

        /// <summary>
        /// Keys are fixed, non-consecutive numbers. Callers must pass exactly one of these keys.
        /// </summary>
        private Dictionary<int, string> texts = new Dictionary<int, string>
        {
            { 2724, "/zp.bmp" },
            { 2742, "false" },
            { 2756, "/IDCardPhoto/" },
            { 2778, ".bmp" },
            { 2790, "读卡成功" },
            { 2798, "打开端口失败" },
            { 2814, "未连接读卡器" },
            { 2830, "未放卡或卡片无法识别" },
            { 2844, "读取卡片信息失败" },
            { 2860, "读取照片失败" },
            { 2872, "照片解码失败" },
            { 2884, "读卡器超时" },
            { 2900, "读卡器未知错误" },
            { 2912, "IDCard" },
            { 2926, "Name" },
            { 2934, "CardID" },
            { 2948, "Sex" },
            { 2956, "Nation" },
            { 2964, "NationCode" },
            { 2976, "Birthday" },
            { 2988, "Address" },
            { 2996, "Police" },
            { 3008, "ValidStart" },
            { 3022, "ValidEnd" },
            { 3036, "Photo" },
            { 3044, "data" },
            { 3054, "bin.base64" },
            { 3078, "/IDCardImage/" },
            { 3100, "/IDCardTemplate/front.png" },
            { 3132, "\n" },
            { 3138, "宋体" },
            { 3154, "Arial" },
            { 3180, "front_" },
            { 3188, ".jpg" },
            { 3200, "/IDCardTemplate/back.png" },
            { 3234, "back_" }
        };

        public static UltraFastManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// A key that is not in the table throws KeyNotFoundException rather than returning null.
        /// </summary>
        public string this[int index]
        {
            get { return texts[index]; }
        }
    }
}
