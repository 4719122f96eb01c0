namespace TZGlobal
{
	// Channel of this build for the telecom card check.
	public static class TZDefine
	{
		public static string channel = Global.Channel;
		public const string Channel_Dian_Xin = "DIANXIN";
	}
}
