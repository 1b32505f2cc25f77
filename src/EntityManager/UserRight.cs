using System;

namespace ChaojiZhiz.EntityManager
{
    /// <summary>
    /// Nested in User.UrList. IsOnline and SoftVip are ints, not bools, and InvalidTime stays as
    /// the raw string.
    /// </summary>
    [Serializable]
    public class UserRight
    {
        /// <summary>
        /// 用户权限Id
        /// </summary>
        public int UserRightId { get; set; }

        /// <summary>
        /// 用户Id
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 软件Id
        /// </summary>
        public int SoftId { get; set; }

        /// <summary>
        /// 是否登录上线
        /// </summary>
        public int IsOnline { get; set; }

        /// <summary>
        /// 失效时间
        /// </summary>
        public string InvalidTime { get; set; }

        /// <summary>
        /// 是否是vip
        /// </summary>
        public int SoftVip { get; set; }
    }
}
