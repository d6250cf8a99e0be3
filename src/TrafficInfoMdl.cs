using System;

namespace ShareModel
{
    /// <summary>
    /// 配送信息
    /// </summary>
    public class TrafficInfoMdl
    {
        public string ORDERID { get; set; }
        public string ADDRESS { get; set; }
        public string LINKMAN { get; set; }
        public string MOBILE { get; set; }
        public string FEELOAN { get; set; }
        public string METHOD { get; set; }
        /// <summary>
        /// Text in the form yyyy-MM-dd HH:mm:ss, as to_date reads it.
        /// </summary>
        public string SENDDATE { get; set; }
        public string ARRDATE { get; set; }
        public string HOURS { get; set; }
        public string ADDRESSID { get; set; }
    }
}
