/*
 * Single shared holder, reached through Instance, for the print item list; the list is loaded on
 * first read and then reused.
 */
using fendeVel.NordeVel;

namespace fendeVel.PricePrint
{
    public class PrintItems
    {
        public static PrintItems Instance=new PrintItems();
        private PrintItems()
        {
        }

        private PrintItemInfoList mPrintItemInfoList;
        public PrintItemInfoList CurrentPrintItemInfoList
        {
            get
            {
                if (mPrintItemInfoList == null)
                    mPrintItemInfoList = PrintItemInfoList.GetItemInfoList();
                return mPrintItemInfoList;
            }
        }

        /// <summary>
        /// Empties the cached list in place, so later reads return the same, now empty, list
        /// object.
        /// </summary>
        public void ReSet()
        {
            mPrintItemInfoList.Clear();
        }
    }
}
