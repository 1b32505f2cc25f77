/*
 * Runs the library's managers end to end against the stub server in this process and checks what
 * they return. StubFixture starts the stub on a free local port with 50 starting points and two
 * indexed URLs, then points the default proxy at it, so every library request lands there. The
 * stub keeps accounts, orders and URLs in memory for the whole run, so each test registers its own
 * user, and counts shared by all users are checked as differences.
 */
using ChaojiZhiz.BusinessManager;
using ChaojiZhiz.EntityManager;
using Microsoft.AspNetCore.Builder;
using ServerStub;
using System.Net;
using Xunit;

namespace ChaojiZhiz.Tests
{
    /// <summary>
    /// 在本进程里启动替身，并把 WebRequest.DefaultWebProxy 指向它
    /// </summary>
    public class StubFixture : IDisposable
    {
        public const string Indexed = "http://indexed.example/?a=1&b=2";
        public const string ChineseIndexed = "http://收录.example/页面";
        private readonly WebApplication app;

        public StubFixture()
        {
            // Port 0 lets the OS choose a free port, and app.Urls holds the bound address only
            // after StartAsync has finished. Indexed contains '&', so it matches only if the
            // library escapes it inside the search URL.
            app = StubServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--points", "50", "--indexed", Indexed + " " + ChineseIndexed });
            app.StartAsync().Wait();
            WebRequest.DefaultWebProxy = new WebProxy(app.Urls.First());
        }

        public void Dispose()
        {
            app.StopAsync().Wait();
        }
    }

    /// <summary>
    /// xUnit builds one StubFixture for all test classes in this collection and disposes it after
    /// the last one, so every test shares one server and its state.
    /// </summary>
    [CollectionDefinition("stub")]
    public class StubCollection : ICollectionFixture<StubFixture>
    {
    }

    /// <summary>
    /// 同一集合里的测试依次运行，按状态统计url数量不受别的测试下单干扰
    /// </summary>
    [Collection("stub")]
    public class JobTests
    {
        private static void NewUser(string name)
        {
            // Register refuses a name that is already taken, and accounts last for the whole run,
            // so each test must pass a name that no other test uses.
            Assert.Equal("注册成功", UserManager.Register(name, "pwd", "10000", name + "@example.com", ""));
        }

        private static string OrderId(string name)
        {
            // Last relies on the list keeping the stub's creation order, with the newest order at
            // the end.
            return OrderManager.GetOrderListByUserName(name, "pwd").Last().OrderId.ToString();
        }

        [Fact]
        public void RegisterTakesANameOnce()
        {
            NewUser("register");
            Assert.Equal("用户名已存在", UserManager.Register("register", "other", "", "", ""));
        }

        [Fact]
        public void LoginFillsTheUser()
        {
            NewUser("login");
            User u = null;
            // A successful login returns "1" and fills u through ref.
            Assert.Equal("1", UserManager.LoginResult("login", "pwd", ref u));
            Assert.Equal("login", u.UserName);
            Assert.Equal("login@example.com", u.Eamil);
        }

        [Fact]
        public void LoginRefusesWrongPasswordAndUnknownUser()
        {
            NewUser("wrongpwd");
            User u = null;
            Assert.Equal("密码错误", UserManager.LoginResult("wrongpwd", "bad", ref u));
            Assert.Equal("用户不存在", UserManager.LoginResult("nobody", "pwd", ref u));
            Assert.Null(u);
        }

        [Fact]
        public void UpdatePwdChangesTheLogin()
        {
            NewUser("updatepwd");
            Assert.Equal("修改成功", UserManager.UpdatePwd("updatepwd", "pwd", "new"));
            User u = null;
            Assert.Equal("1", UserManager.LoginResult("updatepwd", "new", ref u));
            Assert.Equal("密码错误", UserManager.LoginResult("updatepwd", "pwd", ref u));
        }

        [Fact]
        public void GetJifenIsTheCostOfAnOrder()
        {
            Assert.Equal(12, PointManager.GetJifen(3, 4));
        }

        [Fact]
        public void InsertOrderTakesItsCostFromThePoints()
        {
            NewUser("insert");
            Assert.Equal(50, PointManager.GetPoint("insert", "pwd").UserPoint);
            Assert.Equal("成功", OrderManager.InsertOrder("insert", "pwd", "http://a.example/\r\nhttp://b.example/", 3));
            // 50 starting points minus 2 URLs × 3 days leaves 44.
            Assert.Equal(44, PointManager.GetPoint("insert", "pwd").UserPoint);
        }

        [Fact]
        public void InsertOrderAboveThePointsChangesNothing()
        {
            NewUser("toodear");
            // One URL for 51 days costs 51, one more than the 50 points, so the order is refused
            // before anything is charged or stored.
            Assert.Equal("积分不足 请联系客服充值积分", OrderManager.InsertOrder("toodear", "pwd", "http://a.example/", 51));
            Assert.Equal(50, PointManager.GetPoint("toodear", "pwd").UserPoint);
            Assert.Empty(OrderManager.GetOrderListByUserName("toodear", "pwd"));
        }

        [Fact]
        public void GetOrderListByUserNameListsTheOrders()
        {
            NewUser("orders");
            OrderManager.InsertOrder("orders", "pwd", "http://a.example/\nhttp://b.example/\nhttp://c.example/", 2);
            Order order = Assert.Single(OrderManager.GetOrderListByUserName("orders", "pwd"));
            Assert.Equal("orders", order.UserName);
            Assert.Equal(3, order.UrlSum);
            Assert.Equal(2, order.SaveDay);
            // A wrong password yields null, not an empty list.
            Assert.Null(OrderManager.GetOrderListByUserName("orders", "bad"));
        }

        [Fact]
        public void GetUrlListByOrderIdListsTheUrls()
        {
            NewUser("urlinfo");
            OrderManager.InsertOrder("urlinfo", "pwd", "http://a.example/\r\nhttp://b.example/", 1);
            List<UrlInfo> urls = UrlManager.GetUrlListByOrderId("urlinfo", "pwd", OrderId("urlinfo"));
            Assert.Equal(new[] { "http://a.example/", "http://b.example/" }, urls.Select(u => u.Url));
        }

        [Fact]
        public void GetUrlListReadsGbkAndZhizSum()
        {
            NewUser("zhizurl");
            // Both URLs contain Chinese text and the stub sends GetZhizUrlList replies in GBK, so
            // getting the same strings back shows the reply was decoded as GBK.
            OrderManager.InsertOrder("zhizurl", "pwd", StubFixture.ChineseIndexed + "\r\nhttp://未收录.example/", 1);
            List<ZhizUrl> urls = UrlManager.GetUrlList("zhizurl", "pwd", OrderId("zhizurl"));
            Assert.Equal(new[] { StubFixture.ChineseIndexed, "http://未收录.example/" }, urls.Select(u => u.Url));
            // ZhizSum is 1 only for the URL in the fixture's indexed set.
            Assert.Equal(new[] { 1, 0 }, urls.Select(u => u.ZhizSum));
        }

        [Fact]
        public void GetUrlCountCountsNewUrls()
        {
            NewUser("count");
            // Orders from other tests also add state-0 URLs, so the check compares before and
            // after rather than an absolute count.
            int before = UrlManager.GetUrlCount(0);
            OrderManager.InsertOrder("count", "pwd", "http://a.example/\r\nhttp://b.example/", 1);
            Assert.Equal(before + 2, UrlManager.GetUrlCount(0));
        }

        [Fact]
        public void BaiduTellsIndexed()
        {
            // 0 means indexed and 1 means not indexed.
            Assert.Equal(0, SlSelectManager.GetBaiduSLIsNo(StubFixture.Indexed));
            Assert.Equal(1, SlSelectManager.GetBaiduSLIsNo("http://other.example/"));
        }

        [Fact]
        public void SougouTellsIndexed()
        {
            Assert.Equal(0, SlSelectManager.GetSougouSLIsNo(StubFixture.Indexed));
            Assert.Equal(1, SlSelectManager.GetSougouSLIsNo("http://other.example/"));
        }

        [Fact]
        public void HaosoTellsIndexed()
        {
            Assert.Equal(0, SlSelectManager.GetHaosoSLIsNo(StubFixture.Indexed));
            Assert.Equal(1, SlSelectManager.GetHaosoSLIsNo("http://other.example/"));
        }
    }
}
