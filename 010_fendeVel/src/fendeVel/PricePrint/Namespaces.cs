// 以下命名空间只出现在 frmSheetSel 的 using 中，其成员均未被使用.
namespace Guanjinke.Windows.Forms { }
namespace fendeVel.Infrastructure.UI { }
