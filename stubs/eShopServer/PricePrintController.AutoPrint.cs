// Part of the web-API stand-in (stubs/eShopServer): the PricePrint actions of 005's automatic price-tag printing
// (FrmAutoPrint), over the back office's table of sheets marked for it (t_sys_autoprint, 009 Model AutoPrintDTO).
//   QueryAutoPrints: body = the chosen stores (List<PricePrintDTO>) → {success, message, data: records not yet printed}
//   UpdateAutoPrint: body = one AutoPrintDTO → writes its print_flag and printed_num → {success, message}
using System.Collections.Generic;
using System.Data;
using System.Linq;
using fendeVel.Infrastructure.Model;

namespace eShopServer
{
    public partial class PricePrintController
    {
        public object QueryAutoPrints(List<PricePrintDTO> branchs)
        {
            return Table(() =>
            {
                List<string> branchNos = (branchs ?? new List<PricePrintDTO>()).Where(b => b != null && !string.IsNullOrEmpty(b.branch_no))
                    .Select(b => b.branch_no).Distinct().ToList();
                if (branchNos.Count == 0) return new DataTable();
                var names = new List<string>();
                var pairs = new List<object>();
                for (int i = 0; i < branchNos.Count; i++)
                {
                    names.Add("@branch" + i);
                    pairs.Add("@branch" + i);
                    pairs.Add(branchNos[i]);
                }
                return Db.Query("t_sys_autoprint",
                    "SELECT sheet_no, trans_no, branch_no, print_flag, printed_num, create_date, oper_date FROM t_sys_autoprint" +
                    " WHERE print_flag = '0' AND branch_no IN (" + string.Join(", ", names) + ") ORDER BY branch_no, create_date, sheet_no",
                    pairs.ToArray());
            });
        }

        public object UpdateAutoPrint(AutoPrintDTO record)
        {
            return Flag(() => record != null && Db.Execute(
                "UPDATE t_sys_autoprint SET print_flag = @print_flag, printed_num = @printed_num, oper_date = GETDATE()" +
                " WHERE sheet_no = @sheet_no AND branch_no = @branch_no",
                "@print_flag", record.print_flag, "@printed_num", record.printed_num, "@sheet_no", record.sheet_no, "@branch_no", record.branch_no) > 0);
        }
    }
}
