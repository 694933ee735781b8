/*
 * Runs one item query through the CSLA data portal and returns the resulting DataTable. A static
 * method builds the command with one of the private constructors, and DataPortal.Execute then runs
 * DataPortal_Execute. That method copies the stored fields into a QueryItemsRequest and calls the
 * proxy's QueryItems. The static method returns the ItemInfos table of the command it gets back. A
 * blank branch number becomes "ALL", and a blank date becomes the local time at construction.
 */
using System;
using System.Collections.Generic;
using Csla;
using System.Data;
using fendeVel.NordeVel.DataAccess;


namespace fendeVel.NordeVel
{
    [Serializable]
    public class ItemInfoQuery : CommandBase
    {
        private string _classname = "";
        private bool _isgetcolor = false;
        /// <summary>
        /// Only DataPortal_Execute fills this, so it is null until the command has run.
        /// </summary>
        DataTable _iteminfos;
        List<string> itemno;
        string _keyWord;
        string _branch_no = "";
        string _spec_dt = "";
        bool _showeliminate = false;
        int _type;//1库存，2其他供应商，3品牌类别如其他
        public DataTable ItemInfos
        {
            get { return this._iteminfos; }
        }

        /// <summary>
        /// type decides which request field className fills; see the switch in DataPortal_Execute.
        /// </summary>
        public static DataTable GetItemInfos(string className, bool isGetColor, string branch_no, int type, bool showeliminate)
        {
            ItemInfoQuery cmd = Csla.DataPortal.Execute<ItemInfoQuery>(new ItemInfoQuery(className, isGetColor, branch_no, type, showeliminate));
            return cmd.ItemInfos;
        }
        #region old tag(Obsolete)
        /// <summary>
        /// Passing true to Obsolete makes any call to this overload a compile-time error.
        /// </summary>
        [Obsolete("20200602 没有找到引用 devuser", true)]
        public static DataTable GetItemInfos(string className, bool isGetColor, List<string> itemno, string branch_no, bool showeliminate, string spec_dt = "")
        {
            ItemInfoQuery cmd = Csla.DataPortal.Execute<ItemInfoQuery>(new ItemInfoQuery(className, isGetColor, itemno, branch_no, showeliminate, spec_dt));
            return cmd.ItemInfos;
        }
        #endregion
        private ItemInfoQuery(string className, bool isGetColor, string branch_no, bool showeliminate, string spec_dt = "")
        {
            _classname = className;
            _isgetcolor = isGetColor;
            _branch_no = string.IsNullOrEmpty(branch_no) ? "ALL" : branch_no;
            // The default is taken when the command is created, in yyyy-MM-dd HH:mm:ss form, so it
            // uses the clock of the process that builds the command.
            _spec_dt = string.IsNullOrEmpty(spec_dt) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : spec_dt;
        }

        /// <summary>
        /// type //1库存，2其他供应商，3品牌类别如其他
        /// </summary>
        /// <param name="className"></param>
        /// <param name="isGetColor"></param>
        /// <param name="branch_no"></param>
        private ItemInfoQuery(string className, bool isGetColor, string branch_no, int type, bool showeliminate, string spec_dt = "")
        {
            _classname = className;
            _isgetcolor = isGetColor;
            _branch_no = string.IsNullOrEmpty(branch_no) ? "ALL" : branch_no;
            _type = type;
            _spec_dt = string.IsNullOrEmpty(spec_dt) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : spec_dt;
            _showeliminate = showeliminate;
        }

        /// <summary>
        /// This constructor leaves _type at 0, so a keyword query with a class name falls to the
        /// default branch and sends it as item_clsno.
        /// </summary>
        private ItemInfoQuery(string className, bool isGetColor, string keyWord, string branch_no, bool showeliminate, string spec_dt = "")
        {
            _classname = className;
            _isgetcolor = isGetColor;
            _keyWord = keyWord;
            _branch_no = string.IsNullOrEmpty(branch_no) ? "ALL" : branch_no;
            _spec_dt = string.IsNullOrEmpty(spec_dt) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : spec_dt;
            _showeliminate = showeliminate;
        }
        /// <summary>
        /// 查询商品档案
        /// </summary>
        /// <param name="className"></param>
        /// <param name="isGetColor"></param>
        /// <param name="keyWord"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public static DataTable ItemInfoQueryByKeyWord(string className, bool isGetColor, string keyWord, string branch_no, bool showeliminate, string spec_dt = "")
        {
            ItemInfoQuery cmd = Csla.DataPortal.Execute<ItemInfoQuery>(new ItemInfoQuery(className, isGetColor, keyWord, branch_no, showeliminate, spec_dt));
            return cmd.ItemInfos;
        }

        /// <summary>
        /// Chains to the first constructor with an empty date, then sets the date and showeliminate
        /// itself.
        /// </summary>
        private ItemInfoQuery(string className, bool isGetColor, List<string> itemnos, string branch_no, bool showeliminate, string spec_dt = "")
            : this(className, isGetColor, branch_no, showeliminate, "")
        {
            itemno = itemnos;
            _spec_dt = string.IsNullOrEmpty(spec_dt) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : spec_dt;
            _showeliminate = showeliminate;
        }

        protected override void DataPortal_Execute()
        {
            QueryItemsRequest request = new QueryItemsRequest();
            request.use_date = _spec_dt;
            request.is_color = _isgetcolor;
            request.is_eliminate = _showeliminate;
            request.keyword = _keyWord;
            request.branch_no = _branch_no;

            // A className of only spaces, such as "  ", is skipped as well, because Trim leaves it
            // empty.
            if (!string.IsNullOrEmpty(_classname) && _classname.Trim().Length > 0)
            {//如果没有查询条件，则是查出所有可用的商品           
                // Example: type 2 with className "S01" sets main_supcust = "S01". Type 0, or any
                // value outside 1 to 3, uses item_clsno just as type 1 does.
                switch (_type)
                {
                    case 1:
                        request.item_clsno = _classname;
                        break;
                    case 2:
                        request.main_supcust = _classname;
                        break;
                    case 3:
                        request.item_brand = _classname;
                        break;
                    default:
                        request.item_clsno = _classname;
                        break;
                }
            }
            // A new proxy is created for each execution.
            IServiceProxy proxy = AppServiceFactory.CreateProxy();
            _iteminfos = proxy.QueryItems(request);            
        }
    }
}
