namespace ChaojiZhiz.EntityManager
{
    /// <summary>
    /// Filled from the GetUrlInfo JSON. The property names must match the reply's keys, ignoring
    /// case.
    /// </summary>
    public class UrlInfo
    {
        /// <summary>
        /// Url的id
        /// </summary>
        public int Id { get; set; }


        /// <summary>
        /// 所在订单Id
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// Url值
        /// </summary>
        public string Url { get; set; }
    }
}
