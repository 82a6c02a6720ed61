// Stand-in for the game's own server: a plain local HTTP server (HttpListener on 127.0.0.1:<port>)
// that answers the requests BackEnd makes. Each player's state is kept in memory, seeded from
// seed.json; answers are computed from the request and that state. Status numbers are the game's
// EntryStatus ones (Running 1, Open 2, Locked 9). Rates are a deterministic function of asset and
// time, so any start and end that a client reports can be judged.
// Usage: dotnet run --project stubs/GameServer -- <port> [seed.json] (e.g. after-tutorial.json)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    static class St
    {
        public const int None = 0, Running = 1, Open = 2, Won = 5, Lose = 6, Tie = 7, Forfeit = 8, Locked = 9;
    }

    class TradeState
    {
        public int Id, Status = St.Open, Dir, DurationMs;
        public string AssetId;
        public decimal Investment, Payoff, Payback;
        public long Start, Placed; // Start: the rate time bet on; Placed: when the server got the bet
        public float StartValue, EndValue;
    }

    class MissionState
    {
        public int Status, Star, TradesUsed, ExtraTrades, WonTrades;
        public decimal Capital, Highest;
        public long Start;
        public Dictionary<int, TradeState> Trades = new Dictionary<int, TradeState>();
    }

    class PlayerState
    {
        public string Id, UserId, Token, Name, Email, Phone;
        public decimal Capital;
        public int Dc, Ec, Fc, Streak;
        public bool Tutorial, LeftLead, IsFb;
        public Dictionary<string, int> Stats = new Dictionary<string, int>();
        public Dictionary<string, int> Wins = new Dictionary<string, int>();
        public HashSet<string> UnlockedCenters = new HashSet<string>();
        public Dictionary<string, MissionState> Missions = new Dictionary<string, MissionState>();
        public List<TradeState> Arena = new List<TradeState>(); // running arena bets, oldest first
        public List<string> PaidSkus = new List<string>();
        public JsonObject RateUs; // what the rate-us form last sent
    }

    class HttpError : Exception
    {
        public int Code;
        public HttpError(int code, string message) : base(message) { Code = code; }
    }

    public class Server
    {
        const string ArenaCenterId = "16d2afef-8261-472c-bc1a-68174ff82a96";
        const long RateStepMs = 250;
        static readonly System.Text.Json.JsonSerializerOptions Json = new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        readonly JsonObject seed;
        readonly Dictionary<string, PlayerState> byDevice = new Dictionary<string, PlayerState>();
        readonly Dictionary<string, PlayerState> byToken = new Dictionary<string, PlayerState>();
        public Func<long> Now = () => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public Server(JsonObject seed) { this.seed = seed; }

        static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + args[0] + "/");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        /// <summary>Listens on 127.0.0.1:port and answers on a background thread (also for a host that starts it in-process).</summary>
        public static Server Start(int port, string seedPath = null)
        {
            if (seedPath == null) seedPath = Path.Combine(AppContext.BaseDirectory, "seed.json");
            var seed = JsonNode.Parse(File.ReadAllText(seedPath)).AsObject();
            // A seed with "Base" names the seed (beside it) whose top-level entries it replaces.
            if (seed["Base"] != null)
            {
                var overlay = seed;
                seed = JsonNode.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(seedPath)), (string)overlay["Base"]))).AsObject();
                foreach (var entry in overlay) seed[entry.Key] = entry.Value?.DeepClone();
            }
            var server = new Server(seed);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new System.Threading.Thread(() =>
            {
                while (true)
                {
                    var ctx = listener.GetContext();
                    int code = 200;
                    string body;
                    try { body = server.Handle(ctx.Request.Url.AbsolutePath, ctx.Request.QueryString); }
                    catch (HttpError e) { code = e.Code; body = e.Message; }
                    catch (Exception e) { code = 400; body = e.Message; }
                    var bytes = Encoding.UTF8.GetBytes(body);
                    ctx.Response.StatusCode = code;
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return server;
        }

        public string Handle(string path, System.Collections.Specialized.NameValueCollection q)
        {
            if (path == "/api/Login") return Login(q["deviceId"]).ToJsonString(Json);
            if (path == "/phonedata/rateus")
            {
                Player(q).RateUs = new JsonObject { ["Comment"] = q["Comment"], ["Name"] = q["username"], ["Email"] = q["userEmail"], ["Phone"] = q["phoneNumber"] };
                return "\"ok\"";
            }
            if (!path.StartsWith("/api/")) throw new HttpError(404, "unknown path");
            var p = Player(q);
            switch (path.Substring(5))
            {
                case "Rates": return Rates(q);
                case "StartMission": StartMission(p, Mission(p, q)); return Ok(p);
                case "PlayTrade": PlayTrade(p, q); return Ok(p);
                case "EndTrade": EndTrade(p, q); return Ok(p);
                case "CollectTrade": CollectTrade(p, q); return Ok(p);
                case "UseExit": UseExit(p, q); return Ok(p);
                case "UsePowerUp": UsePowerUp(p, q); return Ok(p);
                case "StatusMission": return StatusMission(p, q).ToJsonString(Json);
                case "FinishMission": return FinishMission(p, q).ToJsonString(Json);
                case "OpenMission": return OpenMission(p, q).ToJsonString(Json);
                case "BuyTrades": BuyTrades(p, q); return Ok(p);
                case "OrderCompleted": OrderCompleted(p, q["sku"]); return Ok(p);
                case "Restart": Reset(p); return Document(p).ToJsonString(Json);
                case "ResetCapital": p.Capital = (decimal)seed["StartCapital"]; return ((long)p.Capital).ToString();
                case "ArenaStatus": return new JsonObject { ["Trades"] = ArenaTrades(p) }.ToJsonString(Json);
                case "SkipTutorial": p.Tutorial = false; return Ok(p);
                case "ValidatePhoneNumber": return ValidatePhone(q["number"], q["countryCode"]).ToJsonString(Json);
                case "RegisterLead":
                    Contact(p, q);
                    return JsonValue.Create(string.IsNullOrEmpty(q["password"]) ? "pw" + Math.Abs(Hash(p.Id + q["email"])) % 1000000 : q["password"]).ToJsonString(Json);
                case "SendWelcomeDetails": Contact(p, q); return Ok(p);
                case "FacebookLogin":
                    p.IsFb = true;
                    if (!string.IsNullOrEmpty(q["name"])) p.Name = q["name"];
                    if (!string.IsNullOrEmpty(q["email"])) p.Email = q["email"];
                    return new JsonObject { ["Player"] = PlayerJson(p) }.ToJsonString(Json);
            }
            throw new HttpError(404, "unknown path");
        }

        PlayerState Player(System.Collections.Specialized.NameValueCollection q)
        {
            PlayerState p;
            if (q["accessCode"] == null || !byToken.TryGetValue(q["accessCode"], out p)) throw new HttpError(401, "unknown access code");
            return p;
        }

        static string Ok(PlayerState p)
        {
            return new JsonObject { ["ok"] = true, ["Capital"] = (long)p.Capital }.ToJsonString(Json);
        }

        // ---- login and the initial document ----

        JsonObject Login(string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId)) throw new HttpError(400, "deviceId missing");
            PlayerState p;
            if (!byDevice.TryGetValue(deviceId, out p))
            {
                p = new PlayerState { Id = "player-" + deviceId, UserId = Guid.NewGuid().ToString(), Token = Guid.NewGuid().ToString("N") };
                p.Name = (string)seed["Player"]["dn"];
                Reset(p);
                if (deviceId.StartsWith("played")) Played(p);
                byDevice[deviceId] = p;
                byToken[p.Token] = p;
            }
            return Document(p);
        }

        void Reset(PlayerState p)
        {
            var t = seed["Player"];
            p.Capital = (decimal)t["c"];
            p.Dc = (int)t["dc"]; p.Ec = (int)t["ec"]; p.Fc = (int)t["fc"];
            p.Tutorial = (bool)t["tutorial"];
            p.Streak = 0;
            p.Stats.Clear(); p.Wins.Clear(); p.Missions.Clear(); p.Arena.Clear(); p.UnlockedCenters.Clear();
            foreach (var tc in Centers())
            {
                if ((int)tc["minStars"] == 0) p.UnlockedCenters.Add((string)tc["id"]);
                foreach (var m in tc["missions"].AsArray())
                    p.Missions[(string)tc["id"] + "/" + (int)m["id"]] = new MissionState { Status = (int)m["status"], Capital = (decimal)m["initCap"] };
            }
        }

        // A device id starting with "played" gets a player past the tutorial with the stars of seed.json's "Played".
        void Played(PlayerState p)
        {
            p.Tutorial = false;
            foreach (var m in seed["Played"].AsObject())
            {
                p.Missions[m.Key].Star = (int)m.Value;
                p.Missions[m.Key].Status = St.Open;
            }
        }

        JsonObject Document(PlayerState p)
        {
            var doc = new JsonObject
            {
                ["AccessCode"] = p.Token,
                ["Settings"] = seed["Settings"].DeepClone(),
                ["GameState"] = new JsonObject { ["Current"] = 0, ["ExpirationTime"] = Now() + 7L * 24 * 3600 * 1000, ["NextStatus"] = 0 },
                ["Country"] = seed["Country"].DeepClone(),
                ["Player"] = PlayerJson(p),
                ["TradeCenters"] = new JsonArray(Centers().Select(tc => (JsonNode)CenterJson(p, tc)).ToArray()),
                ["Assets"] = new JsonObject { ["Data"] = seed["Assets"]["Data"].DeepClone() },
                ["Trades"] = ArenaTrades(p),
                ["LeadForms"] = seed["LeadForms"].DeepClone(),
                ["Bundles"] = seed["Bundles"].DeepClone(),
                ["SpecialOffer"] = seed["SpecialOffer"]?.DeepClone(),
                ["Levels"] = seed["Levels"].DeepClone()
            };
            var mentors = new JsonArray();
            int i = 0;
            foreach (var name in seed["Mentors"].AsArray())
            {
                i++;
                mentors.Add(new JsonObject { ["Id"] = i.ToString(), ["ClientId"] = i, ["Name"] = (string)name });
            }
            doc["Mentors"] = mentors;
            return doc;
        }

        int Stat(PlayerState p, string name) { int v; return p.Stats.TryGetValue(name, out v) ? v : 0; }
        void AddStat(PlayerState p, string name, int n) { p.Stats[name] = Stat(p, name) + n; }
        int TotalStars(PlayerState p) { return p.Missions.Values.Sum(m => m.Star); }

        JsonObject PlayerJson(PlayerState p)
        {
            var achievements = new JsonArray();
            foreach (var type in seed["AchievementTypes"].AsArray())
            {
                int wins;
                p.Wins.TryGetValue((string)type, out wins);
                achievements.Add(new JsonObject { ["AssetType"] = (string)type, ["WinCount"] = wins, ["AchievementLevel"] = Math.Min(5, wins / 5) });
            }
            var t = seed["Player"];
            return new JsonObject
            {
                ["Id"] = p.Id, ["userId"] = p.UserId, ["dn"] = p.Name, ["c"] = (long)Math.Floor(Math.Max(0, p.Capital)),
                ["dc"] = p.Dc, ["ec"] = p.Ec, ["fc"] = p.Fc, ["l"] = t["l"].DeepClone(), ["xp"] = t["xp"].DeepClone(),
                ["bonusCollectUtc"] = t["bonusCollectUtc"].DeepClone(), ["Email"] = p.Email, ["PhoneNumber"] = p.Phone,
                ["tutorial"] = p.Tutorial, ["DebugTraceMode"] = false, ["LeftLead"] = p.LeftLead,
                ["Campaign"] = t["Campaign"].DeepClone(), ["MediaSource"] = t["MediaSource"].DeepClone(), ["IsFbUser"] = p.IsFb, ["RateUs"] = p.RateUs?.DeepClone(),
                ["UserGameStats"] = new JsonObject
                {
                    ["CashEarnedForHimself"] = Stat(p, "CashEarnedForHimself"), ["CashMadeForMentors"] = 0,
                    ["DoubleUsed"] = Stat(p, "DoubleUsed"), ["ForfeitUsed"] = Stat(p, "ForfeitUsed"), ["ExitUsed"] = Stat(p, "ExitUsed"),
                    ["MaxStreak"] = Stat(p, "MaxStreak"), ["SuccessfulMissions"] = Stat(p, "SuccessfulMissions"),
                    ["SuccessfulTrades"] = Stat(p, "SuccessfulTrades"), ["TotalStarsCount"] = TotalStars(p),
                    ["TotalTrades"] = Stat(p, "TotalTrades"), ["Achievements"] = achievements
                }
            };
        }

        IEnumerable<JsonNode> Centers() { return seed["TradeCenters"].AsArray(); }

        JsonNode Center(string id)
        {
            var tc = Centers().FirstOrDefault(c => (string)c["id"] == id);
            if (tc == null) throw new HttpError(404, "unknown trade center");
            return tc;
        }

        JsonObject CenterJson(PlayerState p, JsonNode tc)
        {
            var o = tc.DeepClone().AsObject();
            string id = (string)tc["id"];
            var missions = new JsonArray();
            int stars = 0;
            foreach (var m in tc["missions"].AsArray())
            {
                var ms = p.Missions[id + "/" + (int)m["id"]];
                stars += ms.Star;
                var mo = m.DeepClone().AsObject();
                mo["status"] = ms.Status; mo["star"] = ms.Star; mo["cap"] = (long)ms.Capital; mo["highestCapital"] = (long)ms.Highest;
                mo["MaxTrades"] = (int)m["MaxTrades"] + ms.ExtraTrades; mo["TradesCount"] = ms.TradesUsed;
                foreach (var tr in mo["trades"].AsArray())
                {
                    TradeState ts;
                    if (ms.Trades.TryGetValue((int)tr["id"], out ts)) tr["status"] = ts.Status;
                }
                missions.Add(mo);
            }
            o["totalStars"] = stars;
            o["missions"] = p.UnlockedCenters.Contains(id) ? missions : new JsonArray();
            return o;
        }

        // ---- rates ----

        JsonNode Asset(string id)
        {
            var a = seed["Assets"]["Data"].AsArray().FirstOrDefault(x => (string)x["Id"] == id);
            if (a == null) throw new HttpError(404, "unknown asset");
            return a;
        }

        static int Hash(string s)
        {
            unchecked
            {
                int h = 17;
                foreach (char c in s) h = h * 31 + c;
                return h;
            }
        }

        static double Noise(int seedHash, long k)
        {
            unchecked
            {
                ulong x = (ulong)k * 0x9E3779B97F4A7C15UL ^ (ulong)(uint)seedHash;
                x ^= x >> 31; x *= 0xBF58476D1CE4E5B9UL; x ^= x >> 29;
                return (x % 10000) / 10000.0;
            }
        }

        // The rate of an asset at a time: a smooth sum of waves plus a little per-step noise,
        // rounded to the asset's decimals and to float, the precision the client keeps.
        public float Rate(string assetId, long timeMsec)
        {
            var a = Asset(assetId);
            long k = timeMsec / RateStepMs;
            int h = Hash(assetId);
            double ph = (h & 0xFFFF) / 65536.0 * 2 * Math.PI;
            double v = (double)a["Base"] * (1 + 0.003 * Math.Sin(2 * Math.PI * k / 480.0 + ph)
                + 0.0012 * Math.Sin(2 * Math.PI * k / 97.0 + 2 * ph) + 0.0005 * Math.Sin(2 * Math.PI * k / 23.0 + 3 * ph)
                + 0.0004 * (Noise(h, k) - 0.5));
            return (float)Math.Round(v, (int)a["Decimals"]);
        }

        JsonObject Point(string assetId, long k)
        {
            int up = 30 + (int)(Noise(Hash(assetId) + 1, k / 20) * 41);
            return new JsonObject { ["TimeMsec"] = k * RateStepMs, ["Rate"] = Rate(assetId, k * RateStepMs), ["GuessUp"] = up, ["GuessDown"] = 100 - up };
        }

        // assets=A,B&from=t1,t2&n=100: for each asset the n points up to now, or the points after
        // its "from" time (at most n), in request order.
        string Rates(System.Collections.Specialized.NameValueCollection q)
        {
            var assets = q["assets"].Split(',');
            var from = (q["from"] ?? "").Split(',');
            int n = int.Parse(q["n"] ?? "100");
            long nowK = Now() / RateStepMs;
            var all = new JsonArray();
            for (int i = 0; i < assets.Length; i++)
            {
                long f = i < from.Length && from[i] != "" ? long.Parse(from[i]) : 0;
                long first = f > 0 ? f / RateStepMs + 1 : nowK - n + 1;
                var pts = new JsonArray();
                for (long k = first; k <= nowK && k < first + n; k++) pts.Add(Point(assets[i], k));
                all.Add(pts);
            }
            return new JsonObject { ["Rates"] = all }.ToJsonString(Json);
        }

        // ---- missions and trades ----

        JsonNode MissionDef(string tcId, int missionId)
        {
            var m = Center(tcId)["missions"].AsArray().FirstOrDefault(x => (int)x["id"] == missionId);
            if (m == null) throw new HttpError(404, "unknown mission");
            return m;
        }

        MissionState Mission(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            MissionState ms;
            if (!p.Missions.TryGetValue(q["tradeCenterId"] + "/" + q["missionId"], out ms)) throw new HttpError(404, "unknown mission");
            if (ms.Status == St.Locked || !p.UnlockedCenters.Contains(q["tradeCenterId"])) throw new HttpError(403, "mission locked");
            return ms;
        }

        void StartMission(PlayerState p, MissionState ms)
        {
            if (ms.Status != St.Open) return;
            var def = MissionDefOf(p, ms);
            ms.Status = St.Running;
            ms.Start = Now();
            ms.Capital = (decimal)def["initCap"];
            ms.TradesUsed = 0;
            ms.WonTrades = 0;
            ms.Trades.Clear();
            p.Capital -= ms.Capital;
        }

        JsonNode MissionDefOf(PlayerState p, MissionState ms)
        {
            var key = p.Missions.First(kv => kv.Value == ms).Key.Split('/');
            return MissionDef(key[0], int.Parse(key[1]));
        }

        TradeState Trade(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            if (q["tradeCenterId"] == ArenaCenterId)
            {
                var a = p.Arena.FirstOrDefault(x => x.AssetId == q["assetId"]); // the oldest running bet on the asset
                if (a == null) throw new HttpError(404, "no arena trade");
                return a;
            }
            TradeState t;
            if (!Mission(p, q).Trades.TryGetValue(int.Parse(q["tradeId"]), out t)) throw new HttpError(404, "no such trade");
            return t;
        }

        void PlayTrade(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            decimal inv = decimal.Parse(q["investment"], System.Globalization.CultureInfo.InvariantCulture);
            long start = Math.Min(long.Parse(q["startTime"]), Now());
            int dir = int.Parse(q["direction"]) == 1 ? 1 : -1;
            string assetId = q["assetId"];
            if (q["tradeCenterId"] == ArenaCenterId)
            {
                var a = Asset(assetId);
                p.Capital -= inv;
                p.Arena.Add(new TradeState { Id = 0, AssetId = assetId, Status = St.Running, Dir = dir, DurationMs = 10000, Investment = inv,
                    Payoff = (decimal)a["ArenaPayout"], Payback = (decimal)a["ArenaPayback"], Start = start, Placed = Now(), StartValue = Rate(assetId, start) });
                return;
            }
            var ms = Mission(p, q);
            StartMission(p, ms);
            int tradeId = int.Parse(q["tradeId"]);
            var def = MissionDefOf(p, ms)["trades"].AsArray().FirstOrDefault(x => (int)x["id"] == tradeId);
            if (def == null) throw new HttpError(404, "unknown trade");
            TradeState old;
            if (ms.Trades.TryGetValue(tradeId, out old) && old.Status == St.Running) throw new HttpError(409, "trade already running");
            ms.Capital -= inv;
            if ((bool)MissionDefOf(p, ms)["IsTradeLimit"]) ms.TradesUsed++;
            ms.Trades[tradeId] = new TradeState { Id = tradeId, AssetId = (string)def["assetId"], Status = St.Running, Dir = dir,
                DurationMs = (int)def["time"], Investment = inv, Payoff = (decimal)def["payoff"], Payback = (decimal)def["Payback"],
                Start = start, Placed = Now(), StartValue = Rate((string)def["assetId"], start) };
        }

        // Judges a running trade by its rate at the end time (kept within the bet) against its start.
        void Settle(PlayerState p, TradeState t, long end, MissionState ms)
        {
            if (t.Status != St.Running) return;
            end = Math.Max(t.Start, Math.Min(end, t.Start + t.DurationMs));
            t.EndValue = Rate(t.AssetId, end);
            float d = (t.EndValue - t.StartValue) * t.Dir;
            t.Status = d > 0 ? St.Won : d < 0 ? St.Lose : St.Tie;
            AddStat(p, "TotalTrades", 1);
            if (t.Status == St.Won)
            {
                AddStat(p, "SuccessfulTrades", 1);
                p.Streak++;
                p.Stats["MaxStreak"] = Math.Max(Stat(p, "MaxStreak"), p.Streak);
                string type = (string)Asset(t.AssetId)["Type"];
                int w;
                p.Wins.TryGetValue(type, out w);
                p.Wins[type] = w + 1;
                if (ms != null) ms.WonTrades++;
            }
            else if (t.Status == St.Lose) p.Streak = 0;
        }

        static decimal Payout(TradeState t)
        {
            switch (t.Status)
            {
                case St.Won: return t.Investment * (1 + t.Payoff / 100);
                case St.Tie:
                case St.Forfeit: return t.Investment;
                case St.Lose: return t.Investment * t.Payback / 100;
            }
            return 0;
        }

        long EndTime(System.Collections.Specialized.NameValueCollection q)
        {
            long end;
            return long.TryParse(q["endTime"], out end) && end > 0 ? Math.Min(end, Now()) : Now();
        }

        void EndTrade(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            var t = Trade(p, q);
            if (q["tradeCenterId"] == ArenaCenterId)
            {
                // The game doesn't send an arena bet's duration (10 s unless the slider moved), so its end is the one the client reports.
                long end = EndTime(q);
                t.DurationMs = (int)Math.Max(t.DurationMs, end - t.Start);
                Settle(p, t, end, null);
                p.Capital += Payout(t);
                p.Arena.Remove(t);
                return;
            }
            Settle(p, t, EndTime(q), Mission(p, q));
        }

        void CollectTrade(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            if (q["tradeCenterId"] == ArenaCenterId) return; // an arena bet was settled by its EndTrade
            var ms = Mission(p, q);
            var t = Trade(p, q);
            Settle(p, t, t.Start + t.DurationMs, ms);
            if (t.Status == St.Running) throw new HttpError(409, "trade still running");
            ms.Capital += Payout(t);
            t.Status = St.Open;
        }

        void UseExit(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            if (p.Ec < 1) throw new HttpError(409, "no exit left");
            var t = Trade(p, q);
            if (t.Status != St.Running) throw new HttpError(409, "trade not running");
            p.Ec--;
            AddStat(p, "ExitUsed", 1);
            Settle(p, t, EndTime(q), Mission(p, q));
        }

        void UsePowerUp(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            var ms = Mission(p, q);
            var t = Trade(p, q);
            if (t.Status != St.Running) throw new HttpError(409, "trade not running");
            switch (q["type"])
            {
                case "DoubleUp":
                    if (p.Dc < 1) throw new HttpError(409, "no double up left");
                    p.Dc--;
                    AddStat(p, "DoubleUsed", 1);
                    ms.Capital -= t.Investment;
                    t.Investment *= 2;
                    break;
                case "Forfeit":
                    if (p.Fc < 1) throw new HttpError(409, "no forfeit left");
                    p.Fc--;
                    AddStat(p, "ForfeitUsed", 1);
                    t.Status = St.Forfeit;
                    break;
                default:
                    throw new HttpError(400, "unknown power-up");
            }
        }

        JsonObject StatusMission(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            var ms = Mission(p, q);
            var def = MissionDefOf(p, ms);
            long now = Now();
            var trades = new JsonArray();
            foreach (var td in def["trades"].AsArray())
            {
                TradeState t;
                var o = new JsonObject { ["Id"] = (int)td["id"] };
                if (ms.Status == St.Running && ms.Trades.TryGetValue((int)td["id"], out t))
                {
                    // A trade runs its time from when it was placed, as the game counts it.
                    if (t.Placed + t.DurationMs <= now) Settle(p, t, t.Start + t.DurationMs, ms);
                    o["Status"] = t.Status;
                    if (t.Status != St.Open)
                    {
                        o["MiliSecondsRemaining"] = Math.Max(0, t.Placed + t.DurationMs - now);
                        o["StartValue"] = t.StartValue;
                        o["Investment"] = (long)t.Investment;
                        o["PlayDirection"] = t.Dir;
                    }
                }
                else o["Status"] = St.Open;
                trades.Add(o);
            }
            long remaining = ms.Status == St.Running ? Math.Max(0, (int)def["time"] - (now - ms.Start)) : (int)def["time"];
            return new JsonObject { ["Status"] = ms.Status, ["Capital"] = (long)ms.Capital, ["MiliSecondsRemaining"] = remaining, ["TradeStatuses"] = trades };
        }

        JsonObject FinishMission(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            var ms = Mission(p, q);
            StartMission(p, ms);
            string tcId = q["tradeCenterId"];
            int missionId = int.Parse(q["missionId"]);
            var def = MissionDef(tcId, missionId);
            decimal capital = decimal.Parse(q["capital"], System.Globalization.CultureInfo.InvariantCulture);
            bool won = capital >= (decimal)def["goal"];
            int stars = capital >= (decimal)def["star3MinVal"] ? 3 : capital >= (decimal)def["star2MinVal"] ? 2 : won ? 1 : 0;
            decimal reward = won ? Math.Floor(capital * (decimal)def["comm"] / 100) : 0;
            ms.Star = Math.Max(ms.Star, stars);
            ms.Highest = Math.Max(ms.Highest, capital);
            p.Capital += capital + reward;
            int totalSuccTrades = ms.WonTrades;
            ms.Status = St.Open;
            ms.Capital = (decimal)def["initCap"];
            ms.Trades.Clear();
            ms.TradesUsed = 0;
            ms.ExtraTrades = 0;
            var changed = new List<string> { tcId };
            if (won)
            {
                AddStat(p, "SuccessfulMissions", 1);
                AddStat(p, "CashEarnedForHimself", (int)reward);
                MissionState next;
                if (p.Missions.TryGetValue(tcId + "/" + (missionId + 1), out next) && next.Status == St.Locked) next.Status = St.Open;
            }
            string unlocked = null;
            foreach (var tc in Centers())
            {
                string id = (string)tc["id"];
                if (p.UnlockedCenters.Contains(id) || (int)tc["minStars"] > TotalStars(p)) continue;
                Unlock(p, tc);
                changed.Add(id);
                if (unlocked == null) unlocked = id;
            }
            return new JsonObject
            {
                ["totalSuccTrades"] = totalSuccTrades,
                // The seed's "LeadAfterMission" names a lead form sent after each mission until the player leaves a lead.
                ["LeadForm"] = p.LeftLead ? null : seed["LeadForms"].AsArray().FirstOrDefault(f => (string)f["ButtonId"] == (string)seed["LeadAfterMission"])?.DeepClone(), ["Stars"] = stars, ["Reward"] = (long)reward,
                ["Player"] = PlayerJson(p),
                ["TradeCenters"] = new JsonArray(changed.Select(id => (JsonNode)CenterJson(p, Center(id))).ToArray()),
                ["UnlockedTradeCenterId"] = unlocked
            };
        }

        void Unlock(PlayerState p, JsonNode tc)
        {
            p.UnlockedCenters.Add((string)tc["id"]);
            p.Capital += (int)tc["BonusWhenOpened"];
        }

        // Opens a trade center paid for through OrderCompleted (stars unlock centers in FinishMission).
        JsonObject OpenMission(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            var tc = Center(q["tradeCenterId"]);
            string id = (string)tc["id"];
            if (!p.UnlockedCenters.Contains(id))
            {
                string sku = (string)tc["GooglePlayId"];
                if (!p.PaidSkus.Remove(sku)) throw new HttpError(402, "not paid");
                Unlock(p, tc);
            }
            return new JsonObject { ["Player"] = PlayerJson(p), ["TradeCenters"] = new JsonArray(CenterJson(p, tc)) };
        }

        void BuyTrades(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            var ms = Mission(p, q);
            string sku = (string)seed["Settings"]["BuyTradeName"];
            if (!p.PaidSkus.Remove(sku)) throw new HttpError(402, "not paid");
            var bundle = seed["Bundles"].AsArray().First(b => (string)b["GooglePlayId"] == sku);
            ms.ExtraTrades += (int)bundle["base"];
        }

        // The one place where purchases are credited.
        void OrderCompleted(PlayerState p, string sku)
        {
            var b = seed["Bundles"].AsArray().FirstOrDefault(x => (string)x["GooglePlayId"] == sku);
            if (b == null)
            {
                if (!Centers().Any(tc => (string)tc["GooglePlayId"] == sku)) throw new HttpError(404, "unknown product");
                p.PaidSkus.Add(sku);
                return;
            }
            int amount = (int)b["base"] + (int)b["bonus"];
            if ((string)b["storeType"] == "Trades") { p.PaidSkus.Add(sku); return; }
            switch ((int)b["type"])
            {
                case 0: p.Capital += amount; break;
                case 1: p.Dc += amount; break;
                case 2: p.Ec += amount; break;
                case 3: p.Fc += amount; break;
                case 4: p.Dc += amount; p.Ec += amount; p.Fc += amount; break;
            }
        }

        JsonArray ArenaTrades(PlayerState p)
        {
            long now = Now();
            // An arena bet runs its time from when it was placed (the game's line shows rates a little behind).
            foreach (var t in p.Arena.Where(t => t.Placed + t.DurationMs <= now).ToList())
            {
                Settle(p, t, t.Start + t.DurationMs, null);
                p.Capital += Payout(t);
                p.Arena.Remove(t);
            }
            return new JsonArray(p.Arena.Select(t => (JsonNode)new JsonObject
            {
                ["Id"] = "arena-" + t.AssetId, ["AssetId"] = t.AssetId, ["Investment"] = (long)t.Investment, ["Seconds"] = t.DurationMs / 1000,
                ["MilisecondsRemaining"] = Math.Max(0, t.Placed + t.DurationMs - now), ["Direction"] = t.Dir,
                ["StartValue"] = t.StartValue, ["EndValue"] = 0, ["Status"] = t.Status
            }).ToArray());
        }

        // ---- contact details ----

        void Contact(PlayerState p, System.Collections.Specialized.NameValueCollection q)
        {
            if (!string.IsNullOrEmpty(q["email"])) p.Email = q["email"];
            if (!string.IsNullOrEmpty(q["name"])) p.Name = q["name"];
            if (!string.IsNullOrEmpty(q["phone"])) p.Phone = q["phone"];
            p.LeftLead = true;
        }

        JsonObject ValidatePhone(string number, string countryCode)
        {
            string digits = new string((number ?? "").Where(char.IsDigit).ToArray()).TrimStart('0');
            string code = string.IsNullOrEmpty(countryCode) ? (string)seed["Country"]["CountryPhoneCode"] : countryCode.TrimStart('+');
            bool valid = digits.Length >= 6 && digits.Length <= 12;
            return new JsonObject { ["valid"] = valid, ["international_format"] = valid ? "+" + code + digits : "" };
        }
    }
}
