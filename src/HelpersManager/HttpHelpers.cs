/*
 * Sends HTTP GET and form-encoded POST requests through HttpWebRequest and returns each response
 * body as a string. The public methods fix an encoding, UTF-8 or GBK, and pass it to
 * SendDataByPost or ReadResponse, which decode the reply with that encoding whatever charset the
 * server names. GET always reads UTF-8. Any exception along the way is caught and turned into an
 * empty string.
 */
using System.IO;
using System.Net;
using System.Text;

namespace ChaojiZhiz.HelpersManager
{
    public class HttpHelpers
    {
        static HttpHelpers()
        {
            // GBK is not among .NET Core's built-in encodings; registering the code-pages provider
            // before the class is first used is what lets Encoding.GetEncoding("GBK") succeed.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// 以UTF-8发送POST请求
        /// </summary>
        /// <returns>返回的内容，失败返回空字符串</returns>
        public static string SendDataByPostUTF8(string url, string postData, CookieContainer cookie)
        {
            return SendDataByPost(url, postData, cookie, Encoding.UTF8);
        }

        /// <summary>
        /// 以GBK发送POST请求
        /// </summary>
        /// <returns>返回的内容，失败返回空字符串</returns>
        public static string SendDataByPostGBK(string url, string postData, CookieContainer cookie)
        {
            return SendDataByPost(url, postData, cookie, Encoding.GetEncoding("GBK"));
        }

        /// <summary>
        /// GET获取网页内容(UTF-8)
        /// </summary>
        /// <returns>网页内容，失败返回空字符串</returns>
        public static string GetHTML(string url, CookieContainer cookie)
        {
            return GetHTML(url, cookie, null);
        }

        /// <summary>
        /// GET获取网页内容(UTF-8)，带来源页
        /// </summary>
        /// <returns>网页内容，失败返回空字符串</returns>
        public static string GetHTML(string url, CookieContainer cookie, string referer)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.CookieContainer = cookie;
                request.Referer = referer;
                return ReadResponse(request, Encoding.UTF8);
            }
            catch
            {
                return "";
            }
        }

        private static string SendDataByPost(string url, string postData, CookieContainer cookie, Encoding encoding)
        {
            try
            {
                // The body is encoded with the same encoding as the reply, and ContentLength takes
                // the byte count, not the character count: "名=值" is 3 characters but 7 bytes in
                // UTF-8 and 5 in GBK.
                byte[] data = encoding.GetBytes(postData);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = data.Length;
                request.CookieContainer = cookie;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                return ReadResponse(request, encoding);
            }
            catch
            {
                return "";
            }
        }

        private static string ReadResponse(HttpWebRequest request, Encoding encoding)
        {
            // GetResponse throws WebException for error status codes such as 404, so those also
            // end up as an empty string in the callers' catch.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
