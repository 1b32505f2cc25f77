/*
 * Builds a form-encoded POST body from a dictionary by joining name=value pairs with &, escaping
 * each value and treating a null value as empty; keys are not escaped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ChaojiZhiz.HelpersManager
{
    public class Helpers
    {
        /// <summary>
        /// 组装POST参数 name=value&amp;name=value，值按UTF-8做URL编码
        /// </summary>
        /// <param name="paraList">参数列表</param>
        /// <returns>参数字符串</returns>
        public static string quoteParas(Dictionary<string, string> paraList)
        {
            return string.Join("&", paraList.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? "")));
        }
    }
}
