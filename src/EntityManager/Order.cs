namespace ChaojiZhiz.EntityManager
{
    /// <summary>
    /// Filled from the GetOrderInfo JSON. Newtonsoft binds keys to these property names, ignoring
    /// case, so renaming a property stops it from being filled. OrderTime is kept as the raw
    /// string.
    /// </summary>
    public class Order
    {
        /// <summary>
        /// 订单id
        /// </summary>
        public int OrderId { get; set; }


        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// url列表中url总数量
        /// </summary>
        public int UrlSum { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public int OrderStatu { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public string OrderTime { get; set; }

        /// <summary>
        /// 保留天数
        /// </summary>
        public int SaveDay { get; set; }


        /// <summary>
        /// VPN收取情况
        /// </summary>
        public string ReceiveVPN { get; set; }
    }
}
