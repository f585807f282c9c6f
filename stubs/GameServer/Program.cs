// Stand-in for the game server, which cannot be had: a plain console program on loopback only
// (127.0.0.1) that lets the client run. It is no rebuild of the real server.
//
// It speaks the wire format of the client's own network manager (Zenbeto.Network.Manager): one
// JSON packet to a line, UTF-8. Each request is answered with its response packet (type id + 1,
// errorcode 0 unless refused, context echoed). The answer's fields start at the defaults of the client's packet
// schema resource (src/Resources/PacketSchema.json, copied beside this program) and are filled
// from one small in-memory account, then from the request, then from what the request changed
// (a registered nickname, a car bought or selected, a character, an item equipped, a message read,
// a main mission's reward, a stored data tag); GM settings answer by tag.
//
// Usage: dotnet GameServer.dll <port> [nickname]
//   port 0 takes a free port. The first line written is "listening 127.0.0.1:<port>".
//   With a nickname the account starts registered under it, else without one.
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

    static JObject Player(long no, string nickname, long level)
    {
        return new JObject { ["UserNo"] = no, ["nickname"] = nickname, ["charid"] = "Miki", ["charlevel"] = level, ["car"] = "vivace", ["carlevel"] = 1L };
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

        // Who the player is, what UserInfoRes.info tells, and the lists that the List*Res answers carry.
        account = new JObject {
            ["userid"] = "user1", ["sessionid"] = 1001L, ["UserNo"] = 1001L,
            ["nickname"] = args.Length > 1 ? args[1] : "", ["nation"] = "TW",
            ["info"] = new JObject { ["gold"] = 10000L, ["diamond"] = 100L, ["stamina"] = 30L, ["friendpoint"] = 100L, ["curcar"] = 0L, ["curcharacter"] = "", ["nation"] = "TW" },
            ["car"] = new JArray(), ["character"] = new JArray(), ["item"] = new JArray(),
            ["msg"] = new JArray(new JObject { ["gid"] = 1L, ["msgtype"] = 1L, ["sendername"] = "GM", ["msgtext"] = "Welcome" },
                new JObject { ["gid"] = 2L, ["msgtype"] = 1L, ["senderuserno"] = 11L, ["sendername"] = "Alice", ["senderchar"] = "Miki", ["itemparam"] = "{\"cash\":30}" }),
            // No crew yet (guildid 0); the crews a search finds.
            ["guild"] = new JObject { ["guildid"] = 0L }, ["guildmember"] = new JObject { ["UserNo"] = 1001L, ["state"] = 0L },
            ["guilds"] = new JArray(new JObject { ["guildid"] = 11L, ["guildname"] = "Drifters", ["level"] = 3L, ["membercount"] = 12L, ["nation"] = "TW" },
                new JObject { ["guildid"] = 12L, ["guildname"] = "Nightrun", ["level"] = 1L, ["membercount"] = 4L, ["nation"] = "TW" }),
            // The rows of every RankingRes (its total and ranktype echo the request).
            ["ranking"] = new JArray(new JObject { ["rank"] = 1L, ["UserNo"] = 21L, ["score"] = 90000L, ["nickname"] = "Ace", ["charid"] = "Miki", ["charlevel"] = 9L, ["nation"] = "TW" },
                new JObject { ["rank"] = 2L, ["UserNo"] = 22L, ["score"] = 70000L, ["nickname"] = "Blaze", ["charid"] = "Jina", ["charlevel"] = 7L, ["nation"] = "TW" }),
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
                // the store's licence key and product list; no first-purchase event
                ["google_license_key"] = "stand-in-licence-key", ["google_product_list"] = "cash_01 cash_02",
                ["event_charge_firsttime"] = "0" },
            ["data"] = new JObject(),                                             // the player's stored values by data tag
        };
        // Other players, and the friend list: two friends (state 1), a sent request (2), a received one (3).
        players = new JArray(
            Player(11, "Alice", 12), Player(12, "Bob", 7), Player(13, "Carol", 5), Player(14, "Dave", 9), Player(15, "Erin", 3));
        account["friend"] = new JArray(Friend(11, 1), Friend(12, 1), Friend(13, 2), Friend(14, 3));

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
            else if (words[0] == "push" && words.Length > 1 && byName.TryGetValue(words[1], out JObject packet))
            {
                JObject res = (JObject)Default(packet["schema"]);
                if (words.Length > 2)
                    Fill(res, packet["schema"], JObject.Parse(words[2]));
                res["type"] = packet["type"];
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
                JObject res;
                lock (gate) res = Answer(JObject.Parse(line));
                if (res != null) lock (gate) Send(c, res);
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

    // What a request changes in the account; returns what the answer is about, if anything.
    static JObject Apply(string name, JObject req)
    {
        switch (name)
        {
            case "RegisterReq":
            case "FenveviaRegisterNicknameReq":
                account["nickname"] = req["nickname"];
                return null;
            case "BuyCarReq":
                return Add("car", new JObject { ["gid"] = ++nextGid, ["id"] = req["id"], ["level"] = 1L });
            case "SelectCarReq":
                account["info"]["curcar"] = req["gid"];
                return Find("car", "gid", req["gid"]);
            case "BuyCharacterReq":
                return Add("character", new JObject { ["id"] = req["id"], ["level"] = 1L });
            case "SelectCharacterReq":
                account["info"]["curcharacter"] = req["id"];
                return Find("character", "id", req["id"]);
            case "EquipItemReq":
                JObject item = Find("item", "gid", req["gid"]);
                if (item == null) return null;
                item["cargid"] = req["cargid"];
                item["carslot"] = req["carslot"];
                return new JObject { ["item"] = new JArray(item) };
            case "CreateGuildReq":   // the player's own crew, as its master (state 5)
                account["guild"] = new JObject { ["guildid"] = ++nextGid, ["guildname"] = req["guildname"], ["introduce"] = req["introduce"], ["level"] = 1L, ["membercount"] = 1L, ["nation"] = account["nation"] };
                account["guildmember"]["guildid"] = nextGid;
                account["guildmember"]["state"] = 5L;
                account["guildmember"]["nickname"] = account["nickname"];
                account["guildmember"]["charid"] = "Miki";
                return null;
            case "ListGuildMemberReq":   // the crew's members: the player and, in its own crew, an applicant
                if (account["applicant"] == null)
                    account["applicant"] = new JObject { ["UserNo"] = 31L, ["guildid"] = account["guild"]["guildid"], ["state"] = 2L, ["nickname"] = "Rookie", ["charid"] = "Jina", ["charlevel"] = 3L };
                return new JObject { ["guildmembers"] = (long)account["guild"]["guildid"] == 0 ? new JArray()
                    : (long)account["guildmember"]["state"] == 5 ? new JArray(account["guildmember"], account["applicant"]) : new JArray(account["guildmember"]) };
            case "GrantGuildMemberPositionReq":   // the member's new grade, echoed
                if (account["applicant"] != null && JToken.DeepEquals(account["applicant"]["UserNo"], req["memberuserno"]))
                    account["applicant"]["state"] = req["position"];
                return new JObject { ["guildmember"] = new JObject { ["UserNo"] = req["memberuserno"], ["state"] = req["position"] } };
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
            case "EndGuildBattleSlotReq":     // its result, a win, and 500 mito in the box
                JObject slot = account["slots"] == null ? null : Find("slots", "slot", req["slot"]);
                if (slot == null) return new JObject { ["errorcode"] = 1L };
                slot["UserNo"] = account["UserNo"]; slot["nickname"] = account["nickname"]; slot["charid"] = "Miki"; slot["charlevel"] = 1L;
                slot["startdate"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                if (name == "EnterGuildBattleSlotReq") return new JObject { ["slotstate"] = slot };
                slot["resultpoint"] = req["resultpoint"]; slot["winner"] = 1L; slot["getpoint"] = 10L;
                return new JObject { ["slotstate"] = slot, ["boxreward"] = new JArray(new JObject { ["id"] = "mito", ["type"] = "mito", ["count"] = 500L }) };
            case "BuyFriendPointItemReq":
                // The gift box costs 100 friend points and gives 1000 mito.
                account["info"]["friendpoint"] = Math.Max(0L, (long)account["info"]["friendpoint"] - 100L);
                account["info"]["gold"] = (long)account["info"]["gold"] + 1000L;
                return new JObject { ["item"] = new JArray(new JObject { ["rewardstr"] = "{\"rewardtype\":3,\"mito\":1000}" }) };
            case "UsePromotionCodeReq":
                return new JObject { ["msgstr"] = "Coupon " + req["promotioncode"] + " accepted." };
            case "BuyShopItemReq":
                return BuyShopItem((string)req["shopid"]);
            case "FindNicknameReq":
                // "" lists the other players; a nickname finds that one player, or no one.
                return new JObject { ["user"] = new JArray(players.Children<JObject>().Where(e => (string)req["nickname"] == "" || (string)e["nickname"] == (string)req["nickname"])) };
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
                return mission;
            case "GetGMSettingReq":
                return new JObject { ["value"] = (string)account["gmsetting"][(string)req["tag"]] ?? "", ["valuelist"] = new JArray(((string)req["tag"]).Split(',').Where(t => account["gmsetting"][t] != null)
                    .Select(t => new JObject { ["tag2"] = t, ["value2"] = account["gmsetting"][t] })) };
            case "GetDataReq":
                return new JObject { ["datavalue"] = account["data"][(string)req["datatag"]] ?? "" };
            case "SetDataReq":
                account["data"][(string)req["datatag"]] = req["datavalue"];
                return null;
            case "ModifyMessageboxReq":
                JObject msg = Find("msg", "gid", req["gid"]);
                if (msg != null) msg["msgstate"] = req["msgstate"];
                // Taking a message gives its gift: the amounts of its itemparam (Gift JSON).
                if (msg != null && msg["itemparam"] != null && (long)req["msgstate"] == 0)
                {
                    var taken = (JObject)msg.DeepClone();
                    taken.Merge(JObject.Parse((string)msg["itemparam"]));
                    return taken;
                }
                return msg;
        }
        return null;
    }

    // The Shop table (src/Resources/Table/Server/Shop.txt, copied beside this program): a purchase is
    // charged its price_cash/price_mito; a mito pack adds its mito, the stamina good its stamina, any
    // other good goes into the item list (stacked on an item of the same id).
    static JObject BuyShopItem(string shopid)
    {
        string[] head = null, row = null;
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Shop.txt")))
        {
            string[] cells = line.Split('\t');
            if (head == null) head = cells;
            else if (cells[0] == shopid) row = cells;
        }
        if (row == null) return null;
        Func<string, string> cell = name => row[Array.IndexOf(head, name)];
        JObject info = (JObject)account["info"];
        info["diamond"] = (long)info["diamond"] - long.Parse(cell("price_cash"));
        info["gold"] = (long)info["gold"] - long.Parse(cell("price_mito"));
        long count = long.Parse(cell("item_count"));
        if (cell("shop_type") == "mito")
        {
            info["gold"] = (long)info["gold"] + count;
            return new JObject { ["item"] = new JArray(new JObject { ["gid"] = ++nextGid, ["id"] = shopid, ["stack"] = count }) };
        }
        if (cell("item_id") == "I_stamina")
        {
            info["stamina"] = (long)info["stamina"] + count;
            return new JObject { ["item"] = new JArray(new JObject { ["gid"] = ++nextGid, ["id"] = "I_stamina", ["stack"] = count }) };
        }
        JObject item = Find("item", "id", cell("item_id")) ?? Add("item", new JObject { ["gid"] = ++nextGid, ["id"] = cell("item_id"), ["stack"] = 0L });
        item["stack"] = (long)item["stack"] + count;
        return new JObject { ["item"] = new JArray(item) };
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
