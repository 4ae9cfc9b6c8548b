// Stand-in for the game's web service (accounts, friends, scores, social login) and the two social-network calls the game makes: in memory, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class GameServer
    {
        const int MaxFriends = 50, PageSize = 50;
        /// <summary>
        /// For any token it knows, the permissions call reports all five of these as granted,
        /// whereas Facebook's Graph API reports what the person actually granted or declined.
        /// </summary>
        static readonly string[] Permissions = { "public_profile", "user_friends", "email", "publish_actions", "user_photos" };
        static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGP4DwQACfsD/fteaysAAAAASUVORK5CYII=");

        class Account
        {
            public string Id, Name, Password, Email, FbId;
            public int Score, Level, Combo, Cash;
            public HashSet<string> Friends = new HashSet<string>();
        }

        class Reply
        {
            public int Status = 200;
            public string Type, Authenticate;
            public byte[] Body = new byte[0];
        }

        readonly List<Account> accounts = new List<Account>();
        readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
        readonly Dictionary<string, string> fbTokens = new Dictionary<string, string>();
        public readonly List<(string FacebookId, string Message, byte[] Image)> Photos = new List<(string, string, byte[])>();
        HttpListener listener;

        public int Port { get; private set; }
        public string BaseUrl => "http://127.0.0.1:" + Port;

        public static GameServer Start(int port)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var server = new GameServer { Port = port, listener = new HttpListener() };
            server.listener.Prefixes.Add(server.BaseUrl + "/");
            server.listener.Start();
            Task.Run(server.Loop);
            return server;
        }

        public void Stop() => listener.Close();

        async Task Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(ctx));
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var body = new MemoryStream();
            ctx.Request.InputStream.CopyTo(body);
            Reply r;
            lock (accounts)
            {
                try { r = Route(ctx.Request, body.ToArray()); }
                catch (Exception) { r = Bad(); }
            }
            var res = ctx.Response;
            res.StatusCode = r.Status;
            if (r.Type != null) res.ContentType = r.Type;
            if (r.Authenticate != null) res.AddHeader("WWW-Authenticate", r.Authenticate);
            res.ContentLength64 = r.Body.Length;
            res.OutputStream.Write(r.Body, 0, r.Body.Length);
            res.Close();
        }

        Reply Route(HttpListenerRequest req, byte[] body)
        {
            string path = req.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            string fbToken = req.QueryString["access_token"];
            if (path == "/token") return Token(System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
            if (path == "/v2.2/me/permissions") return FbPermissions(fbToken);
            if (path == "/v2.2/me/photos") return FbPhoto(fbToken, body);
            if (!path.StartsWith("/api/me/")) return new Reply { Status = 404 };

            JObject o;
            using (var reader = new BsonDataReader(new MemoryStream(body)))
                o = JObject.Load(reader);
            string auth = req.Headers["Authorization"];
            Account me = auth != null && auth.StartsWith("Bearer ") && tokens.TryGetValue(auth.Substring(7).Trim(), out var a) ? a : null;
            switch (path.Substring(8))
            {
                case "register": return Register(o);
                case "fblogin": return FbLogin(o);
                case "getgloballeaderboardposition": return GlobalPosition(o);
                case "getprofilepicture": return ProfilePicture(o, me);
            }
            if (me == null) return new Reply { Status = 401, Authenticate = "Bearer" };
            switch (path.Substring(8))
            {
                case "searchwithname": return Search(o, me);
                case "addsearcheduser": return AddFriend(o, me, false);
                case "addfacebookuser": return AddFriend(o, me, true);
                case "loadscores": return LoadScores(o, me);
                case "loadfacebookfriends": return FacebookFriends(o, me);
                case "postscore": return PostScore(o, me);
            }
            return new Reply { Status = 404 };
        }

        static Reply Bad() => new Reply { Status = 400, Type = "text/plain", Body = Encoding.UTF8.GetBytes("Bad Request") };

        static Reply Json(object o, int status = 200) =>
            new Reply { Status = status, Type = "application/json", Body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(o)) };

        static Reply Bson(JObject o)
        {
            var ms = new MemoryStream();
            using (var writer = new BsonDataWriter(ms)) o.WriteTo(writer);
            return new Reply { Type = "application/bson", Body = ms.ToArray() };
        }

        static bool Blank(string s) => string.IsNullOrWhiteSpace(s);

        Account Find(string name) => accounts.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));

        Account Add(string name, string password, string email, string fbId)
        {
            var a = new Account { Id = "p" + (accounts.Count + 1), Name = name, Password = password, Email = email, FbId = fbId };
            accounts.Add(a);
            return a;
        }

        static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

        JObject AuthToken(Account a)
        {
            string t = NewToken();
            tokens[t] = a;
            return new JObject { ["access_token"] = t, ["token_type"] = "bearer", ["expires_in"] = 1209599, ["userName"] = a.Name };
        }

        string FreeName(string name)
        {
            string n = name;
            for (int i = 1; Find(n) != null; i++) n = name + i;
            return n;
        }

        List<Account> Ranked(IEnumerable<Account> set) => set.OrderByDescending(a => a.Score).ToList();

        JObject Row(Account a, int rank, Account me, bool fbFlag)
        {
            var row = new JObject
            {
                ["PlayerID"] = a.Id, ["Rank"] = rank, ["ProfilePicURL"] = a.Id, ["Name"] = a.Name, ["HighestScore"] = a.Score,
                ["HighestCombo"] = a.Combo, ["Level"] = a.Level, ["Cash"] = a.Cash, ["isLoggedInPlayer"] = a == me
            };
            // Here every pair of Facebook-linked accounts counts as friends, as it also does in
            // LoadScores and FacebookFriends; on Facebook only people who are actually friends
            // appear in each other's friend lists.
            if (fbFlag) row["isFacebookFriend"] = a != me && a.FbId != null && me.FbId != null;
            return row;
        }

        Reply Token(System.Collections.Specialized.NameValueCollection form)
        {
            if (form["grant_type"] != "password") return Json(new { error = "unsupported_grant_type" }, 400);
            var a = Find(form["userName"]);
            if (a == null || a.Password == null || a.Password != form["password"])
                return Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect." }, 400);
            return Json(AuthToken(a));
        }

        Reply Register(JObject o)
        {
            string name = (string)o["Username"], pass = (string)o["Password"], email = (string)o["Email"];
            if (Blank(name) || Blank(pass) || pass != (string)o["ConfirmPassword"] || Blank(email) || !email.Contains('@')) return Bad();
            if (Find(name) != null) return Bson(new JObject { ["status"] = "Username is already taken.", ["token"] = null });
            if (accounts.Any(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase)))
                return Bson(new JObject { ["status"] = "Email is already taken.", ["token"] = null });
            return Bson(new JObject { ["status"] = "registered", ["token"] = AuthToken(Add(name.Trim(), pass, email, null)) });
        }

        string FacebookId(string token)
        {
            // The id is the first 16 hex digits of the token's SHA-256 hash, so each new token
            // yields a new id, whereas on Facebook every token of one person resolves to that
            // person's single id. Only the long-lived token made in FbLogin is mapped back to an
            // existing id.
            if (!fbTokens.TryGetValue(token, out var id))
                fbTokens[token] = id = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(token))).Substring(0, 16).ToLowerInvariant();
            return id;
        }

        // The email address the social network has for a Facebook account: its id at facebook.example.
        static string FacebookEmail(string fbId) => fbId + "@facebook.example";

        public string FacebookEmailOf(string token) { lock (accounts) return FacebookEmail(FacebookId(token)); }

        Reply FbLogin(JObject o)
        {
            string token = (string)o["token"], desired = (string)o["desiredUsername"];
            if (Blank(token)) return Bad();
            string fbId = FacebookId(token);
            var a = accounts.FirstOrDefault(x => x.FbId == fbId);
            if (a == null)
            {
                if (accounts.Any(x => string.Equals(x.Email, FacebookEmail(fbId), StringComparison.OrdinalIgnoreCase)))
                    return Bson(new JObject { ["success"] = false, ["status"] = 5 });  // EmailExists: a player registered that email
                if (desired == null)
                    return Bson(new JObject { ["suggestedUsername"] = FreeName("player" + fbId.Substring(0, 6)), ["success"] = false, ["status"] = 3 });
                if (Blank(desired) || Find(desired) != null)
                    return Bson(new JObject { ["suggestedUsername"] = FreeName(Blank(desired) ? "player" + fbId.Substring(0, 6) : desired.Trim()), ["success"] = false, ["status"] = 4 });
                a = Add(desired.Trim(), null, null, fbId);
            }
            string extended = token;
            if ((bool?)o["needLongLivedAccessToken"] == true) fbTokens[extended = NewToken()] = fbId;
            return Bson(new JObject { ["suggestedUsername"] = a.Name, ["success"] = true, ["status"] = 1, ["token"] = AuthToken(a), ["extendedFacebookToken"] = extended });
        }

        Reply ProfilePicture(JObject o, Account me)
        {
            string id = (string)o["profilePictureID"];
            var who = id == null ? me : accounts.FirstOrDefault(a => a.Id == id);
            return who == null ? Bad() : new Reply { Type = "image/png", Body = BlankPng };
        }

        Reply GlobalPosition(JObject o)
        {
            int score = (int)o["playerScore"];
            if (score < 0) return Bad();
            return Bson(new JObject { ["position"] = 1 + accounts.Count(a => a.Score > score) });
        }

        Reply Search(JObject o, Account me)
        {
            string q = (string)o["query"];
            if (Blank(q) || q.Trim().Length < 3) return Bad();
            var global = Ranked(accounts);
            var found = global.Where(a => a != me && a.Name.Contains(q.Trim(), StringComparison.OrdinalIgnoreCase)).Take(PageSize)
                .Select(a => new JObject { ["PlayerID"] = a.Id, ["Rank"] = global.IndexOf(a) + 1, ["ProfilePicURL"] = a.Id, ["Name"] = a.Name });
            return Bson(new JObject { ["searchUserData"] = new JArray(found) });
        }

        Reply AddFriend(JObject o, Account me, bool facebook)
        {
            var f = accounts.FirstOrDefault(a => a.Id == (string)o["playerID"]);
            if (f == null || f == me || facebook && (f.FbId == null || me.FbId == null)) return Bad();
            string status = "ok";
            if (!me.Friends.Contains(f.Id) && me.Friends.Count >= MaxFriends) status = "full";
            else me.Friends.Add(f.Id);
            return Bson(new JObject { ["status"] = status, ["MaxFriends"] = MaxFriends });
        }

        Reply LoadScores(JObject o, Account me)
        {
            int start = (int)o["StartFrom"];
            IEnumerable<Account> set;
            switch ((int)o["toBeLoaded"])
            {
                case 0: set = accounts.Where(a => a == me || me.Friends.Contains(a.Id)); break;
                case 1: set = accounts; break;
                case 2: set = accounts.Where(a => a == me || a.FbId != null && me.FbId != null); break;
                default: return Bad();
            }
            if (start < 0) return Bad();
            var board = Ranked(set);
            var page = board.Skip(start).Take(PageSize).Select((a, i) => Row(a, start + i + 1, me, true));
            return Bson(new JObject { ["UserScore"] = Row(me, board.IndexOf(me) + 1, me, true), ["FriendScores"] = new JArray(page), ["TotalPlayers"] = board.Count });
        }

        Reply FacebookFriends(JObject o, Account me)
        {
            if (me.FbId == null || !fbTokens.TryGetValue((string)o["token"] ?? "", out var id) || id != me.FbId) return Bad();
            var global = Ranked(accounts);
            var friends = global.Where(a => a != me && a.FbId != null).Select(a => Row(a, global.IndexOf(a) + 1, me, false));
            return Bson(new JObject { ["Friends"] = new JArray(friends) });
        }

        Reply PostScore(JObject o, Account me)
        {
            int score = (int)o["Score"], level = (int)o["Level"], combo = (int)o["HighestCombo"], cash = (int)o["Cash"];
            if (score < 0 || level < 0 || combo < 0 || cash < 0) return Bad();
            me.Score = Math.Max(me.Score, score);
            me.Level = Math.Max(me.Level, level);
            me.Combo = Math.Max(me.Combo, combo);
            me.Cash = cash;
            return Bson(new JObject { ["status"] = "ok" });
        }

        static Reply FbInvalid() => new Reply
        {
            Status = 400, Type = "application/json", Authenticate = "OAuth \"Facebook Platform\" \"invalid_token\" \"Invalid OAuth access token.\"",
            Body = Encoding.UTF8.GetBytes("{\"error\":{\"message\":\"Invalid OAuth access token.\",\"type\":\"OAuthException\",\"code\":190}}")
        };

        Reply FbPermissions(string token)
        {
            if (token == null || !fbTokens.ContainsKey(token)) return FbInvalid();
            return Json(new { data = Permissions.Select(p => new { permission = p, status = "granted" }) });
        }

        Reply FbPhoto(string token, byte[] body)
        {
            // The photo is kept in memory in Photos instead of being published, and the ids
            // returned are built from the list's count; Facebook stores the photo and returns ids
            // of its own.
            if (token == null || !fbTokens.TryGetValue(token, out var fbId)) return FbInvalid();
            string s = Encoding.Latin1.GetString(body);
            int nl = s.IndexOf("\r\n");
            var fields = new Dictionary<string, string>();
            foreach (var part in nl > 0 ? s.Split(s.Substring(0, nl)) : new string[0])
            {
                int h = part.IndexOf("\r\n\r\n");
                var name = Regex.Match(h < 0 ? "" : part.Substring(0, h), "\\bname=\"?([^\";\r\n]*)");
                if (name.Success) fields[name.Groups[1].Value] = part.Substring(h + 4, Math.Max(0, part.Length - h - 6));
            }
            if (!fields.TryGetValue("image", out var image) || image.Length == 0) return Json(new { error = new { message = "(#324) Requires upload file", type = "OAuthException", code = 324 } }, 400);
            fields.TryGetValue("message", out var message);
            Photos.Add((fbId, Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(message ?? "")), Encoding.Latin1.GetBytes(image)));
            return Json(new { id = Photos.Count.ToString(), post_id = fbId + "_" + Photos.Count });
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            var server = GameServer.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine(server.BaseUrl);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
