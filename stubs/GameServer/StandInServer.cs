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

        sealed class Member
        {
            public int Wid, Agent, Gold = 1000, Cash = 30, Energy = 5, MaxEnergy = 5, GiftDeny, Otp, Score, Distance;
            public int PlayTimeLevel, ItemTimeLevel, OreRateLevel, InviteToday;
            public string Kid, Nick = string.Empty, Trial = new string('5', 40), RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            public bool GameUser, Left;
            public readonly List<int> Heroes = new List<int>(), Friends = new List<int>();
            public readonly int[][] Deck = { new int[4], new int[4], new int[4] };
            public readonly int[] Items = new int[5];
            // Today's daily mission is the first code (DayDistance).
            public readonly Dictionary<string, int> Mission = MissionKeys.ToDictionary(k => k, k => k == "DailyMissionCode" ? 1 : 0);
            public readonly List<Dictionary<string, object>> Gifts = new List<Dictionary<string, object>>();
            public readonly List<string> Invited = new List<string>();
        }

        /// <summary>AES key of the game's encryption setting (the host gives the game this one); when set, the data/pdata fields are decrypted with it.</summary>
        public string EncryptKey = "standin-aes-key-0123456789abcdef";
        /// <summary>Sent as RecommendVer and CorecionVer.</summary>
        public string Version = "1.0.0";
        /// <summary>Extra keys of the URL-info reply, e.g. the event terms "checkineventterm" = "from/to".</summary>
        public readonly Dictionary<string, object> UrlInfo = new Dictionary<string, object>();

        readonly object _lock = new object();
        readonly Dictionary<int, Member> _members = new Dictionary<int, Member>();
        readonly Dictionary<string, Dictionary<string, string>> _last = new Dictionary<string, Dictionary<string, string>>();
        readonly List<Dictionary<string, object>> _goods = new List<Dictionary<string, object>>();
        HttpListener _http;
        TcpListener _tcp;
        int _nextWid = 10001, _nextSeq = 1, _nextSid = 1;

        public int HttpPort { get; private set; }
        public int TcpPort { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + HttpPort + "/"; } }

        public static void Main(string[] args)
        {
            StandInServer server = new StandInServer();
            if (args.Length > 2) server.EncryptKey = args[2];
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("HTTP " + server.BaseUrl + "  TCP 127.0.0.1:" + server.TcpPort + "  (Enter stops)");
            Console.ReadLine();
            server.Stop();
        }

        public StandInServer()
        {
            AddGoods(1, Gold, 0, 1000, 10, 0, "Gold1000");
            AddGoods(2, Gold, 0, 5000, 45, 0, "Gold5000");
            AddGoods(11, ShieldPoint, 0, 5, 5, 0, "ShieldPoint5");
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
            for (int i = 1; i <= 3; i++)
                AddGoods(70 + i, Gatcha, i, 1, i == 3 ? 30 : 0, i == 3 ? 0 : 1000 * i, "Gatcha" + i);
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

        public void Stop()
        {
            if (_http != null) _http.Close();
            if (_tcp != null) _tcp.Stop();
            _http = null;
            _tcp = null;
        }

        public void Dispose() { Stop(); }

        /// <summary>The fields of the last request to a protocol, after decryption (null if none came).</summary>
        public Dictionary<string, string> LastRequest(string protocol)
        {
            lock (_lock) return _last.TryGetValue(protocol, out Dictionary<string, string> fields) ? fields : null;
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
                try
                {
                    string name = context.Request.Url.AbsolutePath.Trim('/');
                    Dictionary<string, string> fields = ReadFields(context.Request);
                    Dictionary<string, object> reply;
                    lock (_lock)
                    {
                        if (name.Length > 0) _last[name] = fields;
                        reply = name.Length == 0 ? new Dictionary<string, object>(UrlInfo) : Answer(name, fields);
                    }
                    if (!reply.ContainsKey("ErrorCode")) reply["ErrorCode"] = 0;
                    reply["Inspection"] = 0;
                    reply["CorecionVer"] = Version;
                    reply["RecommendVer"] = Version;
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

        Member Find(int wid) { return _members.TryGetValue(wid, out Member m) ? m : null; }

        Member FindKid(string kid) { return _members.Values.FirstOrDefault(m => m.Kid == kid); }

        Member NewMember(string kid)
        {
            Member m = new Member { Wid = _nextWid++, Kid = kid };
            _members[m.Wid] = m;
            return m;
        }

        Dictionary<string, object> GameUser(Member m)
        {
            return R("ErrorCode", 0, "Wid", m.Wid, "ProviderUid", m.Kid, "GameMoney", m.Gold, "Cash", m.Cash,
                "CurrentAgent", m.Agent, "PlayTimeLevel", m.PlayTimeLevel, "ItemTimeLevel", m.ItemTimeLevel,
                "OreRateLevel", m.OreRateLevel, "HasEnergy", m.Energy, "MaxEnergy", m.MaxEnergy, "NextEnergySec", 0,
                "RegDate", m.RegDate, "GiftCount", m.Gifts.Count, "DailyCrystal", 0, "TrialCount", m.Trial,
                "WeeklyRankCheck", 0, "DailyLoginCount", 1, "FreeCoinEventMsg", string.Empty);
        }

        List<Member> FriendsOf(Member m)
        {
            return new[] { m.Wid }.Concat(m.Friends).Select(Find).Where(f => f != null).ToList();
        }

        static void AddHero(Member m, int hid)
        {
            if (hid > 0 && !m.Heroes.Contains(hid)) m.Heroes.Add(hid);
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
                    if (!me.GameUser || me.Left) return R("ErrorCode", me.Left ? -13 : -10, "Wid", me.Wid);
                    return GameUser(me);
                case "leavemember":
                    me.Left = true;
                    return R();
                case "leavecancel":
                    me.Left = false;
                    return R("Wid", me.Wid);
                case "notice":
                    return R("noticelist", new List<object>());
                case "serverlist":
                    return R("ServerIndex", 1, "IP", "127.0.0.1", "Port", TcpPort);
                case "eventrecharge":
                case "rechargeinfo":
                    return R("itemlist", new List<object>());
                case "rewardweekly":
                    return R("LastWeekRank", -1, "RewardMoney", 0, "GameMoneyBalance", me.Gold, "Item1Balance", me.Items[0], "Item2Balance", me.Items[1]);
                case "itemcount":
                    return R("Item1Count", me.Items[0], "Item2Count", me.Items[1], "Item3Count", me.Items[2], "Item4Count", me.Items[3], "Item5Count", me.Items[4]);
                case "herolist":
                {
                    List<object> heroes = new List<object>();
                    foreach (int hid in me.Heroes)
                    {
                        Dictionary<string, object> hero = R("Hid", hid, "RegDate", me.RegDate);
                        foreach (string stat in HeroStats) hero[stat] = "0";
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
                    Dictionary<string, object> reply = R("Wid", me.Wid, "DailyMissionDate", DateTime.Now.ToString("yyyy-MM-dd"));
                    foreach (KeyValuePair<string, int> counter in me.Mission) reply[counter.Key] = counter.Value;
                    return reply;
                }
                case "giftlist":
                    return R("gifts", me.Gifts);
                case "acceptgift":
                {
                    Dictionary<string, object> gift = me.Gifts.FirstOrDefault(g => (int)g["Seq"] == I(f, "s"));
                    if (gift == null) return R("ErrorCode", 5201);
                    me.Gifts.Remove(gift);
                    int type = (int)gift["ItemType"], count = (int)gift["ItemCount"];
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
                    to.Gifts.Add(R("Seq", _nextSeq++, "SenderWid", me.Wid, "ItemType", 1, "ItemCount", 1, "RegDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                    return R();
                }
                case "setgiftdeny":
                    me.GiftDeny = I(f, "d");
                    return R();
                case "energyinfo":
                    return R("AddEnergy", 0, "HasEnergy", me.Energy, "MaxEnergy", me.MaxEnergy, "NextEnergy", 0, "GiftCount", me.Gifts.Count);
                case "buygoods":
                    return Buy(me, I(f, "gid"), I(f, "e"));
                case "gamestart":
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
                    return R("DailyMissionCount", 0, "ItemNumber", 0, "Amount", 0, "GoldBalance", me.Gold, "CashBalance", me.Cash, "RewardItem", 0, "BonusCash", 0);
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
                    return R("Balance", me.Cash, "GoldBalance", me.Gold, "GoodsPackageID", 0);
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
                    return R("friends", FriendsOf(me).Select(m => (object)R("Wid", m.Wid, "ProviderUid", m.Kid, "NextSendEnergy", 0,
                        "GiftDeny", m.GiftDeny, "InviteDeny", 0)).ToList());
                case "friendrank":
                    return R("friends", FriendsOf(me).Select(m => (object)R("Wid", m.Wid, "ProviderUid", m.Kid, "FriendRankPoint", m.Score,
                        "FriendRankPointOld", m.Score, "NextSendEnergy", 0, "NextRequestGift", 0, "GiftDeny", m.GiftDeny, "InviteDeny", 0)).ToList());
                case "getfriendsmember":
                {
                    List<string> kids = S(f, "kids").Split(',').ToList();
                    return R("friends", _members.Values.Where(m => kids.Contains(m.Kid))
                        .Select(m => (object)R("ProviderUid", m.Kid, "Wid", m.Wid, "ConnectId", m.Kid)).ToList());
                }
                case "invite":
                    if (me.Invited.Contains(S(f, "kid"))) return R("ErrorCode", 5320);
                    me.Invited.Add(S(f, "kid"));
                    me.InviteToday++;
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
            me.Gold -= coin;
            me.Cash -= cash;
            if (type == Gold) me.Gold += account;
            else if (type == ShieldPoint) me.Energy += account;
            else if (type == ItemPowerUpKit) me.Items[item - 1] += account;
            else if (type == HeroGold || type == HeroCash) AddHero(me, item);
            else if (type == Gatcha) AddHero(me, extra);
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
                        writer.Write(0);
                        writer.Write(0);
                    }
                }
                else return null;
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
