/*
 * Talks to a separate user web service for login, registration and password change. Each method
 * posts form fields and then uses a regex to pull the text out of the first string element of the
 * XML reply. If that element is missing, mc[0] throws and the catch returns the exception message,
 * so each method reports failure as a string rather than throwing. LoginResult interprets the
 * extracted text, while Register and UpdatePwd pass it back unchanged.
 */
using ChaojiZhiz.EntityManager;
using ChaojiZhiz.HelpersManager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace ChaojiZhiz.BusinessManager
{
    public class UserManager
    {

        /// <summary>
        /// 是否成功登录
        /// </summary>
        /// <returns>登录成功返回"1"，否则返回错误信息</returns>
        public static string LoginResult(string username, string password, ref User u)
        {
            try
            {
                // Stays empty when the reply matches none of the cases below, so only "1" signals
                // success and "" means an unrecognised reply.
                string str = "";
                Dictionary<string, string> paraList = new Dictionary<string, string>();
                paraList.Add("username", username);
                paraList.Add("password", password);
                string para = Helpers.quoteParas(paraList);
                string url = "http://203.0.113.20:100/userapi.asmx/Login1";
                // Singleline lets . cross line breaks, and the lazy .+? stops at the first closing
                // tag, so only the first element's content is captured. An empty element does not
                // match, because .+ needs at least one character.
                Regex reg1 = new Regex("<string xmlns=\"http://tempuri.org/\">(?<info>.+?)</string>", RegexOptions.Singleline);
                string backResult = HttpHelpers.SendDataByPostUTF8(url, para, new CookieContainer());
                MatchCollection mc = reg1.Matches(backResult);
                backResult = mc[0].Groups["info"].Value;
                // A reply containing the text UserName is taken to be the serialized user object;
                // any other reply is compared against the status codes below.
                if (backResult.Contains("UserName"))
                {
                    StringReader reader = new StringReader(backResult);
                    using (reader)
                    {
                        Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
                        // u is written only on this path, so after a failed login the caller's
                        // User variable keeps whatever it held before.
                        u = (User)serializer.Deserialize(new Newtonsoft.Json.JsonTextReader(reader), typeof(User));
                        str = "1";
                    }

                }
                else if (backResult == "0")
                {
                    str = "服务器出错";
                }
                else if (backResult == "1")
                {
                    str = "用户不存在";
                }
                else if (backResult == "2")
                {
                    str = "密码错误";
                }

                return str;
            }
            catch (Exception ex)
            {
                // Also receives the ArgumentOutOfRangeException thrown when the regex finds no
                // element, so the caller sees a framework error message in place of a status.
                return ex.Message;
            }
        }


        /// <summary>
        /// 注册
        /// </summary>
        /// <param name="username">注册用户名</param>
        /// <param name="password">注册的密码</param>
        /// <param name="qq">qq号</param>
        /// <param name="email">邮箱</param>
        /// <param name="sfid">邀请码</param>
        /// <returns>注册的结果</returns>
        public static string Register(string username, string password, string qq, string email, string sfid)
        {
            try
            {
                Dictionary<string, string> paraList = new Dictionary<string, string>();
                paraList.Add("username", username);
                paraList.Add("password", password);
                paraList.Add("qq", qq);
                paraList.Add("email", email);
                paraList.Add("sfid", sfid);
                string para = Helpers.quoteParas(paraList);
                string url = "http://203.0.113.20:100/userapi.asmx/Register";

                Regex reg1 = new Regex("<string xmlns=\"http://tempuri.org/\">(?<info>.+?)</string>", RegexOptions.Singleline);
                string backResult = HttpHelpers.SendDataByPostUTF8(url, para, new CookieContainer());
                MatchCollection mc = reg1.Matches(backResult);
                // Whatever text the server puts in the element is returned as the registration
                // result, with none of the message mapping that LoginResult does.
                backResult = mc[0].Groups["info"].Value;

                return backResult;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }


        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="oldpwd">原密码</param>
        /// <param name="newpwd">新密码</param>
        /// <returns>服务器返回的结果</returns>
        public static string UpdatePwd(string username, string oldpwd, string newpwd)
        {

            try
            {
                Dictionary<string, string> paraList = new Dictionary<string, string>();
                paraList.Add("username", username);
                // Keys here are newPwd and oldPwd in mixed case, unlike the lowercase keys in the
                // other calls; they are sent exactly as written.
                paraList.Add("newPwd", newpwd);
                paraList.Add("oldPwd", oldpwd);
                string para = Helpers.quoteParas(paraList);
                string url = "http://203.0.113.20:100/userapi.asmx/UpdatePwd";

                Regex reg1 = new Regex("<string xmlns=\"http://tempuri.org/\">(?<info>.+?)</string>", RegexOptions.Singleline);
                string backResult = HttpHelpers.SendDataByPostUTF8(url, para, new CookieContainer());
                MatchCollection mc = reg1.Matches(backResult);
                backResult = mc[0].Groups["info"].Value;

                return backResult;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

    }
}
