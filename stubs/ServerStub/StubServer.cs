// Stand-in (替身) for what the library talks to and what can't be reached here: the account service
// (userapi.asmx), the order service that commands the spider machines (urlorderapi.asmx) and the search
// engines Baidu, Sogou and Haosou. It is not a rebuild of any of them: it runs as an HTTP proxy
// (the library's requests reach it through WebRequest.DefaultWebProxy with their full address),
// keeps its state in memory and computes each answer from what it was sent.
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace ServerStub
{
    public class StubServer
    {
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly HashSet<string> indexed;
        private readonly int startPoint;
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly List<OrderRow> orders = new List<OrderRow>();
        private readonly List<UrlRow> urls = new List<UrlRow>();

        private StubServer(IEnumerable<string> indexed, int startPoint)
        {
            this.indexed = new HashSet<string>(indexed);
            this.startPoint = startPoint;
        }

        /// <summary>
        /// 建立替身服务：--urls 监听地址，--indexed 搜索引擎已收录的url(空白分隔)，--points 新账号的初始积分(默认100)
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            WebApplication app = WebApplication.CreateBuilder(args).Build();
            StubServer stub = new StubServer(
                (app.Configuration["indexed"] ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries),
                int.Parse(app.Configuration["points"] ?? "100"));
            app.Run(stub.Answer);
            return app;
        }

        private async Task Answer(HttpContext ctx)
        {
            HttpRequest req = ctx.Request;
            string path = req.Path.Value ?? "";
            string host = req.Host.Host;
            string answer = null;
            string type = "text/html";
            Encoding encoding = Encoding.UTF8;
            if (host == "www.baidu.com" && path == "/s")
                answer = Search(req.Query["wd"], "百度快照", "抱歉，没有找到与“{0}”相关的网页。");
            else if (host == "www.sogou.com" && path == "/sogou")
                answer = Search(req.Query["query"], "搜狗评级", "{0} 未收录，点击此处提交");
            else if (host == "www.haosou.com" && path == "/s")
                answer = Search(req.Query["q"], "快照", "找不到该URL，可以直接访问 {0}，或提交网址");
            else if (req.HasFormContentType)
            {
                IFormCollection form = await req.ReadFormAsync();
                string name = path.Substring(path.LastIndexOf('/') + 1);
                type = "text/plain";
                lock (accounts)
                {
                    if (path.StartsWith("/userapi.asmx/"))
                    {
                        answer = Asmx(UserApi(name, form));
                        type = "text/xml";
                    }
                    else if (path.StartsWith("/urlorderapi.asmx/"))
                        answer = OrderApi(name, form);
                }
                if (name == "GetZhizUrlList") encoding = Encoding.GetEncoding("GBK");
            }
            // Requests for any other host or path end with 404 here; unlike a real HTTP proxy,
            // nothing is forwarded to the named server.
            if (answer == null)
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            ctx.Response.ContentType = type + "; charset=" + encoding.WebName;
            await ctx.Response.Body.WriteAsync(encoding.GetBytes(answer));
        }

        /// <summary>
        /// 搜索结果页：已收录的url带上收录的字样，否则是没有找到的提示
        /// </summary>
        private string Search(string url, string found, string notFound)
        {
            // A URL counts as indexed only if its exact text was given in --indexed at start;
            // unlike a real search engine, the answer never changes during a run, and the page
            // holds only this one line.
            return "<html><body>" + (indexed.Contains(url) ? url + " " + found : string.Format(notFound, url)) + "</body></html>";
        }

        /// <summary>
        /// 按ASMX的方式包装成string的XML
        /// </summary>
        private static string Asmx(string text)
        {
            if (text == null) return null;
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<string xmlns=\"http://tempuri.org/\">"
                + text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;") + "</string>";
        }

        /// <summary>
        /// 用户接口：Register、Login1、UpdatePwd
        /// </summary>
        private string UserApi(string name, IFormCollection form)
        {
            string username = form["username"];
            accounts.TryGetValue(username ?? "", out Account account);
            if (name == "Register")
            {
                if (account != null) return "用户名已存在";
                accounts[username] = new Account
                {
                    Id = accounts.Count + 1, UserName = username, PassWord = form["password"], QQ = form["qq"],
                    Email = form["email"], RegisterTime = Now(), Point = startPoint, UpDateTime = Now()
                };
                return "注册成功";
            }
            if (name != "Login1" && name != "UpdatePwd") return null;
            if (account == null) return "1";
            if (account.PassWord != (name == "Login1" ? form["password"] : form["oldPwd"])) return "2";
            if (name == "UpdatePwd")
            {
                account.PassWord = form["newPwd"];
                return "修改成功";
            }
            return JsonSerializer.Serialize(new
            {
                UserId = account.Id, account.UserName, account.PassWord, account.QQ, Eamil = account.Email,
                account.RegisterTime, Vip = 0, UrList = new object[0]
            }, JsonOptions);
        }

        /// <summary>
        /// 订单接口：GetJifen、GetUrlCount，以及要账号密码的GetPoint、InsertOrder、GetOrderInfo、GetUrlInfo、GetZhizUrlList
        /// </summary>
        private string OrderApi(string name, IFormCollection form)
        {
            if (name == "GetJifen") return (int.Parse(form["urlsum"]) * int.Parse(form["saveday"])).ToString();
            if (name == "GetUrlCount") return urls.Count(u => u.Statu == int.Parse(form["statu"])).ToString();
            accounts.TryGetValue((string)form["username"] ?? "", out Account account);
            if (account == null) return "error:1";
            if (account.PassWord != form["pwd"]) return "error:2";
            switch (name)
            {
                case "GetPoint":
                    return JsonSerializer.Serialize(new { account.Id, account.UserName, UserPoint = account.Point, account.UpDateTime }, JsonOptions);
                case "InsertOrder":
                    return InsertOrder(account, form);
                case "GetOrderInfo":
                    return JsonSerializer.Serialize(orders.Where(o => o.UserName == account.UserName), JsonOptions);
            }
            if (name != "GetUrlInfo" && name != "GetZhizUrlList") return null;
            OrderRow order = orders.FirstOrDefault(o => o.OrderId.ToString() == form["orderid"] && o.UserName == account.UserName);
            if (order == null) return "false";
            IEnumerable<UrlRow> list = urls.Where(u => u.OrderId == order.OrderId);
            if (name == "GetUrlInfo")
                return JsonSerializer.Serialize(list.Select(u => new { u.Id, u.OrderId, u.Url }), JsonOptions);
            return JsonSerializer.Serialize(list.Select(u => new { u.Id, u.OrderId, u.Url, ZhizSum = indexed.Contains(u.Url) ? 1 : 0 }), JsonOptions);
        }

        /// <summary>
        /// 下单：每行一个url，花费为url数×保留天数
        /// </summary>
        private string InsertOrder(Account account, IFormCollection form)
        {
            List<string> list = ((string)form["urllist"] ?? "").Split('\n').Select(u => u.Trim()).Where(u => u != "").ToList();
            if (list.Count == 0) return "false";
            int day = int.Parse(form["day"]);
            int cost = list.Count * day;
            if (cost > account.Point) return "error:4";
            account.Point -= cost;
            account.UpDateTime = Now();
            OrderRow order = new OrderRow
            {
                OrderId = orders.Count + 1, UserName = account.UserName, UrlSum = list.Count,
                OrderStatu = 0, OrderTime = Now(), SaveDay = day, ReceiveVPN = ""
            };
            orders.Add(order);
            foreach (string url in list)
                urls.Add(new UrlRow { Id = urls.Count + 1, OrderId = order.OrderId, Url = url, Statu = 0 });
            return "true";
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private class Account
        {
            public int Id { get; set; }
            public string UserName { get; set; }
            public string PassWord { get; set; }
            public string QQ { get; set; }
            public string Email { get; set; }
            public string RegisterTime { get; set; }
            public int Point { get; set; }
            public string UpDateTime { get; set; }
        }

        private class OrderRow
        {
            public int OrderId { get; set; }
            public string UserName { get; set; }
            public int UrlSum { get; set; }
            public int OrderStatu { get; set; }
            public string OrderTime { get; set; }
            public int SaveDay { get; set; }
            public string ReceiveVPN { get; set; }
        }

        private class UrlRow
        {
            public int Id { get; set; }
            public int OrderId { get; set; }
            public string Url { get; set; }
            public int Statu { get; set; }
        }
    }
}
