/*
 * Wraps two calls to a remote order web service: reading a user's orders and placing a new one.
 * Each method builds a name/value dictionary, turns it into a request body with
 * Helpers.quoteParas, and posts it as UTF-8 with a fresh CookieContainer, so no cookies carry over
 * between calls. It then reads the plain-text reply. The list reader turns every failure into
 * null, while the insert turns the reply into a Chinese status message.
 */
using ChaojiZhiz.EntityManager;
using ChaojiZhiz.HelpersManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace ChaojiZhiz.BusinessManager
{
    public class OrderManager
    {
        /// <summary>
        /// 根据用户名获取Order列表
        /// </summary>
        /// <param name="username">用户名</param>
        /// <returns>Order列表</returns>
        public static List<Order> GetOrderListByUserName(string username,string pwd)
        {
          // Stays null until a JSON reply arrives, so an empty reply, an error code or any
          // exception all reach the caller as null, not as an empty list.
          List<Order> orderlist=null;
          try
          {
             Dictionary<string,string> paraList=new Dictionary<string,string>();
             paraList.Add("username",username);
             paraList.Add("pwd",pwd);
             string para = Helpers.quoteParas(paraList);
             string url = "http://203.0.113.10/urlorderapi.asmx/GetOrderInfo";
             string backResult = HttpHelpers.SendDataByPostUTF8(url,para,new CookieContainer());
             if(backResult=="") return orderlist;
             // These two error codes come back as plain text rather than JSON; returning here
             // keeps them away from the deserializer.
             if (backResult == "error:1" || backResult == "error:2") return orderlist;
             StringReader reader = new StringReader(backResult);
             using(reader)
             {
               orderlist = new List<Order>();
               Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
               // The empty list created just above is replaced by whatever the serializer returns,
               // so a JSON null in the reply yields null here.
               orderlist = (List<Order>)serializer.Deserialize(new Newtonsoft.Json.JsonTextReader(reader), typeof(List<Order>));
             }
             return orderlist;
          }
          catch
          {
              return orderlist;
          }
        }

        /// <summary>
        /// 插入订单
        /// </summary>
        /// <param name="username">账号</param>
        /// <param name="pwd">密码</param>
        /// <param name="urllist">url列表</param>
        /// <param name="day">保留天数</param>
        /// <returns>插入是否成功</returns>
        public static string InsertOrder(string username,string pwd,string urllist,int day)
        {
            //用来存储参数
            Dictionary<string, string> paraList = new Dictionary<string, string>();

            //添加参数
            paraList.Add("username", username);
            paraList.Add("pwd", pwd);
            paraList.Add("urllist", urllist);
            paraList.Add("day", day.ToString());
            paraList.Add("key", "YOUR_API_KEY");

            //组装参数
            string para = Helpers.quoteParas(paraList);

            //请求接口URL
            string url = "http://203.0.113.10/urlorderapi.asmx/InsertOrder";

            //请求返回结果
            string backResult = HttpHelpers.SendDataByPostUTF8(url, para, new CookieContainer());
            // Only the exact reply "true" counts as success, and only "error:4" gets its own
            // message; anything else, including an empty reply, reads as failure. No try block
            // wraps this method, so exceptions from the request reach the caller.
            if (backResult == "true") return "成功";
            else if (backResult == "error:4") return "积分不足 请联系客服充值积分";
            else return "失败";

           

        }


    }
}
