namespace ChaojiZhiz.EntityManager
{
    /// <summary>
    /// Filled from the GetZhizUrlList reply, which is read as GBK. ZhizSum is an int.
    /// </summary>
    public class ZhizUrl
    {
        /// <summary>
        /// url id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 订单id
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// Url
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 收录
        /// </summary>
        public int ZhizSum { get; set; }
    }
}
