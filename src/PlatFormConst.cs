// Platform names that Global.app_platform and Global.SubAppChannel are compared with.
public static class PlatFormConst
{
	public const string platform_DX = "DIANXIN";
	public const string platform_ziy = "ZIYING";
}
