/*
 * Event arguments carrying a received data message as a string, set once through the constructor
 * and then read-only.
 */
using System;

namespace caltaNia.HardwareLib
{
    public class ReadEndArg : EventArgs
    {
        /// <summary>获取事件相关的数据报文</summary>
        public string Data
        {
            get { return data; }
        }
        private string data;
        public ReadEndArg(string data) { this.data = data; }
    }
}
