/*
 * Static strings: names of data files and Chinese texts shown to the player. All fields are public
 * static and not readonly, so they can be reassigned at run time.
 */
using System;

public class StringManage
{
    /// <summary>
    /// Names of data files. Every name except the last ends in .bytes, and the bad-name list is an
    /// XML file.
    /// </summary>
    public static String str_file_gunInfo = "GunInfo.bytes";
    public static String str_file_userInfo = "User.bytes";
    public static String str_file_AchievementInfo = "Achievement.bytes";
    public static String str_file_MapInfo = "Map.bytes";
    public static String str_file_IapInfo = "Iap.bytes";
    public static String str_file_KillTaskAward = "KillTaskAward.bytes";
    public static String str_file_BuyGoods = "BuyGoods.bytes";
    public static String str_file_IapValue = "IapValue.bytes";
    public static String str_file_SevenDay = "SevenDay.bytes";
    public static String str_file_LiBao = "LiBao.bytes";
    public static String str_file_MapTalk = "MapTalk.bytes";
    public static String str_file_EveryDayTask = "EveryDayTask.bytes";
    public static String str_file_InvitelTask = "InvitelAward.bytes";
    public static String str_file_PayPurcharse = "PayPurcharse.bytes";
    public static String str_file_BadWords = "badName.xml";

    /// <summary>
    /// Alert texts. The "moneyNotEnough" entries distinguish gold bars (金条) from silver coins (银币).
    /// </summary>
    public static String str_alert_lowEnergy = "体力不足";
    public static String str_alert_lowDailyEnter = "三哥，明日有新枪可继续试用。今日试枪次数已经用完。继续试用3次，需要5个金条。";
    /// <summary>
    /// Takes two format arguments in the {0} / {1} form used by String.Format.
    /// </summary>
    public static String str_alert_taskLevel = "任务 {0} / {1}";
    public static String str_alert_errData = "数据错误,请重新开始游戏";
    public static String str_alert_hasBuyGun = "正在为您配置此枪支,请稍后...";
    public static String str_alert_moneyNotEnoughToBuy = "金条不足，请到商店获取金条后购买";
    public static String str_alert_moneyNotEnoughToBuy2 = "银币不足，请到商店获取银币后购买";
    public static String str_alert_moneyNotEnoughToGoldUpdate = "金条不足，请到商店获取金条后升级";
    public static String str_alert_gunNotBuy = "请先购买此枪支";
    public static String str_alert_maxAttrGun = "恭喜您,此属性已达最大值";
    public static String str_alert_gunInCD = "工匠正在为您连夜打造,请等候....";
    public static String str_alert_moneyNotEnoughToUpdate = "银币不足,请到商店获取银币后升级";
    public static String str_alert_fullEnergy = "体力已满";
    public static String str_alert_medicNotEnough = "茶叶蛋已用完，无法恢复体力";
    public static String str_alert_firstChangeItem = "三哥，点击自动换枪，可以切换到副手枪支。";

    /// <summary>
    /// Label shown for unlimited bullets.
    /// </summary>
    public static String str_show_bulletMax = "子弹无限";
}
