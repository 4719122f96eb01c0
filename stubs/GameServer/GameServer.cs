// Stand-in for the game's server: keeps what clients send in memory and a JSON file, answers from it and server-data.json.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

// Every request is a GET or form POST to /NAME (the NetWorkManage call name) with uid and udid; every reply is a JSON
// object of string values (mail awards keep UserAward's field types). Purchases, card checks and orders are always
// answered unpaid; only the test-only request
// admin/setPaid?id=ORDER marks one paid. The licence judgement (login and upload send the package signature) always
// refuses: every reply that carries a forbid value carries "1".
public class GameServer
{
	static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	const int PageSize = 10;
	static readonly string[] Judged = { "UpdateUserData", "getAward", "updateTodayData", "getRankData", "getNoticeGoods" };
	HttpListener m_listener;
	JsonObject m_store;
	JsonObject m_data;
	string m_storeFile;

	public static void Main(string[] args)
	{
		int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8763");
		string file = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "server-store.json");
		new GameServer().Start(port, file);
		Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ keeping " + file);
		Thread.Sleep(Timeout.Infinite);
	}

	// dataFile keeps what clients sent; server-data.json is read from beside this assembly
	public void Start(int port, string dataFile)
	{
		m_storeFile = dataFile;
		m_data = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "server-data.json"))).AsObject();
		m_store = File.Exists(dataFile) ? JsonNode.Parse(File.ReadAllText(dataFile)).AsObject() : new JsonObject();
		foreach (string key in new[] { "users", "orders", "cdk" })
		{
			m_store[key] ??= new JsonObject();
		}
		m_listener = new HttpListener();
		m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		m_listener.Start();
		new Thread(Run) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		m_listener.Close();
	}

	void Run()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try
			{
				ctx = m_listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			string reply;
			try
			{
				NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
				form.Add(ctx.Request.QueryString);
				JsonObject answer;
				lock (m_store)
				{
					answer = Answer(ctx.Request.Url.AbsolutePath.Trim('/'), form);
					if (answer != null)
					{
						File.WriteAllText(m_storeFile, m_store.ToJsonString(new JsonSerializerOptions(Options) { WriteIndented = true }));
					}
				}
				ctx.Response.StatusCode = answer != null ? 200 : 404;
				reply = (answer ?? new JsonObject()).ToJsonString(Options);
			}
			catch (Exception e)
			{
				ctx.Response.StatusCode = 500;
				reply = new JsonObject { ["error"] = e.Message }.ToJsonString(Options);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}

	static JsonObject R(params string[] kv)
	{
		JsonObject o = new JsonObject();
		for (int i = 0; i + 1 < kv.Length; i += 2)
		{
			o[kv[i]] = kv[i + 1];
		}
		return o;
	}

	static string S(JsonNode n, string key)
	{
		return n?[key]?.ToString();
	}

	static int I(string s)
	{
		int.TryParse(s, out int v);
		return v;
	}

	static int N(JsonNode n, string key)
	{
		return I(S(n, key));
	}

	JsonObject User(string udid)
	{
		JsonObject users = m_store["users"].AsObject();
		if (users[udid] is JsonObject u)
		{
			return u;
		}
		string id = (100001 + users.Count).ToString();
		u = R("uid", "U" + id, "userid", id, "name", id, "province", "", "invitecode", id, "invitenum", "0", "invitelevel", "0", "beinvited", "0", "backdata", "0");
		u["notices"] = new JsonArray();
		users[udid] = u;
		return u;
	}

	JsonObject Order(string id)
	{
		if (string.IsNullOrEmpty(id))
		{
			return new JsonObject();
		}
		JsonObject orders = m_store["orders"].AsObject();
		if (orders[id] is not JsonObject o)
		{
			orders[id] = o = R("state", "0", "paid", "0");
		}
		return o;
	}

	// paid only when a test set it paid and it was not delivered yet (state 10)
	bool Paid(string id)
	{
		JsonNode o = m_store["orders"][id ?? ""];
		return S(o, "paid") == "1" && S(o, "state") != "10";
	}

	JsonObject Today(JsonObject u)
	{
		string date = DateTime.Now.ToString("yyyyMMdd");
		if (S(u["today"], "date") != date)
		{
			u["today"] = R("date", date, "head", "0", "snip", "0", "kill", "0", "headGun", "0", "headValue", "0", "snipGun", "0", "snipValue", "0");
		}
		return u["today"].AsObject();
	}

	// the total boards keep each user's best day
	static void Best(JsonObject u)
	{
		JsonObject total = (u["total"] ??= new JsonObject()).AsObject();
		foreach (string k in new[] { "head", "snip", "kill" })
		{
			total[k] = Math.Max(N(total, k), N(u["today"], k)).ToString();
		}
	}

	JsonArray NoticeList(JsonObject u)
	{
		return new JsonArray(m_data["notices"].AsArray().Select(n => (JsonNode)R("id", S(n, "id"), "title", S(n, "title"), "type", S(n, "type"), "status", Claimed(u, S(n, "id")))).ToArray());
	}

	// the mail awards this user has not claimed yet
	IEnumerable<JsonNode> Awards(JsonObject u)
	{
		return m_data["awards"].AsArray().Where(a => u["awards"]?.AsArray().Any(x => x?.ToString() == S(a, "m_awardId")) != true);
	}

	static string Claimed(JsonObject u, string id)
	{
		return u["notices"].AsArray().Any(x => x.ToString() == id) ? "1" : "0";
	}

	JsonObject Answer(string name, NameValueCollection f)
	{
		if (name == "admin/setPaid")
		{
			Order(f["id"])["paid"] = "1";
			return R("type", "1");
		}
		string udid = f["udid"] ?? f["uid"] ?? "";
		bool fresh = m_store["users"][udid] == null;
		JsonObject reply = Call(name, User(udid), f);
		if (reply != null && Judged.Contains(name))
		{
			reply["forbid"] = "1";
		}
		if (reply == null && fresh)
		{
			m_store["users"].AsObject().Remove(udid);
		}
		return reply;
	}

	JsonObject Call(string name, JsonObject u, NameValueCollection f)
	{
		JsonObject reply;
		switch (name)
		{
			case "Login":
				return R("uid", S(u, "uid"), "userid", S(u, "userid"), "url", S(m_data, "url"), "invitecode", S(u, "invitecode"), "invitenum", S(u, "invitenum"),
					"invitelevel", S(u, "invitelevel"), "beinvited", S(u, "beinvited"), "fouceServiceTime", "1");
			case "UpdateUserData":
				u["data"] = JsonNode.Parse(f["data"] ?? "{}");
				return R("uid", S(u, "uid"), "userid", S(u, "userid"), "version", S(m_data, "version"), "backdata", S(u, "backdata"),
					"showad", S(m_data, "showad"), "adurl", S(m_data, "adurl"), "pays", "0");
			case "getMailData":
				reply = R("uid", S(u, "uid"), "userid", S(u, "userid"));
				reply["notices"] = NoticeList(u);
				reply["awards"] = new JsonArray(Awards(u).Select(a => a.DeepClone()).ToArray());
				return reply;
			case "getAward":
				JsonNode award = Awards(u).FirstOrDefault();
				if (award != null)
				{
					(u["awards"] ??= new JsonArray()).AsArray().Add(S(award, "m_awardId"));
				}
				return R("uid", S(u, "uid"), "userid", S(u, "userid"), "type", award != null ? "1" : "0");
			case "getBackUserData":
				// "back" is the record an operator set to restore (with backdata "1")
				reply = new JsonObject();
				if (S(u, "backdata") != "0" && u["back"] != null)
				{
					reply["data"] = u["back"].DeepClone();
					u["backdata"] = "0";
				}
				return reply;
			case "updateTodayData":
				JsonObject t = Today(u);
				foreach (string k in new[] { "head", "snip", "kill", "headGun", "headValue", "snipGun", "snipValue" })
				{
					t[k] = f[k] ?? "0";
				}
				Best(u);
				return R("uid", S(u, "uid"), "userid", S(u, "userid"));
			case "getRankData":
				return Rank(u, f["name"] ?? "", I(f["page"]), f);
			case "ChangeSelfName":
				u["name"] = f["name"] ?? "";
				return R("type", "1", "name", S(u, "name"));
			case "ChangeUserProvince":
				u["province"] = f["province"] ?? "";
				return R("type", "1");
			case "getNoticeInfo":
				JsonNode notice = m_data["notices"].AsArray().FirstOrDefault(n => S(n, "id") == f["id"]);
				if (notice == null)
				{
					return new JsonObject();
				}
				reply = notice.DeepClone().AsObject();
				reply["status"] = Claimed(u, f["id"]);
				return reply;
			case "getNoticeGoods":
				// -1 no such notice, -2 already claimed, -3 no goods in it
				JsonNode goods = m_data["notices"].AsArray().FirstOrDefault(n => S(n, "id") == f["id"]);
				string refused = goods == null ? "-1" : Claimed(u, f["id"]) == "1" ? "-2" : S(goods, "getGoods") != "1" ? "-3" : null;
				if (refused != null)
				{
					return R("userid", S(u, "userid"), "type", refused);
				}
				u["notices"].AsArray().Add(f["id"]);
				return R("userid", S(u, "userid"), "type", "1");
			case "setInputInviteCode":
				JsonObject inviter = m_store["users"].AsObject().Select(x => x.Value.AsObject()).FirstOrDefault(x => S(x, "invitecode") == f["code"] && x != u);
				if (S(u, "beinvited") != "0")
				{
					return R("type", "-1");
				}
				if (inviter == null)
				{
					return R("type", "-2");
				}
				u["beinvited"] = "1";
				inviter["invitenum"] = (N(inviter, "invitenum") + 1).ToString();
				return R("type", "1");
			case "getInviteAward":
				int level = N(u, "invitelevel"), bit = 1 << I(f["level"]);
				if ((level & bit) != 0)
				{
					return R("type", "-1");
				}
				u["invitelevel"] = (level | bit).ToString();
				return R("type", "1");
			case "GetSurprise":
				JsonNode gift = m_data["giftCodes"][f["code"] ?? ""];
				JsonArray used = (m_store["cdk"][f["guid"] ?? ""] ??= new JsonArray()).AsArray();
				if (gift == null)
				{
					return R("recode", "-1");
				}
				if (used.Any(x => x.ToString() == f["code"]))
				{
					return R("recode", "-2");
				}
				used.Add(f["code"]);
				return R("recode", "1", "type", S(gift, "type"), "num", S(gift, "num"), "reward", S(gift, "reward"));
			case "getShareInfo":
				return R("url", S(m_data, "url"));
			case "getPurcharseId":
				string payid = (N(m_store, "nextPay") + 1).ToString();
				m_store["nextPay"] = payid;
				Order(payid)["goods"] = f["goods"];
				Order(payid)["cardType"] = f["cardType"];
				return R("payid", payid, "code", payid, "url", "");
			case "getBuyStatus":
				return Paid(f["payid"]) ? R("type", "1", "goods", S(Order(f["payid"]), "goods")) : R("type", "-1");
			case "ChangeBuyStatus":
				Order(f["payid"])["state"] = "10";
				return R("type", "1");
			case "BuySucCall":
				(u["bought"] ??= new JsonArray()).AsArray().Add(f["payid"]);
				return R("type", "1");
			case "getChminiCard":
				Order(f["receipt"])["service"] = f["service"];
				return R("type", Paid(f["receipt"]) ? "1" : "0");
			case "getChminiCard2":
				return R("type", Paid(f["receipt"]) ? "1" : "0", "service", S(Order(f["receipt"]), "service") ?? "");
			case "JF_SaveOrder":
				JsonObject order = Order(f["order"]);
				foreach (string k in new[] { "price", "version", "desc" })
				{
					order[k] = f[k];
				}
				order["userid"] = S(u, "userid");
				return R("type", "1");
			case "JF_SetOrderState":
				Order(f["order"])["state"] = f["state"];
				return R("type", "1");
			case "JF_CheckLostOrder":
				return R("paid", Paid(f["order"]) ? "1" : "0");
			case "JF_GetAndroidParameter":
				return m_data["switches"].DeepClone().AsObject();
		}
		return null;
	}

	// boards GetToday/GetTotal + Snip/Head/Kill + Rank; the request also carries the player's current score and gun
	JsonObject Rank(JsonObject u, string name, int page, NameValueCollection f)
	{
		string kind = name.Contains("Snip") ? "snip" : name.Contains("Head") ? "head" : "kill", gun = kind == "kill" ? "snip" : "head";
		bool total = name.Contains("Total");
		JsonObject t = Today(u);
		t[kind] = Math.Max(N(t, kind), I(f["score"])).ToString();
		t[gun + "Gun"] = f["gunId"] ?? "0";
		t[gun + "Value"] = f["gunValue"] ?? "0";
		Best(u);
		string date = S(t, "date");
		var board = m_store["users"].AsObject().Select(x => x.Value.AsObject())
			.Where(x => total || S(x["today"], "date") == date)
			.OrderByDescending(x => N(total ? x["total"] : x["today"], kind)).ThenBy(x => N(x, "userid")).ToList();
		page = Math.Max(page, 1);
		JsonArray rows = new JsonArray();
		for (int i = (page - 1) * PageSize; i < board.Count && i < page * PageSize; i++)
		{
			JsonObject x = board[i];
			rows.Add(R("num", (i + 1).ToString(), "province", S(x, "province"), "name", S(x, "name"), "score", N(total ? x["total"] : x["today"], kind).ToString(),
				"gunId", S(x["today"], gun + "Gun") ?? "0", "gunValue", S(x["today"], gun + "Value") ?? "0"));
		}
		JsonObject reply = R("uid", S(u, "uid"), "userid", S(u, "userid"), "myself", (board.IndexOf(u) + 1).ToString(),
			"score", N(total ? u["total"] : t, kind).ToString(), "name", S(u, "name"), "last", page * PageSize >= board.Count ? "1" : "0");
		reply["rows"] = rows;
		return reply;
	}
}
