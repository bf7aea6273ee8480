// Stand-in for the product's REST server (the paths of InterfaceConstant): a small HTTP program on 127.0.0.1 that keeps
// accounts, codes, tokens, data store, messages, orders and reports in memory and in <data>/state.json, and makes the
// asset packages of its catalogue (assets.json) when they are asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using LitJson;

namespace StoryboardServer
{
    /// <summary>
    /// Replies are {status, info, data, seqId} with data the AES text (Tools.EncryptionAES, key seqId) of the answer's
    /// JSON; dataStore answers go plain, as their callers read them. A call of a signed-in user carries the newest token
    /// of its account; an older one is answered RELOGIN (2). /test/... paths (POST) are the tests' own levers.
    /// </summary>
    public class Server
    {
        private const int Relogin = 2;
        private static readonly string[] SignedIn = { "account/getUserInfo", "account/editUserInfo", "msg/list", "msg/read", "dataStore/list", "dataStore/add",
            "dataStore/update", "dataStore/delete", "order/add", "order/pay", "order/isPayOK", "vipCharge/cdkey", "imageAI/add" };
        private readonly string dataDir;
        private readonly JsonData state;
        private readonly Random random = new Random();
        private JsonData catalog;
        private HttpListener listener;
        private long seq = 1000;

        public int Port { get; private set; }
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }
        public string StateFile { get { return Path.Combine(dataDir, "state.json"); } }

        public Server(string dataDir)
        {
            this.dataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(this.dataDir);
            state = File.Exists(StateFile) ? JsonMapper.ToObject(File.ReadAllText(StateFile)) : Obj();
            foreach (string key in new[] { "users", "tokens", "wx", "cdkeys" })
            {
                if (!state.ContainsKey(key)) state[key] = Obj();
            }
            foreach (string key in new[] { "codes", "orders", "store", "messages", "feedback", "bugs", "logActions", "runLogs", "imageAI", "versions", "clientAuth" })
            {
                if (!state.ContainsKey(key)) state[key] = List(new JsonData[0]);
            }
            if (!state.ContainsKey("nextId")) state["nextId"] = 1;
        }

        public static void Main(string[] args)
        {
            int port;
            if (!int.TryParse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("STORYBOARD_SERVER_PORT"), out port)) port = 8866;
            Server server = new Server(args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("STORYBOARD_SERVER_DATA") ?? "server-data");
            server.Start(port);
            Console.WriteLine("server stand-in on " + server.BaseUrl + ", state in " + server.StateFile);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on 127.0.0.1:port (0 takes a free port). The catalogue is <data>/assets.json if there is one, else the
        /// assets.json shipped beside the program; "{HOST}" in it becomes BaseUrl.
        /// </summary>
        public void Start(int port = 0)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            string file = Path.Combine(dataDir, "assets.json");
            if (!File.Exists(file)) file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Server).Assembly.CodeBase).LocalPath), "assets.json");
            catalog = JsonMapper.ToObject(File.ReadAllText(file).Replace("{HOST}", BaseUrl));
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>
        /// The newest verification code issued to phone for type (800 register, 801 reset), or null.
        /// </summary>
        public string Code(string phone, int type)
        {
            lock (state)
            {
                JsonData code = Items(state["codes"]).LastOrDefault(c => S(c["phone"]) == phone && N(c["type"]) == type);
                return code == null ? null : S(code["code"]);
            }
        }

        private class Call
        {
            public readonly Dictionary<string, string> fields = new Dictionary<string, string>();
            public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
            public string token;

            public string this[string key]
            {
                get { string value; return fields.TryGetValue(key, out value) ? value : null; }
            }

            public int Int(string key, int fallback = 0)
            {
                int value;
                return int.TryParse(this[key], out value) ? value : fallback;
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string[] url = request.RawUrl.Split(new[] { '?' }, 2);
            string path = Regex.Replace(url[0], "/+", "/");
            Console.WriteLine(request.HttpMethod + " " + path);
            try
            {
                if (request.HttpMethod == "GET" && (path.StartsWith("/files/") || path.StartsWith("/packages/")))
                {
                    string local = Uri.UnescapeDataString(path.Substring(1));
                    bool found = !local.Contains("..") && File.Exists(local = Path.Combine(dataDir, local));
                    byte[] body = found ? File.ReadAllBytes(local) : path.StartsWith("/packages/") ? Package(BaseUrl + path.Substring(1)) : null;
                    Send(context, body != null ? 200 : 404, body ?? new byte[0], path.EndsWith(".png") ? "image/png" : path.EndsWith(".jpg") ? "image/jpeg" : "application/octet-stream");
                    return;
                }
                Call call = Read(request, url.Length > 1 ? url[1] : "");
                if (path == "/qr")
                {
                    Send(context, 200, Qr(call["text"] ?? ""), "image/png");
                    return;
                }
                JsonData reply;
                bool plain = path.StartsWith("/test/") || path.StartsWith("/rest/api/dataStore/");
                lock (state)
                {
                    reply = path.StartsWith("/test/") ? Test(path.Substring(6), call) : path.StartsWith("/rest/api/") ? Route(path.Substring(10), call) : null;
                    if (request.HttpMethod == "POST")
                    {
                        File.WriteAllText(StateFile, Text(state, true));
                    }
                }
                if (reply == null)
                {
                    Send(context, 404, Obj("status", 404, "info", "no such path: " + path));
                }
                else if (plain)
                {
                    Send(context, 200, reply);
                }
                else
                {
                    long seqId = Interlocked.Increment(ref seq);
                    Send(context, 200, Obj("status", reply["status"], "info", reply.ContainsKey("info") ? reply["info"] : "", "data", Tools.EncryptionAES.AESEncrypts(Text(reply), seqId.ToString()), "seqId", seqId));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Send(context, 500, Obj("status", 500, "info", e.Message));
            }
        }

        /// <summary>
        /// The query's fields, then the body's: a JSON object, or a multipart form (fields, and files under their keys).
        /// </summary>
        private static Call Read(HttpListenerRequest request, string query)
        {
            Call call = new Call();
            call.token = request.Headers["token"];
            foreach (string pair in query.Split('&').Where(p => p.Length > 0))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                call.fields[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            string type = request.ContentType ?? "";
            Encoding latin = Encoding.GetEncoding("ISO-8859-1");
            if (type.Contains("multipart/form-data"))
            {
                string boundary = "--" + Regex.Match(type, "boundary=\"?([^\";]+)").Groups[1].Value;
                foreach (string part in latin.GetString(body.ToArray()).Split(new[] { boundary }, StringSplitOptions.None))
                {
                    int split = part.IndexOf("\r\n\r\n");
                    Match name = Regex.Match(split < 0 ? "" : part.Substring(0, split), "name=\"([^\"]*)\"(; filename=)?");
                    if (!name.Success) continue;
                    byte[] content = latin.GetBytes(part.Substring(split + 4, Math.Max(0, part.Length - split - 6)));
                    if (name.Groups[2].Success) call.files[name.Groups[1].Value] = content;
                    else call.fields[name.Groups[1].Value] = Encoding.UTF8.GetString(content);
                }
            }
            else if (body.Length > 0)
            {
                try
                {
                    JsonData json = JsonMapper.ToObject(Encoding.UTF8.GetString(body.ToArray()));
                    foreach (string key in json.IsObject ? json.Keys : new string[0])
                    {
                        call.fields[key] = json[key] == null ? null : json[key].IsObject || json[key].IsArray ? json[key].ToJson() : json[key].ToString();
                    }
                }
                catch (JsonException)
                {
                    Console.WriteLine("body is not JSON");
                }
            }
            if (string.IsNullOrEmpty(call.token)) call.token = call["token"];
            return call;
        }

        private JsonData Route(string name, Call call)
        {
            switch (name)
            {
                case "account/sendMsgCode": return SendCode(call["phone"], call.Int("type"));
                case "account/reg": return Register(call);
                case "account/resetpwd": return ResetPassword(call);
                case "account/log": return LogIn(call["account"], call["password"]);
                case "account/checkToken": return CheckToken(call.token);
                case "account/getWXLogin":
                    string wxState = Guid.NewGuid().ToString("N");
                    state["wx"][wxState] = Obj("scanned", false, "account", null, "token", null);
                    return Obj("status", 1, "state", wxState, "qrcode", BaseUrl + "qr?text=" + Uri.EscapeDataString("storyboard-wx:" + wxState));
                case "account/getWXLoginStatus": return WechatStatus(call["state"]);
                case "account/userTryVipCheck":
                case "account/userTryVipSet":
                case "clientAuth/start":
                case "clientAuth/end":
                    if (name.StartsWith("clientAuth/")) Record("clientAuth", call);
                    return Obj("status", 0, "result", 0, "time", 0, "info", "未授权");
                case "appVersion/checkUpate":
                    int code = call.Int("versionCode");
                    JsonData newest = Items(state["versions"]).OrderBy(v => N(v["versionCode"])).LastOrDefault();
                    return newest != null && N(newest["versionCode"]) > code
                        ? Obj("status", 1, "versionCode", newest["versionCode"], "url", newest["url"], "info", newest["info"])
                        : Obj("status", 1, "versionCode", code, "info", "已是最新版本");
                case "assets_category/list": return Obj("status", 1, "list", catalog["categories"]);
                case "assets/list": return Obj("status", 1, "list", List(Items(catalog["assets"]).Where(a => S(a["categoryId"]) == call["categoryId"])));
                case "levelAssets/list": return LevelAssets(call);
                case "notice/ApiList": return Obj("status", 1, "list", catalog["notices"]);
                case "goods/list":
                    JsonData goods = List(Items(catalog["goods"]).Where(g => string.IsNullOrEmpty(call["categoryId"]) || S(g["categoryId"]) == call["categoryId"]));
                    return Obj("status", 1, "size", goods.Count, "list", goods);
                case "bug/add": return Record("bugs", call);
                case "feedback/add": return Record("feedback", call);
                case "logAction/add": return Record("logActions", call);
                case "runLog/add": return Record("runLogs", call);
            }
            if (!SignedIn.Contains(name))
            {
                return null;
            }
            JsonData refusal;
            JsonData user = Caller(call.token, out refusal);
            if (user == null)
            {
                // UserBean reads an id from every getUserInfo answer.
                if (name == "account/getUserInfo") refusal["id"] = 0;
                return refusal;
            }
            switch (name)
            {
                case "account/getUserInfo": return Profile(user, null);
                case "account/editUserInfo": return EditUser(user, call);
                case "msg/list":
                    int type = call.Int("type", -1);
                    JsonData messages = List(Items(state["messages"]).Where(m => S(m["owner"]) == S(user["phone"]) && (type < 0 || N(m["type"]) == type)).Reverse().Select(m => Copy(m, "owner")));
                    return Obj("status", 1, "size", messages.Count, "list", messages);
                case "msg/read":
                    JsonData message = Items(state["messages"]).FirstOrDefault(m => S(m["owner"]) == S(user["phone"]) && S(m["id"]) == call["mid"]);
                    if (message != null) message["isRead"] = 1;
                    return Obj("status", message == null ? 0 : 1, "info", message == null ? "消息不存在" : "");
                case "dataStore/list":
                    // A user's favourite folder trees (type 0, named by the collection type 1..3) are made on first asking.
                    if (call["type"] == "0" && !Items(state["store"]).Any(s => S(s["owner"]) == S(user["phone"]) && N(s["type"]) == 0))
                        foreach (string tree in new[] { "1", "2", "3" })
                            state["store"].Add(Obj("id", NextId(), "owner", user["phone"], "type", 0, "name", tree, "tag", "", "data", "", "cdt", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), "cover", ""));
                    return Obj("status", 1, "list", List(Items(state["store"]).Where(s => S(s["owner"]) == S(user["phone"]) && S(s["type"]) == call["type"]
                        && (string.IsNullOrEmpty(call["name"]) || S(s["name"]) == call["name"]) && (string.IsNullOrEmpty(call["tag"]) || S(s["tag"]) == call["tag"]))
                        .Select(s => Copy(s, "owner"))));
                case "dataStore/add":
                    JsonData item = Obj("id", NextId(), "owner", user["phone"], "type", call.Int("type"), "name", call["name"] ?? "", "tag", call["tag"] ?? "",
                        "data", call["data"] ?? "", "cdt", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), "cover", "");
                    foreach (KeyValuePair<string, byte[]> file in call.files)
                    {
                        item[Path.GetFileNameWithoutExtension(file.Key)] = SaveFile("store", file.Key, file.Value);
                    }
                    state["store"].Add(item);
                    return Obj("status", 1, "result", item["id"]);
                case "dataStore/update":
                case "dataStore/delete":
                    JsonData stored = Items(state["store"]).FirstOrDefault(s => S(s["owner"]) == S(user["phone"]) && S(s["id"]) == call["id"]);
                    if (stored == null) return Obj("status", 0, "info", "记录不存在");
                    if (name == "dataStore/delete") ((IList)state["store"]).Remove(stored);
                    foreach (string key in new[] { "name", "tag", "data" }.Where(k => name == "dataStore/update" && call[k] != null))
                    {
                        stored[key] = call[key];
                    }
                    return Obj("status", 1, "info", "");
                case "order/add":
                    JsonData goods = Items(catalog["goods"]).FirstOrDefault(g => S(g["id"]) == call["goodsId"]);
                    if (goods == null) return Obj("status", 0, "info", "商品不存在", "data", Obj("result", 0, "sn", ""));
                    string sn = DateTime.Now.ToString("yyyyMMddHHmmss") + NextId();
                    state["orders"].Add(Obj("sn", sn, "owner", user["phone"], "goodsId", goods["id"], "count", call.Int("count", 1), "payType", null, "paid", false));
                    return Obj("status", 1, "data", Obj("result", 1, "sn", sn));
                case "order/pay":
                case "order/isPayOK":
                    JsonData order = Items(state["orders"]).FirstOrDefault(o => S(o["owner"]) == S(user["phone"]) && S(o["sn"]) == call["sn"]);
                    if (name == "order/isPayOK") return Obj("status", order == null ? 0 : 1, "data", Obj("payOK", order != null && (bool)order["paid"] ? 1 : 0));
                    if (order == null) return Obj("status", 0, "info", "订单不存在", "data", Obj("status", 0, "qrcode", ""));
                    order["payType"] = call.Int("payType");
                    return Obj("status", 1, "data", Obj("status", 1, "qrcode", BaseUrl + "qr?text=" + Uri.EscapeDataString("storyboard-pay:" + call["sn"] + ":" + call["payType"])));
                case "vipCharge/cdkey":
                    string cdkey = call["sn"] ?? "";
                    if (!state["cdkeys"].ContainsKey(cdkey) || (bool)state["cdkeys"][cdkey]) return Obj("status", 401, "info", "兑换码无效");
                    state["cdkeys"][cdkey] = true;
                    GrantVip(user, 365);
                    return Obj("status", 1, "info", "兑换成功");
                case "imageAI/add":
                    long left = N(user["imageAIBalance"]);
                    if (left <= 0 || call.files.Count == 0) return Obj("status", 0, "info", "渲染次数不足", "imageAIBalance", left);
                    user["imageAIBalance"] = left - 1;
                    KeyValuePair<string, byte[]> picture = call.files.First();
                    string url = SaveFile("imageai", picture.Key, picture.Value);
                    state["imageAI"].Add(Obj("owner", user["phone"], "type", call["type"], "parameter", call["parameter"], "url", url));
                    return Obj("status", 1, "url", url, "imageAIBalance", left - 1);
            }
            return null;
        }

        private JsonData SendCode(string phone, int type)
        {
            bool known = phone != null && state["users"].ContainsKey(phone);
            if (string.IsNullOrEmpty(phone) || (type != 800 && type != 801)) return Obj("status", 0, "info", "参数错误");
            if (type == 800 && known) return Obj("status", 0, "info", "该手机号已注册");
            if (type == 801 && !known) return Obj("status", 0, "info", "该手机号未注册");
            string code = random.Next(100000, 1000000).ToString();
            state["codes"].Add(Obj("phone", phone, "type", type, "code", code, "time", Now(), "used", false));
            Console.WriteLine("verification code for " + phone + " (type " + type + "): " + code);
            return Obj("status", 1, "info", "验证码已发送");
        }

        /// <summary>
        /// The newest code issued to phone for type must be the one given, unused and at most 30 minutes old; it is used up.
        /// </summary>
        private bool TakeCode(string phone, int type, string given)
        {
            JsonData code = Items(state["codes"]).LastOrDefault(c => S(c["phone"]) == phone && N(c["type"]) == type);
            if (code == null || S(code["code"]) != given || (bool)code["used"] || Now() - N(code["time"]) > 1800) return false;
            code["used"] = true;
            return true;
        }

        private JsonData Register(Call call)
        {
            string phone = call["phone"];
            if (string.IsNullOrEmpty(phone) || string.IsNullOrEmpty(call["password"])) return Obj("status", 0, "info", "手机号和密码不能为空");
            if (state["users"].ContainsKey(phone)) return Obj("status", 0, "info", "该手机号已注册");
            if (!TakeCode(phone, 800, call["code"])) return Obj("status", 0, "info", "验证码错误");
            state["users"][phone] = Obj("id", NextId(), "phone", phone, "password", Hash(call["password"]), "nickName", phone, "img", "", "sex", 0,
                "birthday", null, "province", "", "city", "", "district", "", "school", "", "info", "", "isVip", 0, "vipExpireDate", "",
                "imageAIBalance", 0, "isBuy", 0, "coupon", call["coupon"] ?? "", "token", null);
            AddMessage(phone, 0, "欢迎注册", "欢迎使用本软件。");
            return Obj("status", 1, "info", "注册成功");
        }

        private JsonData ResetPassword(Call call)
        {
            string phone = call["phone"] ?? "";
            if (!state["users"].ContainsKey(phone)) return Obj("status", 0, "info", "该手机号未注册");
            if (string.IsNullOrEmpty(call["password"])) return Obj("status", 0, "info", "密码不能为空");
            if (!TakeCode(phone, 801, call["code"])) return Obj("status", 0, "info", "验证码错误");
            state["users"][phone]["password"] = Hash(call["password"]);
            return Obj("status", 1, "info", "密码已重置");
        }

        private JsonData LogIn(string account, string password)
        {
            if (account == null || !state["users"].ContainsKey(account) || S(state["users"][account]["password"]) != Hash(password ?? ""))
            {
                return Obj("status", 0, "info", "账号或密码错误");
            }
            return Profile(state["users"][account], NewToken(state["users"][account]));
        }

        private string NewToken(JsonData user)
        {
            string token = Guid.NewGuid().ToString("N");
            user["token"] = token;
            state["tokens"][token] = user["phone"];
            return token;
        }

        /// <summary>
        /// The account whose newest token is the given one; otherwise null and the refusal: RELOGIN for a token that a
        /// newer login of its account replaced, status 0 for none.
        /// </summary>
        private JsonData Caller(string token, out JsonData refusal)
        {
            JsonData user = !string.IsNullOrEmpty(token) && state["tokens"].ContainsKey(token) ? state["users"][S(state["tokens"][token])] : null;
            refusal = user == null ? Obj("status", 0, "info", "请先登录") : S(user["token"]) != token ? Obj("status", Relogin, "info", "账号已在别处登录") : null;
            return refusal == null ? user : null;
        }

        private JsonData CheckToken(string token)
        {
            JsonData refusal;
            return Caller(token, out refusal) != null ? Obj("status", 1, "info", "") : refusal;
        }

        private JsonData WechatStatus(string wxState)
        {
            JsonData wx = wxState != null && state["wx"].ContainsKey(wxState) ? state["wx"][wxState] : null;
            if (wx == null) return Obj("status", 0, "info", "二维码已失效");
            if (!(bool)wx["scanned"]) return Obj("status", 0, "info", "未扫码");
            JsonData user = state["users"][S(wx["account"])];
            if (wx["token"] == null) wx["token"] = NewToken(user);
            return Profile(user, S(wx["token"]));
        }

        /// <summary>
        /// What UserBean reads: the account's fields (no password), status 1, today and, at a login, the token.
        /// </summary>
        private static JsonData Profile(JsonData user, string token)
        {
            JsonData profile = Obj("status", 1, "today", DateTime.Now.ToString("yyyy-MM-dd"));
            foreach (string key in user.Keys.Where(k => k != "password" && k != "token" && k != "coupon" && user[k] != null))
            {
                profile[key] = user[key];
            }
            if (token != null) profile["token"] = token;
            return profile;
        }

        /// <summary>
        /// Stores the profile fields sent (birthday "yyyy-M-d" as unix seconds, read back by TimeStamp.GetTime) and a
        /// file sent along as the avatar.
        /// </summary>
        private JsonData EditUser(JsonData user, Call call)
        {
            foreach (string key in new[] { "nickName", "province", "city", "district", "school", "info" }.Where(k => call[k] != null))
            {
                user[key] = call[key];
            }
            if (call["sex"] != null) user["sex"] = call.Int("sex");
            DateTime birthday;
            if (DateTime.TryParseExact(call["birthday"] ?? "", "yyyy-M-d", null, System.Globalization.DateTimeStyles.None, out birthday))
            {
                user["birthday"] = new DateTimeOffset(birthday.AddHours(12), TimeSpan.Zero).ToUnixTimeSeconds();
            }
            foreach (KeyValuePair<string, byte[]> file in call.files.Take(1))
            {
                user["img"] = SaveFile("avatars", file.Key, file.Value);
            }
            return Obj("status", 1, "info", "修改成功");
        }

        /// <summary>
        /// Scene packages by level: without level2 the level2 names under level0/level1, with it their packages; 20 a page.
        /// </summary>
        private JsonData LevelAssets(Call call)
        {
            IEnumerable<JsonData> found = Items(catalog["levelAssets"]).Where(a => S(a["level0"]) == call["level0"] && S(a["level1"]) == call["level1"]);
            IEnumerable<JsonData> page = string.IsNullOrEmpty(call["level2"])
                ? found.Select(a => S(a["level2"])).Distinct().Select(l => Obj("level", l))
                : found.Where(a => S(a["level2"]) == call["level2"]);
            return Obj("status", 1, "list", List(page.Skip((Math.Max(1, call.Int("page", 1)) - 1) * 20).Take(20)));
        }

        /// <summary>
        /// The package of the catalogue entry (scene or level asset) whose url or urlOsx is the one asked for, made as the
        /// resource server ships it: a zip of td.json (the entry's fields) and its bundle, AES-encrypted with the download
        /// key that the program's AES.AESFileDecrypt reads; null for a url the catalogue does not name.
        /// </summary>
        private byte[] Package(string url)
        {
            JsonData entry = Items(catalog["assets"]).Concat(Items(catalog["levelAssets"]))
                .FirstOrDefault(a => new[] { "url", "urlOsx" }.Any(k => a.ContainsKey(k) && S(a[k]) == url));
            if (entry == null) return null;
            string name = S(entry["name"]);
            Func<string, string> field = k => entry.ContainsKey(k) ? S(entry[k]) : "0";
            JsonData td = Obj("name", name, "platform", "StandaloneWindows", "resourcePath", name, "resourceName", name,
                "resourceType", field("resourceType"), "smallClass", field("smallClass"), "status", 1, "data", "",
                "description", entry.ContainsKey("info") ? S(entry["info"]) : name, "customName", name, "sceneType", field("sceneType"),
                "smallSceneType", "0", "weight", 1, "assetTheme", "0", "sceneIntroducePicturePathOne", "",
                "sceneIntroducePicturePathTwo", "", "sceneIntroducePicturePathThree", "", "sceneIntroduceText", entry.ContainsKey("info") ? S(entry["info"]) : "");
            MemoryStream zip = new MemoryStream();
            using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream stream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(zip))
            {
                foreach (KeyValuePair<string, string> file in new Dictionary<string, string> { { "td.json", Text(td) }, { name + ".standalonewindows", "bundle " + name } })
                {
                    stream.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry(file.Key));
                    byte[] bytes = Encoding.UTF8.GetBytes(file.Value);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes("dataSecretKey".PadRight(32, '\0'));
                aes.IV = new byte[16];
                byte[] plain = zip.ToArray();
                return aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            }
        }

        /// <summary>
        /// Keeps a report or log: its fields, the caller's account when signed in, the time and the urls of its files.
        /// </summary>
        private JsonData Record(string list, Call call)
        {
            JsonData refusal;
            JsonData user = Caller(call.token, out refusal);
            JsonData entry = Obj("owner", user == null ? null : user["phone"], "time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (KeyValuePair<string, string> field in call.fields.Where(f => f.Key != "token"))
            {
                entry[field.Key] = field.Value;
            }
            entry["files"] = List(call.files.Select(f => new JsonData(SaveFile(list, f.Key, f.Value))));
            state[list].Add(entry);
            return Obj("status", 1, "info", "");
        }

        private JsonData Test(string name, Call call)
        {
            if (name == "state") return JsonMapper.ToObject(Text(state));
            JsonData user = call["account"] != null && state["users"].ContainsKey(call["account"]) ? state["users"][call["account"]] : null;
            switch (name)
            {
                case "pay":
                    JsonData order = Items(state["orders"]).FirstOrDefault(o => S(o["sn"]) == call["sn"]);
                    if (order == null) return Obj("status", 0, "info", "no such order");
                    order["paid"] = true;
                    JsonData goods = Items(catalog["goods"]).First(g => S(g["id"]) == S(order["goodsId"]));
                    state["users"][S(order["owner"])]["isBuy"] = 1;
                    if (goods.ContainsKey("vipDays") && N(goods["vipDays"]) > 0) GrantVip(state["users"][S(order["owner"])], (int)N(goods["vipDays"]));
                    break;
                case "cdkey":
                    state["cdkeys"][call["code"] ?? ""] = false;
                    break;
                case "wxscan":
                    if (user == null || call["state"] == null || !state["wx"].ContainsKey(call["state"])) return Obj("status", 0, "info", "no such state or account");
                    state["wx"][call["state"]]["scanned"] = true;
                    state["wx"][call["state"]]["account"] = user["phone"];
                    break;
                case "version":
                    state["versions"].Add(Obj("versionCode", call.Int("versionCode"), "url", call["url"] ?? "", "info", call["info"] ?? ""));
                    break;
                case "msg":
                    if (user == null) return Obj("status", 0, "info", "no such account");
                    AddMessage(call["account"], call.Int("type"), call["title"] ?? "", call["content"] ?? "");
                    break;
                case "imageai":
                    if (user == null) return Obj("status", 0, "info", "no such account");
                    user["imageAIBalance"] = call.Int("count");
                    break;
                default:
                    return null;
            }
            return Obj("status", 1);
        }

        private void AddMessage(string phone, int type, string title, string content)
        {
            state["messages"].Add(Obj("id", NextId(), "owner", phone, "type", type, "title", title, "content", content,
                "createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "isRead", 0));
        }

        private static void GrantVip(JsonData user, int days)
        {
            user["isVip"] = 1;
            user["isBuy"] = 1;
            user["vipExpireDate"] = DateTime.Now.AddDays(days).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Saves an uploaded file under <data>/files/folder and returns its url on this server.
        /// </summary>
        private string SaveFile(string folder, string fileName, byte[] bytes)
        {
            string name = folder + "/" + NextId() + "-" + Regex.Replace(Path.GetFileName(fileName.Replace('\\', '/')), "[^A-Za-z0-9._-]", "_");
            Directory.CreateDirectory(Path.Combine(dataDir, "files", folder));
            File.WriteAllBytes(Path.Combine(dataDir, "files", name), bytes);
            return BaseUrl + "files/" + name;
        }

        private static byte[] Qr(string text)
        {
            ZXing.Common.BitMatrix matrix = new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, 200, 200);
            using (Bitmap bitmap = new Bitmap(matrix.Width, matrix.Height))
            using (MemoryStream png = new MemoryStream())
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    for (int y = 0; y < matrix.Height; y++)
                    {
                        bitmap.SetPixel(x, y, matrix[x, y] ? Color.Black : Color.White);
                    }
                }
                bitmap.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        private static void Send(HttpListenerContext context, int code, JsonData json)
        {
            Send(context, code, Encoding.UTF8.GetBytes(Text(json)), "application/json; charset=utf-8");
        }

        private static void Send(HttpListenerContext context, int code, byte[] body, string type)
        {
            try
            {
                context.Response.StatusCode = code;
                context.Response.ContentType = type;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("reply not sent: " + e.Message);
            }
        }

        /// <summary>
        /// JSON text written afresh: JsonData.ToJson() keeps its first text even after a nested value changes.
        /// </summary>
        private static string Text(JsonData json, bool pretty = false)
        {
            JsonWriter writer = new JsonWriter { PrettyPrint = pretty };
            json.ToJson(writer);
            return writer.ToString();
        }

        private int NextId()
        {
            int id = (int)state["nextId"];
            state["nextId"] = id + 1;
            return id;
        }

        private static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private static string Hash(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""))).Replace("-", "").ToLowerInvariant();
            }
        }

        private static string S(JsonData value)
        {
            return value == null ? null : value.ToString();
        }

        private static long N(JsonData value)
        {
            long number;
            return value != null && long.TryParse(value.ToString(), out number) ? number : 0;
        }

        private static IEnumerable<JsonData> Items(JsonData array)
        {
            return array == null ? Enumerable.Empty<JsonData>() : ((IList)array).Cast<JsonData>().ToList();
        }

        private static JsonData List(IEnumerable<JsonData> items)
        {
            JsonData array = new JsonData();
            array.SetJsonType(JsonType.Array);
            foreach (JsonData item in items)
            {
                array.Add(item);
            }
            return array;
        }

        private static JsonData Copy(JsonData item, string leaveOut)
        {
            JsonData copy = Obj();
            foreach (string key in item.Keys.Where(k => k != leaveOut))
            {
                copy[key] = item[key];
            }
            return copy;
        }

        private static JsonData Obj(params object[] pairs)
        {
            JsonData json = new JsonData();
            json.SetJsonType(JsonType.Object);
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                json[(string)pairs[i]] = pairs[i + 1] == null || pairs[i + 1] is JsonData ? (JsonData)pairs[i + 1] : new JsonData(pairs[i + 1]);
            }
            return json;
        }
    }
}
