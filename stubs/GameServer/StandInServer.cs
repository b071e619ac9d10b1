// Stand-in for the game's HTTP game server and TCP ranking server: answers each protocol on 127.0.0.1 from a small in-memory store of what the game sent; it never grants a store purchase.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
    /// <summary>
    /// HTTP: a request to BaseUrl + protocol name gets the reply fields that protocol reads; a GET of
    /// BaseUrl itself gets the URL info. TCP: frames A1 B1 | int16 length | payload | 1A 1B, little-endian;
    /// commands 1000/1001/1002 are answered with 7/8/9.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        // gamestart's error code when the member has no energy.
        const int NoEnergy = 5503;
        // Seconds a member waits to send energy to the same friend again (the game's own wait after a send).
        const int EnergySendSeconds = 86400;
        // The game's GoodsType values.
        const int Gold = 1, ItemPowerUpKit = 2, ShieldPoint = 3, UpgradeOreRate = 4, UpgradePlayTime = 5, UpgradeItemTime = 6,
            HeroGold = 7, HeroCash = 8, Gatcha = 9, Deck = 10;

        static readonly string[] MissionKeys = { "Distance", "DistanceJumpHero", "DistanceSmashHero", "DistanceFlyHero", "GetCoin",
            "GetSARecharger", "GetCoinBonus", "GetHeroToken", "UseSpecialAttack", "UseItem", "HuntMinion", "PlayCount",
            "InviteFriends", "TopScore", "DailyMissionCount", "DailyMissionCode" };
        // gameend field -> mission counter it adds to.
        static readonly string[][] RunCounters = { new[] { "d", "Distance" }, new[] { "dj", "DistanceJumpHero" },
            new[] { "ds", "DistanceSmashHero" }, new[] { "df", "DistanceFlyHero" }, new[] { "gc", "GetCoin" },
            new[] { "gsa", "GetSARecharger" }, new[] { "gcb", "GetCoinBonus" }, new[] { "ght", "GetHeroToken" },
            new[] { "usa", "UseSpecialAttack" }, new[] { "ui", "UseItem" }, new[] { "hm", "HuntMinion" } };
        static readonly string[] HeroStats = { "SAGaugeCharge", "RunDeath", "KeepMagnetic", "KeepInvincible", "KeepHero",
            "MoreCoin", "SAGaugeHero", "ObstacleSA", "MostCoin", "ObstacleCoin" };
        static readonly string[] Kits = { "WaspWing", "CaptainShield", "BlessMarvel", "MjolnirProtection", "HeroSpirit" };

        /// <summary>A hero a member holds, with its gacha abilities.</summary>
        sealed class Hero
        {
            public int Hid;
            public string RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Ability name -> gacha price level * 10 + grade (1..5); an ability not drawn is absent. Kept: before the last roll.
            public Dictionary<string, int> Abilities = new Dictionary<string, int>(), Kept = new Dictionary<string, int>();
        }

        sealed class Gift
        {
            public int Seq, SenderWid, ItemType = 1, ItemCount = 1;
            public DateTime RegDate = DateTime.Now;
        }

        /// <summary>
        /// A notice the notice protocol lists while From &lt;= now &lt;= To. NoticeType: 0 web page (Content is its URL), 1 alert,
        /// 2 under construction (the game quits).
        /// </summary>
        sealed class Notice
        {
            public int NoticeType = 0;
            public string Content = string.Empty;
            public DateTime From = DateTime.MinValue, To = DateTime.MaxValue;
        }

        sealed class Member
        {
            public int Wid, Agent, Gold = 1000, Cash = 30, Energy = 5, MaxEnergy = 5, GiftDeny, Otp, Score, Distance;
            public int PlayTimeLevel, ItemTimeLevel, OreRateLevel, InviteToday;
            // Set by an operator: WeeklyRankCheck 1 while a reward for LastWeekRank waits (rewardweekly pays it and clears it).
            public int WeeklyRankCheck, LastWeekRank = -1, DailyLoginCount;
            public string Kid, Nick = string.Empty, Trial = new string('5', 40), RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // EnergyTime: when the refill under way began.
            public DateTime EnergyTime = DateTime.Now, LastLogin, LastCheckIn, MissionDate = DateTime.Today;
            public bool GameUser, Left;
            public List<Hero> Heroes = new List<Hero>();
            public List<int> Friends = new List<int>();
            public int[][] Deck = { new int[4], new int[4], new int[4] };
            public int[] Items = new int[5];
            // Today's daily mission is the first code (DayDistance).
            public Dictionary<string, int> Mission = MissionKeys.ToDictionary(k => k, k => k == "DailyMissionCode" ? 1 : 0);
            public List<Gift> Gifts = new List<Gift>();
            public List<string> Invited = new List<string>();
            // When energy was last sent to each friend, by Wid.
            public Dictionary<int, DateTime> EnergySent = new Dictionary<int, DateTime>();
        }

        /// <summary>Everything the server keeps, saved as JSON to StorePath; the settings above Members are an operator's.</summary>
        sealed class Store
        {
            public int NextWid = 10001, NextSeq = 1;
            // Seconds for one energy to refill, up to a member's MaxEnergy.
            public int EnergyRefillSeconds = 600;
            // Crystals paid at a member's first sign-in of a day (the daily bonus); 0 for none.
            public int DailyCrystal = 0;
            // The check-in reward (once a day in the check-in term): the package the popup shows and what it pays.
            public int CheckInGoodsPackageID = 1, CheckInCrystal = 1, CheckInGold = 0;
            // Gold the weekly reward pays for rank 1, 2, ...
            public int[] WeeklyRankGold = { 3000, 2000, 1000 };
            // The daily mission's rewards: the first clear of a day pays items (ItemType 1..5), the second gold.
            public int DailyMissionItem = 1, DailyMissionItemCount = 1, DailyMissionGold = 500;
            // The versions each reply sends: an app older than RecommendVer is offered the store's update; unset, the app's Version.
            public string RecommendVer, CorecionVer;
            // Extra keys of the URL-info reply, e.g. the event terms "checkineventterm" = "from/to".
            public Dictionary<string, string> UrlInfo = new Dictionary<string, string>();
            public List<Notice> Notices = new List<Notice>();
            public List<Member> Members = new List<Member>();
        }

        static readonly JsonSerializerOptions StoreFormat = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        /// <summary>The store file's name, in the working folder of the host or of this server run alone.</summary>
        public const string StoreFile = "GameServer.json";
        /// <summary>AES key of the game's encryption setting (the host gives the game this one); when set, the data/pdata fields are decrypted with it.</summary>
        public string EncryptKey = "standin-aes-key-0123456789abcdef";
        /// <summary>The app's version (the host gives the game this one); sent as RecommendVer and CorecionVer unless the store sets them.</summary>
        public string Version = "1.0.0";
        /// <summary>The store's JSON file: Start loads it if it is there, each change saves it. Null keeps the store in memory.</summary>
        public string StorePath;
        /// <summary>Extra keys of the URL-info reply (the store's), e.g. the event terms "checkineventterm" = "from/to".</summary>
        public Dictionary<string, string> UrlInfo { get { return _store.UrlInfo; } }
        /// <summary>Crystals the daily bonus pays (the store's), the same on each day.</summary>
        public int DailyCrystal { get { return _store.DailyCrystal; } }

        readonly object _lock = new object();
        Store _store = new Store();
        readonly Dictionary<string, Dictionary<string, string>> _last = new Dictionary<string, Dictionary<string, string>>();
        readonly List<Dictionary<string, object>> _goods = new List<Dictionary<string, object>>();
        HttpListener _http;
        TcpListener _tcp;
        int _nextSid = 1;

        public int HttpPort { get; private set; }
        public int TcpPort { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + HttpPort + "/"; } }

        public static void Main(string[] args)
        {
            StandInServer server = new StandInServer { StorePath = StoreFile };
            if (args.Length > 2) server.EncryptKey = args[2];
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("HTTP " + server.BaseUrl + "  TCP 127.0.0.1:" + server.TcpPort + "  (Enter stops)");
            Console.ReadLine();
            server.Stop();
        }

        public StandInServer()
        {
            // The gold shop's five packs (goods 1..5) and the energy shop's (11..15), for crystals as the Coin and Energy tables price them.
            int[] gold = { 1000, 5000, 10000, 20000, 50000 }, goldCash = { 10, 45, 85, 160, 375 };
            int[] energy = { 5, 10, 20, 30, 50 }, energyCash = { 5, 10, 18, 25, 40 };
            for (int i = 0; i < 5; i++)
            {
                AddGoods(1 + i, Gold, 0, gold[i], goldCash[i], 0, "Gold" + gold[i]);
                AddGoods(11 + i, ShieldPoint, 0, energy[i], energyCash[i], 0, "ShieldPoint" + energy[i]);
            }
            for (int i = 0; i < Kits.Length; i++)
                AddGoods(21 + i, ItemPowerUpKit, i + 1, 1, 0, 300, Kits[i]);
            for (int level = 1; level <= 5; level++)
            {
                AddGoods(30 + level, UpgradeOreRate, level, 1, 0, 500 * level, "OreRate" + level);
                AddGoods(40 + level, UpgradePlayTime, level, 1, 0, 500 * level, "PlayTime" + level);
                AddGoods(50 + level, UpgradeItemTime, level, 1, 0, 500 * level, "ItemTime" + level);
            }
            for (int slot = 1; slot <= 4; slot++)
                AddGoods(60 + slot, Deck, slot, 1, 10, 0, "Deck" + slot);
            // Gacha: 1 a roll for gold, 2 a roll for crystals, 3 keeping the abilities from before the last roll, for gold.
            AddGoods(71, Gatcha, 1, 1, 0, 1000, "Gatcha1");
            AddGoods(72, Gatcha, 2, 1, 30, 0, "Gatcha2");
            AddGoods(73, Gatcha, 3, 1, 0, 500, "Gatcha3");
            for (int hid = 20; hid < 40; hid++)
            {
                AddGoods(100 + hid, HeroGold, hid, 1, 0, 3000, "Hero" + hid);
                AddGoods(200 + hid, HeroCash, hid, 1, 30, 0, "Hero" + hid);
            }
        }

        void AddGoods(int index, int type, int itemIndex, int account, int cash, int coin, string name)
        {
            _goods.Add(new Dictionary<string, object> { { "GoodsIndex", index }, { "Type", type }, { "ItemIndex", itemIndex },
                { "Account", account }, { "PriceCash", cash }, { "PriceCoin", coin }, { "PriceOriginal", cash + coin },
                { "Mark", 0 }, { "GoodsName", name } });
        }

        /// <summary>Listens on 127.0.0.1; a port of 0 takes a free one.</summary>
        public void Start(int httpPort = 0, int tcpPort = 0)
        {
            if (StorePath != null && File.Exists(StorePath))
                _store = JsonSerializer.Deserialize<Store>(File.ReadAllText(StorePath), StoreFormat);
            _tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            _tcp.Start();
            TcpPort = ((IPEndPoint)_tcp.LocalEndpoint).Port;
            HttpPort = httpPort != 0 ? httpPort : FreePort();
            _http = new HttpListener();
            _http.Prefixes.Add(BaseUrl);
            _http.Start();
            new Thread(ServeHttp) { IsBackground = true }.Start();
            new Thread(ServeTcp) { IsBackground = true }.Start();
        }

        /// <summary>Stops listening once the request under way (if any) is answered and saved.</summary>
        public void Stop()
        {
            lock (_lock)
            {
                if (_http != null) _http.Close();
                if (_tcp != null) _tcp.Stop();
                _http = null;
                _tcp = null;
            }
        }

        public void Dispose() { Stop(); }

        /// <summary>The fields of the last request to a protocol, after decryption (null if none came).</summary>
        public Dictionary<string, string> LastRequest(string protocol)
        {
            lock (_lock) return _last.TryGetValue(protocol, out Dictionary<string, string> fields) ? fields : null;
        }

        void Save()
        {
            if (StorePath != null) File.WriteAllText(StorePath, JsonSerializer.Serialize(_store, StoreFormat));
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        #region HTTP

        void ServeHttp()
        {
            HttpListener listener = _http;
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                // A request is answered and the store saved before Stop can close the listener; once stopped, the server
                // answers nothing more and leaves its store file alone.
                lock (_lock)
                {
                    if (_http == null) return;
                    try
                    {
                        string name = context.Request.Url.AbsolutePath.Trim('/');
                        Dictionary<string, string> fields = ReadFields(context.Request);
                        if (name.Length > 0) _last[name] = fields;
                        Dictionary<string, object> reply = name.Length == 0 ? UrlInfo.ToDictionary(p => p.Key, p => (object)p.Value) : Answer(name, fields);
                        Save();
                        if (!reply.ContainsKey("ErrorCode")) reply["ErrorCode"] = 0;
                        reply["Inspection"] = 0;
                        reply["CorecionVer"] = _store.CorecionVer ?? Version;
                        reply["RecommendVer"] = _store.RecommendVer ?? Version;
                        byte[] body = JsonSerializer.SerializeToUtf8Bytes(reply);
                        context.Response.ContentType = "application/json";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("GameServer: " + e);
                        context.Response.StatusCode = 500;
                    }
                    context.Response.Close();
                }
            }
        }

        Dictionary<string, string> ReadFields(HttpListenerRequest request)
        {
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string key in form.AllKeys)
                if (key != null) fields[key] = form[key];
            foreach (string sealedKey in new[] { "data", "pdata" })
            {
                if (!fields.ContainsKey(sealedKey) || string.IsNullOrEmpty(EncryptKey)) continue;
                string json = Decrypt(HttpUtility.UrlDecode(fields[sealedKey], Encoding.UTF8));
                foreach (JsonProperty property in JsonDocument.Parse(json).RootElement.EnumerateObject())
                    fields[property.Name] = property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.GetRawText();
            }
            return fields;
        }

        Aes Cipher()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(EncryptKey);
            aes.IV = new byte[16];
            return aes;
        }

        string Decrypt(string base64)
        {
            byte[] sealedBytes = Convert.FromBase64String(base64);
            using (Aes aes = Cipher())
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(sealedBytes, 0, sealedBytes.Length));
        }

        string Encrypt(string text)
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            using (Aes aes = Cipher())
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
        }

        static Dictionary<string, object> R(params object[] pairs)
        {
            Dictionary<string, object> reply = new Dictionary<string, object>();
            for (int i = 0; i < pairs.Length; i += 2) reply[(string)pairs[i]] = pairs[i + 1];
            return reply;
        }

        static string S(Dictionary<string, string> f, string key) { return f.TryGetValue(key, out string value) ? value : string.Empty; }

        static int I(Dictionary<string, string> f, string key) { int.TryParse(S(f, key), out int value); return value; }

        static List<int> Ids(string csv)
        {
            return csv.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }

        Member Find(int wid) { return _store.Members.FirstOrDefault(m => m.Wid == wid); }

        Member FindKid(string kid) { return _store.Members.FirstOrDefault(m => m.Kid == kid); }

        Member NewMember(string kid)
        {
            // Past any member an operator added with a Wid of its own.
            _store.NextWid = Math.Max(_store.NextWid, _store.Members.Select(x => x.Wid + 1).DefaultIfEmpty(0).Max());
            Member m = new Member { Wid = _store.NextWid++, Kid = kid };
            _store.Members.Add(m);
            return m;
        }

        Dictionary<string, object> GameUser(Member m, int dailyCrystal)
        {
            Refill(m);
            return R("ErrorCode", 0, "Wid", m.Wid, "ProviderUid", m.Kid, "GameMoney", m.Gold, "Cash", m.Cash,
                "CurrentAgent", m.Agent, "PlayTimeLevel", m.PlayTimeLevel, "ItemTimeLevel", m.ItemTimeLevel,
                "OreRateLevel", m.OreRateLevel, "HasEnergy", m.Energy, "MaxEnergy", m.MaxEnergy, "NextEnergySec", NextEnergySec(m),
                "RegDate", m.RegDate, "GiftCount", m.Gifts.Count, "DailyCrystal", dailyCrystal, "TrialCount", m.Trial,
                "WeeklyRankCheck", m.WeeklyRankCheck, "DailyLoginCount", m.DailyLoginCount, "FreeCoinEventMsg", string.Empty);
        }

        /// <summary>Adds the energy refilled since EnergyTime, one each EnergyRefillSeconds up to MaxEnergy; gives how much.</summary>
        int Refill(Member m)
        {
            if (m.Energy >= m.MaxEnergy) return 0;
            int seconds = Math.Max(1, _store.EnergyRefillSeconds);
            int added = Math.Min((int)(SinceEnergyTime(m) / seconds), m.MaxEnergy - m.Energy);
            m.Energy += added;
            m.EnergyTime = m.EnergyTime.AddSeconds((double)added * seconds);
            return added;
        }

        /// <summary>Whole seconds until the next energy, rounded up; 0 when full.</summary>
        int NextEnergySec(Member m)
        {
            if (m.Energy >= m.MaxEnergy) return 0;
            return (int)Math.Ceiling(Math.Max(1, _store.EnergyRefillSeconds) - SinceEnergyTime(m));
        }

        static double SinceEnergyTime(Member m) { return Math.Max(0, (DateTime.Now - m.EnergyTime).TotalSeconds); }

        /// <summary>Whether now is in the URL info's "from/to" term of that name.</summary>
        bool InTerm(string term)
        {
            string[] ends = _store.UrlInfo.TryGetValue(term, out string value) ? value.Split('/') : new string[0];
            return ends.Length == 2 && DateTime.TryParse(ends[0], out DateTime from) && DateTime.TryParse(ends[1], out DateTime to)
                && from <= DateTime.Now && DateTime.Now <= to;
        }

        /// <summary>A new day starts the daily mission count again.</summary>
        static void MissionDay(Member m)
        {
            if (m.MissionDate == DateTime.Today) return;
            m.MissionDate = DateTime.Today;
            m.Mission["DailyMissionCount"] = 0;
        }

        /// <summary>Whole seconds until me may send energy to friend again, rounded up; 0 when it may now.</summary>
        static int NextSendEnergy(Member me, Member friend)
        {
            if (!me.EnergySent.TryGetValue(friend.Wid, out DateTime sent)) return 0;
            return (int)Math.Ceiling(Math.Max(0, EnergySendSeconds - (DateTime.Now - sent).TotalSeconds));
        }

        List<Member> FriendsOf(Member m)
        {
            return new[] { m.Wid }.Concat(m.Friends).Select(Find).Where(f => f != null).ToList();
        }

        static void AddHero(Member m, int hid)
        {
            if (hid > 0 && m.Heroes.All(h => h.Hid != hid)) m.Heroes.Add(new Hero { Hid = hid });
        }

        /// <summary>
        /// A gacha roll for a price level (1 gold, 2 crystals): keeps the abilities it replaces and draws five of the
        /// level's gacha table (Gacha1 holds the first six of HeroStats, Gacha2 all ten), each a grade from 1 to 5.
        /// </summary>
        static void Roll(Hero hero, int priceLevel)
        {
            Random random = new Random();
            hero.Kept = hero.Abilities;
            hero.Abilities = HeroStats.Take(priceLevel == 1 ? 6 : HeroStats.Length).OrderBy(a => random.Next()).Take(5)
                .ToDictionary(a => a, a => priceLevel * 10 + random.Next(1, 6));
        }

        Dictionary<string, object> Answer(string name, Dictionary<string, string> f)
        {
            switch (name)
            {
                case "getmember":
                {
                    Member m = FindKid(S(f, "kid"));
                    return R("ErrorCode", m == null ? -10 : m.Left ? -13 : 0, "Wid", m == null ? 0 : m.Wid, "Update", 0);
                }
                case "addmember":
                case "updatemember":
                    return R("Wid", (FindKid(S(f, "kid")) ?? NewMember(S(f, "kid"))).Wid, "Update", 0);
                case "migratemember":
                {
                    Member m = FindKid(S(f, "kid2")) ?? FindKid(S(f, "kid")) ?? NewMember(S(f, "kid"));
                    m.Kid = S(f, "kid");
                    return R("Wid", m.Wid);
                }
            }

            // Calls that name no member of this store end here.
            Member me = Find(I(f, "wid")) ?? Find(I(f, "s")) ?? Find(I(f, "w")) ?? FindKid(S(f, "kid"));
            if (me == null && name != "goodslist" && name != "notice" && name != "rechargeinfo" && name != "getfriendsmember")
                return R("ErrorCode", -10, "Wid", 0);

            switch (name)
            {
                case "addgameuser":
                    me.GameUser = true;
                    me.Agent = I(f, "hid");
                    AddHero(me, me.Agent);
                    return R();
                case "gameuserlogin":
                case "getgameuser":
                case "gameuserinfo":
                {
                    if (!me.GameUser || me.Left) return R("ErrorCode", me.Left ? -13 : -10, "Wid", me.Wid);
                    // The first sign-in of a day counts a login day and pays the daily bonus.
                    int daily = 0;
                    if (name == "gameuserlogin" && me.LastLogin.Date != DateTime.Today)
                    {
                        me.DailyLoginCount++;
                        me.Cash += daily = _store.DailyCrystal;
                    }
                    if (name == "gameuserlogin") me.LastLogin = DateTime.Now;
                    return GameUser(me, daily);
                }
                case "leavemember":
                    me.Left = true;
                    return R();
                case "leavecancel":
                    me.Left = false;
                    return R("Wid", me.Wid);
                case "notice":
                    return R("noticelist", _store.Notices.Where(n => n.From <= DateTime.Now && DateTime.Now <= n.To)
                        .Select(n => (object)R("NoticeType", n.NoticeType, "Content", n.Content)).ToList());
                case "serverlist":
                    return R("ServerIndex", 1, "IP", "127.0.0.1", "Port", TcpPort);
                case "eventrecharge":
                case "rechargeinfo":
                    return R("itemlist", new List<object>());
                case "rewardweekly":
                {
                    // Nothing waits unless WeeklyRankCheck is 1.
                    int rank = me.WeeklyRankCheck == 1 ? me.LastWeekRank : -1;
                    int money = rank >= 1 && rank <= _store.WeeklyRankGold.Length ? _store.WeeklyRankGold[rank - 1] : 0;
                    me.WeeklyRankCheck = 0;
                    me.Gold += money;
                    return R("LastWeekRank", rank, "RewardMoney", money, "GameMoneyBalance", me.Gold, "Item1Balance", me.Items[0], "Item2Balance", me.Items[1]);
                }
                case "itemcount":
                    return R("Item1Count", me.Items[0], "Item2Count", me.Items[1], "Item3Count", me.Items[2], "Item4Count", me.Items[3], "Item5Count", me.Items[4]);
                case "herolist":
                {
                    List<object> heroes = new List<object>();
                    foreach (Hero held in me.Heroes)
                    {
                        Dictionary<string, object> hero = R("Hid", held.Hid, "RegDate", held.RegDate);
                        foreach (string stat in HeroStats) hero[stat] = (held.Abilities.TryGetValue(stat, out int value) ? value : 0).ToString();
                        heroes.Add(hero);
                    }
                    return R("Heroes", heroes);
                }
                case "goodslist":
                    return R("goods", _goods);
                case "getherodeck":
                {
                    Dictionary<string, object> reply = R();
                    string[] decks = { "jump", "smash", "fly" };
                    for (int d = 0; d < 3; d++)
                        for (int i = 0; i < 4; i++) reply[decks[d] + (i + 1)] = me.Deck[d][i];
                    return reply;
                }
                case "setherodeck":
                {
                    string[] keys = { "j", "s", "f" };
                    for (int d = 0; d < 3; d++)
                    {
                        List<int> ids = Ids(S(f, keys[d]));
                        for (int i = 0; i < 4; i++) me.Deck[d][i] = i < ids.Count ? ids[i] : 0;
                    }
                    return R();
                }
                case "getmission":
                {
                    MissionDay(me);
                    Dictionary<string, object> reply = R("Wid", me.Wid, "DailyMissionDate", DateTime.Now.ToString("yyyy-MM-dd"));
                    foreach (KeyValuePair<string, int> counter in me.Mission) reply[counter.Key] = counter.Value;
                    return reply;
                }
                case "giftlist":
                    return R("gifts", me.Gifts.Select(g => (object)R("Seq", g.Seq, "SenderWid", g.SenderWid, "ItemType", g.ItemType,
                        "ItemCount", g.ItemCount, "RegDate", g.RegDate.ToString("yyyyMMddHHmmss"))).ToList());
                case "acceptgift":
                {
                    Gift gift = me.Gifts.FirstOrDefault(g => g.Seq == I(f, "s"));
                    if (gift == null) return R("ErrorCode", 5201);
                    me.Gifts.Remove(gift);
                    int type = gift.ItemType, count = gift.ItemCount;
                    if (type == 1) me.Energy += count;
                    else if (type == 2) me.Gold += count;
                    else if (type >= 20 && type < 25) me.Items[type - 20] += count;
                    return R();
                }
                case "sendenergy":
                case "sendgift":
                {
                    Member to = Find(I(f, "r"));
                    if (to == null || to.GiftDeny != 0) return R("ErrorCode", 5104);
                    to.Gifts.Add(new Gift { Seq = _store.NextSeq++, SenderWid = me.Wid });
                    if (name == "sendenergy") me.EnergySent[to.Wid] = DateTime.Now;
                    return R();
                }
                case "setgiftdeny":
                    me.GiftDeny = I(f, "d");
                    return R();
                case "energyinfo":
                {
                    int added = Refill(me);
                    return R("AddEnergy", added, "HasEnergy", me.Energy, "MaxEnergy", me.MaxEnergy, "NextEnergy", NextEnergySec(me), "GiftCount", me.Gifts.Count);
                }
                case "buygoods":
                    return Buy(me, I(f, "gid"), I(f, "e"));
                case "gamestart":
                    // A run spends one energy (refused at none) and one of each power-up kit listed in i.
                    Refill(me);
                    if (me.Energy <= 0) return R("ErrorCode", NoEnergy, "OTP", 0, "TrialToken", string.Empty);
                    if (me.Energy >= me.MaxEnergy) me.EnergyTime = DateTime.Now;
                    me.Energy--;
                    foreach (int kit in Ids(S(f, "i")).Where(k => k >= 1 && k <= me.Items.Length && me.Items[k - 1] > 0)) me.Items[kit - 1]--;
                    me.Otp = new Random().Next(1, int.MaxValue);
                    return R("OTP", me.Otp, "TrialToken", string.Empty);
                case "gameend":
                {
                    if (I(f, "o") != me.Otp || me.Otp == 0) return R("ErrorCode", 5504);
                    me.Otp = 0;
                    foreach (string[] counter in RunCounters) me.Mission[counter[1]] += I(f, counter[0]);
                    me.Mission["PlayCount"]++;
                    me.Mission["TopScore"] = Math.Max(me.Mission["TopScore"], I(f, "s"));
                    me.Score = Math.Max(me.Score, I(f, "s"));
                    me.Distance = Math.Max(me.Distance, I(f, "d"));
                    me.Gold += I(f, "gg");
                    if (S(f, "tc").Length > 0) me.Trial = S(f, "tc").PadRight(40, '5');
                    // A daily mission cleared (dmc) counts up to the DailyMission table's 2 a day: the first pays items, the second gold.
                    MissionDay(me);
                    int cleared = 0, item = 0, amount = 0;
                    if (I(f, "dmc") == 1 && me.Mission["DailyMissionCount"] < 2)
                    {
                        cleared = ++me.Mission["DailyMissionCount"];
                        if (cleared == 1) me.Items[(item = _store.DailyMissionItem) - 1] += amount = _store.DailyMissionItemCount;
                        else me.Gold += amount = _store.DailyMissionGold;
                    }
                    return R("DailyMissionCount", cleared, "ItemNumber", item, "Amount", amount, "GoldBalance", me.Gold, "CashBalance", me.Cash, "RewardItem", 0, "BonusCash", 0);
                }
                case "changeagent":
                    me.Agent = I(f, "hid");
                    AddHero(me, me.Agent);
                    return R("HId", me.Agent);
                case "checkmyinternet":
                case "requestgift":
                case "sendboast":
                case "namingeventreward":
                case "schedulepush":
                    return R();
                case "revieweventreward":
                    return R("Balance", me.Cash);
                case "checkineventreward":
                    // Once a day in the check-in term.
                    if (!InTerm("checkineventterm") || me.LastCheckIn.Date == DateTime.Today)
                        return R("ErrorCode", 5401, "Balance", me.Cash, "GoldBalance", me.Gold, "GoodsPackageID", 0);
                    me.LastCheckIn = DateTime.Now;
                    me.Cash += _store.CheckInCrystal;
                    me.Gold += _store.CheckInGold;
                    return R("Balance", me.Cash, "GoldBalance", me.Gold, "GoodsPackageID", _store.CheckInGoodsPackageID);
                case "checkcoupon":
                    return R("ErrorCode", -1);
                case "checkrecharge":
                    return R("ErrorMsg", string.Empty, "Sid", _nextSid++,
                        "GoogleKey", string.IsNullOrEmpty(EncryptKey) ? string.Empty : HttpUtility.UrlEncode(Encrypt(string.Empty)));
                case "checkrechargeforios":
                case "checkrechargeforwindows":
                    return R("ErrorMsg", string.Empty, "Sid", _nextSid++);
                case "recharge":
                case "rechargeforios":
                case "rechargeforwindows":
                    // A store purchase is never granted.
                    return R("ErrorCode", -4, "ErrorMsg", "no purchase record", "Balance", me.Cash);
                case "addfriend":
                case "delfriend":
                    foreach (Member friend in Ids(S(f, "fwid")).Select(Find).Where(x => x != null && x != me))
                    {
                        bool add = name == "addfriend";
                        if (add != me.Friends.Contains(friend.Wid)) { if (add) me.Friends.Add(friend.Wid); else me.Friends.Remove(friend.Wid); }
                        if (add != friend.Friends.Contains(me.Wid)) { if (add) friend.Friends.Add(me.Wid); else friend.Friends.Remove(me.Wid); }
                    }
                    return R();
                case "friendlist":
                    return R("friends", FriendsOf(me).Select(m => (object)R("Wid", m.Wid, "ProviderUid", m.Kid, "NextSendEnergy", NextSendEnergy(me, m),
                        "GiftDeny", m.GiftDeny, "InviteDeny", 0)).ToList());
                case "friendrank":
                    return R("friends", FriendsOf(me).Select(m => (object)R("Wid", m.Wid, "ProviderUid", m.Kid, "FriendRankPoint", m.Score,
                        "FriendRankPointOld", m.Score, "NextSendEnergy", NextSendEnergy(me, m), "NextRequestGift", 0, "GiftDeny", m.GiftDeny, "InviteDeny", 0)).ToList());
                case "getfriendsmember":
                {
                    List<string> kids = S(f, "kids").Split(',').ToList();
                    return R("friends", _store.Members.Where(m => kids.Contains(m.Kid))
                        .Select(m => (object)R("ProviderUid", m.Kid, "Wid", m.Wid, "ConnectId", m.Kid)).ToList());
                }
                case "invite":
                    if (me.Invited.Contains(S(f, "kid"))) return R("ErrorCode", 5320);
                    me.Invited.Add(S(f, "kid"));
                    me.InviteToday++;
                    me.Mission["InviteFriends"]++;
                    return R("InviteCount", me.Invited.Count, "Balance", me.Cash, "GameBalance", me.Gold, "Hid", 0, "InviteTodayCount", me.InviteToday);
                case "invitelist":
                    return R("InviteCount", me.Invited.Count, "InviteTodayCount", me.InviteToday,
                        "inviteusers", me.Invited.Select(k => (object)R("ProviderUid", k)).ToList());
                case "updateuserimg":
                    return R("NewImgUrl", S(f, "i"));
                case "updateusernick":
                    me.Nick = S(f, "n");
                    return R("NewNick", me.Nick);
            }
            return R("ErrorCode", -999);
        }

        /// <summary>Pays the goods' price in gold or crystals and hands over what it holds.</summary>
        Dictionary<string, object> Buy(Member me, int index, int extra)
        {
            Dictionary<string, object> goods = _goods.FirstOrDefault(g => (int)g["GoodsIndex"] == index);
            if (goods == null) return R("ErrorCode", 5001, "ErrorMsg", "no such goods");
            int coin = (int)goods["PriceCoin"], cash = (int)goods["PriceCash"], type = (int)goods["Type"];
            int item = (int)goods["ItemIndex"], account = (int)goods["Account"];
            if (me.Gold < coin || me.Cash < cash) return R("ErrorCode", 5002, "ErrorMsg", "not enough balance");
            // A gacha is for a hero the member holds (extra); keeping the old abilities needs a roll before it.
            Hero hero = me.Heroes.FirstOrDefault(h => h.Hid == extra);
            if (type == Gatcha && (hero == null || (item == 3 && hero.Kept.Count == 0)))
                return R("ErrorCode", 5003, "ErrorMsg", "no such hero roll");
            me.Gold -= coin;
            me.Cash -= cash;
            if (type == Gold) me.Gold += account;
            else if (type == ShieldPoint) me.Energy += account;
            else if (type == ItemPowerUpKit) me.Items[item - 1] += account;
            else if (type == HeroGold || type == HeroCash) AddHero(me, item);
            else if (type == Gatcha && item == 3) { hero.Abilities = hero.Kept; hero.Kept = new Dictionary<string, int>(); }
            else if (type == Gatcha) Roll(hero, item);
            else if (type == UpgradeOreRate) me.OreRateLevel = item;
            else if (type == UpgradePlayTime) me.PlayTimeLevel = item;
            else if (type == UpgradeItemTime) me.ItemTimeLevel = item;
            return R("ErrorMsg", string.Empty, "GoodsIndex", index, "Type", type, "Balance", me.Cash, "GameBalance", me.Gold, "BonusCash", 0);
        }

        #endregion

        #region TCP

        void ServeTcp()
        {
            TcpListener listener = _tcp;
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => ServeClient(client)) { IsBackground = true }.Start();
            }
        }

        void ServeClient(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                List<byte> pending = new List<byte>();
                byte[] buffer = new byte[4096];
                try
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        pending.AddRange(buffer.Take(read));
                        byte[] payload;
                        while ((payload = NextFrame(pending)) != null)
                        {
                            byte[] reply = AnswerFrame(payload);
                            if (reply != null) stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
                catch (IOException) { }
            }
        }

        static byte[] NextFrame(List<byte> pending)
        {
            while (pending.Count >= 2 && (pending[0] != 0xA1 || pending[1] != 0xB1)) pending.RemoveAt(0);
            if (pending.Count < 4) return null;
            int length = BitConverter.ToInt16(new[] { pending[2], pending[3] }, 0);
            if (pending.Count < length + 6) return null;
            byte[] payload = pending.Skip(4).Take(length).ToArray();
            pending.RemoveRange(0, length + 6);
            return payload;
        }

        byte[] AnswerFrame(byte[] payload)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(payload));
            MemoryStream body = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(body);
            short command = reader.ReadInt16();
            lock (_lock)
            {
                if (_tcp == null) return null;
                if (command == 1000)
                {
                    List<Member> members = new List<Member>();
                    for (int n = reader.ReadInt16(); n > 0; n--)
                    {
                        Member m = Find(reader.ReadInt32());
                        if (m != null) members.Add(m);
                    }
                    writer.Write((short)7);
                    writer.Write((short)members.Count);
                    foreach (Member m in members) { writer.Write(m.Wid); writer.Write(m.Score); writer.Write(m.Distance); }
                }
                else if (command == 1001)
                {
                    Member m = Find(reader.ReadInt32());
                    int score = reader.ReadInt32(), distance = reader.ReadInt32();
                    if (m != null) { m.Score = Math.Max(m.Score, score); m.Distance = Math.Max(m.Distance, distance); }
                    writer.Write((short)8);
                    writer.Write((short)(m != null ? 1 : 0));
                }
                else if (command == 1002)
                {
                    Member m = Find(reader.ReadInt32());
                    List<Member> friends = m != null ? FriendsOf(m) : new List<Member>();
                    writer.Write((short)9);
                    writer.Write((short)friends.Count);
                    foreach (Member friend in friends)
                    {
                        byte[] kid = Encoding.UTF8.GetBytes(friend.Kid ?? string.Empty);
                        writer.Write(friend.Wid);
                        writer.Write((short)kid.Length);
                        writer.Write(kid);
                        writer.Write((byte)friend.GiftDeny);
                        writer.Write((byte)0);
                        writer.Write(NextSendEnergy(m, friend));
                        writer.Write(0);
                    }
                }
                else return null;
                Save();
            }
            MemoryStream frame = new MemoryStream();
            frame.Write(new byte[] { 0xA1, 0xB1 }, 0, 2);
            frame.Write(BitConverter.GetBytes((short)body.Length), 0, 2);
            frame.Write(body.ToArray(), 0, (int)body.Length);
            frame.Write(new byte[] { 0x1A, 0x1B }, 0, 2);
            return frame.ToArray();
        }

        #endregion
    }
}
