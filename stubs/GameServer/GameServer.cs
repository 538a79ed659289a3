// Stands in for the game's server: answers the .php endpoints the game calls, on 127.0.0.1, with its state in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// A small HTTP/1.1 server on a free loopback port. The Player points HttpClient.DefaultProxy at it, so
/// requests reach it as "GET http://game-server.example/l4dfps/x.php?.. HTTP/1.1"; origin-form
/// targets ("/l4dfps/x.php?..") work too. Replies are what PHP.ParketParsing reads: "&lt;id&gt;|&lt;payload&gt;".
/// Scene replies (login, version URL, blocked, warning) use id 0 (Protocol.RECV_OK) and carry the code
/// the scene compares in the payload; rank replies use the ids 1001-1004 the lobby switches on.
/// </summary>
public static class GameServer
{
	/// <summary>What the server keeps per device id.</summary>
	public class Account
	{
		public int m_nCount;                                // login count parameter
		public int m_nGold, m_nCash, m_nFreeCash;           // sums of updateMoney (type 0, 1, 2)
		public int m_nDay, m_nNight;                        // updateStage (type 0, 1)
		public int m_nAttendance;                           // updateAttendance calls
		public List<int> m_listCharacters = new List<int>(); // insertCharacter types
		public int m_nSelectCharacter;                      // characterselect type
		public List<int> m_listAds = new List<int>();       // updateADS types, in order
		public int m_nInterAds;                             // updateinterADS calls
		public string m_strName;                            // rank name (updateName, updateRank)
		public bool m_bRanked;                              // has sent updateRank
		public int m_nLevel, m_nChar, m_nScore, m_nKill, m_nTime;
		public Dictionary<string, string> m_BlockedRequest; // last reqBlocked parameters, until unBlocked
		public Dictionary<string, string> m_WarningRequest; // last reqWarning parameters, until unLockWarning
	}

	public const string STORE_URL = "store.example/l4dfps";             // checkversionurl.php payload (the iOS branch prefixes "itms-apps://")
	public static string CurrentVersion = "1.0.0";                       // login "ver" below this answers 999; env GAME_SERVER_VERSION
	public static readonly HashSet<string> BlockedIds = new HashSet<string>(); // login answers 1000; env GAME_SERVER_BLOCKED_IDS
	public static readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();

	static readonly object s_Lock = new object();
	static TcpListener s_Listener;

	/// <summary>Listens on 127.0.0.1 on a free port (once per process; a second call returns the same port).</summary>
	public static int Start()
	{
		lock (s_Lock)
		{
			if (s_Listener == null)
			{
				string strIds = Environment.GetEnvironmentVariable("GAME_SERVER_BLOCKED_IDS");
				foreach (string strId in (strIds ?? string.Empty).Split(','))
					if (strId.Trim().Length > 0)
						BlockedIds.Add(strId.Trim());
				string strVersion = Environment.GetEnvironmentVariable("GAME_SERVER_VERSION");
				if (!string.IsNullOrEmpty(strVersion))
					CurrentVersion = strVersion;

				TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				s_Listener = listener;
				new Thread(() => Serve(listener)) { IsBackground = true, Name = "GameServer" }.Start();
			}
			return ((IPEndPoint)s_Listener.LocalEndpoint).Port;
		}
	}

	static void Serve(TcpListener listener)
	{
		while (true)
		{
			TcpClient client;
			try { client = listener.AcceptTcpClient(); }
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }

			using (client)
			{
				try { HandleClient(client); }
				catch (Exception e) when (e is IOException || e is SocketException) { }
			}
		}
	}

	static void HandleClient(TcpClient client)
	{
		client.ReceiveTimeout = 5000;
		NetworkStream stream = client.GetStream();
		MemoryStream data = new MemoryStream();
		byte[] buf = new byte[8192];
		int nHeaderEnd = -1;
		while (nHeaderEnd < 0)
		{
			int n = stream.Read(buf, 0, buf.Length);
			if (n <= 0)
				return;
			data.Write(buf, 0, n);
			nHeaderEnd = IndexOf(data.GetBuffer(), (int)data.Length, "\r\n\r\n");
		}

		string[] lines = Encoding.ASCII.GetString(data.GetBuffer(), 0, nHeaderEnd).Split("\r\n");
		string[] requestLine = lines[0].Split(' ');
		int nLength = 0;
		foreach (string line in lines)
			if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
				int.TryParse(line.Substring(15).Trim(), out nLength);

		int nBodyStart = nHeaderEnd + 4;
		while (data.Length - nBodyStart < nLength)
		{
			int n = stream.Read(buf, 0, buf.Length);
			if (n <= 0)
				return;
			data.Write(buf, 0, n);
		}
		string strBody = Encoding.UTF8.GetString(data.GetBuffer(), nBodyStart, nLength);

		string strReply = requestLine.Length > 1 ? Answer(requestLine[1], strBody) : null;
		byte[] body = Encoding.UTF8.GetBytes(strReply ?? string.Empty);
		string strHead = (strReply == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\n" +
			"Content-Type: text/plain; charset=utf-8\r\n" +
			"Content-Length: " + body.Length + "\r\n" +
			"Connection: close\r\n\r\n";
		byte[] head = Encoding.ASCII.GetBytes(strHead);
		stream.Write(head, 0, head.Length);
		stream.Write(body, 0, body.Length);
		stream.Flush();
	}

	static int IndexOf(byte[] data, int nLength, string strFind)
	{
		for (int i = 0; i + strFind.Length <= nLength; ++i)
		{
			int j = 0;
			while (j < strFind.Length && data[i + j] == strFind[j])
				++j;
			if (j == strFind.Length)
				return i;
		}
		return -1;
	}

	/// <summary>The reply text for a request target (absolute or origin form) and a form body; null for an unknown page.</summary>
	static string Answer(string strTarget, string strBody)
	{
		int nScheme = strTarget.IndexOf("://");
		if (nScheme >= 0)
		{
			int nPath = strTarget.IndexOf('/', nScheme + 3);
			strTarget = nPath < 0 ? "/" : strTarget.Substring(nPath);
		}
		Dictionary<string, string> args = new Dictionary<string, string>();
		int nQuery = strTarget.IndexOf('?');
		if (nQuery >= 0)
		{
			ParseForm(strTarget.Substring(nQuery + 1), args);
			strTarget = strTarget.Substring(0, nQuery);
		}
		ParseForm(strBody, args);
		string strPage = strTarget.Substring(strTarget.LastIndexOf('/') + 1);

		lock (s_Lock)
		{
			string strId = Arg(args, "id");
			Account acc = null;
			if (strPage != "checkversionurl.php" && !Accounts.TryGetValue(strId, out acc))
				Accounts[strId] = acc = new Account();

			switch (strPage)
			{
				case "loginAccount.php":
					acc.m_nCount = Num(args, "count");
					if (IsOldVersion(Arg(args, "ver")))
						return "0|999";
					if (BlockedIds.Contains(strId))
						return "0|1000";
					return "0";

				case "checkversionurl.php":
					return "0|" + STORE_URL;

				case "updateName.php":
					{
						string strName = Arg(args, "name");
						if (strName.Length == 0 || strName.IndexOfAny(new[] { '!', '|', '\n', '\r' }) >= 0 ||
							Accounts.Any(kv => kv.Key != strId && kv.Value.m_strName == strName))
							return "1003";
						acc.m_strName = strName;
						return "1002";
					}

				case "updateRank.php":
					acc.m_bRanked = true;
					acc.m_strName = Arg(args, "name");
					acc.m_nLevel = Num(args, "level");
					acc.m_nChar = Num(args, "type");
					acc.m_nScore = Num(args, "score");
					acc.m_nKill = Num(args, "kill");
					acc.m_nTime = Num(args, "time");
					return "1004";

				case "readRankList.php":
					return "1001|" + RankRows(strId, Num(args, "option"));

				case "reqBlocked.php":
					acc.m_BlockedRequest = args;
					return "0|1001";

				case "unBlocked.php":
					if (acc.m_BlockedRequest == null)
						return "0";
					acc.m_BlockedRequest = null;
					BlockedIds.Remove(strId);
					return "0|1002";

				case "reqWarning.php":
					acc.m_WarningRequest = args;
					return "0|1003";

				case "unLockWarning.php":
					if (acc.m_WarningRequest == null)
						return "0";
					acc.m_WarningRequest = null;
					return "0|1004";

				case "updateMoney.php":
					{
						int nType = Num(args, "type"), nMoney = Num(args, "money");
						if (nType == 0) acc.m_nGold += nMoney;
						else if (nType == 1) acc.m_nCash += nMoney;
						else acc.m_nFreeCash += nMoney;
						return "0";
					}

				case "updateStage.php":
					if (Num(args, "type") == 0) acc.m_nDay = Num(args, "stage");
					else acc.m_nNight = Num(args, "stage");
					return "0";

				case "updateAttendance.php": ++acc.m_nAttendance; return "0";
				case "insertCharacter.php": acc.m_listCharacters.Add(Num(args, "type")); return "0";
				case "characterselect.php": acc.m_nSelectCharacter = Num(args, "type"); return "0";
				case "updateADS.php": acc.m_listAds.Add(Num(args, "type")); return "0";
				case "updateinterADS.php": ++acc.m_nInterAds; return "0";
			}
			return null;
		}
	}

	/// <summary>
	/// Rows "rank!name!level!char!score!kill!time\n" for option 0 score, 1 kill, 2 time, best first. The
	/// asking device's own row comes first (the lobby shows row 0 in its own slot with its rank, and
	/// rows 1.. as ranks 1..), then the top list; 50 rows at most (Contents.MAX_RANK).
	/// </summary>
	static string RankRows(string strId, int nOption)
	{
		List<KeyValuePair<string, Account>> ranked = Accounts.Where(kv => kv.Value.m_bRanked)
			.OrderByDescending(kv => nOption == 1 ? kv.Value.m_nKill : nOption == 2 ? kv.Value.m_nTime : kv.Value.m_nScore)
			.ToList();
		StringBuilder sb = new StringBuilder();
		int nOwn = ranked.FindIndex(kv => kv.Key == strId);
		if (nOwn >= 0)
			sb.Append(Row(nOwn + 1, ranked[nOwn].Value));
		for (int i = 0; i < ranked.Count && i < (nOwn >= 0 ? 49 : 50); ++i)
			sb.Append(Row(i + 1, ranked[i].Value));
		return sb.ToString();
	}

	static string Row(int nRank, Account acc)
	{
		return nRank + "!" + acc.m_strName + "!" + acc.m_nLevel + "!" + acc.m_nChar + "!" + acc.m_nScore + "!" + acc.m_nKill + "!" + acc.m_nTime + "\n";
	}

	static bool IsOldVersion(string strVersion)
	{
		Version client, current;
		if (!System.Version.TryParse(strVersion, out client))
			return true;
		return System.Version.TryParse(CurrentVersion, out current) ? client < current : strVersion != CurrentVersion;
	}

	static void ParseForm(string strForm, Dictionary<string, string> args)
	{
		foreach (string strPair in strForm.Split('&'))
		{
			if (strPair.Length == 0)
				continue;
			int n = strPair.IndexOf('=');
			string strKey = n < 0 ? strPair : strPair.Substring(0, n);
			string strValue = n < 0 ? string.Empty : strPair.Substring(n + 1);
			args[Uri.UnescapeDataString(strKey.Replace('+', ' '))] = Uri.UnescapeDataString(strValue.Replace('+', ' '));
		}
	}

	static string Arg(Dictionary<string, string> args, string strKey)
	{
		string strValue;
		return args.TryGetValue(strKey, out strValue) ? strValue : string.Empty;
	}

	static int Num(Dictionary<string, string> args, string strKey)
	{
		int n;
		int.TryParse(Arg(args, strKey), out n);
		return n;
	}
}
