using System;
using System.Collections.Generic;

namespace ChaojiZhiz.EntityManager
{
    /// <summary>
    /// Filled from the Login1 reply. A property binds only to a key with the same name, ignoring
    /// case, so Eamil must keep this spelling to receive that key. UrList carries the nested
    /// UserRight entries.
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// 用户Id
        /// </summary>
        public int UserId { get; set; }


        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// Qq号
        /// </summary>
        public string QQ { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Eamil { get; set; }


        /// <summary>
        /// 注册时间
        /// </summary>
        public string RegisterTime { get; set; }

        /// <summary>
        /// 是否是vip
        /// </summary>
        public int Vip { get; set; }

        /// <summary>
        /// 用户的权限
        /// </summary>
        public List<UserRight> UrList { get; set; }
    }
}
