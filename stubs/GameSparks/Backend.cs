// Stand-in for the GameSparks backend (the game's server side): runs in process behind GameSparksWebSocket on one player's data from backend.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GameSparks.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameSparks
{
    public static class Backend
    {
        static JObject data;
        static System.Random random;
        static Connection current;

        // Every request and event key the backend received, in order (for tests and the host).
        public static readonly List<string> Received = new List<string>();

        // The live data: read from GAMESPARKS_DATA or stubs/GameSparks/backend.json on first use after each Engine reset.
        public static JObject Data
        {
            get { if (data == null) Load(); return data; }
        }

        static Backend()
        {
            // Each Engine reset drops the loaded data, so the next use reads the file again. Any
            // gems, goods, nicknames or orders changed since are lost, whereas the GameSparks
            // service keeps player data between sessions.
            Engine.Resetting += () => { data = null; current = null; Received.Clear(); };
            Engine.Frame += Tick;
        }

        /// <summary>
        /// The player data comes from a local JSON file and lives only in memory; this class never
        /// writes it back to the file.
        /// </summary>
        static void Load()
        {
            string file = DataFile();
            if (file == null) Debug.Log("GameSparks backend: no data file (stubs/GameSparks/backend.json or GAMESPARKS_DATA)");
            data = file != null ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            // Box drops come from a generator seeded by data.seed, or 1 without it. The same data
            // file therefore gives the same drops on every run, unlike a live service.
            random = new System.Random((int?)data["seed"] ?? 1);
        }

        static string DataFile()
        {
            string env = Environment.GetEnvironmentVariable("GAMESPARKS_DATA");
            if (!string.IsNullOrEmpty(env)) return env;
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string f = Path.Combine(d.FullName, "stubs", "GameSparks", "backend.json");
                    if (File.Exists(f)) return f;
                }
            return null;
        }

        // Ends the player's session (another device logged in): the client gets a SessionTerminatedMessage.
        public static void EndSession()
        {
            // The service sends SessionTerminatedMessage by itself when the player logs in
            // elsewhere; here only a call to EndSession sends it.
            if (current == null) return;
            current.Authenticated = false;
            current.Push(new JObject { ["@class"] = ".SessionTerminatedMessage", ["message"] = "session terminated" });
        }

        // The server clock runs with the frames: the free box countdown (minutes) goes down by each frame's time.
        static void Tick()
        {
            if (data == null || !(data["player"] is JObject p) || p["freeBoxMinute"] == null) return;
            double left = Math.Round((double)p["freeBoxMinute"] - Engine.FrameTime / 60.0, 9);
            p["freeBoxMinute"] = left > 0 ? left : 0;
        }

        internal static Connection Connect(Action<string> toClient, Action drop)
        {
            Connection c = new Connection(toClient, drop);
            current = c;
            c.Push(new JObject { ["@class"] = ".AuthenticatedConnectResponse", ["nonce"] = c.Nonce });
            return c;
        }

        public class Connection
        {
            readonly Action<string> toClient;
            readonly Action drop;
            internal readonly string Nonce = Guid.NewGuid().ToString("N");
            internal bool Connected, Authenticated, Closed;

            internal Connection(Action<string> toClient, Action drop) { this.toClient = toClient; this.drop = drop; }

            internal void Push(JObject msg) { if (!Closed) toClient(msg.ToString(Formatting.None)); }

            internal void Close() { Closed = true; if (current == this) current = null; }

            internal void Receive(string text)
            {
                if (Closed || string.IsNullOrWhiteSpace(text)) return;
                JObject msg = JObject.Parse(text);
                string cls = (string)msg["@class"] ?? "";
                if (cls == ".AuthenticatedConnectRequest")
                {
                    string secret = (string)Data["apiSecret"];
                    if (secret != null && (string)msg["hmac"] == GameSparksUtil.MakeHmac(Nonce, secret))
                    {
                        Connected = true;
                        Push(new JObject { ["@class"] = cls.Replace("Request", "Response"), ["sessionId"] = Guid.NewGuid().ToString("N") });
                    }
                    else
                    {
                        Push(new JObject { ["@class"] = cls.Replace("Request", "Response"), ["error"] = new JObject { ["hmac"] = "INVALID" } });
                        Close();
                        drop();
                    }
                    return;
                }
                if (!Connected) return;
                string key = (string)msg["eventKey"];
                Received.Add(key ?? cls.TrimStart('.'));
                JObject answer;
                try
                {
                    if (cls == ".DeviceAuthenticationRequest" || cls == ".GooglePlayConnectRequest") answer = Authenticate(msg, this);
                    else if (cls == ".LogEventRequest" || cls == ".LogChallengeEventRequest")
                    {
                        if (!Authenticated) throw new Fail("authentication", "NOTAUTHORIZED");
                        answer = new JObject { ["scriptData"] = Event(key, msg) };
                    }
                    else throw new Fail("@class", "UNKNOWN");
                }
                catch (Fail f) { answer = new JObject { ["error"] = f.Error }; }
                answer["@class"] = cls.StartsWith(".Log") ? cls.Replace("Request", "Response") : ".AuthenticationResponse";
                answer["requestId"] = msg["requestId"];
                Push(answer);
            }
        }

        class Fail : Exception
        {
            public readonly JObject Error;
            public Fail(string key, string text) : base(text) { Error = new JObject { [key] = text }; }
        }

        static JToken Section(string name)
        {
            JToken t = Data[name];
            if (t == null || t.Type == JTokenType.Null) throw new Fail("data", "missing '" + name + "'");
            return t;
        }

        static JObject Player { get { return (JObject)Section("player"); } }
        static JObject Goods { get { return Player["goods"] as JObject ?? throw new Fail("data", "missing 'player.goods'"); } }
        static long Num(JToken t) { return t == null || t.Type == JTokenType.Null ? 0 : (long)t; }
        static JArray List(JObject o, string key) { if (!(o[key] is JArray a)) o[key] = a = new JArray(); return a; }
        static JObject Result(JObject result) { return new JObject { ["result"] = result }; }
        static JObject Error(string text) { return Result(new JObject { ["error"] = text }); }

        /// <summary>
        /// No device ID is read: every DeviceAuthenticationRequest logs in the one player from the
        /// data file, while the service finds or creates a player per device.
        /// </summary>
        static JObject Authenticate(JObject msg, Connection c)
        {
            JObject p = Player;
            if ((string)msg["@class"] == ".GooglePlayConnectRequest")
            {
                // Only checks that a code is present; the service would exchange the code with
                // Google, which never happens here.
                if (string.IsNullOrEmpty((string)msg["code"])) throw new Fail("code", "REQUIRED");
                if (!string.IsNullOrEmpty((string)msg["displayName"])) p["displayName"] = msg["displayName"];
            }
            long logins = Num(p["logins"]);
            p["logins"] = logins + 1;
            c.Authenticated = true;
            return new JObject
            {
                ["authToken"] = Guid.NewGuid().ToString("N"),
                ["displayName"] = p["displayName"],
                ["newPlayer"] = logins == 0,
                ["userId"] = p["userId"],
            };
        }

        static JObject Event(string key, JObject msg)
        {
            switch (key)
            {
                case "CheckVersion": return CheckVersion((string)msg["version"]);
                case "checkBalance": return Result(new JObject { ["characters"] = Section("characters").DeepClone(), ["weapons"] = Section("weapons").DeepClone() });
                case "GetUserData": return UserData();
                case "startGame": return StartGame(msg);
                case "gameResult": return GameResult((string)msg["kills"]);
                case "freeBox": case "firstBox": case "lootDrop": return Box(key, Num(msg["amount"]));
                case "eventEnterCoupon": return Coupon((string)msg["couponNo"]);
                case "eventPurchaseItems": return PurchaseItem((string)msg["itemName"]);
                case "setNickName": return NickName((string)msg["nickName"]);
                case "eventPurchasePKG": return PurchasePackage((string)msg["signature"], (string)msg["signData"]);
                default: return Result(new JObject());
            }
        }

        static JObject CheckVersion(string version)
        {
            JObject v = (JObject)Section("version");
            string[] mine = (version ?? "").Split('.'), latest = ((string)v["current"] ?? "").Split('.');
            int cmp = 0;
            for (int i = 0; cmp == 0 && i < Math.Max(mine.Length, latest.Length); i++)
            {
                int.TryParse(i < mine.Length ? mine[i] : "0", out int a);
                int.TryParse(i < latest.Length ? latest[i] : "0", out int b);
                cmp = a.CompareTo(b);
            }
            return Result(new JObject { ["result"] = cmp >= 0, ["url"] = v["url"] });
        }

        static JObject UserData()
        {
            JObject p = Player;
            JObject rotation = (JObject)Section("rotation"), notices = (JObject)Section("notices");
            JObject r = new JObject { ["playerID"] = p["userId"] };
            foreach (string f in new[] { "nickName", "gem", "chaSelected", "weaponSelected1", "weaponSelected2", "weaponSelected3", "weaponSelected4", "bestKill", "totalKill", "grade", "totalFight" })
                r[f] = p[f];
            r["freeBoxMinute"] = ((double)(p["freeBoxMinute"] ?? 0)).ToString(CultureInfo.InvariantCulture);
            r["rotation"] = rotation.DeepClone();
            r["goods"] = Goods.DeepClone();
            r["msg"] = notices.DeepClone();
            return Result(r);
        }

        static JObject StartGame(JObject msg)
        {
            JObject p = Player, goods = Goods, rotation = (JObject)Section("rotation");
            string cha = (string)msg["useCharacter"];
            if (Num(goods[cha ?? ""]) <= 0 && cha != (string)rotation["rotationCha"]) return Error("보유하지 않은 캐릭터입니다.");
            for (int i = 1; i <= 4; i++)
            {
                string w = (string)msg["useWeapon" + i] ?? "none";
                if (w != "none" && Num(goods[w]) <= 0 && w != (string)rotation["rotationWea1"] && w != (string)rotation["rotationWea2"])
                    return Error("보유하지 않은 무기입니다.");
            }
            p["chaSelected"] = cha;
            p["playing"] = true; // a result counts only once a game was started
            for (int i = 1; i <= 4; i++) p["weaponSelected" + i] = (string)msg["useWeapon" + i] ?? "none";
            return Result(new JObject { ["chaSelected"] = cha, ["gem"] = p["gem"] });
        }

        static JObject GameResult(string killText)
        {
            JObject p = Player;
            long perKill = Num(Section("gemsPerKill"));
            if (!int.TryParse(killText, NumberStyles.None, CultureInfo.InvariantCulture, out int kills)) return Error("잘못된 결과입니다.");
            if (p["playing"] == null) return Error("진행 중인 게임이 없습니다.");
            p["gem"] = Num(p["gem"]) + kills * perKill;
            p["bestKill"] = Math.Max(Num(p["bestKill"]), kills);
            p["totalKill"] = Num(p["totalKill"]) + kills;
            p["totalFight"] = Num(p["totalFight"]) + 1;
            p.Remove("playing");   // the result ends the game that startGame began
            return Result(new JObject { ["rewardGem"] = kills * perKill, ["gem"] = p["gem"] });
        }

        // A box gives `amount` random goods (1 to boxes.dropMax each) for its price; the free box also needs its timer run out.
        static JObject Box(string key, long amount)
        {
            JObject p = Player, goods = Goods, boxes = (JObject)Section("boxes");
            if (boxes[key] == null) throw new Fail("data", "missing 'boxes." + key + "'");
            if (amount < 1 || amount > 100) throw new Fail("amount", "INVALID");
            if (key == "freeBox" && (double)(p["freeBoxMinute"] ?? 0) > 0) throw new Fail("freeBox", "아직 시간이 남아 있습니다.");
            long price = Num(boxes[key]), gem = Num(p["gem"]);
            if (gem < price) throw new Fail("gem", "보석 부족합니다.");
            p["gem"] = gem - price;
            List<string> pool = goods.Properties().Select(g => g.Name).ToList();
            int max = (int)Math.Max(1, Num(boxes["dropMax"]));
            JArray drops = new JArray();
            for (int i = 0; i < amount; i++)
            {
                string code = pool[random.Next(pool.Count)];
                int n = random.Next(1, max + 1);
                goods[code] = Num(goods[code]) + n;
                drops.Add(new JObject { ["shortCode"] = code, ["amount"] = n });
            }
            if (key == "freeBox") p["freeBoxMinute"] = Num(Section("freeBoxMinute"));
            JObject sd = Result(new JObject { ["gem"] = p["gem"] });
            sd["lootDrop"] = drops;
            return sd;
        }

        static JObject Coupon(string code)
        {
            JObject p = Player, coupons = (JObject)Section("coupons");
            if (code == null || coupons[code] == null) return Error("존재하지 않는 쿠폰입니다.");
            JArray used = List(p, "usedCoupons");
            if (used.Any(u => (string)u == code)) return Error("이미 사용한 쿠폰입니다.");
            long gems = Num(coupons[code]);
            used.Add(code);
            p["gem"] = Num(p["gem"]) + gems;
            return Result(new JObject { ["success"] = gems.ToString(CultureInfo.InvariantCulture), ["gem"] = p["gem"] });
        }

        static JObject PurchaseItem(string item)
        {
            JObject p = Player, items = (JObject)Section("items");
            if (item == null || items[item] == null) return Error("없는 아이템입니다.");
            long price = Num(items[item]), gem = Num(p["gem"]);
            if (gem < price) return Error("보석이 부족 합니다.");
            p["gem"] = gem - price;
            return Result(new JObject { ["item"] = item, ["user"] = new JObject { ["gem"] = p["gem"] } });
        }

        static JObject NickName(string name)
        {
            JObject p = Player;
            JArray taken = (JArray)Section("nicknames");
            if (string.IsNullOrWhiteSpace(name) || taken.Any(t => string.Equals((string)t, name, StringComparison.OrdinalIgnoreCase)))
                return Result(new JObject { ["status"] = 0 });
            string old = (string)p["nickName"];
            JToken mine = taken.FirstOrDefault(t => (string)t == old);
            if (mine != null) mine.Remove();
            taken.Add(name);
            p["nickName"] = name;
            return Result(new JObject { ["status"] = 1, ["nickName"] = name });
        }

        // Accepts a store receipt when signature == Base64(HMAC-SHA256(signData, storeKey)); each order counts once.
        static JObject PurchasePackage(string signature, string signData)
        {
            JObject p = Player, goods = Goods, packages = (JObject)Section("packages");
            string key = (string)Section("storeKey");
            // Google Play signs receipts with RSA, checked against the app's public key; this stub
            // instead expects an HMAC keyed with storeKey, so only receipts made for it pass.
            if (signature == null || signData == null || signature != GameSparksUtil.MakeHmac(signData, key)) throw new Fail("signature", "INVALID");
            JObject receipt;
            try { receipt = JObject.Parse(signData); } catch (JsonException) { throw new Fail("signData", "INVALID"); }
            string product = (string)receipt["productId"], order = (string)receipt["orderId"] ?? signData;
            if (product == null || !(packages[product] is JObject pkg)) throw new Fail("productId", "UNKNOWN");
            JArray orders = List(p, "orders");
            if (orders.Any(o => (string)o == order)) throw new Fail("orderId", "ALREADY_USED");
            orders.Add(order);
            foreach (JProperty g in pkg.Properties())
                if (g.Name == "gem") p["gem"] = Num(p["gem"]) + Num(g.Value);
                else goods[g.Name] = Num(goods[g.Name]) + Num(g.Value);
            return Result(new JObject { ["productId"] = product, ["gem"] = p["gem"], ["goods"] = pkg.DeepClone() });
        }
    }
}
