namespace ChaojiZhiz.EntityManager
{
    /// <summary>
    /// Returned by GetPoint. On any failure GetPoint returns an instance with all default values.
    /// </summary>
    public class ZhizPoint
    {
        /// <summary>
        /// id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 积分
        /// </summary>
        public int UserPoint { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpDateTime { get; set; }
    }
}
