/*
 * Carries the data for one stored-value operation on a card as public fields and properties with
 * no logic of its own: branch, cashier, shift and flow numbers, the card's ID and number, amounts
 * added and paid, payment type, gift, send and certificate-bag counts, and special-savings
 * settings. Nothing here validates or links one field to another.
 */
using System.Data;

namespace fendeVel.EVipManager.MOD
{
    public class SavCardAddAmtDTO
    {
        public string branchNo;
        public string cashierNO;
        public string shiftNumber;
        public string flowNO;
        public string cardId;
        public string cardNo;
        public decimal addAmt;
        public decimal addAcc;
        /// <summary>
        /// remainAmt is a string while the other amounts are decimal, so it travels as text and
        /// must be parsed before any arithmetic.
        /// </summary>
        public string remainAmt;
        public decimal payAmt;
        public string payType;
        public string payCardNum;
        public int sendCnt;
        public decimal sendAmt;
        public string memoType;
        public string senddCode;
        public int sendGiftQty;
        public int sendGiftCnt;
        public string saleId;
        public bool isSpecSav;
        public decimal specAccNum;
        public string specCheckFlag;
        public string specCheckItems;

        /// <summary>
        /// The four fields ending in Send mirror isSpecSav, specAccNum, specCheckFlag and
        /// specCheckItems one for one, and each set is stored separately.
        /// </summary>
        public bool isSpecSavSend;
        public decimal specAccNumSend;
        public string specCheckFlagSend;
        public string specCheckItemsSend;

        public string strMemoNew; //储值来源标记 define_sav_memo,记录已经选择的选项

        public int oriPayNum { get; set; }

        public DataTable tendVipInfo { get; set; }

        // 支持会员卡溯源查询
        public string oriFlowNo { get; set; }

        public bool isManageByArea { get; set; }  // 用于替代之前用strBranchAreaType来判断：strBranchAreaType != "门店"

        // 记录其他储值（例如进取储值入科目，会员码不能上传，需要做成其他科目）
        public bool isStudy { get; set; }

        // 记录前台当前系统日期，
        // 为后序判断 促销记录时不能用数据库服务器的 日期来判断，而用这里记录的前台沟通后台的当前日期来作为依据，跟后台时间一样
        public string shift_date { get; set; }

        // 发放证券袋ID
        public string sendCertBagId;
        // 每个证劵袋证劵数
        public int sendCertBagPerQty;
        // 发放证券袋数量
        public int sendCertBagCnt;
    }
}
