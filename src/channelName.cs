// Channel names that Global.GameType is compared with.
public static class channelName
{
	public const string XIAOMI = "XIAOMI";
	/// <summary>
	/// Same string as PlatFormConst.platform_ziy.
	/// </summary>
	public const string ZiYING = "ZIYING";
	public const string YIDONGMOBILE = "YIDONGMOBILE";
	public const string LIANTONG = "LIANTONG";
	public const string MM = "MM";
	/// <summary>
	/// Same string as PlatFormConst.platform_DX and TZDefine.Channel_Dian_Xin, so one value matches
	/// all three.
	/// </summary>
	public const string DIANXIN = "DIANXIN";
	public const string ALONE360 = "ALONE360";
	/// <summary>
	/// The value is all capitals, unlike the constant's name.
	/// </summary>
	public const string ONLYOppO = "ONLYOPPO";
	public const string JINLI = "JINLI";
	public const string LENOVO = "LENOVO";
	public const string KUPAI = "KUPAI";
	public const string HUAWEI = "HUAWEI";
	public const string UC = "UC";
	public const string GOOGLE = "GOOGLE";
	public const string SANWANG = "SANWANG";
}
