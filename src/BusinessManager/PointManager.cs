/*
 * Fetches a user's point balance and asks the server what an order of a given size and length
 * would cost, both through form posts to the order web service. GetPoint hands back a default
 * ZhizPoint rather than null on any failure, and GetJifen falls back to 0. In both cases a failed
 * call looks the same as a zero balance or cost.
 */
using ChaojiZhiz.EntityManager;
using ChaojiZhiz.HelpersManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace ChaojiZhiz.BusinessManager
{
    public class PointManager
    {
        /// <summary>
        /// 获取点数
        /// </summary>
        public static ZhizPoint GetPoint(string username, string pwd)
        {
            // Default object with zero points; every early return and the catch hand this back, so
            // the failure paths never give null.
            ZhizPoint zp = new ZhizPoint();
            try
            {
                Dictionary<string, string> paraList = new Dictionary<string, string>();
                paraList.Add("username", username);
                paraList.Add("pwd", pwd);
                string para = Helpers.quoteParas(paraList);
                string url = "http://203.0.113.10/urlorderapi.asmx/GetPoint";
                string backResult = HttpHelpers.SendDataByPostUTF8(url, para, new CookieContainer());
                // A literal "null" reply is stopped here because deserializing it would produce
                // null instead of a ZhizPoint.
                if (backResult == "null") return zp;
                if (backResult == "") return zp;
                if (backResult == "error:1" || backResult == "error:2" || backResult == "false") return zp;
                StringReader reader = new StringReader(backResult);
                using (reader)
                {
                    zp = new ZhizPoint();
                    Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
                    zp = (ZhizPoint)serializer.Deserialize(new Newtonsoft.Json.JsonTextReader(reader), typeof(ZhizPoint));
                }
                return zp;
            }
            catch
            {
                return zp;
            }
        }


         /// <summary>
        /// 根据url数量和保留天数获取积分
        /// </summary>
        public static int GetJifen(int urlsum,int saveday)
        {
             try
             {
                 Dictionary<string, string> paraList = new Dictionary<string, string>();
                 paraList.Add("urlsum", urlsum.ToString());
                 paraList.Add("saveday", saveday.ToString());



                 string para = Helpers.quoteParas(paraList);
                 string url = "http://203.0.113.10/urlorderapi.asmx/GetJifen";
                 string backResult = HttpHelpers.SendDataByPostUTF8(url, para, new CookieContainer());
                 // The reply is expected to be a bare integer: "35" becomes 35, while "abc" throws
                 // FormatException and a value beyond int range throws OverflowException, both
                 // turned into 0 by the catch.
                 return Convert.ToInt32(backResult);
             }
             catch
             {
                 return 0;
             }

        }
    }
}
