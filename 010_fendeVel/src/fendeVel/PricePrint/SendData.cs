/*
 * Holds only a delegate type for handing back selected DataRow arrays, plus an empty constructor;
 * it keeps no data.
 */
using System.Data;
using fendeVel.Infrastructure;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// 用来当做暂存数据区
    /// </summary>
    public class SendData
    {
        /// <summary>
        /// 传出数据，从物料选择界面选择时可以带出一部数据
        /// </summary>
        public delegate void SelectItemBack(DataRow[] datarows);
       


        public SendData()
        {

        }
    }
}
