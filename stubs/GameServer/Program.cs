// Stand-in for the game server, which cannot be had: a plain console program on loopback only
// (127.0.0.1) that lets the client run. It is no rebuild of the real server.
//
// It speaks the wire format of the client's own network manager (Zenbeto.Network.Manager): one
// JSON packet to a line, UTF-8. Each request is answered with its response packet (type id + 1,
// errorcode 0 unless refused, context echoed). The answer's fields start at the defaults of the client's packet
// schema resource (src/Resources/PacketSchema.json, copied beside this program) and are filled
// from one small in-memory account, then from the request, then from what the request changed
// (a registered nickname and nation, a car bought, sold, upgraded or selected, a character, an item equipped, upgraded or sold, a message read
// or taken, a main mission's reward, a friend's reward tier claimed, a stored data tag, a stage run started or ended,
// a gacha draw of the season asked for, a coupon used, a crew's notice, intro or end); GM settings answer by tag.
// The login's answer is followed by the day's attendance event.
//
// Usage: dotnet GameServer.dll <port> [nickname] [account json]
//   port 0 takes a free port. The first line written is "listening 127.0.0.1:<port>".
//   With a nickname the account starts registered under it, else without one.
//   An account json is merged into the account (its lists replace the account's: cars, items, ...).
// Lines on standard input:
//   push <PacketName> [json]   sends a packet nobody asked for (NotifyEventRes, ...) to every client
//                              (a NotifyEventRes of a daily mission's progress also sets it in the account)
//   drop                       closes every client connection
//   quit                       ends the program
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

static class Program
{
    static readonly Dictionary<long, JObject> byType = new Dictionary<long, JObject>();
    static readonly Dictionary<string, JObject> byName = new Dictionary<string, JObject>();
    static readonly List<TcpClient> clients = new List<TcpClient>();
    static readonly object gate = new object();
    static JObject account;
    static long nextGid = 1000;
    static JArray players;
    static JObject pushed;      // a packet that follows the answer (the attendance event after the login's)

    static JObject Player(long no, string nickname, long level)
    {
        return new JObject { ["UserNo"] = no, ["nickname"] = nickname, ["charid"] = "Miki", ["charlevel"] = level, ["car"] = "vivace", ["cargid"] = no * 100, ["carlevel"] = 1L };
    }

    // A count of recommended (or Facebook-invited) players and its five reward tiers (state 1: claimed), the
    // first `claimed` of them claimed; a tier gives as much cash as ten times its count.
    static JObject Tiers(long cnt, long claimed)
    {
        return new JObject { ["cnt"] = cnt, ["rewarded"] = new JArray(new[] { 1L, 3L, 5L, 10L, 20L }.Select((n, i) =>
            new JObject { ["id_cnt"] = n, ["state"] = i < claimed ? 1L : 0L, ["rewardstr"] = "{\"cash\":" + n * 10 + "}" })) };
    }

    // Claims a reached, unclaimed tier of the counts under `key`: its reward arrives by mail.
    static JObject Claim(string key, JToken idCnt)
    {
        JObject counts = (JObject)account[key];
        JObject tier = counts["rewarded"].Children<JObject>().FirstOrDefault(t => JToken.DeepEquals(t["id_cnt"], idCnt));
        if (tier == null || (long)tier["state"] == 1 || (long)counts["cnt"] < (long)tier["id_cnt"]) return null;
        tier["state"] = 1L;
        Add("msg", new JObject { ["gid"] = ++nextGid, ["msgtype"] = 1L, ["sendername"] = key, ["msgtext"] = key + " reward", ["itemparam"] = tier["rewardstr"] });
        return new JObject { ["reward"] = tier["rewardstr"] };
    }

    static JObject Friend(long no, long state)
    {
        JObject p = players.Children<JObject>().First(e => (long)e["UserNo"] == no);
        var f = (JObject)p.DeepClone();
        f["FriendUserNo"] = no;
        f["state"] = state;
        return f;
    }

    static void Main(string[] args)
    {
        foreach (JObject p in JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PacketSchema.json"))))
        {
            byType[(long)p["type"]] = p;
            byName[(string)p["name"]] = p;
        }

        // Who the player is, what UserInfoRes.info tells (stamina at the lobby gauge's maximum, 5), and the lists that the List*Res answers carry.
        account = new JObject {
            ["userid"] = "user1", ["sessionid"] = 1001L, ["UserNo"] = 1001L,
            ["nickname"] = args.Length > 1 ? args[1] : "", ["nation"] = "TW",
            ["info"] = new JObject { ["gold"] = 10000L, ["diamond"] = 100L, ["stamina"] = 5L, ["friendpoint"] = 100L, ["curcar"] = 0L, ["curcharacter"] = "", ["nation"] = "TW" },
            ["car"] = new JArray(), ["character"] = new JArray(), ["item"] = new JArray(),
            ["msg"] = new JArray(new JObject { ["gid"] = 1L, ["msgtype"] = 1L, ["sendername"] = "GM", ["msgtext"] = "Welcome", ["itemparam"] = "{\"mito\":100}" },
                new JObject { ["gid"] = 2L, ["msgtype"] = 1L, ["senderuserno"] = 11L, ["sendername"] = "Alice", ["senderchar"] = "Miki", ["itemparam"] = "{\"cash\":30}" }),
            // No crew yet (guildid 0); the crews a search finds.
            ["guild"] = new JObject { ["guildid"] = 0L }, ["guildmember"] = new JObject { ["UserNo"] = 1001L, ["state"] = 0L },
            ["guilds"] = new JArray(new JObject { ["guildid"] = 11L, ["guildname"] = "Drifters", ["level"] = 3L, ["membercount"] = 12L, ["nation"] = "TW" },
                new JObject { ["guildid"] = 12L, ["guildname"] = "Nightrun", ["level"] = 1L, ["membercount"] = 4L, ["nation"] = "TW" }),
            // The rows of the server's RankingRes (its total and ranktype echo the request), each player on a car.
            ["ranking"] = new JArray(new JObject { ["rank"] = 1L, ["UserNo"] = 21L, ["score"] = 90000L, ["nickname"] = "Ace", ["charid"] = "Miki", ["charlevel"] = 9L, ["nation"] = "TW", ["car"] = "vivace", ["cargid"] = 2100L, ["carlevel"] = 3L },
                new JObject { ["rank"] = 2L, ["UserNo"] = 22L, ["score"] = 70000L, ["nickname"] = "Blaze", ["charid"] = "Jina", ["charlevel"] = 7L, ["nation"] = "TW", ["car"] = "vivace", ["cargid"] = 2200L, ["carlevel"] = 2L }),
            // Missions: the main ones (a cleared one whose reward waits, one under way) and today's daily ones.
            ["mainmission"] = new JArray(
                new JObject { ["missionid"] = "mis_getcar", ["curvalue"] = 1L, ["endvalue"] = 1L, ["rewarded"] = 0L, ["rewardmito"] = 1000L, ["rewardcash"] = 0L },
                new JObject { ["missionid"] = "mis_combo", ["curvalue"] = 4L, ["endvalue"] = 10L, ["rewarded"] = 0L, ["rewardmito"] = 2000L, ["rewardcash"] = 0L }),
            ["dailymission"] = new JArray(
                new JObject { ["dayid"] = 1L, ["missionid"] = "mis_daily_distance_001", ["curvalue"] = 1200L, ["endvalue"] = 5000L },
                new JObject { ["dayid"] = 1L, ["missionid"] = "mis_daily_play_001", ["curvalue"] = 1L, ["endvalue"] = 3L }),
            // GM settings by tag: the attendance streak's rewards of days 1-7.
            ["gmsetting"] = new JObject {
                ["attendance_streak_1_reward"] = "mito:1000", ["attendance_streak_2_reward"] = "stamina:5",
                ["attendance_streak_3_reward"] = "mito:2000", ["attendance_streak_4_reward"] = "cash:10",
                ["attendance_streak_5_reward"] = "mito:3000", ["attendance_streak_6_reward"] = "stamina:10",
                ["attendance_streak_7_reward"] = "cash:50",
                // the rank rewards: of the first place, the second and the top 5 per cent, and the first crew's
                ["rank_reward_fix_1"] = "{\"id\":\"falcon\",\"stack\":1}", ["rank_reward_fix_2"] = "cash:100",
                ["rank_reward_ratio_under_5"] = "{\"id\":\"I_cs_turbo\",\"stack\":3}", ["rank_reward_guildbattle_fix_1"] = "mito:30000",
                // the store's licence key and product list; no first-purchase event
                ["google_license_key"] = "stand-in-licence-key", ["google_product_list"] = "cash_01 cash_02",
                ["event_charge_firsttime"] = "0" },
            // Three players recommended by the player (the first tier claimed); none invited through Facebook.
            ["recommend"] = Tiers(3, 1), ["invite"] = Tiers(0, 0),
            ["data"] = new JObject(),                                             // the player's stored values by data tag
            ["coupon"] = new JObject { ["SPRING26"] = "{\"cash\":20}", ["WELCOME"] = "{\"mito\":5000}" },  // the coupon codes and their gifts ("" once used)
            // The notice pages of NoticePageRes: one event notice.
            ["noticearray"] = new JArray(new JObject { ["title"] = "Winter event", ["text"] = "Double rewards", ["noticetype"] = 1L }),
        };
        // The PvP ranking: the same players, in the order of their PvP score.
        account["pvpranking"] = new JArray(account["ranking"].Reverse().Select((r, i) => { var row = (JObject)r.DeepClone(); row["rank"] = i + 1L; row["score"] = 40L - 10L * i; return row; }));
        // The car gacha: its prices, the current season (running since a day ago, for a day more) and the next.
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), day = 86400000L;
        account["pricecash"] = 30L;
        account["pricecash10"] = 270L;
        account["seasons"] = new JArray(Season(1, now - day, now + day), Season(2, now + day, now + 8 * day));
        // The attendance streak: the second day of it was yesterday.
        account["attendance"] = new JObject { ["streak"] = 2L, ["day"] = Day(-1) };
        // The account's first messages were sent as the server started.
        foreach (JObject msg in account["msg"]) msg["cdate"] = now;
        // Other players, and the friend list: two friends (state 1), a sent request (2), a received one (3).
        players = new JArray(
            Player(11, "Alice", 12), Player(12, "Bob", 7), Player(13, "Carol", 5), Player(14, "Dave", 9), Player(15, "Erin", 3), Player(16, "Frank", 6));
        account["friend"] = new JArray(Friend(11, 1), Friend(12, 1), Friend(13, 2), Friend(14, 3));
        if (args.Length > 2)
            account.Merge(JObject.Parse(args[2]), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });

        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("listening 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        new Thread(() => {
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                lock (gate) clients.Add(c);
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 3);
            if (words[0] == "quit")
                return;
            if (words[0] == "drop")
            {
                lock (gate) { foreach (TcpClient c in clients) c.Close(); clients.Clear(); }
                Console.WriteLine("dropped");
            }
            else if (words[0] == "push" && words.Length > 1 && byName.ContainsKey(words[1]))
            {
                JObject res = Packet(words[1], words.Length > 2 ? JObject.Parse(words[2]) : new JObject());
                if (words[1] == "NotifyEventRes" && (long)res["eventtype"] == 1)     // a daily mission's progress, kept for the next list
                    lock (gate) { JObject daily = Find("dailymission", "missionid", res["sparam"]); if (daily != null) daily["curvalue"] = res["nparam"]; }
                lock (gate) foreach (TcpClient c in clients.ToList()) Send(c, res);
                Console.WriteLine("pushed " + words[1]);
            }
            else if (words[0].Length > 0)
                Console.WriteLine("unknown command: " + line);
        }
        Thread.Sleep(Timeout.Infinite); // standard input closed: go on serving
    }

    static void Serve(TcpClient c)
    {
        try
        {
            var reader = new StreamReader(c.GetStream(), new UTF8Encoding(false));
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0) continue;
                lock (gate)
                {
                    JObject res = Answer(JObject.Parse(line));
                    if (res != null) Send(c, res);
                    if (pushed != null) Send(c, pushed);
                    pushed = null;
                }
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException) { }
        lock (gate) clients.Remove(c);
        c.Close();
    }

    static void Send(TcpClient c, JObject packet)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(packet.ToString(Formatting.None) + "\n");
        try { c.GetStream().Write(bytes, 0, bytes.Length); }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException) { }
    }

    static JObject Answer(JObject req)
    {
        long type = (long)req["type"];
        if (!byType.TryGetValue(type, out JObject reqPacket) || !byType.TryGetValue(type + 1, out JObject resPacket))
        {
            Console.WriteLine("no answer for packet type " + type);
            return null;
        }
        account["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();     // the server's clock (UserInfoRes.time, seconds since 1970)
        JObject changed = Apply((string)reqPacket["name"], req);
        JToken schema = resPacket["schema"];
        var res = (JObject)Default(schema);
        Fill(res, schema, account);
        Fill(res, schema, req);
        if (changed != null)
            Fill(res, schema, changed);
        res["type"] = type + 1;
        res["errorcode"] = changed?["errorcode"] ?? 0L;
        res["context"] = req["context"] ?? 0L;
        Console.WriteLine(reqPacket["name"] + " -> " + resPacket["name"]);
        return res;
    }

    // A packet nobody asked for: its schema's defaults, filled from fields.
    static JObject Packet(string name, JObject fields)
    {
        JObject packet = byName[name], res = (JObject)Default(packet["schema"]);
        Fill(res, packet["schema"], fields);
        res["type"] = packet["type"];
        return res;
    }

    // What a request changes in the account; returns what the answer is about, if anything.
    static JObject Apply(string name, JObject req)
    {
        switch (name)
        {
            case "FenveviaLoginReq":
                // The day's attendance: the streak goes on from yesterday (else starts again), its
                // attendance_streak_N_reward ("mito:1000") comes by mail; the login's answer is followed by the
                // attendance event with the streak (the seventh day as 0, as AttendUIManager counts it) and,
                // on the day's first login, the reward (empty once given).
                JObject attend = (JObject)account["attendance"];
                string given = "";
                if ((long)attend["day"] != Day(0))
                {
                    attend["streak"] = (long)attend["day"] == Day(-1) ? (long)attend["streak"] % 7 + 1 : 1L;
                    attend["day"] = Day(0);
                    given = (string)account["gmsetting"]["attendance_streak_" + attend["streak"] + "_reward"];
                    Add("msg", new JObject { ["gid"] = ++nextGid, ["msgtype"] = 1L, ["msgtext"] = "attendancestreak",
                        ["itemparam"] = new JObject { [given.Split(':')[0]] = long.Parse(given.Split(':')[1]) }.ToString(Formatting.None) });
                }
                pushed = Packet("NotifyEventRes", new JObject { ["eventtype"] = 4L, ["nparam"] = (long)attend["streak"] % 7, ["sparam"] = given });
                return null;
            case "RegisterReq":
            case "FenveviaRegisterNicknameReq":
                // Refused when empty (RegisterFailNickname, 2) or another player's (NicknameAlreadyInUse, 46); the nation chosen is kept.
                if ((string)req["nickname"] == "") return new JObject { ["errorcode"] = 2L };
                if (players.Children<JObject>().Any(e => JToken.DeepEquals(e["nickname"], req["nickname"]))) return new JObject { ["errorcode"] = 46L };
                account["nickname"] = req["nickname"];
                if ((string)req["nation"] != "") account["nation"] = account["info"]["nation"] = req["nation"];
                return null;
            case "BuyCarReq":        // charged its price_mito, else its price_cash; the first free car costs nothing
                Dictionary<string, string> model = Row("UserCarList", "id", (string)req["id"]);
                if (model["firstfree"] != "1" || ((JArray)account["car"]).Count > 0)
                    Charge(long.Parse(model["price_mito"]), long.Parse(model["price_mito"]) == 0 ? long.Parse(model["price_cash"]) : 0);
                return Add("car", new JObject { ["gid"] = ++nextGid, ["id"] = req["id"], ["level"] = 1L });
            case "ResellCarReq":     // gives the resell mito of the car's level; its parts come off
                JObject sold = Find("car", "gid", req["gid"]);
                if (sold == null) return null;
                long resell = long.Parse(CarLevel(sold)["resell"]);
                Charge(-resell, 0);
                Unequip(sold["gid"]);
                sold.Remove();
                return new JObject { ["mito"] = resell, ["cardel"] = sold };
            case "UpgradeCarReq":    // the base car goes up a level for the price of its level; the material car goes
                JObject target = Find("car", "gid", req["targetgid"]), material = Find("car", "gid", req["materialgid"]);
                if (target == null || material == null) return null;
                long price = long.Parse(CarLevel(target)["price"]);
                Charge(price, 0);
                Unequip(material["gid"]);
                material.Remove();
                target["level"] = (long)target["level"] + 1;
                return new JObject { ["success"] = 1L, ["gid"] = target["gid"], ["id"] = target["id"], ["level"] = target["level"], ["price"] = price };
            case "UpgradeItemReq":   // the base part goes up one grade for its PartsUpgradeStat price; the material goes, an additive loses one
                JObject part = Find("item", "gid", req["targetgid"]);
                if (part == null) return null;
                price = long.Parse(Table("PartsUpgradeStat").First(r => r["id"] == (string)part["id"] && r["upgrade"] == ((long?)part["upgrade"] ?? 0).ToString())["price"]);
                Charge(price, 0);
                Find("item", "gid", req["materialgid"])?.Remove();
                JObject additive = Find("item", "gid", req["additivegid"]);
                if (additive != null && (long)(additive["stack"] = (long)additive["stack"] - 1) <= 0) additive.Remove();
                part["upgrade"] = ((long?)part["upgrade"] ?? 0) + 1;
                return new JObject { ["success"] = 1L, ["gid"] = part["gid"], ["id"] = part["id"], ["upgrade"] = part["upgrade"], ["price"] = price };
            case "ResellItemReq":    // the stack sold gives its Item sell price each
                JObject kept = Find("item", "gid", req["gid"]);
                if (kept == null) return null;
                long count = Math.Min((long)req["stack"], (long)kept["stack"]);
                Charge(-count * long.Parse(Row("Item", "id", (string)kept["id"])["sell"]), 0);
                kept["stack"] = (long)kept["stack"] - count;
                if ((long)kept["stack"] <= 0) kept.Remove();
                return new JObject { ["itemdel"] = kept };
            case "SelectCarReq":
                account["info"]["curcar"] = req["gid"];
                return Find("car", "gid", req["gid"]);
            case "BuyCharacterReq":  // charged its price_cash; the first free character costs nothing
                Dictionary<string, string> driver = Row("UserCharacterList", "id", (string)req["id"]);
                if (driver["firstfree"] != "1" || ((JArray)account["character"]).Count > 0)
                    Charge(0, long.Parse(driver["price_cash"]));
                return Add("character", new JObject { ["id"] = req["id"], ["level"] = 1L, ["exp"] = 0L });
            case "SelectCharacterReq":
                account["info"]["curcharacter"] = req["id"];
                return Find("character", "id", req["id"]);
            case "EquipItemReq":
                JObject item = Find("item", "gid", req["gid"]);
                if (item == null) return null;
                item["cargid"] = req["cargid"];
                item["carslot"] = req["carslot"];
                return new JObject { ["item"] = new JArray(item) };
            case "CreateGuildReq":   // the player's own crew, as its master (state 5); refused when empty (RegisterFail, 1) or another crew's (GuildnameAlreadyInUse, 59)
                if ((string)req["guildname"] == "") return new JObject { ["errorcode"] = 1L };
                if (Find("guilds", "guildname", req["guildname"]) != null) return new JObject { ["errorcode"] = 59L };
                account["guild"] = new JObject { ["guildid"] = ++nextGid, ["guildname"] = req["guildname"], ["introduce"] = req["introduce"], ["level"] = 1L, ["membercount"] = 1L, ["nation"] = account["nation"] };
                account["guildmember"]["guildid"] = nextGid;
                account["guildmember"]["state"] = 5L;
                account["guildmember"]["nickname"] = account["nickname"];
                account["guildmember"]["charid"] = "Miki";
                return null;
            case "ListGuildMemberReq":   // the crew's members: the player and, in its own crew, an applicant
                if (account["applicant"] == null)
                    account["applicant"] = new JObject { ["UserNo"] = 31L, ["guildid"] = account["guild"]["guildid"], ["state"] = 2L, ["nickname"] = "Rookie", ["charid"] = "Jina", ["charlevel"] = 3L, ["car"] = "vivace", ["cargid"] = 3100L, ["carlevel"] = 1L };
                return new JObject { ["guildmembers"] = (long)account["guild"]["guildid"] == 0 ? new JArray()
                    : (long)account["guildmember"]["state"] == 5 ? new JArray(account["guildmember"], account["applicant"]) : new JArray(account["guildmember"]) };
            case "GrantGuildMemberPositionReq":   // the member's new grade, echoed
                if (account["applicant"] != null && JToken.DeepEquals(account["applicant"]["UserNo"], req["memberuserno"]))
                    account["applicant"]["state"] = req["position"];
                return new JObject { ["guildmember"] = new JObject { ["UserNo"] = req["memberuserno"], ["state"] = req["position"] } };
            case "FindGuildByNameReq":   // the crews whose name holds the one asked for (is it, when exact)
                return new JObject { ["guilds"] = new JArray(account["guilds"].Where(g => (long)req["exact"] != 0 ? (string)g["guildname"] == (string)req["guildname"]
                    : ((string)g["guildname"]).Contains((string)req["guildname"], StringComparison.OrdinalIgnoreCase))) };
            case "GeneralCmdReq":    // the crew's commands: "/guild destroy", "/guild notice <text>", "/guild intro <text>"
                string[] cmd = ((string)req["cmd"]).Split(' ', 3);
                if (cmd[0] != "/guild" || cmd.Length < 2) return null;
                if (cmd[1] == "destroy") { account["guild"] = new JObject { ["guildid"] = 0L }; account["guildmember"]["guildid"] = 0L; account["guildmember"]["state"] = 0L; }
                else if (cmd.Length > 2) account["guild"][cmd[1] == "intro" ? "introduce" : "notice"] = cmd[2];
                return null;
            case "ApplyGuildReq":    // an applicant (state 2), or gone (0) on leave
                JObject guild = Find("guilds", "guildid", req["guildid"]) ?? (JObject)account["guild"];
                bool leave = (long)req["leave"] != 0;
                account["guild"] = leave ? new JObject { ["guildid"] = 0L } : guild;
                account["guildmember"]["guildid"] = leave ? 0L : guild["guildid"];
                account["guildmember"]["state"] = leave ? 0L : 2L;
                return null;
            case "GetGuildBattleSlotStateReq":   // in a crew: today's battle against Nightrun, its slots
                if ((long)account["guildmember"]["state"] <= 2) return null;
                if (account["slots"] == null)
                    account["slots"] = new JArray(Enumerable.Range(0, 5).Select(i => new JObject { ["dayid"] = Day(0), ["guildid"] = account["guild"]["guildid"], ["slot"] = (long)i, ["mode"] = 1L }));
                return new JObject { ["state"] = Battle(0, 0L), ["guild1"] = account["slots"],
                    ["guild2"] = new JArray(Enumerable.Range(0, 5).Select(i => new JObject { ["dayid"] = Day(0), ["guildid"] = 12L, ["slot"] = (long)i, ["mode"] = 1L })) };
            case "GetGuildBattleHistoryReq":   // in a crew: yesterday's battle, which it won
                return (long)account["guildmember"]["state"] <= 2 ? null : new JObject { ["history"] = new JArray(Battle(-1, 1L)) };
            case "SetGuildBattleTypeReq":
                account["guild"]["battletype"] = req["battletype"];
                return null;
            case "EnterGuildBattleSlotReq":   // the slot is the player's
            case "EndGuildBattleSlotReq":     // its result, a win, and 500 mito in the box (on the account)
                JObject slot = account["slots"] == null ? null : Find("slots", "slot", req["slot"]);
                if (slot == null) return new JObject { ["errorcode"] = 1L };
                slot["UserNo"] = account["UserNo"]; slot["nickname"] = account["nickname"]; slot["charid"] = "Miki"; slot["charlevel"] = 1L;
                slot["startdate"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                if (name == "EnterGuildBattleSlotReq") return new JObject { ["slotstate"] = slot };
                slot["resultpoint"] = req["resultpoint"]; slot["winner"] = 1L; slot["getpoint"] = 10L;
                Charge(-500L, 0);
                return new JObject { ["slotstate"] = slot, ["boxreward"] = new JArray(new JObject { ["id"] = "mito", ["type"] = "mito", ["count"] = 500L }) };
            case "PvpGetPlayersReq":   // the room: the player and two of the ranked players, on cars of the vehicle table
                return new JObject { ["players"] = new JArray(
                    new JObject { ["UserNo"] = account["UserNo"], ["nickname"] = account["nickname"], ["charid"] = "Miki", ["charlevel"] = 1L, ["carid"] = "vivace", ["carlevel"] = 1L },
                    new JObject { ["UserNo"] = 21L, ["nickname"] = "Ace", ["charid"] = "Miki", ["charlevel"] = 9L, ["carid"] = "vivace", ["carlevel"] = 3L, ["rank"] = 1L },
                    new JObject { ["UserNo"] = 22L, ["nickname"] = "Blaze", ["charid"] = "Jina", ["charlevel"] = 7L, ["carid"] = "vivace", ["carlevel"] = 2L, ["rank"] = 2L }) };
            case "PvpEndReq":   // 300 mito for the race
                Charge(-300L, 0);
                return new JObject { ["reward"] = new JArray(new JObject { ["rewardtype"] = 3L, ["rewardvalue"] = 300L }) };
            case "BuyFriendPointItemReq":
                // The gift box costs 100 friend points (else NotEnoughFriendPoint, 6) and gives 1000 mito.
                if ((long)account["info"]["friendpoint"] < 100) return new JObject { ["errorcode"] = 6L };
                account["info"]["friendpoint"] = (long)account["info"]["friendpoint"] - 100L;
                Charge(-1000L, 0);
                return new JObject { ["item"] = new JArray(new JObject { ["rewardstr"] = "{\"rewardtype\":3,\"mito\":1000}" }) };
            case "UsePromotionCodeReq":
                // A code of the account's list, once (else NotExistPromotionCode, 55, or AlreadyUsedPromotionCode, 56): its gift by mail.
                string code = (string)req["promotioncode"], gift = (string)account["coupon"][code];
                if (gift == null) return new JObject { ["errorcode"] = 55L };
                if (gift == "") return new JObject { ["errorcode"] = 56L };
                account["coupon"][code] = "";
                Add("msg", new JObject { ["gid"] = ++nextGid, ["msgtype"] = 1L, ["sendername"] = "GM", ["msgtext"] = "Coupon " + code, ["itemparam"] = gift });
                return new JObject { ["msgstr"] = "Coupon " + code + " accepted." };
            case "BuyShopItemReq":
                return BuyShopItem(req);
            case "GachaCarReq":
                return Gacha((long)req["gachatype"], req["season_id"]);
            case "FindNicknameReq":
                // "" lists the other players but the player's friends and requests; a nickname finds that one player, or no one.
                return new JObject { ["user"] = new JArray(players.Children<JObject>().Where(e => (string)req["nickname"] == "" ? Find("friend", "FriendUserNo", e["UserNo"]) == null
                    : (string)e["nickname"] == (string)req["nickname"])) };
            case "AddFriendReq":
                if (!players.Children<JObject>().Any(e => JToken.DeepEquals(e["UserNo"], req["userno"]))) return null;
                return new JObject { ["friend"] = Add("friend", Friend((long)req["userno"], 2)) };
            case "ModifyFriendReq":
                // 3 accepts a received request; 4 and 5 drop the entry.
                JObject entry = Find("friend", "FriendUserNo", req["userno"]);
                if (entry == null) return null;
                if ((long)req["operation"] == 3) entry["state"] = 1L;
                else entry.Remove();
                return new JObject { ["friend"] = entry };
            case "UserInfo2Req":    // another player's card (a ranked one's or the crew's applicant's too), or the player's own; none of their items
                return new JObject { ["info"] = players.Children<JObject>().Concat(account["ranking"].Children<JObject>()).Append(account["applicant"] as JObject).FirstOrDefault(e => e != null && JToken.DeepEquals(e["UserNo"], req["infouserno"]))
                    ?? (JToken.DeepEquals(account["UserNo"], req["infouserno"]) ? new JObject { ["UserNo"] = account["UserNo"], ["nickname"] = account["nickname"] } : null), ["item"] = new JArray() };
            case "RankingReq":   // the crews' (ranktype 7: a crew in the user fields, UserNo its id, nickname its name, charlevel
                                 // its level) lists the crews; the friends' (total 0) the friends; the server's the ranked players,
                                 // by their PvP score for ranktype 6
                if ((long)req["ranktype"] == 7)
                    return new JObject { ["ranking"] = new JArray(account["guilds"].Select((g, i) => new JObject { ["rank"] = i + 1L, ["UserNo"] = g["guildid"], ["nickname"] = g["guildname"], ["charlevel"] = g["level"], ["nation"] = g["nation"] })) };
                if ((long)req["total"] != 0)
                    return (long)req["ranktype"] == 6 ? new JObject { ["ranking"] = account["pvpranking"] } : null;
                return new JObject { ["ranking"] = new JArray(account["friend"].Where(f => (long)f["state"] == 1)
                    .Select((f, i) => { var row = (JObject)f.DeepClone(); row["rank"] = i + 1L; return row; })) };
            case "RecommendedCountReq":
                return (JObject)account["recommend"];
            case "FacebookInviteCountReq":
                return (JObject)account["invite"];
            case "GetRecommendedRewardReq":
                return Claim("recommend", req["id_cnt"]);
            case "GetFacebookInviteRewardReq":
                return Claim("invite", req["id_cnt"]);
            case "ListMainMissionReq":
                return new JObject { ["missions"] = account["mainmission"] };
            case "ListDailyMissionReq":
                return new JObject { ["missions"] = account["dailymission"] };
            case "RewardMainMissionReq":
                // Given once, for a cleared mission: else NotExistAchieve (43), NotCompletedMission (44), AlreadyGotRewardMission (45).
                JObject mission = Find("mainmission", "missionid", req["missionid"]);
                if (mission == null) return new JObject { ["errorcode"] = 43L };
                if ((long)mission["curvalue"] < (long)mission["endvalue"]) return new JObject { ["errorcode"] = 44L };
                if ((long)mission["rewarded"] != 0) return new JObject { ["errorcode"] = 45L };
                mission["rewarded"] = 1L;
                Charge(-(long)mission["rewardmito"], -(long)mission["rewardcash"]);   // on the account, as later UserInfoRes answers tell
                return mission;
            case "GetGMSettingReq":
                return new JObject { ["value"] = (string)account["gmsetting"][(string)req["tag"]] ?? "", ["valuelist"] = new JArray(((string)req["tag"]).Split(',').Where(t => account["gmsetting"][t] != null)
                    .Select(t => new JObject { ["tag2"] = t, ["value2"] = account["gmsetting"][t] })) };
            case "GetDataReq":
                return new JObject { ["datavalue"] = account["data"][(string)req["datatag"]] ?? "" };
            case "SetDataReq":
                account["data"][(string)req["datatag"]] = req["datavalue"];
                return null;
            // The stages: every row of the StageList table, its state (0 none, 1 played, 2 cleared) and best run.
            case "ListStageReq":
                return new JObject { ["stage"] = Stages() };
            case "StageRankingReq":   // the player's best on each stage asked for, ranked first
                return new JObject { ["stages"] = new JArray(req["stageid"].Select(id => Stage((string)id)).Where(e => e != null).Select(e =>
                    new JObject { ["stageid"] = e["id"], ["myscore"] = e["best"], ["mydistance"] = e["bestdistance"], ["myrank"] = 1L })) };
            case "ListEventStageReq":   // the EventStageList rows, each with its gift: the first item of its reward1 box
                return new JObject { ["stage"] = new JArray(Table("EventStageList").Select(r => new JObject { ["id"] = r["id"], ["nation_id"] = r["nation_id"],
                    ["stamina"] = long.Parse(r["stamina"]), ["quest_id"] = r["quest_id"], ["req_clear_id"] = r["req_clear_id"],
                    ["itemparam"] = Table("RandomBox").Where(b => b["id"] == r["reward1"]).Select(b => new JObject { ["id"] = b["item_id"], ["stack"] = long.Parse(b["item_count"]) }.ToString(Formatting.None)).First() })) };
            case "StartStageReq":
                return StartStage(req);
            case "EndStageReq":
                return EndStage(req);
            case "ModifyMessageboxReq":
                JObject msg = Find("msg", "gid", req["gid"]);
                if (msg != null) msg["msgstate"] = req["msgstate"];
                // Taking a message gives its gift: the amounts of its itemparam (Gift JSON); it is gone from the box.
                if (msg != null && (long)req["msgstate"] == 0)
                {
                    msg.Remove();
                    if (msg["itemparam"] != null)
                    {
                        var taken = (JObject)msg.DeepClone();
                        taken.Merge(JObject.Parse((string)msg["itemparam"]));
                        Charge(-((long?)taken["mito"] ?? 0L), -((long?)taken["cash"] ?? 0L));
                        account["info"]["stamina"] = (long)account["info"]["stamina"] + ((long?)taken["stamina"] ?? 0L);
                        return taken;
                    }
                }
                return msg;
        }
        return null;
    }

    // The Shop table: a purchase is charged its price_cash/price_mito (refused when the account holds
    // less: NotEnoughMito, 3, NotEnoughCash, 5); a mito pack adds its mito, the stamina good its stamina
    // (counted in the day's stamina purchases), an Expand good to the capacity field that UserInfoRes
    // carries, a good bought for a car's slot (decoration) goes onto that car with its option value in
    // the place of the one that the slot held (gone, in itemdel), any other good goes into the item
    // list (stacked on an item of the same id).
    static JObject BuyShopItem(JObject req)
    {
        Dictionary<string, string> row = Row("Shop", "id", (string)req["shopid"]);
        if (row == null) return null;
        Func<string, string> cell = name => row[name];
        JObject info = (JObject)account["info"];
        if ((long)info["gold"] < long.Parse(cell("price_mito"))) return new JObject { ["errorcode"] = 3L };
        if ((long)info["diamond"] < long.Parse(cell("price_cash"))) return new JObject { ["errorcode"] = 5L };
        Charge(long.Parse(cell("price_mito")), long.Parse(cell("price_cash")));
        long count = long.Parse(cell("item_count"));
        if (cell("shop_type") == "mito")
        {
            Charge(-count, 0);
            return new JObject { ["item"] = new JArray(new JObject { ["gid"] = ++nextGid, ["id"] = req["shopid"], ["stack"] = count }) };
        }
        string field = new Dictionary<string, string> { ["I_stamina"] = "stamina", ["I_expand_inven"] = "inven_size_add_cash",
            ["I_expand_garage"] = "garage_size_add_cash", ["I_expand_friend"] = "friend_count_add_cash" }.GetValueOrDefault(cell("item_id"));
        if (field != null)
        {
            info[field] = ((long?)info[field] ?? 0L) + count;
            if (field == "stamina") info["dailyreset_buystamina"] = ((long?)info["dailyreset_buystamina"] ?? 0L) + 1L;
            return new JObject { ["item"] = new JArray(new JObject { ["gid"] = ++nextGid, ["id"] = cell("item_id"), ["stack"] = count }) };
        }
        if ((long?)req["cargid"] > 0)
        {
            List<JObject> replaced = account["item"].Children<JObject>().Where(e => JToken.DeepEquals(e["cargid"], req["cargid"]) && JToken.DeepEquals(e["carslot"], req["carslot"])).ToList();
            replaced.ForEach(old => old.Remove());
            return new JObject { ["itemdel"] = new JArray(replaced), ["item"] = new JArray(Add("item", new JObject { ["gid"] = ++nextGid, ["id"] = cell("item_id"), ["stack"] = count,
                ["cargid"] = req["cargid"], ["carslot"] = req["carslot"], ["optionval"] = req["optionval"] })) };
        }
        JObject item = Find("item", "id", cell("item_id")) ?? Add("item", new JObject { ["gid"] = ++nextGid, ["id"] = cell("item_id"), ["stack"] = 0L });
        item["stack"] = (long)item["stack"] + count;
        return new JObject { ["item"] = new JArray(item) };
    }

    // A table of the client (src/Resources/Table/Server/<name>.txt, copied beside this program), a row to a dictionary.
    static List<Dictionary<string, string>> Table(string name)
    {
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, name + ".txt"));
        string[] head = lines[0].Split('\t');
        return lines.Skip(1).Where(line => line.Length > 0).Select(line => {
            string[] cells = line.Split('\t');
            var row = new Dictionary<string, string>();
            for (int i = 0; i < head.Length; i++) row[head[i]] = i < cells.Length ? cells[i] : "";
            return row;
        }).ToList();
    }

    static Dictionary<string, string> Row(string table, string key, string value)
    {
        return Table(table).FirstOrDefault(r => r[key] == value);
    }

    // The CarUpgrade row of a car's level: the last of its upgrade_id at or below the level.
    static Dictionary<string, string> CarLevel(JObject car)
    {
        string upgrade = Row("UserCarList", "id", (string)car["id"])["upgrade_id"];
        return Table("CarUpgrade").Last(r => r["id"] == upgrade && long.Parse(r["level"]) <= Math.Max(1L, (long)car["level"]));
    }

    static void Charge(long mito, long cash)
    {
        JObject info = (JObject)account["info"];
        info["gold"] = (long)info["gold"] - mito;
        info["diamond"] = (long)info["diamond"] - cash;
    }

    // Takes every part off a car.
    static void Unequip(JToken cargid)
    {
        foreach (JObject item in account["item"].Children<JObject>().Where(e => JToken.DeepEquals(e["cargid"], cargid)))
        {
            item["cargid"] = 0L;
            item["carslot"] = 0L;
        }
    }

    static JArray Stages()
    {
        if (account["stage"] == null)
            account["stage"] = new JArray(Table("StageList").Select(r => new JObject { ["id"] = r["id"], ["state"] = 0L, ["best"] = 0L, ["bestdistance"] = 0L }));
        return (JArray)account["stage"];
    }

    static JObject Stage(string id)
    {
        Stages();
        return Find("stage", "id", id);
    }

    // A stage's row, normal or event.
    static Dictionary<string, string> StageRow(string id)
    {
        return Table("StageList").Concat(Table("EventStageList")).FirstOrDefault(r => r["id"] == id);
    }

    // A run starts: the stage's stamina is spent (NotEnoughtStamina, 4, when short); each item taken
    // along uses one of the player's stack, or is paid for at its Shop price.
    static JObject StartStage(JObject req)
    {
        Dictionary<string, string> row = StageRow((string)req["id"]);
        if (row == null) return new JObject { ["errorcode"] = 21L };                  // NotExistStage
        JObject info = (JObject)account["info"];
        if ((long)info["stamina"] < long.Parse(row["stamina"])) return new JObject { ["errorcode"] = 4L };
        info["stamina"] = (long)info["stamina"] - long.Parse(row["stamina"]);
        long mito = long.Parse(row["price_mito"]), cash = long.Parse(row["price_cash"]);
        var used = new JArray();
        foreach (string id in req["item"].Values<string>())
        {
            JObject item = account["item"].Children<JObject>().FirstOrDefault(e => (string)e["id"] == id && (long)e["stack"] > 0);
            if (item != null) { item["stack"] = (long)item["stack"] - 1; used.Add(item); }
            else mito += long.Parse(Row("Shop", "id", id)["price_mito"]);
        }
        Charge(mito, cash);
        return new JObject { ["price_mito"] = mito, ["price_cash"] = cash, ["item"] = used };
    }

    // A run ends: the stage is cleared when its quests succeeded, else played; the best run is kept;
    // the reward is the stage's reward_mito and one exp a point, the character's level following the
    // ExpLevel table (one level more for each total_exp reached).
    static JObject EndStage(JObject req)
    {
        JObject stage = Stage((string)req["id"]), result = (JObject)req["result"];
        if (stage != null)
        {
            stage["state"] = (long)stage["state"] == 2 || (long)result["questsuccess"] == 1 ? 2L : 1L;
            stage["best"] = Math.Max((long)stage["best"], (long)result["point"]);
            stage["bestdistance"] = Math.Max((long)stage["bestdistance"], (long)result["distance"]);
        }
        Dictionary<string, string> row = StageRow((string)req["id"]);
        long mito = row == null ? 0L : long.Parse(row["reward_mito"]), exp = (long)result["point"];
        Charge(-mito, 0);
        JObject character = Find("character", "id", account["info"]["curcharacter"]) ?? new JObject { ["level"] = 1L };
        character["exp"] = (long)(character["exp"] ?? 0L) + exp;
        long level = 1 + Table("ExpLevel").Count(r => long.Parse(r["total_exp"]) <= (long)character["exp"]);
        long up = level > (long)character["level"] ? 1L : 0L;
        character["level"] = level;
        return new JObject { ["result"] = new JObject { ["bestpoint"] = stage?["best"] ?? 0L },
            ["reward"] = new JObject { ["levelup"] = up, ["level"] = level, ["exp"] = exp, ["mito"] = mito } };
    }

    static JObject Season(long id, long start, long end)
    {
        return new JObject {
            ["seasoninfo"] = new JObject { ["season_id"] = id, ["curtime"] = start, ["starttime"] = start, ["endtime"] = end },
            ["listcash"] = new JArray(new JObject { ["season_id"] = id, ["car_id"] = "falcon", ["level"] = 61L, ["gachagrade_id"] = "rare", ["mitocash"] = 1L },
                new JObject { ["season_id"] = id, ["car_id"] = "I_cs_turbo", ["level"] = 0L, ["gachagrade_id"] = "item", ["mitocash"] = 1L }),
            ["listmito"] = new JArray(new JObject { ["season_id"] = id, ["car_id"] = "winner", ["level"] = 41L, ["gachagrade_id"] = "normal", ["mitocash"] = 0L }) };
    }

    // A draw of the season asked for (0 the mito draw, 1 one cash draw, 10 ten, which gives eleven cars),
    // charged at the season's prices: each draw gives the first car of its list.
    static JObject Gacha(long type, JToken season)
    {
        JObject info = (JObject)account["info"];
        if (type == 0) info["dailyreset_mitogachacount"] = ((long?)info["dailyreset_mitogachacount"] ?? 0L) + 1L;
        else Charge(0, (long)account[type == 10 ? "pricecash10" : "pricecash"]);
        JObject first = account["seasons"].First(s => JToken.DeepEquals(s["seasoninfo"]["season_id"], season))[type == 0 ? "listmito" : "listcash"].Children<JObject>().First(e => (long)e["level"] > 0);
        var cars = new JArray();
        for (int i = 0; i < (type == 10 ? 11 : 1); i++)
            cars.Add(Add("car", new JObject { ["gid"] = ++nextGid, ["id"] = first["car_id"], ["level"] = first["level"] }));
        return new JObject { ["newcar"] = cars };
    }

    // A day's id as the client counts it (local yyyyMMdd), days from today.
    static long Day(int days)
    {
        return long.Parse(DateTime.Today.AddDays(days).ToString("yyyyMMdd"));
    }

    // The player's crew (side 1) against Nightrun on a day, 5 against 5, with its winner (0 while it runs).
    static JObject Battle(int days, long winner)
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + days * 86400000L;
        return new JObject { ["dayid"] = Day(days), ["startdate"] = now - 3600000L, ["enddate"] = now + 3600000L, ["matched"] = 1L, ["battletype"] = 5L, ["winner"] = winner,
            ["guildid1"] = account["guild"]["guildid"], ["guildname1"] = account["guild"]["guildname"], ["level1"] = 1L, ["nation1"] = account["nation"],
            ["guildid2"] = 12L, ["guildname2"] = "Nightrun", ["level2"] = 1L, ["nation2"] = "TW",
            ["wincount1"] = winner == 1 ? 3L : 0L, ["wincount2"] = winner == 1 ? 2L : 0L, ["getpoint1"] = winner == 1 ? 30L : 0L };
    }

    static JObject Add(string list, JObject entry)
    {
        if ("msg" == list) entry["cdate"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();     // sent now (MessageRes.cdate, milliseconds since 1970)
        ((JArray)account[list]).Add(entry);
        return entry;
    }

    static JObject Find(string list, string key, JToken value)
    {
        return account[list].Children<JObject>().FirstOrDefault(e => JToken.DeepEquals(e[key], value));
    }

    // The value a schema gives when nothing fills it: 0, "", false, [] or an object of defaults.
    static JToken Default(JToken schema)
    {
        switch ((string)schema["type"])
        {
            case "object":
                var o = new JObject();
                if (schema["properties"] is JObject props)
                    foreach (JProperty p in props.Properties()) o[p.Name] = Default(p.Value);
                return o;
            case "array": return new JArray();
            case "integer": return 0L;
            case "number": return 0.0;
            case "boolean": return false;
            default: return "";
        }
    }

    // Copies into target each field of the same name and kind that source has; an object is filled
    // field by field, a list is rebuilt element by element on the schema's defaults.
    static void Fill(JObject target, JToken schema, JObject source)
    {
        foreach (JProperty p in target.Properties().ToList())
        {
            JToken s = schema["properties"]?[p.Name];
            JToken v = source[p.Name];
            if (s == null) continue;
            if (p.Value is JObject o && v is JObject vobj)
                Fill(o, s, vobj);
            else if (p.Value is JArray && v is JArray list)
                p.Value = new JArray(list.Select(e => {
                    JToken d = Default(s["items"] ?? new JObject());
                    if (d is JObject dobj && e is JObject eobj) Fill(dobj, s["items"], eobj);
                    else if (e.Type == d.Type) d = e.DeepClone();
                    return d;
                }));
            else if (v != null && (v.Type == p.Value.Type || p.Value.Type == JTokenType.Float && v.Type == JTokenType.Integer))
                p.Value = v.DeepClone();
        }
    }
}
