// 示例：把库的每个功能跑一遍
// 用法: dotnet run --project example -- 替身地址 用户名 密码 url1 [url2 ...]
using ChaojiZhiz.BusinessManager;
using ChaojiZhiz.EntityManager;
using System.Net;

// Every WebRequest the library makes, search pages included, goes through the proxy given in
// args[0]; with fewer than three arguments the indexing on these lines throws.
WebRequest.DefaultWebProxy = new WebProxy(args[0]);
string username = args[1], pwd = args[2];
string[] urls = args.Skip(3).ToArray();

Console.WriteLine("注册: " + UserManager.Register(username, pwd, "10000", username + "@example.com", ""));
User u = null;
Console.WriteLine("登录: " + UserManager.LoginResult(username, pwd, ref u) + " " + u?.UserName + " " + u?.RegisterTime);
// Old and new password are the same, so the call runs without changing the login that the later
// calls use.
Console.WriteLine("修改密码(不变): " + UserManager.UpdatePwd(username, pwd, pwd));
Console.WriteLine("积分: " + PointManager.GetPoint(username, pwd).UserPoint);
// The cost is URL count × days, so 2 URLs for 3 days gives 6; the 3 here matches the days of the
// order placed next.
Console.WriteLine("保留3天的积分: " + PointManager.GetJifen(urls.Length, 3));
Console.WriteLine("下单: " + OrderManager.InsertOrder(username, pwd, string.Join("\r\n", urls), 3));
// A failed lookup can give null, so it is replaced by an empty list for the loop and the Count
// check.
List<Order> orders = OrderManager.GetOrderListByUserName(username, pwd) ?? new List<Order>();
foreach (Order o in orders)
    Console.WriteLine("订单 " + o.OrderId + ": " + o.UrlSum + "个url 保留" + o.SaveDay + "天 " + o.OrderTime);
if (orders.Count > 0)
{
    string orderid = orders.Last().OrderId.ToString();
    foreach (UrlInfo info in UrlManager.GetUrlListByOrderId(username, pwd, orderid) ?? new List<UrlInfo>())
        Console.WriteLine("url " + info.Id + ": " + info.Url);
    foreach (ZhizUrl z in UrlManager.GetUrlList(username, pwd, orderid) ?? new List<ZhizUrl>())
        Console.WriteLine("url " + z.Id + ": " + z.Url + " 收录 " + z.ZhizSum);
}
Console.WriteLine("状态0的url数量: " + UrlManager.GetUrlCount(0));
foreach (string url in urls)
    Console.WriteLine(url + " 百度 " + SlSelectManager.GetBaiduSLIsNo(url) + " 搜狗 " + SlSelectManager.GetSougouSLIsNo(url) + " 好搜 " + SlSelectManager.GetHaosoSLIsNo(url) + " (0已收录 1未收录 2查询失败)");
