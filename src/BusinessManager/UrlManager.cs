/*
 * Reads URL data tied to an order from the order web service, plus a URL count by status. The two
 * list readers share one pattern: post username, password and order id, reject an empty reply or
 * the plain-text codes error:1, error:2 and false, then deserialize the JSON into a list. Both
 * return null on every failure. They differ in endpoint, in element type (UrlInfo versus ZhizUrl,
 * which adds ZhizSum) and in the post helper. GetUrlCount returns 0 on any failure, the same value
 * as a real count of zero.
 */
using ChaojiZhiz.EntityManager;
using ChaojiZhiz.HelpersManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace ChaojiZhiz.BusinessManager
{
    public class UrlManager
    {
        /// <summary>
        /// 获取url列表
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="pwd">用户密码</param>
        /// <param name="orderid">订单id</param>
        public static List<UrlInfo> GetUrlListByOrderId(string username,string pwd,string orderid)
        {
         // Null is the failure signal: it comes back for an empty reply, an error code or any
         // exception, so callers must check for null before iterating.
         List<UrlInfo> urllist=null;
         try
         {
             Dictionary<string,string> paraList=new Dictionary<string,string>();
             paraList.Add("username",username);
             paraList.Add("pwd", pwd);
             paraList.Add("orderid", orderid);
             string para = Helpers.quoteParas(paraList);
             string url = "http://203.0.113.10/urlorderapi.asmx/GetUrlInfo";
             string backResult = HttpHelpers.SendDataByPostUTF8(url, para, new CookieContainer());
             if(backResult=="")return urllist;
             if (backResult == "error:1" || backResult == "error:2" || backResult=="false") return urllist;
             StringReader reader = new StringReader(backResult);
             using(reader)
             {
                urllist = new List<UrlInfo>();  
                 Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
                 urllist = (List<UrlInfo>)serializer.Deserialize(new Newtonsoft.Json.JsonTextReader(reader), typeof(List<UrlInfo>));
             }
             return urllist;
         }
         catch
         {
             return urllist;
         }
        }

        /// <summary>
        /// 根据orderid获取url列表
        /// </summary>
        public static List<ZhizUrl> GetUrlList(string username, string pwd, string orderid)
        {
             List<ZhizUrl> urllist=null;
             try
             {
                 Dictionary<string, string> paraList = new Dictionary<string, string>();
                 paraList.Add("username", username);
                 paraList.Add("pwd", pwd);
                 paraList.Add("orderid", orderid);
                 string para = Helpers.quoteParas(paraList);
                 string url = "http://203.0.113.10/urlorderapi.asmx/GetZhizUrlList";
                 // Uses SendDataByPostGBK, where every other call in this class uses
                 // SendDataByPostUTF8.
                 string backResult = HttpHelpers.SendDataByPostGBK(url, para, new CookieContainer());
                 if (backResult == "") return urllist;
                 if (backResult == "error:1" || backResult == "error:2" || backResult == "false") return urllist;
                 StringReader reader = new StringReader(backResult);
                 using (reader)
                 {
                     urllist = new List<ZhizUrl>();
                     Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
                     // A JSON null reply makes this null as well, so a null result can also follow
                     // a request that succeeded.
                     urllist = (List<ZhizUrl>)serializer.Deserialize(new Newtonsoft.Json.JsonTextReader(reader), typeof(List<ZhizUrl>));
                 }
                 return urllist;
             }
             catch
             {
                 return urllist;
             }
        }


        /// <summary>
        /// 获取url数量
        /// </summary>
        /// <param name="statu">状态</param>
        /// <returns>返回数量 错误为0</returns>
         public static int GetUrlCount(int statu)
         {
             try
             {
                 Dictionary<string, string> paraList = new Dictionary<string, string>();
                 paraList.Add("statu", statu.ToString());
                 string para = Helpers.quoteParas(paraList);
                 string url = "http://203.0.113.10/urlorderapi.asmx/GetUrlCount";
                 string backResult = HttpHelpers.SendDataByPostUTF8(url, para, new CookieContainer());
                 // Convert.ToInt32 parses the bare numeric reply, for example "12" to 12;
                 // non-numeric text throws, and the catch turns that into 0.
                 return Convert.ToInt32(backResult);
             }
             catch
             {
                 return 0;
             }
        }


    }
}
