/// <summary>
/// 服务器返回的分享信息
/// </summary>
public class ShareData
{
}
