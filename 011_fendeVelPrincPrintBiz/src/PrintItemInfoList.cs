/*
 * Holds the PrintItemInfo entries to be printed as price labels, built on CSLA's BusinessListBase.
 * A caller gets an empty list from GetItemInfoList and fills it from a whole DataTable or from
 * selected DataRows. Entries can be removed by item, color and size, or all at once, and
 * AddNewCore lets data binding append blank entries. Loading only appends, so repeated loads add
 * up unless RemoveAll runs first.
 */
using System;
using System.Linq.Expressions;
using Csla;
using System.Data.SqlClient;
using System.Data;
using fendeVel.Infrastructure;

namespace fendeVel.PrincPrintBiz
{
    /// <summary>
    /// 打印价签
    /// </summary>
   [Serializable]
    public class PrintItemInfoList : BusinessListBase<PrintItemInfoList, PrintItemInfo>
   {
       public static PrintItemInfoList GetItemInfoList()
       {
           // Goes through DataPortal.Create, which calls the RunLocal DataPortal_Create below, so
           // the list is built on the client and starts empty.
           return DataPortal.Create<PrintItemInfoList>();
       }


       private PrintItemInfoList()
       {
       }


       private void DataPortal_Fetch()
       {
           this.Fetch();
       }

       private void Fetch()
       {
           RaiseListChangedEvents = false;
          
           
           RaiseListChangedEvents = true;
       }


       [RunLocal]
       protected override void DataPortal_Create()
       {
           
       }

       /// <summary>
       /// 移除某个打印对象
       /// </summary>
       /// <param name="itemNo"></param>
       /// <param name="colorCode"></param>
       /// <param name="sizeCode"></param>
       public void Remove(string itemNo,string colorCode,string sizeCode)
       {
           foreach (PrintItemInfo item in this)
           {
               // All three keys must be exactly equal, and only the first matching entry is
               // removed.
               if (item.item_no == itemNo && item.color_code == colorCode && item.size_code == sizeCode)
               {
                   Remove(item);
                   // Leaving the loop right after Remove is needed, because going on with a
                   // foreach over a list that was just changed would throw
                   // InvalidOperationException.
                   break;
               }
           }
       }

       public void RemoveAll()
       {
           this.Clear();
       }

       /// <summary>
       /// 将所有需要打价签的对象添加到集合中
       /// </summary>
       /// <param name="sourceTable"></param>
       public void AddDataTableToValue(DataTable sourceTable)
       {
            if (null == sourceTable || sourceTable.Rows.Count == 0)
            {
                throw new Exception("需要打印的价签不能为空");
            }
            for (int i = 0; i < sourceTable.Rows.Count; i++)
            {
                // Each row becomes a new PrintItemInfo added after any existing entries, with no
                // duplicate check, so loading the same table twice gives two entries per row.
                this.Add(new PrintItemInfo(sourceTable.Rows[i]));
            }
           
       }

       /// <summary>
       /// 将选中的行添加到需要打印的对象中
       /// </summary>
       /// <param name="sourceTable"></param>
       public void AddDataRowsToValue(DataRow[] sourceTable)
       {
           if (null == sourceTable || sourceTable.Length == 0)
           {
               throw new Exception("需要打印的价签不能为空");
           }
           for (int i = 0; i < sourceTable.Length;i++ )
           {
               this.Add(new PrintItemInfo(sourceTable[i]));
           }

       }

       protected override object AddNewCore()
       {
           PrintItemInfo print = PrintItemInfo.NewPrintItemInfo();
           this.Add(print); 
           return print;
       }
              
    }
}
