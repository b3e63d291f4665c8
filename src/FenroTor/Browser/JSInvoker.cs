/*
 * Lets page script call into C#: this COM-visible object forwards each call to handlers subscribed
 * to its two events. One lazily created instance holds the subscriptions; CallCS returns the
 * Result a handler sets on the DataEventArgs, while GetObjctFromCS returns the string form of the
 * object a handler writes through its ref parameter.
 */
namespace FenroTor.Browser
{
	/// <summary>
	/// JS调用程序时回调函数的实现
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class JSInvoker
	{
		private static JSInvoker _Instance;
		public static JSInvoker Instance
		{
			get
            {
                if (_Instance == null)
                    _Instance = new JSInvoker();
                return _Instance;
            }
		}
		private JSInvoker()
		{
			OnJSCall = null;
			OnJSCallGetObjct = null;
		}
		public delegate void OnJSCallGetObjctEventHandler(object sender, Browser.DataEventArgs e, ref object result);
		public event Browser.DataEventHandler OnJSCall;
		public event OnJSCallGetObjctEventHandler OnJSCallGetObjct;
		public string CallCS(string command, string argArr)
		{
			// Without a subscriber the script gets an empty string back.
			if (this.OnJSCall != null)
			{
				Browser.DataEventArgs args = new FenroTor.Browser.DataEventArgs(argArr);
				args.Command = command;
				OnJSCall(this, args);  //直接以函数调用，其实这里就是被C#的调用函数调用
				return args.Result;
			}
			else
				return "";
		}

		public string GetObjctFromCS(string command, string argArr)
		{
			// This default is returned unchanged when nobody subscribes.
			object retObj="";
			if (this.OnJSCallGetObjct != null)
			{
				Browser.DataEventArgs args = new FenroTor.Browser.DataEventArgs(argArr);
				args.Command = command;
				OnJSCallGetObjct(this, args, ref retObj);  //直接以函数调用，其实这里就是被C#的调用函数调用
			}
			return retObj.ToString();
		}
	}
}
