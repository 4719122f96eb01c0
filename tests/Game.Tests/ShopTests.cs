using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;

// Currency shop, monthly card, gift packs, real-name check, lost orders. Billing answers unpaid; only a
// test's own GameDataManage.androidBuySuccess call (or the server's admin/setPaid) reports a payment.
public class ShopTests
{
	const string Unpaid = "m_label: 支付取消！";
	static readonly string[] ToHub = { "wait 12", "click GameStart.Start_Item", "wait 5", "click UISwitchInputControl.UICallBack" };

	// The hub run in this process, as GameStart reaches it, for what the host can't tap (prefab cells, typed text).
	static void InProcessHub(params string[] more)
	{
		HostRun.StartInProcess();
		EngineHost.Run(1f);
		foreach (string c in ToHub.Concat(more)) GameHost.Execute(c);
	}

	static JFPlayerData P => JFPlayerData.Instance;

	// The server stand-in on a free loopback port, with a store of its own.
	static GameServer StartServer(out string url)
	{
		var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		probe.Start();
		int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var server = new GameServer();
		server.Start(port, Path.Combine(HostRun.NewUserFolder(), "store.json"));
		url = $"http://127.0.0.1:{port}/";
		return server;
	}

	[Theory]
	[InlineData("click UISwitchInputControl.VIPBuy_MainUI_Item", "click LibaoManage.buyGoods")]
	[InlineData("click UISwitchInputControl.JF_UIS_PopBuy_YueKa", "click JFPopPay.Card_Item")]
	[InlineData("click UISwitchInputControl.UIS_LiBaoItem", "click LibaoManage.buyGoods")]
	[InlineData("click UISwitchInputControl.LiBaoBuy_MainUI_Item2", "click LibaoManage.buyGoods")]
	[InlineData("click UISwitchInputControl.LiBaoBuy_MainUI_Item3", "click LibaoManage.buyGoods")]
	[InlineData("click UISwitchInputControl.LiBaoBuy_MainUI_Item4", "click LibaoManage.buyGoods")]
	[InlineData("click UISwitchInputControl.JF_UIS_LibaoXianshi", "click BuyItemManage.buyAll")]
	[InlineData("click UISwitchInputControl.JF_UIS_LiBaoRongYuItem", "click BuyItemManage.buyAll")]
	[InlineData("click UISwitchInputControl.showBuyUnlock", "click UnlockTask.buy")]
	public void HostPurchaseEndsUnpaid(string open, string buy)
	{
		string[] screens = HostRun.Run(HostRun.NewUserFolder(), ToHub.Concat(new[] { open, "wait 1", "show", buy, "wait 2", "show" }).ToArray())
			.Split("scene: ").Skip(1).ToArray();
		Assert.DoesNotContain(Unpaid, screens[0]);
		Assert.Contains(Unpaid, screens[1]);
		Assert.Contains("m_TopGoldLabel: 0\n", screens[1]);
		Assert.Contains("m_TopMoneyLabel: 0\n", screens[1]);
	}

	// A silver pack and the card in the shop, a gold pack in the buy pop-up: each reaches billing and ends unpaid with the
	// game's message, which leaves the screen when closed.
	[Fact]
	public void ShopPacksAndCardEndUnpaid()
	{
		string user = HostRun.NewUserFolder();
		string output = HostRun.Run(user, ToHub.Concat(new[] {
			"click UISwitchInputControl.UIS_ShopItem", "wait 1", "click UISShopCellInit.buy", "wait 2", "show", "click ShowMessage.exitPanel", "wait 1", "show",
			"click ShopCard.Card_Item", "wait 2", "show", "click ShowMessage.exitPanel", "click UISwitchInputControl.UIS_StartItem",
			"click UISwitchInputControl.JF_UIS_PopBuy_Jin", "wait 1", "click UISShopCellInit.buy", "wait 2", "show" }).ToArray());
		string[] s = output.Split("scene: ").Skip(1).ToArray();
		Assert.Equal(new[] { true, false, true, true }, s.Select(x => x.Contains(Unpaid)));
		Assert.Contains("m_TopGoldLabel: 0\n", s[3]);
		Assert.Contains("m_TopMoneyLabel: 0\n", s[3]);
		Assert.Contains(File.ReadAllLines(Path.Combine(user, "PlayerPrefs.txt")), l => l.StartsWith("LastOrder\t") && l.EndsWith(",5"));   // gold pack 0
	}

	[Fact]
	public void ReportedPaymentGrantsItsGoodsOnce()
	{
		InProcessHub();
		IapManage iap = TSingleton<IapManage>.Instance;
		void Paid(int goods) { GameDataManage.Instance.androidBuySuccess(goods + "%receipt%1"); EngineHost.Run(1f); }
		ulong coin = P.Coin, money = P.Money;
		Paid(0);   // gold pack
		Assert.Equal(coin + (ulong)iap.get_total_coin(2, 0), P.Coin);
		Assert.Equal(money, P.Money);
		Assert.True(P.getRMB() > 0);
		Paid(6);   // silver pack
		Assert.Equal(money + (ulong)iap.get_total_coin(1, 0), P.Money);
		coin = P.Coin;
		Paid(25);  // monthly card
		Assert.Equal(coin + 450, P.Coin);
		Assert.Equal("29", UISwitchInputControl.getInstance.m_VIPShow.m_Label.text);
		LiBaoData pack = TSingleton<LiBaoDataManage>.Instance.m_liBaoData[3];
		money = P.Money;
		Paid(21);  // gift pack 4, a one-time pack: a second report grants nothing
		Paid(21);
		Assert.Equal(money + (ulong)pack.getMoney(), P.Money);
		// Unlock bounty missions and the UMP gun, paid after the unlock panel's buy: the panel closes.
		GameHost.Execute("click UISwitchInputControl.showBuyUnlock");
		GameHost.Execute("click UnlockTask.buy");
		Assert.Equal(-1, P.getPlayerGunIdByType(1));
		money = P.Money;
		Paid(19);
		Assert.Equal(money + 2000, P.Money);
		Assert.Equal(1, P.getLockInfo((int)enLockType.MONEY_TASK_UNLOCK));
		Assert.Equal(0, P.getPlayerGunIdByType(1));
		Assert.Null(UnityEngine.Object.FindObjectOfType<UnlockTask>());
		Assert.True(P.EnergyMaxNum > 10);
	}

	[Fact]
	public void CardGivesItsDailyClaimOncePerDay()
	{
		InProcessHub();
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<LibaoMainUIVIP>());
		GameDataManage.Instance.androidBuySuccess("25%receipt%1");
		EngineHost.Run(6f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<LibaoMainUIVIP>());
		PlayerPrefs.SetString("CardDateTime", DateTime.Now.AddDays(-2).ToString("yyyy年M月d日"));
		ulong coin = P.Coin;
		UISwitchInputControl.getInstance.CheckYueka();
		UISwitchInputControl.getInstance.CheckYueka();
		Assert.Equal(coin + 20, P.Coin);
		Assert.Equal("27", P.VIPDay);
		// A card still running is not sold again.
		GameHost.Execute("click UISwitchInputControl.UIS_ShopItem");
		GameHost.Execute("click ShopCard.Card_Item");
		Assert.Equal("", PlayerPrefs.GetString("LastOrder"));
		Assert.Contains("您已拥有月卡！", GameHost.Show());
	}

	[Fact]
	public void FirstEntryPopUpOffersItsPackAndTheLimitedPackGoesOnceBought()
	{
		InProcessHub();
		P.MapPrimary = 6;
		// This build's first-entry settings (the server's switches, when one answers, may change them).
		Global.LibaoFirstShow = "3";
		Global.LibaoSecondShow = "4";
		Global.bCloseBtnCntrol = false;
		Application.LoadLevel("SwitchUIScene");
		EngineHost.Run(2f);
		// The first pop-up (honour pack), then on closing it the second (limited pack): each bought unpaid.
		Assert.True(UnityEngine.Object.FindObjectOfType<BuyItemManage>().gameObject.activeInHierarchy);
		GameHost.Execute("click BuyItemManage.buyAll");
		Assert.EndsWith(",14", PlayerPrefs.GetString("LastOrder"));
		Assert.Contains(Unpaid, GameHost.Show());
		GameHost.Execute("click BuyItemManage.closeAlert");
		GameHost.Execute("click BuyItemManage.buyAll");
		Assert.EndsWith(",27", PlayerPrefs.GetString("LastOrder"));
		Assert.Equal(0UL, P.Money);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<Libaoxianshi>());
		GameDataManage.Instance.androidBuySuccess("27%receipt%1");
		EngineHost.Run(1f);
		Assert.Null(UnityEngine.Object.FindObjectOfType<Libaoxianshi>());
		Assert.Equal(18888UL, P.Money);
		// Once bought, the limited pack is not sold again: the game only says so.
		GameHost.Execute("click UISwitchInputControl.JF_UIS_LibaoXianshi");
		GameHost.Execute("click BuyItemManage.buyAll");
		Assert.Equal("", PlayerPrefs.GetString("LastOrder"));
		Assert.True(UISwitchInputControl.getInstance.Buyinfo.activeSelf);
	}

	[Fact]
	public void GiftTimerEndsTheTimedOfferAndTheIconColumnOpens()
	{
		InProcessHub();
		PlayerPrefs.SetString("LiBaoTime", DateTime.Now.AddSeconds(-1).ToString());
		Application.LoadLevel("SwitchUIScene");
		EngineHost.Run(3f);
		Assert.Equal("false", PlayerPrefs.GetString("LiBaoTime"));
		Assert.Null(UnityEngine.Object.FindObjectOfType<LibaoTime2>());
		LibaoListIcoManage list = UnityEngine.Object.FindObjectOfType<LibaoListOpenIco>().m_listManage;
		GameHost.Execute("click LibaoListOpenIco.click");
		EngineHost.Run(2f);
		Assert.True(list.getIsEnd() && list.m_tiao.transform.localScale == Vector3.one);
		GameHost.Execute("click LibaoListOpenIco.click");
		EngineHost.Run(2f);
		Assert.False(list.gameObject.activeSelf);
	}

	[Fact]
	public void BattleGoldPackEndsUnpaid()
	{
		InProcessHub("click UISwitchInputControl.UIS_StartGameItem", "wait 15", "click UIInputControl.UIS_GameOverLibao", "wait 1");
		ulong coin = P.Coin;
		GameHost.Execute("click LibaoGameOver.buy_Item");
		EngineHost.Run(2f);
		Assert.Equal(coin, P.Coin);
		Assert.EndsWith(",2", PlayerPrefs.GetString("LastOrder"));
	}

	[Fact]
	public void WrongPriceIsRefused()
	{
		InProcessHub();
		IapManage iap = TSingleton<IapManage>.Instance;
		ulong coin = P.Coin, money = P.Money;
		Assert.False(iap.buyCoin(string.Empty, 0, iap.m_iapCoin[0].getRMB() + 1));
		Assert.False(iap.buyMoney(string.Empty, 0, iap.m_iapMoney[0].getRMB() - 1));
		Assert.Equal((coin, money), (P.Coin, P.Money));
	}

	[Fact]
	public void RealNameCheckRefusesAWrongIdAndKeepsARightOne()
	{
		InProcessHub("click UISwitchInputControl.showCertificationUI");
		UISwitchInputControl hub = UISwitchInputControl.getInstance;
		hub.nameLabel.text = "张三";
		hub.idLabel.text = "110105199003071238";
		GameHost.Execute("click UISwitchInputControl.checkCertification");
		Assert.Contains("实名认证失败", GameHost.Show());
		Assert.False(PlayerPrefs.HasKey("checkid"));
		hub.idLabel.text = "110105199003071239";
		GameHost.Execute("click UISwitchInputControl.checkCertification");
		Assert.Equal(1, PlayerPrefs.GetInt("checkid"));
	}

	// With the server's close switch on, a cancelled unlock runs its callback: the gun panel it refreshes is a hidden prefab,
	// and the unlock panel closes.
	[Fact]
	public void CancelledUnlockClosesItsPanelWhenTheServerSaysSo()
	{
		GameServer server = StartServer(out string url);
		string offline = NetWorkManage.ServerURL;
		try
		{
			NetWorkManage.ServerURL = url;
			InProcessHub("wait 20", "click UISwitchInputControl.showBuyUnlock", "click UnlockTask.buy", "wait 5");
			Assert.True(Global.bCloseBtnCntrol);
			Assert.Contains(Unpaid, GameHost.Show());
			Assert.Null(UnityEngine.Object.FindObjectOfType<UnlockTask>());
			Assert.Equal((0UL, -1), (P.Money, P.getPlayerGunIdByType(1)));
		}
		finally
		{
			NetWorkManage.ServerURL = offline;
			server.Stop();
		}
	}

	[Fact]
	public void LostOrderIsGivenOnlyOnceTheServerHoldsItPaid()
	{
		GameServer server = StartServer(out string url);
		string user = HostRun.NewUserFolder();
		var env = new System.Collections.Generic.Dictionary<string, string> { { "GAME_SERVER_URL", url } };
		string[] again = { "wait 12", "click GameStart.Start_Item", "wait 20", "show" };
		try
		{
			// A card bought unpaid stays the last order; the server holds it unpaid, so a new start gives nothing.
			Assert.Contains(Unpaid, HostRun.Run(env, user, ToHub.Concat(new[] { "click UISwitchInputControl.VIPBuy_MainUI_Item", "wait 1", "click LibaoManage.buyGoods", "wait 20", "show" }).ToArray()));
			Assert.Contains("m_TopGoldLabel: 0\n", HostRun.Run(env, user, again));
			string order = File.ReadAllLines(Path.Combine(user, "PlayerPrefs.txt")).First(l => l.StartsWith("LastOrder\t")).Split('\t')[2].Split(',')[0];
			using (var http = new HttpClient()) http.GetStringAsync(url + "admin/setPaid?id=" + order).GetAwaiter().GetResult();
			Assert.Contains("m_TopGoldLabel: 450\n", HostRun.Run(env, user, again));
			Assert.Contains("m_TopGoldLabel: 450\n", HostRun.Run(env, user, again));
		}
		finally
		{
			server.Stop();
		}
	}
}
