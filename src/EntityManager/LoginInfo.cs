using System;

namespace ChaojiZhiz.EntityManager
{
    /// <summary>
    /// Holds the user name and password, and is marked Serializable.
    /// </summary>
    [Serializable]
    public class LoginInfo
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Pwd { get; set; }
    }
}
