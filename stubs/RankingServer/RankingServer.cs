// Stand-in for the game's ranking server: a small HTTP program on 127.0.0.1 that keeps the
// scores it is sent, per level, and answers rankings computed from them.
//   GET /save?level=N&name=X&points=P   keeps the score (a player's best per level stays)
//   GET /ranking?level=N&name=X         the player's row first ("-1" rank when absent), then the
//                                       top ten: "rank TAB name TAB points" a line, most points
//                                       first, the earlier score first on a tie.
// Start: dotnet run --project stubs/RankingServer -- PORT   (8080 when no port is given)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public sealed class RankingServer : IDisposable
{
	public const int TOP = 10;

	private class Score { public string name; public int points; public long order; }

	private readonly HttpListener listener = new HttpListener();
	private readonly Dictionary<int, List<Score>> levels = new Dictionary<int, List<Score>>();
	private long arrivals;

	public string Url { get; private set; }

	public RankingServer(int port)
	{
		Url = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(Url + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		using (RankingServer server = new RankingServer(port))
		{
			Console.WriteLine("Ranking server on " + server.Url);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	private void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			string answer;
			int status = 200;
			try { answer = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is KeyNotFoundException)
			{
				status = 400;
				answer = e.Message;
			}
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	private string Answer(string path, System.Collections.Specialized.NameValueCollection query)
	{
		int level = int.Parse(query["level"] ?? throw new ArgumentException("level is missing"));
		string name = (query["name"] ?? string.Empty).Trim();
		lock (levels)
		{
			if (!levels.TryGetValue(level, out List<Score> scores)) levels[level] = scores = new List<Score>();
			if (path == "/save")
			{
				if (name == string.Empty) throw new ArgumentException("name is missing");
				int points = int.Parse(query["points"] ?? throw new ArgumentException("points is missing"));
				Score own = scores.FirstOrDefault(s => Same(s.name, name));
				if (own == null) scores.Add(new Score { name = name, points = points, order = arrivals++ });
				else if (points > own.points) { own.name = name; own.points = points; own.order = arrivals++; }
				return "OK";
			}
			if (path != "/ranking") throw new KeyNotFoundException("unknown path " + path);
			List<Score> ranked = scores.OrderByDescending(s => s.points).ThenBy(s => s.order).ToList();
			int mine = ranked.FindIndex(s => Same(s.name, name));
			StringBuilder text = new StringBuilder();
			text.Append(mine < 0 ? Row(-1, name, 0) : Row(mine + 1, ranked[mine].name, ranked[mine].points));
			for (int i = 0; i < ranked.Count && i < TOP; i++) text.Append(Row(i + 1, ranked[i].name, ranked[i].points));
			return text.ToString();
		}
	}

	private static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

	private static string Row(long rank, string name, int points) { return rank + "\t" + name + "\t" + points + "\n"; }

	public void Dispose() { listener.Close(); }
}
