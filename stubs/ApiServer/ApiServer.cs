// Stand-in for the game's API server (game server: ranking; ad service: interstitial status, recommended
// apps, web-view pages). Not rebuilt: a plain HTTP server on System.Net.HttpListener at 127.0.0.1 that
// answers the routes the way the game parses them (RankingController, UIManager.getInterstitial,
// UIPauseAds, UIResultAds, UIMenu, UIRecommendApp). Scores live in memory, or in the JSON file named by
// env CHROMA_SERVER_DATA; env CHROMA_ADS_STATUS (ALWAYS|DAY|DISABLE, default DAY) is the ads/intchk answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ApiServer
{
	// One user's scores in one ranking (app_id, ranking_id, user_key).
	public class Entry
	{
		public int AppId, RankingId, Condition;      // Condition: 0 HIGHSCORE (higher is better), 1 BESTTIME (lower)
		public string UserKey, UserName, Data;
		public List<Send> Sends = new List<Send>();
	}
	public class Send { public long Score; public DateTime Time; }

	class Ad { public string Package, En, Ja; }
	static readonly Ad[] Ads =
	{
		new Ad { Package = "com.example.chroma",      En = "Chroma",          Ja = "クロマ" },
		new Ad { Package = "com.example.captainrugby", En = "Captain Rugby",   Ja = "キャプテンラグビー" },
		new Ad { Package = "com.example.baseballstars", En = "Baseball Stars", Ja = "ベースボールスターズ" },
		new Ad { Package = "com.example.zennora",      En = "Zennora",         Ja = "ゼンノラ" },
		new Ad { Package = "com.example.fortune",      En = "Daily Fortune",   Ja = "今日の占い" },
	};
	const int IconSize = 96;

	HttpListener m_Listener;
	Thread m_Thread;
	readonly object m_Lock = new object();
	readonly List<Entry> m_Entries = new List<Entry>();
	readonly string m_DataFile = Environment.GetEnvironmentVariable("CHROMA_SERVER_DATA");

	public int Port { get; private set; }
	public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }
	/// <summary>The ads/intchk answer: ALWAYS, DAY or DISABLE (from env CHROMA_ADS_STATUS, default DAY).</summary>
	public string AdsStatus { get; set; }
	/// <summary>The clock for weekly/daily terms (tests may move it).</summary>
	public Func<DateTime> Now = () => DateTime.UtcNow;

	public static ApiServer Start(int port)
	{
		var s = new ApiServer();
		string ads = (Environment.GetEnvironmentVariable("CHROMA_ADS_STATUS") ?? "").Trim().ToUpperInvariant();
		s.AdsStatus = ads == "ALWAYS" || ads == "DISABLE" ? ads : "DAY";
		if (!string.IsNullOrEmpty(s.m_DataFile) && File.Exists(s.m_DataFile))
			s.m_Entries.AddRange(JsonConvert.DeserializeObject<List<Entry>>(File.ReadAllText(s.m_DataFile)) ?? new List<Entry>());
		for (int attempt = 0; ; attempt++)
		{
			s.Port = port != 0 ? port : FreePort();
			s.m_Listener = new HttpListener();
			s.m_Listener.Prefixes.Add(s.Url);
			try { s.m_Listener.Start(); break; }
			catch (HttpListenerException) when (port == 0 && attempt < 5) { s.m_Listener.Close(); }
		}
		s.m_Thread = new Thread(s.Loop) { IsBackground = true, Name = "ApiServer" };
		s.m_Thread.Start();
		return s;
	}

	static int FreePort()
	{
		var t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		int p = ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		return p;
	}

	public void Stop()
	{
		try { m_Listener.Stop(); m_Listener.Close(); } catch (ObjectDisposedException) { }
		m_Thread.Join(1000);
	}

	void Loop()
	{
		while (true)
		{
			HttpListenerContext ctx;
			try { ctx = m_Listener.GetContext(); }
			catch (Exception) { return; }   // stopped
			try { Handle(ctx); }
			catch (Exception e) { Reply(ctx, 500, "application/json", Json(new JObject { ["status"] = false, ["message"] = e.Message })); }
		}
	}

	void Handle(HttpListenerContext ctx)
	{
		var req = ctx.Request;
		string path = req.Url.AbsolutePath.Trim('/');
		var q = HttpUtility.ParseQueryString(req.Url.Query);
		bool post = req.HttpMethod == "POST";
		Match icon = Regex.Match(path, @"^ads/icon/(\d+)\.png$");

		if (path == "ranking/send" && post) Reply(ctx, 200, "application/json", Json(RankingSend(ReadForm(req))));
		else if (path == "ranking/get" && post) Reply(ctx, 200, "application/json", Json(RankingGet(ReadForm(req))));
		else if (path == "ads/intchk" && !post) Reply(ctx, 200, "application/json", Json(new JObject { ["status"] = AdsStatus }));
		else if (path == "ads/recommendations" && !post) Reply(ctx, 200, "application/json", Json(new JObject { ["ads"] = new JArray(AdList(q).Select(a => (object)new JObject { ["icon"] = a.Item1, ["url"] = a.Item2, ["title"] = a.Item3 })) }));
		else if ((path == "ads/create" || path == "ads/pickuplist") && !post) Reply(ctx, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(Page(path, q)));
		else if (icon.Success && !post && int.Parse(icon.Groups[1].Value) < Ads.Length) Reply(ctx, 200, "image/png", Png(IconSize, IconSize));
		else Reply(ctx, 404, "application/json", Json(new JObject { ["status"] = false, ["message"] = "Not found" }));
	}

	static byte[] Json(JObject o) { return Encoding.UTF8.GetBytes(o.ToString(Formatting.None)); }

	static void Reply(HttpListenerContext ctx, int code, string type, byte[] body)
	{
		ctx.Response.StatusCode = code;
		ctx.Response.ContentType = type;
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	// The form of a POST: application/x-www-form-urlencoded or multipart/form-data (as WWWForm may send it).
	static Dictionary<string, string> ReadForm(HttpListenerRequest req)
	{
		string body;
		using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
		var form = new Dictionary<string, string>();
		Match boundary = Regex.Match(req.ContentType ?? "", "boundary=\"?([^\";]+)\"?");
		if (boundary.Success)
		{
			foreach (string part in body.Split("--" + boundary.Groups[1].Value))
			{
				Match m = Regex.Match(part, "name=\"([^\"]*)\"[^\\r\\n]*\\r?\\n(?:[^\\r\\n]+\\r?\\n)*\\r?\\n(.*?)\\r?\\n$", RegexOptions.Singleline);
				if (m.Success) form[m.Groups[1].Value] = m.Groups[2].Value;
			}
		}
		else
		{
			var nv = HttpUtility.ParseQueryString(body);
			foreach (string k in nv.AllKeys) if (k != null) form[k] = nv[k];
		}
		return form;
	}

	static string Field(Dictionary<string, string> f, string key) { string v; return f.TryGetValue(key, out v) ? v : ""; }
	static int IntField(Dictionary<string, string> f, string key) { int v; int.TryParse(Field(f, key), out v); return v; }
	static JObject Fail(string message) { return new JObject { ["status"] = false, ["message"] = message }; }

	JObject RankingSend(Dictionary<string, string> f)
	{
		string key = Field(f, "user_key"), name = Field(f, "user_name");
		long score;
		if (key == "") return Fail("User key error");
		if (!long.TryParse(Field(f, "score"), out score)) return Fail("Score error");
		lock (m_Lock)
		{
			int app = IntField(f, "app_id"), ranking = IntField(f, "ranking_id");
			Entry e = m_Entries.FirstOrDefault(x => x.AppId == app && x.RankingId == ranking && x.UserKey == key);
			if (name == "" && e != null) name = e.UserName;     // a known user may send without a name
			if (!Regex.IsMatch(name, "^[A-Za-z0-9]+$")) return Fail("User name error");
			if (e == null) m_Entries.Add(e = new Entry { AppId = app, RankingId = ranking, UserKey = key });
			e.UserName = name;
			e.Data = Field(f, "data");
			e.Condition = IntField(f, "score_condition");
			e.Sends.Add(new Send { Score = score, Time = Now() });
			// Keep only what the terms can still use: for a best score, the best overall plus the last 7 days.
			if (IntField(f, "ranking_type") != 0)
			{
				Send best = Best(e, e.Sends);
				DateTime week = Now().AddDays(-7);
				e.Sends.RemoveAll(s => s != best && s.Time < week);
			}
			if (!string.IsNullOrEmpty(m_DataFile)) File.WriteAllText(m_DataFile, JsonConvert.SerializeObject(m_Entries, Formatting.Indented));
			return new JObject { ["status"] = true, ["userName"] = name };
		}
	}

	static Send Best(Entry e, IEnumerable<Send> sends)
	{
		Send best = null;
		foreach (Send s in sends)
			if (best == null || (e.Condition == 1 ? s.Score < best.Score : s.Score > best.Score)) best = s;
		return best;
	}

	// ranking_type 0 INCREMENT (sum of the term's scores), 1 HIGH_SCORE (best by the condition);
	// ranking_term 0 TOTAL, 1 DAYLY (last day), 2 WEEKLY (last 7 days); order "ASC"|"DESC".
	JObject RankingGet(Dictionary<string, string> f)
	{
		int app = IntField(f, "app_id"), ranking = IntField(f, "ranking_id"), type = IntField(f, "ranking_type");
		int term = IntField(f, "ranking_term"), limit = IntField(f, "limit");
		string order = Field(f, "order").ToUpperInvariant();
		bool asc = order == "ASC" || order == "0";
		DateTime from = term == 1 ? Now().AddDays(-1) : term == 2 ? Now().AddDays(-7) : DateTime.MinValue;
		var rows = new List<Tuple<Entry, long, DateTime>>();
		lock (m_Lock)
		{
			foreach (Entry e in m_Entries.Where(x => x.AppId == app && x.RankingId == ranking))
			{
				var sends = e.Sends.Where(s => s.Time >= from).ToList();
				if (sends.Count == 0) continue;
				if (type == 0) rows.Add(Tuple.Create(e, sends.Sum(s => s.Score), sends.Max(s => s.Time)));
				else { Send b = Best(e, sends); rows.Add(Tuple.Create(e, b.Score, b.Time)); }
			}
		}
		rows.Sort((a, b) =>
		{
			int c = asc ? a.Item2.CompareTo(b.Item2) : b.Item2.CompareTo(a.Item2);
			return c != 0 ? c : a.Item3.CompareTo(b.Item3);    // equal scores: the earlier one first
		});
		var list = new JObject();
		for (int i = 0; i < rows.Count && (limit <= 0 || i < limit); i++)
			list[(i + 1).ToString()] = new JObject { ["userName"] = rows[i].Item1.UserName, ["score"] = rows[i].Item2, ["data"] = rows[i].Item1.Data };
		string key = Field(f, "user_key");
		int own = key == "" ? 0 : rows.FindIndex(r => r.Item1.UserKey == key) + 1;
		return new JObject { ["status"] = true, ["rankingData"] = new JObject { ["rankingData"] = list, ["userRanking"] = own } };
	}

	// (icon, url, title) of the recommended apps, the asking app left out, titles in the asked language.
	List<Tuple<string, string, string>> AdList(System.Collections.Specialized.NameValueCollection q)
	{
		bool ja = (q["lang"] ?? "").StartsWith("ja", StringComparison.OrdinalIgnoreCase);
		bool apple = (q["market"] ?? "").IndexOf("APP", StringComparison.OrdinalIgnoreCase) >= 0;
		var list = new List<Tuple<string, string, string>>();
		for (int i = 0; i < Ads.Length; i++)
		{
			if (Ads[i].Package == q["app"]) continue;
			string url = apple ? "https://apps.apple.com/search?term=" + Uri.EscapeDataString(Ads[i].En)
				: "https://play.google.com/store/apps/details?id=" + Ads[i].Package;
			list.Add(Tuple.Create(Url + "ads/icon/" + i + ".png", url, ja ? Ads[i].Ja : Ads[i].En));
		}
		return list;
	}

	// The web-view pages: ads/create (the title's header banner) and ads/pickuplist (recommended apps).
	string Page(string path, System.Collections.Specialized.NameValueCollection q)
	{
		var sb = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>")
			.Append(path == "ads/create" ? "Header" : "Pickup").Append("</title></head><body class=\"")
			.Append(WebUtility.HtmlEncode(q["window"] ?? "portrait")).Append("\"><ul>\n");
		foreach (var a in AdList(q))
			sb.Append("<li><a href=\"").Append(WebUtility.HtmlEncode(a.Item2)).Append("\"><img src=\"").Append(a.Item1)
				.Append("\" width=\"").Append(IconSize).Append("\" height=\"").Append(IconSize).Append("\">")
				.Append(WebUtility.HtmlEncode(a.Item3)).Append("</a></li>\n");
		return sb.Append("</ul></body></html>\n").ToString();
	}

	// A blank (white, opaque) RGB PNG of w x h.
	static byte[] Png(int w, int h)
	{
		var raw = new byte[(w * 3 + 1) * h];
		for (int y = 0; y < h; y++)
			for (int x = 1; x <= w * 3; x++) raw[y * (w * 3 + 1) + x] = 255;   // filter byte 0, then white pixels
		var z = new MemoryStream();
		using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w,
			(byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 2, 0, 0, 0 });
		Chunk(png, "IDAT", z.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream s, string type, byte[] data)
	{
		byte[] t = Encoding.ASCII.GetBytes(type);
		Big(s, (uint)data.Length);
		s.Write(t, 0, 4);
		s.Write(data, 0, data.Length);
		uint crc = 0xFFFFFFFF;
		foreach (byte b in t.Concat(data))
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
		}
		Big(s, crc ^ 0xFFFFFFFF);
	}

	static void Big(Stream s, uint v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }
}
