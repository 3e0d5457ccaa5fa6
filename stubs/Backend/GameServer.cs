// Stand-in for the game's backend server (the REST service behind the SDK's placeholder hosts): not that server, just an
// in-process HttpMessageHandler that routes by method and path whatever the host, keeps its players, tokens, leaderboards,
// matches, saves, achievements and rewards for the life of the instance (a new GameServer = empty state) and computes
// every answer from the request and that state. BestHTTP's replacement sends requests here when
// BestHTTP.HTTPRequest.Handler points at an instance.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Backend
{
	public class GameServer : HttpMessageHandler
	{
		/// <summary>The server's clock (UTC): scores are stamped with it and time frames measured by it.</summary>
		public Func<DateTime> Now = () => DateTime.UtcNow;
		/// <summary>App credentials checked in "App id:secret" and "Membership secret:token"; null accepts any value.</summary>
		public string AppId, AppSecret;
		/// <summary>Credits a player earns the first time an achievement is triggered.</summary>
		public int AchievementCredits = 10;

		class Player { public string Id, Email, Password, Name, Status = "active", PhotoURL = ""; public int Credits; }
		class Board { public string Id; public int Sort = 1; }
		class Score { public string Id, Board, Player; public int Value; public DateTime At; }
		class Match { public string Id, Attacker, Defender, Board, Status = "created", Winner; public int? AttackerScore, DefenderScore; public HashSet<string> ArchivedBy = new HashSet<string>(); }
		class Reward { public string Id, Name, Category, Type; public int Price, Stock; public DateTime From; public bool Shipped; public string[] Survey; }
		class Transaction { public string Id, Player, Reward, Code, Status = "pending"; public int Before, After; public DateTime At; public JsonArray Answers; public JsonObject Address; }
		class Address { public string Id, Player; public JsonObject Fields; }
		class ItemRequest { public string Id, Sender, Giver, Item, Status; public DateTime At; }

		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		readonly Dictionary<string, string> fbLinks = new Dictionary<string, string>();      // Facebook user id -> player id
		readonly Dictionary<string, string> fbTokens = new Dictionary<string, string>();     // Facebook access token -> user id
		readonly Dictionary<string, string> memberships = new Dictionary<string, string>();  // membership token -> player id
		readonly Dictionary<string, string> playerTokens = new Dictionary<string, string>(); // player token -> player id
		readonly Dictionary<string, string> resetCodes = new Dictionary<string, string>();   // lower-cased email -> code
		readonly Dictionary<string, Board> boards = new Dictionary<string, Board>();
		readonly List<Score> scores = new List<Score>();
		readonly List<Match> matches = new List<Match>();
		readonly Dictionary<string, byte[]> saves = new Dictionary<string, byte[]>();        // player id + "/" + file name
		readonly Dictionary<string, string> earned = new Dictionary<string, string>();       // player id + "/" + achievement -> transaction id
		readonly List<Reward> rewards = new List<Reward>();
		readonly List<Transaction> transactions = new List<Transaction>();
		readonly List<Address> addresses = new List<Address>();
		readonly List<ItemRequest> itemRequests = new List<ItemRequest>();
		readonly Random random = new Random();
		readonly object gate = new object();
		int lastId;

		enum Auth { None, App, Bearer, Membership, Basic }

		class Route { public string Method; public string[] Parts; public Auth Auth; public Func<Call, Answer> Run; }

		class Call
		{
			public HttpRequestMessage Http;
			public List<string> Args = new List<string>();
			public Dictionary<string, string> Query = new Dictionary<string, string>();
			public byte[] Body;
			public Player Me;
			public string FbUserId;

			public string Header(string name)
			{
				IEnumerable<string> values;
				if (Http.Headers.TryGetValues(name, out values) || (Http.Content != null && Http.Content.Headers.TryGetValues(name, out values)))
					return values.FirstOrDefault();
				return null;
			}

			public string Q(string name) { string v; return Query.TryGetValue(name, out v) ? v : null; }

			public JsonObject Json()
			{
				try { return JsonNode.Parse(Body) as JsonObject; } catch (JsonException) { return null; }
			}
		}

		class Answer { public HttpStatusCode Status; public byte[] Body; public string Type; }

		readonly List<Route> routes;

		public GameServer()
		{
			routes = new List<Route> {
				R("GET", "/api/player/auth/checkEmail", Auth.App, CheckEmail),
				R("GET", "/api/player/auth/obtainMembership/fb", Auth.Membership, ObtainMembership),
				R("POST", "/api/player/auth/login/fb", Auth.Membership, LoginFacebook),
				R("POST", "/api/player/auth/login", Auth.Basic, LoginBasic),
				R("GET", "/api/player/auth/unlink/fb", Auth.Bearer, Unlink),
				R("GET", "/api/player/profile", Auth.Bearer, Profile),
				R("GET", "/api/player/auth/forgotPassword", Auth.App, ForgotPassword),
				R("POST", "/api/player/auth/resetPassword", Auth.App, ResetPassword),
				R("GET", "/api/player/leaderboards/{id}", Auth.Bearer, LeaderboardInfo),
				R("GET", "/api/player/leaderboards/{id}/scores/global", Auth.Bearer, GlobalScores),
				R("POST", "/api/player/leaderboards/{id}/scores/facebook", Auth.Bearer, FriendScores),
				R("POST", "/api/player/leaderboards/{id}/scores", Auth.Bearer, SubmitScore),
				R("GET", "/api/player/matches", Auth.Bearer, ListMatches),
				R("POST", "/api/player/matches", Auth.Bearer, CreateMatch),
				R("PUT", "/api/player/matches/{id}", Auth.Bearer, SubmitMatch),
				R("POST", "/api/player/matches/{id}/cancel", Auth.Bearer, CancelMatch),
				R("POST", "/api/player/matches/{id}/archive", Auth.Bearer, ArchiveMatch),
				R("POST", "/api/player/saves", Auth.Bearer, UploadSave),
				R("GET", "/api/player/saves", Auth.Bearer, DownloadSave),
				R("DELETE", "/api/player/saves", Auth.Bearer, DeleteSave),
				R("POST", "/api/player/achievements/{id}/request", Auth.Bearer, TriggerAchievement),
				R("GET", "/api/player/rewards", Auth.App, RewardList),
				R("GET", "/api/player/rewardsTransactions", Auth.Bearer, TransactionList),
				R("POST", "/api/player/rewards/{id}/redeem", Auth.Bearer, RedeemRoute),
				R("POST", "/api/player/rewardsTransactions/{id}/claim", Auth.Bearer, ClaimTransaction),
				R("GET", "/api/player/addresses", Auth.Bearer, ListAddresses),
				R("POST", "/api/player/addresses", Auth.Bearer, CreateAddress),
				R("PUT", "/api/player/addresses/{id}", Auth.Bearer, UpdateAddress),
				R("DELETE", "/api/player/addresses/{id}", Auth.Bearer, DeleteAddress),
				R("GET", "/api/player/itemRequests", Auth.Bearer, ListItemRequests),
				R("POST", "/api/player/itemRequests", Auth.Bearer, CreateItemRequests),
				R("POST", "/api/player/itemRequests/{id}/fulfill", Auth.Bearer, FulfillItemRequest),
				R("GET", "/api/time", Auth.None, ServerTime),
			};
		}

		static Route R(string method, string path, Auth auth, Func<Call, Answer> run)
		{
			return new Route { Method = method, Parts = path.Split('/'), Auth = auth, Run = run };
		}

		#region Helpers for the example and tests

		/// <summary>Registers a player (credits start at the given amount) and returns the player's id.</summary>
		public string RegisterPlayer(string email, string password, string name, int credits = 0)
		{
			lock (gate) {
				if (ByEmail(email) != null) throw new InvalidOperationException("email already registered: " + email);
				Player p = AddPlayer(email, password, name);
				p.Credits = credits;
				return p.Id;
			}
		}

		/// <summary>Links a Facebook user id to the player with that email (as logging in with Facebook and the password does).</summary>
		public void LinkFacebook(string email, string fbUserId)
		{
			lock (gate) fbLinks[fbUserId] = Need(email).Id;
		}

		/// <summary>Tells the server which Facebook user an access token belongs to (the real server asks Facebook); an unknown token counts as the user id itself.</summary>
		public void SetFacebookToken(string accessToken, string fbUserId)
		{
			lock (gate) fbTokens[accessToken] = fbUserId;
		}

		/// <summary>"active" or anything else (e.g. "banned"): a player who is not active is refused 403 at login.</summary>
		public void SetPlayerStatus(string email, string status)
		{
			lock (gate) Need(email).Status = status;
		}

		/// <summary>The password-reset code last "mailed" to that email, or null.</summary>
		public string GetResetCode(string email)
		{
			lock (gate) { string code; return resetCodes.TryGetValue(Lower(email), out code) ? code : null; }
		}

		/// <summary>
		/// Adds an item to the reward catalogue and returns its id. Category and type are the strings the client parses into its enums;
		/// a shipped reward needs a delivery address before it is claimed, and survey questions (free text) are answered on the way.
		/// </summary>
		public string AddReward(string name, int price, string category = "featured", int stock = 100, string type = "0", bool shipped = false, params string[] survey)
		{
			lock (gate) {
				Reward r = new Reward { Id = NewId("r"), Name = name, Price = price, Category = category, Stock = stock, Type = type, From = Now(), Shipped = shipped, Survey = survey != null && survey.Length > 0 ? survey : null };
				rewards.Add(r);
				return r.Id;
			}
		}

		/// <summary>Redeems a reward for the player: takes its price from the credits and records a pending transaction, whose id is returned.</summary>
		public string RedeemReward(string email, string rewardId)
		{
			lock (gate) {
				string refusal;
				Transaction tx = Redeem(Need(email), rewardId, out refusal);
				if (tx == null) throw new InvalidOperationException(refusal);
				return tx.Id;
			}
		}

		#endregion

		#region Transport

		/// <summary>
		/// The request is handled on the calling thread, so the returned task is already complete;
		/// a network handler such as HttpClientHandler completes its task only when the response
		/// arrives.
		/// </summary>
		protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			return Task.FromResult(Send(request, cancellationToken));
		}

		/// <summary>
		/// HttpMessageHandler's own Send throws NotSupportedException; this override also answers
		/// synchronous sends in-process, and SendAsync goes through it.
		/// </summary>
		protected override HttpResponseMessage Send(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			MemoryStream body = new MemoryStream();
			if (request.Content != null) request.Content.ReadAsStream(cancellationToken).CopyTo(body);
			Answer a;
			lock (gate) a = Handle(request, body.ToArray());
			HttpResponseMessage response = new HttpResponseMessage(a.Status) { RequestMessage = request, Content = new ByteArrayContent(a.Body ?? new byte[0]) };
			if (a.Type != null) response.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(a.Type);
			response.Headers.CacheControl = new CacheControlHeaderValue { NoStore = true };
			return response;
		}

		Answer Handle(HttpRequestMessage http, byte[] body)
		{
			string path = http.RequestUri.AbsolutePath.TrimEnd('/');
			string[] parts = path.Split('/');
			foreach (Route route in routes) {
				if (route.Method != http.Method.Method || route.Parts.Length != parts.Length) continue;
				Call c = new Call { Http = http, Body = body };
				bool match = true;
				for (int i = 0; i < parts.Length && match; i++) {
					if (route.Parts[i] == "{id}") {
						string arg = Uri.UnescapeDataString(parts[i]);
						c.Args.Add(arg);
						match = arg.Length > 0;
					} else {
						match = string.Equals(route.Parts[i], parts[i], StringComparison.OrdinalIgnoreCase);
					}
				}
				if (!match) continue;
				foreach (string pair in http.RequestUri.Query.TrimStart('?').Split('&')) {
					if (pair.Length == 0) continue;
					int eq = pair.IndexOf('=');
					string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
					c.Query[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
				}
				Answer refused = Authorize(c, route.Auth);
				return refused ?? route.Run(c);
			}
			return Error(HttpStatusCode.NotFound, "no route for " + http.Method + " " + path);
		}

		/// <summary>Checks the Authorization header the route's commands send; null when the call may go on.</summary>
		Answer Authorize(Call c, Auth auth)
		{
			string header = c.Header("Authorization") ?? "";
			int space = header.IndexOf(' ');
			string scheme = space < 0 ? header : header.Substring(0, space);
			string value = space < 0 ? "" : header.Substring(space + 1).Trim();
			string id;
			switch (auth) {
			case Auth.App: {
				string[] pair = value.Split(new[] { ':' }, 2);
				if (scheme != "App" || pair.Length != 2 || (AppId != null && pair[0] != AppId) || (AppSecret != null && pair[1] != AppSecret))
					return Error(HttpStatusCode.Unauthorized, "bad app credentials");
				return null;
			}
			case Auth.Bearer:
				if (scheme != "Bearer" || !memberships.TryGetValue(value, out id)) return Error(HttpStatusCode.Unauthorized, "unknown membership token");
				c.Me = players[id];
				return null;
			case Auth.Membership: {
				// "Membership {app secret}:{Facebook access token}" from the SDK, or "Membership {player token}:" from the sequence test.
				string[] pair = value.Split(new[] { ':' }, 2);
				if (scheme != "Membership" || pair.Length != 2) return Error(HttpStatusCode.Unauthorized, "bad membership credentials");
				if (playerTokens.TryGetValue(pair[0], out id)) { c.Me = players[id]; return null; }
				if ((AppSecret != null && pair[0] != AppSecret) || pair[1].Length == 0) return Error(HttpStatusCode.Unauthorized, "bad membership credentials");
				c.FbUserId = fbTokens.TryGetValue(pair[1], out id) ? id : pair[1];
				return null;
			}
			case Auth.Basic: {
				string text;
				try { text = Encoding.UTF8.GetString(Convert.FromBase64String(value)); } catch (FormatException) { text = ""; }
				string[] pair = text.Split(new[] { ':' }, 2);
				if (scheme != "Basic" || pair.Length != 2) return Error(HttpStatusCode.Unauthorized, "bad basic credentials");
				Player p = ByEmail(pair[0]);
				if (p == null) return Error(HttpStatusCode.NotFound, "unknown email");
				if (p.Password != pair[1]) return Error(HttpStatusCode.Unauthorized, "wrong password");
				c.Me = p;
				return null;
			}
			}
			return null;
		}

		#endregion

		#region Accounts

		Answer CheckEmail(Call c)
		{
			Player p = ByEmail(c.Q("email"));
			if (p == null) return Error(HttpStatusCode.NotFound, "unknown email");
			return Json(HttpStatusCode.OK, new JsonObject { ["name"] = p.Name, ["email"] = p.Email, ["photoURL"] = p.PhotoURL });
		}

		Answer ObtainMembership(Call c)
		{
			string id;
			Player p = c.Me ?? (fbLinks.TryGetValue(c.FbUserId, out id) ? players[id] : null);
			if (p == null) return Error(HttpStatusCode.NotFound, "no player linked to this Facebook account");
			if (p.Status != "active") return Error(HttpStatusCode.Forbidden, "player " + p.Status);
			return Json(HttpStatusCode.OK, new JsonObject { ["membership_token"] = NewMembership(p) });
		}

		/// <summary>Logs in with email and password and links the Facebook account; an unknown email signs the player up.</summary>
		Answer LoginFacebook(Call c)
		{
			Player p = c.Me;
			if (p == null) {
				JsonObject j = c.Json();
				string email = Str(j, "email"), password = Str(j, "password");
				if (string.IsNullOrEmpty(email) || !email.Contains("@") || string.IsNullOrEmpty(password)) return Error(HttpStatusCode.BadRequest, "email and password needed");
				p = ByEmail(email);
				if (p == null) p = AddPlayer(email, password, email.Substring(0, email.IndexOf('@')));
				else if (p.Password != password) return Error(HttpStatusCode.Unauthorized, "wrong password");
				if (p.Status != "active") return Error(HttpStatusCode.Forbidden, "player " + p.Status);
				fbLinks[c.FbUserId] = p.Id;
			}
			return Json(HttpStatusCode.Created, new JsonObject { ["membership_token"] = NewMembership(p) });
		}

		Answer LoginBasic(Call c)
		{
			if (c.Me.Status != "active") return Error(HttpStatusCode.Forbidden, "player " + c.Me.Status);
			string token = Guid.NewGuid().ToString("N");
			playerTokens[token] = c.Me.Id;
			return Json(HttpStatusCode.OK, new JsonObject { ["player_token"] = token });
		}

		Answer Unlink(Call c)
		{
			List<string> linked = fbLinks.Where(l => l.Value == c.Me.Id).Select(l => l.Key).ToList();
			if (linked.Count == 0) return Error(HttpStatusCode.NotFound, "no Facebook account linked");
			foreach (string fb in linked) fbLinks.Remove(fb);
			return Json(HttpStatusCode.OK, new JsonObject { ["unlinked"] = linked.Count });
		}

		Answer Profile(Call c)
		{
			Player p = c.Me;
			return Json(HttpStatusCode.OK, new JsonObject { ["_id"] = p.Id, ["name"] = p.Name, ["email"] = p.Email, ["credits"] = p.Credits, ["photoURL"] = p.PhotoURL });
		}

		Answer ForgotPassword(Call c)
		{
			Player p = ByEmail(c.Q("email"));
			if (p == null) return Error(HttpStatusCode.NotFound, "unknown email");
			string code = random.Next(100000, 1000000).ToString();
			resetCodes[Lower(p.Email)] = code;
			Console.WriteLine("[GameServer] password reset code for " + p.Email + ": " + code);
			return Json(HttpStatusCode.OK, new JsonObject { ["email"] = p.Email });
		}

		Answer ResetPassword(Call c)
		{
			Player p = ByEmail(c.Q("email"));
			if (p == null) return Error(HttpStatusCode.NotFound, "unknown email");
			string code, password = Str(c.Json(), "newPassword");
			if (!resetCodes.TryGetValue(Lower(p.Email), out code) || code != c.Q("token")) return Error(HttpStatusCode.BadRequest, "wrong reset code");
			if (string.IsNullOrEmpty(password)) return Error(HttpStatusCode.BadRequest, "newPassword needed");
			p.Password = password;
			resetCodes.Remove(Lower(p.Email));
			return Json(HttpStatusCode.OK, new JsonObject { ["membership_token"] = NewMembership(p) });
		}

		#endregion

		#region Leaderboards

		Answer LeaderboardInfo(Call c)
		{
			JsonObject o = BoardJson(BoardOf(c.Args[0]));
			o["serverTime"] = Iso(Now());
			o["resets"] = Resets();
			return Json(HttpStatusCode.OK, o);
		}

		Answer GlobalScores(Call c)
		{
			return Scores(c, null);
		}

		/// <summary>The scores of the players linked to the listed Facebook ids, and the caller's.</summary>
		Answer FriendScores(Call c)
		{
			JsonArray list = c.Json() == null ? null : c.Json()["friendsList"] as JsonArray;
			if (list == null) return Error(HttpStatusCode.BadRequest, "friendsList needed");
			HashSet<string> only = new HashSet<string> { c.Me.Id };
			string id;
			foreach (JsonNode fb in list)
				if (fb is JsonValue && fb.GetValueKind() == JsonValueKind.String && fbLinks.TryGetValue((string)fb, out id)) only.Add(id);
			return Scores(c, only);
		}

		/// <summary>Each player's best score within the time frame, best first, cut at the limit.</summary>
		Answer Scores(Call c, HashSet<string> only)
		{
			Board b = BoardOf(c.Args[0]);
			DateTime now = Now();
			DateTime since;
			switch ((c.Q("timeFrame") ?? "alltime").ToLowerInvariant()) {
			case "alltime": since = DateTime.MinValue; break;
			case "daily": since = now.Date; break;
			case "weekly": since = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7)); break;
			case "monthly": since = new DateTime(now.Year, now.Month, 1); break;
			default: return Error(HttpStatusCode.BadRequest, "timeFrame must be alltime, daily, weekly or monthly");
			}
			int limit;
			if (!int.TryParse(c.Q("limit"), out limit) || limit <= 0) limit = 15;
			Func<Score, int> rank = s => b.Sort < 0 ? s.Value : -s.Value;
			IEnumerable<Score> best = scores.Where(s => s.Board == b.Id && s.At >= since && (only == null || only.Contains(s.Player)))
				.GroupBy(s => s.Player).Select(g => g.OrderBy(rank).ThenBy(s => s.At).First())
				.OrderBy(rank).ThenBy(s => s.At).Take(limit);
			JsonArray a = new JsonArray();
			foreach (Score s in best) a.Add(new JsonObject { ["_id"] = s.Id, ["player"] = PlayerJson(players[s.Player]), ["value"] = s.Value });
			return Json(HttpStatusCode.OK, a);
		}

		Answer SubmitScore(Call c)
		{
			JsonObject j = c.Json();
			int value;
			if (j == null || !(j["value"] is JsonValue) || !j["value"].AsValue().TryGetValue(out value)) return Error(HttpStatusCode.BadRequest, "value must be an integer");
			string player = Str(j, "player");
			if (!string.IsNullOrEmpty(player) && player != c.Me.Id) return Error(HttpStatusCode.Forbidden, "a score can only be submitted for oneself");
			Score s = new Score { Id = NewId("s"), Board = BoardOf(c.Args[0]).Id, Player = c.Me.Id, Value = value, At = Now() };
			scores.Add(s);
			return Json(HttpStatusCode.OK, new JsonObject { ["_id"] = s.Id, ["value"] = s.Value });
		}

		#endregion

		#region Matches

		Answer ListMatches(Call c)
		{
			string board = c.Q("leaderboardid");
			JsonArray a = new JsonArray();
			foreach (Match m in matches)
				if ((m.Attacker == c.Me.Id || m.Defender == c.Me.Id) && m.Status != "cancelled" && !m.ArchivedBy.Contains(c.Me.Id) && (string.IsNullOrEmpty(board) || m.Board == board)) {
					JsonObject o = MatchResult(m, c.Me);
					o["attacker"] = PlayerJson(players[m.Attacker]);
					o["defender"] = PlayerJson(players[m.Defender]);
					o["leaderboard"] = BoardJson(boards[m.Board]);
					a.Add(o);
				}
			return Json(HttpStatusCode.OK, a);
		}

		/// <summary>The caller challenges the defender on the leaderboard; answers the ids as plain strings.</summary>
		Answer CreateMatch(Call c)
		{
			JsonObject j = c.Json();
			string attacker = Str(j, "attacker"), defender = Str(j, "defender"), board = Str(j, "leaderboard");
			if (string.IsNullOrEmpty(defender) || string.IsNullOrEmpty(board)) return Error(HttpStatusCode.BadRequest, "defender and leaderboard needed");
			if (!string.IsNullOrEmpty(attacker) && attacker != c.Me.Id) return Error(HttpStatusCode.Forbidden, "the attacker must be the caller");
			if (!players.ContainsKey(defender)) return Error(HttpStatusCode.NotFound, "unknown defender");
			if (defender == c.Me.Id) return Error(HttpStatusCode.BadRequest, "a player cannot challenge themselves");
			if (matches.Any(m => m.Board == board && (m.Status == "created" || m.Status == "pending")
				&& ((m.Attacker == c.Me.Id && m.Defender == defender) || (m.Attacker == defender && m.Defender == c.Me.Id))))
				return Error(HttpStatusCode.Conflict, "these players already have an open match on this leaderboard");
			Match match = new Match { Id = NewId("m"), Attacker = c.Me.Id, Defender = defender, Board = BoardOf(board).Id };
			matches.Add(match);
			return Json(HttpStatusCode.Created, new JsonObject { ["_id"] = match.Id, ["attacker"] = match.Attacker, ["defender"] = match.Defender, ["leaderboard"] = match.Board, ["status"] = match.Status });
		}

		/// <summary>Records the caller's side: pending after one side, ended with a winner after both.</summary>
		Answer SubmitMatch(Call c)
		{
			Match m;
			Answer refused = FindMatch(c, out m);
			if (refused != null) return refused;
			if (m.Status != "created" && m.Status != "pending") return Error(HttpStatusCode.Conflict, "match is " + m.Status);
			JsonNode node = c.Json() == null ? null : c.Json()["score"];
			int score;
			if (!(node is JsonValue) || !(node.GetValueKind() == JsonValueKind.String ? int.TryParse((string)node, NumberStyles.Integer, CultureInfo.InvariantCulture, out score) : node.AsValue().TryGetValue(out score)))
				return Error(HttpStatusCode.BadRequest, "score must be an integer");
			bool attacker = m.Attacker == c.Me.Id;
			if ((attacker ? m.AttackerScore : m.DefenderScore) != null) return Error(HttpStatusCode.Conflict, "score already submitted");
			if (attacker) m.AttackerScore = score; else m.DefenderScore = score;
			m.Status = "pending";
			if (m.AttackerScore != null && m.DefenderScore != null) {
				int diff = (m.AttackerScore.Value - m.DefenderScore.Value) * (boards[m.Board].Sort < 0 ? -1 : 1);
				m.Winner = diff > 0 ? "attacker" : diff < 0 ? "defender" : "tie";
				m.Status = "ended";
			}
			return Json(HttpStatusCode.Created, MatchResult(m, c.Me));
		}

		Answer CancelMatch(Call c)
		{
			Match m;
			Answer refused = FindMatch(c, out m);
			if (refused != null) return refused;
			if (m.Status != "created" && m.Status != "pending") return Error(HttpStatusCode.Conflict, "match is " + m.Status);
			m.Status = "cancelled";
			return Json(HttpStatusCode.OK, MatchResult(m, c.Me));
		}

		/// <summary>Hides an ended (or cancelled) match from the caller's list.</summary>
		Answer ArchiveMatch(Call c)
		{
			Match m;
			Answer refused = FindMatch(c, out m);
			if (refused != null) return refused;
			if (m.Status != "ended" && m.Status != "cancelled") return Error(HttpStatusCode.Conflict, "match is " + m.Status);
			m.ArchivedBy.Add(c.Me.Id);
			return Json(HttpStatusCode.OK, MatchResult(m, c.Me));
		}

		Answer FindMatch(Call c, out Match m)
		{
			m = matches.FirstOrDefault(x => x.Id == c.Args[0]);
			if (m == null) return Error(HttpStatusCode.NotFound, "unknown match");
			if (m.Attacker != c.Me.Id && m.Defender != c.Me.Id) return Error(HttpStatusCode.Forbidden, "not a player of this match");
			return null;
		}

		/// <summary>Status and scores of a match as the caller may see them: the opponent's score only once the match ended.</summary>
		JsonObject MatchResult(Match m, Player me)
		{
			JsonObject o = new JsonObject { ["_id"] = m.Id, ["status"] = m.Status };
			bool ended = m.Status == "ended";
			if (m.AttackerScore != null && (ended || m.Attacker == me.Id)) o["attackerScore"] = m.AttackerScore.Value;
			if (m.DefenderScore != null && (ended || m.Defender == me.Id)) o["defenderScore"] = m.DefenderScore.Value;
			if (m.Winner != null) o["winner"] = m.Winner;
			return o;
		}

		#endregion

		#region Cloud saves

		Answer UploadSave(Call c)
		{
			string key = SaveKey(c);
			if (key == null) return Error(HttpStatusCode.BadRequest, "fileName needed");
			saves[key] = c.Body;
			return Json(HttpStatusCode.Created, new JsonObject { ["fileName"] = c.Q("fileName"), ["size"] = c.Body.Length });
		}

		Answer DownloadSave(Call c)
		{
			string key = SaveKey(c);
			byte[] data;
			if (key == null || !saves.TryGetValue(key, out data)) return Error(HttpStatusCode.NotFound, "no such save");
			return new Answer { Status = HttpStatusCode.OK, Body = data, Type = "application/octet-stream" };
		}

		Answer DeleteSave(Call c)
		{
			string key = SaveKey(c);
			if (key == null || !saves.Remove(key)) return Error(HttpStatusCode.NotFound, "no such save");
			return new Answer { Status = HttpStatusCode.NoContent };
		}

		static string SaveKey(Call c)
		{
			string file = c.Q("fileName");
			return string.IsNullOrEmpty(file) ? null : c.Me.Id + "/" + file;
		}

		#endregion

		#region Achievements and rewards

		/// <summary>The first trigger earns the credits and one action whose message the client queues as a toast; later triggers change nothing.</summary>
		Answer TriggerAchievement(Call c)
		{
			string achievement = c.Args[0], key = c.Me.Id + "/" + achievement, tx;
			string language = c.Header("Language") ?? "english";
			// The transaction status enum's member names are not in the client's tree: its numeric form parses whatever they are.
			if (earned.TryGetValue(key, out tx))
				return Json(HttpStatusCode.OK, new JsonObject { ["_id"] = tx, ["status"] = "1", ["player"] = PlayerJson(c.Me), ["achievementActions"] = new JsonArray() });
			tx = NewId("a");
			earned[key] = tx;
			c.Me.Credits += AchievementCredits;
			string message = language == "indonesian"
				? "Pencapaian " + achievement + " terbuka! +" + AchievementCredits + " kredit"
				: "Achievement " + achievement + " unlocked! +" + AchievementCredits + " credits";
			JsonObject action = new JsonObject { ["_id"] = tx + "-1", ["message"] = message, ["language"] = language, ["localValue"] = AchievementCredits, ["limit"] = 1 };
			return Json(HttpStatusCode.Created, new JsonObject { ["_id"] = tx, ["status"] = "0", ["player"] = PlayerJson(c.Me), ["achievementActions"] = new JsonArray(action) });
		}

		/// <summary>The catalogue in the requested category ("none" = every category), in the caller's language.</summary>
		Answer RewardList(Call c)
		{
			string category = c.Q("category") ?? "none", language = c.Header("Language") ?? "english";
			JsonArray a = new JsonArray();
			foreach (Reward r in rewards)
				if (category.Equals("none", StringComparison.OrdinalIgnoreCase) || category.Equals(r.Category, StringComparison.OrdinalIgnoreCase)) {
					JsonObject item = RewardParts(r, language);
					item["localPrice"] = r.Price;
					a.Add(item);
				}
			return Json(HttpStatusCode.OK, a);
		}

		Answer TransactionList(Call c)
		{
			JsonArray a = new JsonArray();
			foreach (Transaction t in transactions.Where(x => x.Player == c.Me.Id).OrderByDescending(x => x.At))
				a.Add(TransactionJson(t, c));
			return Json(HttpStatusCode.OK, a);
		}

		JsonObject TransactionJson(Transaction t, Call c)
		{
			Reward r = rewards.First(x => x.Id == t.Reward);
			JsonObject o = RewardParts(r, c.Header("Language") ?? "english");
			o["_id"] = t.Id;
			o["player"] = PlayerJson(c.Me);
			o["player"]["email"] = c.Me.Email;
			o["app"] = new JsonObject { ["_id"] = AppId ?? "app", ["status"] = "active", ["creditConversion"] = 1, ["company"] = "", ["facebookAppId"] = "" };
			o["campaign"] = new JsonObject { ["_id"] = "c" + r.Id, ["status"] = "active", ["isFeatured"] = r.Category.Equals("featured", StringComparison.OrdinalIgnoreCase) };
			o["status"] = t.Status;
			o["playerCreditBefore"] = t.Before;
			o["playerCreditAfter"] = t.After;
			o["created"] = new JsonObject { ["at"] = Iso(t.At), ["ref"] = t.Id, ["user"] = t.Player };
			o["modified"] = new JsonObject { ["at"] = Iso(t.At), ["ref"] = t.Id, ["user"] = t.Player };
			o["code"] = t.Code;
			o["localPrice"] = t.Before - t.After;
			if (t.Address != null) o["shippingAddress"] = t.Address.DeepClone();
			// Once answered, the survey comes back as the record of questions and answers.
			if (r.Survey != null && t.Answers != null && t.Answers.Count > 0)
				o["survey"] = new JsonObject { ["_id"] = t.Id + "-survey", ["questionsCount"] = r.Survey.Length,
					["questions"] = new JsonArray(r.Survey.Select(q => (JsonNode)q).ToArray()), ["answers"] = t.Answers.DeepClone() };
			return o;
		}

		/// <summary>Takes the reward's price from the player's credits and records a pending transaction; null (with the reason) when it cannot.</summary>
		Transaction Redeem(Player p, string rewardId, out string refusal)
		{
			Reward r = rewards.FirstOrDefault(x => x.Id == rewardId);
			refusal = r == null ? "unknown reward: " + rewardId : p.Credits < r.Price ? "not enough credits" : transactions.Count(t => t.Reward == r.Id) >= r.Stock ? "reward sold out" : null;
			if (refusal != null) return null;
			Transaction tx = new Transaction { Id = NewId("t"), Player = p.Id, Reward = r.Id, Code = random.Next(10000000, 99999999).ToString(), Before = p.Credits, After = p.Credits - r.Price, At = Now() };
			p.Credits = tx.After;
			transactions.Add(tx);
			return tx;
		}

		/// <summary>Redeems for the caller; the body may carry the survey answers and the chosen address id ("shippingAddress"). Answers the new transaction.</summary>
		Answer RedeemRoute(Call c)
		{
			string refusal;
			Reward reward = rewards.FirstOrDefault(r => r.Id == c.Args[0]);
			if (reward == null) return Error(HttpStatusCode.NotFound, "unknown reward");
			JsonObject j = c.Json();
			Address a = null;
			string addressId = Str(j, "shippingAddress");
			if (!string.IsNullOrEmpty(addressId) && (a = addresses.FirstOrDefault(x => x.Id == addressId && x.Player == c.Me.Id)) == null) return Error(HttpStatusCode.NotFound, "unknown address");
			if (reward.Survey != null && Answers(j).Count > 0 && Answers(j).Count != reward.Survey.Length) return Error(HttpStatusCode.BadRequest, "one answer per survey question");
			Transaction tx = Redeem(c.Me, c.Args[0], out refusal);
			if (tx == null) return Error(HttpStatusCode.Conflict, refusal);
			tx.Answers = Answers(j);
			if (a != null) tx.Address = AddressJson(a);
			return Json(HttpStatusCode.Created, TransactionJson(tx, c));
		}

		/// <summary>Marks the caller's pending transaction claimed, keeping the survey answers and address the body brings.</summary>
		Answer ClaimTransaction(Call c)
		{
			Transaction tx = transactions.FirstOrDefault(t => t.Id == c.Args[0]);
			if (tx == null) return Error(HttpStatusCode.NotFound, "unknown transaction");
			if (tx.Player != c.Me.Id) return Error(HttpStatusCode.Forbidden, "not the caller's transaction");
			if (tx.Status != "pending") return Error(HttpStatusCode.Conflict, "transaction is " + tx.Status);
			JsonObject j = c.Json();
			Address a = null;
			string addressId = Str(j, "shippingAddress");
			if (!string.IsNullOrEmpty(addressId) && (a = addresses.FirstOrDefault(x => x.Id == addressId && x.Player == c.Me.Id)) == null) return Error(HttpStatusCode.NotFound, "unknown address");
			Reward reward = rewards.First(r => r.Id == tx.Reward);
			if (reward.Shipped && tx.Address == null && a == null) return Error(HttpStatusCode.BadRequest, "a delivery address is needed");
			JsonArray answers = Answers(j);
			if (reward.Survey != null && answers.Count > 0 && answers.Count != reward.Survey.Length) return Error(HttpStatusCode.BadRequest, "one answer per survey question");
			if (a != null) tx.Address = AddressJson(a);
			if (answers.Count > 0) tx.Answers = answers;
			tx.Status = "claimed";
			return Json(HttpStatusCode.OK, TransactionJson(tx, c));
		}

		static JsonArray Answers(JsonObject j)
		{
			JsonArray a = j == null ? null : j["surveyAnswers"] as JsonArray;
			return a == null ? new JsonArray() : (JsonArray)a.DeepClone();
		}

		JsonObject RewardParts(Reward r, string language)
		{
			int used = transactions.Count(t => t.Reward == r.Id);
			JsonObject o = new JsonObject {
				["reward"] = new JsonObject { ["_id"] = r.Id, ["category"] = r.Category, ["status"] = "active", ["isGloballyFeatured"] = r.Category.Equals("featured", StringComparison.OrdinalIgnoreCase),
					["limitPerPlayer"] = 1, ["price"] = r.Price, ["validFrom"] = Iso(r.From), ["validUntil"] = Iso(r.From.AddYears(1)) },
				["rewardInfo"] = new JsonObject { ["_id"] = r.Id + "-info", ["name"] = r.Name, ["language"] = language, ["description"] = r.Name + " for " + r.Price + " credits", ["photoURL"] = new JsonArray() },
				["rewardDistribution"] = new JsonObject { ["_id"] = r.Id + "-dist", ["type"] = r.Type, ["requireCallback"] = false, ["physicalAddressType"] = r.Shipped ? "1" : "0" },
				["rewardDistributionInfo"] = new JsonObject { ["_id"] = r.Id + "-distinfo", ["language"] = language, ["instructions"] = "Show the code to claim " + r.Name },
				["rewardCode"] = new JsonObject { ["_id"] = r.Id + "-code", ["useCount"] = used, ["total"] = r.Stock, ["type"] = "single" },
			};
			if (r.Survey != null) {
				JsonArray questions = new JsonArray();
				foreach (string q in r.Survey) questions.Add(new JsonObject { ["type"] = "text", ["question"] = q });
				o["survey"] = new JsonObject { ["_id"] = r.Id + "-survey", ["questionsCount"] = r.Survey.Length,
					["surveyDetail"] = new JsonObject { ["_id"] = r.Id + "-surveydetail", ["questions"] = questions, ["language"] = language } };
			}
			return o;
		}

		#endregion

		#region Addresses

		static readonly string[] AddressKeys = { "address1", "address2", "city", "state", "country", "postcode", "phone" };

		Answer ListAddresses(Call c)
		{
			JsonArray a = new JsonArray();
			foreach (Address x in addresses.Where(x => x.Player == c.Me.Id)) a.Add(AddressJson(x));
			return Json(HttpStatusCode.OK, a);
		}

		Answer CreateAddress(Call c)
		{
			JsonObject fields = AddressFields(c.Json());
			if (fields == null) return Error(HttpStatusCode.BadRequest, "address1, city and country needed");
			Address x = new Address { Id = NewId("ad"), Player = c.Me.Id, Fields = fields };
			addresses.Add(x);
			return Json(HttpStatusCode.Created, AddressJson(x));
		}

		Answer UpdateAddress(Call c)
		{
			Address x = addresses.FirstOrDefault(a => a.Id == c.Args[0] && a.Player == c.Me.Id);
			if (x == null) return Error(HttpStatusCode.NotFound, "unknown address");
			JsonObject fields = AddressFields(c.Json());
			if (fields == null) return Error(HttpStatusCode.BadRequest, "address1, city and country needed");
			x.Fields = fields;
			return Json(HttpStatusCode.OK, AddressJson(x));
		}

		Answer DeleteAddress(Call c)
		{
			Address x = addresses.FirstOrDefault(a => a.Id == c.Args[0] && a.Player == c.Me.Id);
			if (x == null) return Error(HttpStatusCode.NotFound, "unknown address");
			addresses.Remove(x);
			return new Answer { Status = HttpStatusCode.NoContent };
		}

		/// <summary>The address fields of the body as strings (missing = ""); null when a required one is empty.</summary>
		static JsonObject AddressFields(JsonObject j)
		{
			JsonObject o = new JsonObject();
			foreach (string key in AddressKeys) o[key] = Str(j, key) ?? "";
			return (string)o["address1"] == "" || (string)o["city"] == "" || (string)o["country"] == "" ? null : o;
		}

		static JsonObject AddressJson(Address x)
		{
			JsonObject o = (JsonObject)x.Fields.DeepClone();
			o["_id"] = x.Id;
			return o;
		}

		#endregion

		#region Item requests (gifting)

		/// <summary>The requests the caller sent or must answer, newest first.</summary>
		Answer ListItemRequests(Call c)
		{
			JsonArray a = new JsonArray();
			foreach (ItemRequest r in itemRequests.Where(x => x.Sender == c.Me.Id || x.Giver == c.Me.Id).OrderByDescending(x => x.At))
				a.Add(ItemRequestJson(r));
			return Json(HttpStatusCode.OK, a);
		}

		/// <summary>
		/// Records an ask ("type":"ask": the caller asks each recipient for the item, pending until answered) or a gift
		/// ("give": each recipient gets it from the caller, ended at once) for the players linked to the Facebook ids in "to".
		/// </summary>
		Answer CreateItemRequests(Call c)
		{
			JsonObject j = c.Json();
			string type = Str(j, "type"), item = Str(j, "item");
			JsonArray to = j == null ? null : j["to"] as JsonArray;
			if ((type != "ask" && type != "give") || string.IsNullOrEmpty(item) || to == null) return Error(HttpStatusCode.BadRequest, "type (ask or give), item and to needed");
			JsonArray made = new JsonArray();
			string id;
			foreach (JsonNode fb in to) {
				if (!(fb is JsonValue) || fb.GetValueKind() != JsonValueKind.String || !fbLinks.TryGetValue((string)fb, out id) || id == c.Me.Id) continue;
				ItemRequest r = type == "ask"
					? new ItemRequest { Id = NewId("ir"), Sender = c.Me.Id, Giver = id, Item = item, Status = "pending", At = Now() }
					: new ItemRequest { Id = NewId("ir"), Sender = id, Giver = c.Me.Id, Item = item, Status = "ended", At = Now() };
				itemRequests.Add(r);
				made.Add(ItemRequestJson(r));
			}
			return Json(HttpStatusCode.Created, made);
		}

		/// <summary>The asked player answers a pending request: "accept" true ends it (the item is given), false denies it.</summary>
		Answer FulfillItemRequest(Call c)
		{
			ItemRequest r = itemRequests.FirstOrDefault(x => x.Id == c.Args[0]);
			if (r == null) return Error(HttpStatusCode.NotFound, "unknown request");
			if (r.Giver != c.Me.Id) return Error(HttpStatusCode.Forbidden, "only the asked player answers a request");
			if (r.Status != "pending") return Error(HttpStatusCode.Conflict, "request is " + r.Status);
			JsonNode accept = c.Json() == null ? null : c.Json()["accept"];
			if (!(accept is JsonValue) || (accept.GetValueKind() != JsonValueKind.True && accept.GetValueKind() != JsonValueKind.False)) return Error(HttpStatusCode.BadRequest, "accept must be true or false");
			r.Status = accept.GetValueKind() == JsonValueKind.True ? "ended" : "denied";
			return Json(HttpStatusCode.OK, ItemRequestJson(r));
		}

		JsonObject ItemRequestJson(ItemRequest r)
		{
			return new JsonObject { ["_id"] = r.Id, ["sender"] = PlayerJson(players[r.Sender]), ["giver"] = PlayerJson(players[r.Giver]),
				["item"] = new JsonObject { ["_id"] = r.Item, ["name"] = r.Item }, ["status"] = r.Status, ["created"] = Iso(r.At) };
		}

		#endregion

		#region Time

		Answer ServerTime(Call c)
		{
			return Json(HttpStatusCode.OK, new JsonObject { ["serverTime"] = Iso(Now()), ["resets"] = Resets() });
		}

		/// <summary>When the daily, weekly (Monday) and monthly leaderboards start again.</summary>
		JsonObject Resets()
		{
			DateTime now = Now(), today = now.Date;
			return new JsonObject {
				["daily"] = Iso(today.AddDays(1)),
				["weekly"] = Iso(today.AddDays(7 - ((int)now.DayOfWeek + 6) % 7)),
				["monthly"] = Iso(new DateTime(now.Year, now.Month, 1).AddMonths(1)),
			};
		}

		#endregion

		#region State helpers

		Player AddPlayer(string email, string password, string name)
		{
			Player p = new Player { Id = NewId("p"), Email = email, Password = password, Name = name };
			players[p.Id] = p;
			return p;
		}

		Player ByEmail(string email)
		{
			return string.IsNullOrEmpty(email) ? null : players.Values.FirstOrDefault(p => Lower(p.Email) == Lower(email));
		}

		Player Need(string email)
		{
			Player p = ByEmail(email);
			if (p == null) throw new InvalidOperationException("unknown email: " + email);
			return p;
		}

		Board BoardOf(string id)
		{
			Board b;
			if (!boards.TryGetValue(id, out b)) boards[id] = b = new Board { Id = id };
			return b;
		}

		string NewMembership(Player p)
		{
			string token = Guid.NewGuid().ToString("N");
			memberships[token] = p.Id;
			return token;
		}

		string NewId(string prefix)
		{
			return prefix + (++lastId);
		}

		static JsonObject PlayerJson(Player p)
		{
			return new JsonObject { ["_id"] = p.Id, ["name"] = p.Name, ["photoURL"] = p.PhotoURL };
		}

		static JsonObject BoardJson(Board b)
		{
			return new JsonObject { ["_id"] = b.Id, ["name"] = b.Id, ["status"] = "active", ["enableMatchmaking"] = true, ["sort"] = b.Sort };
		}

		static string Str(JsonObject j, string key)
		{
			JsonNode n = j == null ? null : j[key];
			return n is JsonValue && n.GetValueKind() == JsonValueKind.String ? (string)n : null;
		}

		static string Lower(string s)
		{
			return (s ?? "").ToLowerInvariant();
		}

		static string Iso(DateTime t)
		{
			return t.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
		}

		static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static Answer Json(HttpStatusCode status, JsonNode body)
		{
			return new Answer { Status = status, Body = Encoding.UTF8.GetBytes(body.ToJsonString(JsonOut)), Type = "application/json; charset=utf-8" };
		}

		static Answer Error(HttpStatusCode status, string message)
		{
			return Json(status, new JsonObject { ["message"] = message });
		}

		#endregion
	}
}
