/*
 * Carries one upload and one download speed reading, fixed at construction and exposed read-only
 * to handlers of speed changes.
 */
namespace FenroTor
{
	/// <summary>
	/// 有关 NetworkSpeedChangedEventArgs 的摘要说明。
	/// </summary>
	public class NetworkSpeedChangedEventArgs
	{
		private long mUpSpeed,mDownSpeed;
		public NetworkSpeedChangedEventArgs(long uploadSpeed,long downLoadSpeed)
		{
			this.mUpSpeed=uploadSpeed;
			this.mDownSpeed=downLoadSpeed;
		}
		public long UpSpeed
		{
			get{return this.mUpSpeed;}
		}
		public long DownSpeed
		{
			get{return this.mDownSpeed;}
		}
	}
}
