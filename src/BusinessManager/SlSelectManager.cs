/*
 * Checks whether a URL is indexed by three search engines by fetching each engine's result page
 * for it and searching the HTML for fixed phrases. Each method returns 1 when a not-found phrase
 * appears, 0 when an indexed marker such as a snapshot label appears, and 2 otherwise. The
 * not-found test runs first, so a page carrying both counts as not indexed. Nothing here catches
 * exceptions from GetHTML.
 */
using ChaojiZhiz.EntityManager;
using ChaojiZhiz.HelpersManager;
using System;
using System.Linq;
using System.Net;

namespace ChaojiZhiz.BusinessManager
{
    public class SlSelectManager
    {
        /// <summary>
        /// 获取百度收录情况
        /// </summary>
        /// <param name="url">要查询的url</param>
        /// <returns>没有收录返回1 已经收录返回0 查询失败返回2</returns>
        public static int GetBaiduSLIsNo(string url)
        {
            
            // The target is escaped with Uri.EscapeDataString before it goes into the query, so
            // "x/y?z=1" becomes "x%2Fy%3Fz%3D1" and cannot break the search string; it appears
            // twice, in wd and in bs.
            url = "http://www.baidu.com/s?ie=utf-8&mod=0&isid=c046ee17000061c2&pstg=0&tn=10018802_hao&wd=" + Uri.EscapeDataString(url) + "&rsv_bp=1&rsv_spt=3&ie=utf-8&rsv_sug3=1&rsv_sug4=36&f=8&rsv_sug1=1&rsv_sug=1&bs=" + Uri.EscapeDataString(url) + "&rsv_sid=1438_7828_7729_7477_7798_7414_7889_7474&f4s=1&csor=0&_ck=3966.1.134.51.21.629.72&_cr1=24725";
            string body = HttpHelpers.GetHTML(url, new CookieContainer());
            if ((body.Contains("抱歉，没有找到与") & body.Contains("相关的网页。")) || body.Contains("没有找到该URL。您可以直接访问"))
            {
                return 1;
            }
            if (body.Contains("百度快照")) return 0;
            return 2;
        }

        /// <summary>
        /// 获取搜狗收录情况
        /// </summary>
        /// <param name="url">要查询的url</param>
        /// <returns>没有收录返回1 已经收录返回0 查询失败返回2</returns>
        public static int GetSougouSLIsNo(string url)
        {
            // The unescaped URL is kept because url is reassigned below, and the extra address
            // passed to GetHTML is built from the original.
            string orgurl = url;
            url = "http://www.sogou.com/sogou?query=" + Uri.EscapeDataString(url) + "&repp=1";
            string body = HttpHelpers.GetHTML(url, new CookieContainer(),"http://www.sogou.com/antispider/?from=%2fsogou%3Fquery%3d"+Uri.EscapeDataString(orgurl));
            if(body.Contains("未收录") & body.Contains("点击此处提交"))
            {
                return 1;
            }
            if (body.Contains("搜狗评级")) return 0;
             return 2;

        }

        /// <summary>
        /// 获取好搜收录情况
        /// </summary>
        /// <param name="url">要查询的url</param>
        /// <returns>没有收录返回1 已经收录返回0 查询失败返回2</returns>
        public static int GetHaosoSLIsNo(string url)
        {
            url = "http://www.haosou.com/s?ie=utf-8&shb=1&src=360sou_newhome&q=" + Uri.EscapeDataString(url) ;
            string body = HttpHelpers.GetHTML(url, new CookieContainer());
            if ((body.Contains("找不到该URL，可以直接访问")) && body.Contains("提交网址")) return 1;
            if (body.Contains("快照")) return 0;
            return 2;
        }
    }
}
