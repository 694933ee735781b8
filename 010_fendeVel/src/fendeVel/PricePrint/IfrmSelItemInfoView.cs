using System.Data;
using fendeVel.NordeVel;

namespace fendeVel.PricePrint
{
    /// <summary>
    /// View contract for the product picker: each Get call requests data, and the matching Set call
    /// delivers the result to the view.
    /// </summary>
    public interface IfrmSelItemInfoView
    {

        /// <summary>
        /// 获取WEB分类
        /// </summary>
        void GetItemClsInfos();


        /// <summary>
        /// 设置分类形成的树形结构表
        /// </summary>
        /// <param name="itemClsInfos"></param>
        void SetItemClsInfos(ItemClsInfos itemClsInfos);

        /// <summary>
        /// 根据ID获取该分类下的所有物料信息
        /// </summary>
        /// <param name="ItemClsNo"></param>
        void GetItemInfosByItemClsNo(string ItemClsNo, bool ContainColorAndSize);
        /// <summary>
        /// Receives the items of the class asked for by GetItemInfosByItemClsNo.
        /// </summary>
        void SetItemInfos(DataTable ItemInfos);

        /// <summary>
        /// 获取查询返回的结果集
        /// </summary>
        /// <param name="keyWord"></param>
        void GetItemInfoQueryByKeyWord(string ItemClsNo, bool ContainColorAndSize, string keyWord);
        /// <summary>
        /// Receives the result of GetItemInfoQueryByKeyWord, kept apart from SetItemInfos so the
        /// view can tell a search from a browse.
        /// </summary>
        void SetItemInfosByKeyWord(DataTable ItemInfos);

    }
}
