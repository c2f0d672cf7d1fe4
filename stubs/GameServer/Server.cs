// Stand-in for the game's web server: answers the game's pages on loopback from in-memory state seeded from a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer {
	public class Player {
		public string name = "", dev = "";
		public Dictionary<int, int> best = new();   // board type -> best score
		public List<int> signups = new();
		public List<Mail> mail = new();             // not yet fetched
	}
	public class Item { public int id, num; }
	public class Code { public string code = ""; public List<Item> items = new(); public bool used; }
	// Field names are those of the game's CMail.
	public class Mail { public int id; public string title = "", message = ""; public int item_id, item_number, diamond, coin, time_out; }
	public class Seed {
		public List<Player> players = new();
		public List<Code> codes = new();
		public List<Mail> welcome = new();          // copied into every newly registered player's mail
	}

	public class Server {
		static readonly JsonSerializerOptions Json = new() { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		public const int RankRows = 50;
		public int Port { get; private set; }
		HttpListener listener;
		Seed data;

		static void Main(string[] args) {
			int port = 8421;
			string seed = null;
			for (int i = 0; i + 1 < args.Length; i++) {
				if (args[i] == "--port") port = int.Parse(args[++i]);
				else if (args[i] == "--data") seed = args[++i];
			}
			Server s = Start(port, seed);
			Console.WriteLine($"listening on http://127.0.0.1:{s.Port}/");
			Console.Out.Flush();
			Thread.Sleep(Timeout.Infinite);
		}

		// port 0 picks a free port; seedPath null uses seed.json beside this assembly.
		public static Server Start(int port, string seedPath) {
			seedPath ??= Path.Combine(AppContext.BaseDirectory, "seed.json");
			if (port == 0) {
				TcpListener t = new TcpListener(IPAddress.Loopback, 0);
				t.Start();
				port = ((IPEndPoint)t.LocalEndpoint).Port;
				t.Stop();
			}
			Server s = new Server { Port = port, data = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), Json) };
			s.listener = new HttpListener();
			s.listener.Prefixes.Add($"http://127.0.0.1:{port}/");
			s.listener.Start();
			Task.Run(s.Loop);
			return s;
		}

		public void Stop() { listener.Close(); }

		async Task Loop() {
			while (true) {
				HttpListenerContext c;
				try { c = await listener.GetContextAsync(); } catch (Exception) { return; }
				_ = Task.Run(() => Serve(c));
			}
		}

		void Serve(HttpListenerContext c) {
			try {
				string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
				string page = c.Request.Url.AbsolutePath;
				page = page.Substring(page.LastIndexOf('/') + 1);
				string reply;
				lock (this) reply = Handle(page, ParseForm(c.Request.Url.Query.TrimStart('?') + "&" + body));
				Console.WriteLine($"{page} {body} -> {reply ?? "404"}");
				c.Response.StatusCode = reply == null ? 404 : 200;
				c.Response.ContentType = "text/plain; charset=utf-8";
				byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "not found");
				c.Response.OutputStream.Write(bytes, 0, bytes.Length);
				c.Response.Close();
			} catch (Exception) { }
		}

		// The game joins fields with "&&" and does not encode them; empty pieces are skipped.
		static Dictionary<string, string> ParseForm(string s) {
			Dictionary<string, string> f = new();
			foreach (string part in s.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = part.IndexOf('=');
				if (eq > 0) f[WebUtility.UrlDecode(part.Substring(0, eq))] = WebUtility.UrlDecode(part.Substring(eq + 1));
			}
			return f;
		}

		string Handle(string page, Dictionary<string, string> f) {
			string Get(string k) => f.TryGetValue(k, out string v) ? v.Trim() : "";
			Player p = Find(Get("un"));
			int.TryParse(Get("type"), out int type);
			switch (page) {
				case "setname.php": return SetName(Get("un"), Get("dev_id"));
				case "ranking.php": return Ranking(type);
				case "post_score.php": return PostScore(p, type, Get("sc"), Get("key"));
				case "request_signup_status.php": return p == null ? "" : string.Join(",", p.signups);
				case "signup.php":
					if (p == null) return "";
					if (int.TryParse(Get("sn"), out int sn) && sn >= 0 && !p.signups.Contains(sn)) p.signups.Add(sn);
					return string.Join(",", p.signups);
				case "cdkey.php": return CDKey(Get("key"));
				case "get_info.php":
					// Each mail is handed out once; the game keeps what it has received.
					if (p == null || p.mail.Count == 0) return "";
					string json = JsonSerializer.Serialize(p.mail, Json);
					p.mail.Clear();
					return json;
			}
			return null;
		}

		Player Find(string name) => name == "" ? null : data.players.Find(x => x.name == name);

		// "0" when the name is empty or held by another device; otherwise the device takes (or renames to) it.
		// Which names are legal is the game's check (UIEditInfo.isLegalName), made before it sends one.
		string SetName(string name, string dev) {
			if (name == "" || dev == "") return "0";
			Player owner = Find(name);
			if (owner != null) return owner.dev == dev ? "1" : "0";
			Player p = data.players.Find(x => x.dev == dev);
			if (p == null) {
				p = new Player { dev = dev };
				foreach (Mail m in data.welcome) p.mail.Add(JsonSerializer.Deserialize<Mail>(JsonSerializer.Serialize(m, Json), Json));
				data.players.Add(p);
			}
			p.name = name;
			return "1";
		}

		List<Player> Board(int type) => data.players.Where(x => x.best.ContainsKey(type)).OrderByDescending(x => x.best[type]).ToList();

		// Best first, as RankData.FromJson reads it.
		string Ranking(int type) {
			var rows = Board(type).Take(RankRows).Select(x => new Dictionary<string, object> { ["name"] = x.name, ["socre"] = x.best[type] });
			return JsonSerializer.Serialize(new Dictionary<string, object> { ["rank"] = rows }, Json);
		}

		// key = md5(lower(device id + score)). Reply "rank#lastrank#firstscore": rank is the 0-based place
		// of the player's best, lastrank the points still needed to pass the one above, firstscore the top score.
		string PostScore(Player p, int type, string sc, string key) {
			if (p == null || !int.TryParse(sc, out int score)) return "";
			string md5 = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes((p.dev + sc).ToLower())));
			if (md5 != key.ToLower()) return "";
			if (!p.best.TryGetValue(type, out int old) || score > old) p.best[type] = score;
			List<Player> board = Board(type);
			int rank = board.IndexOf(p);
			int need = rank > 0 ? board[rank - 1].best[type] - p.best[type] + 1 : 0;
			return $"{rank}#{need}#{board[0].best[type]}";
		}

		// "id:num,..." once per code; "" for an unknown or used code.
		string CDKey(string key) {
			Code c = data.codes.Find(x => x.code == key);
			if (c == null || c.used) return "";
			c.used = true;
			return string.Join(",", c.items.Select(i => i.id + ":" + i.num));
		}
	}
}
