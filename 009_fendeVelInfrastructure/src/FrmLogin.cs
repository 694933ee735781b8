/*
 * Logs an operator in against the PricePrint controller's Login action. On success it copies the
 * returned operator, branch, area and price-grant values into RetailGlobal and closes the dialog
 * with OK. On failure the form stays open for another try, so later code can read RetailGlobal
 * only after this dialog has returned OK.
 */
using fendeVel.Infrastructure.Model;
using System;
using System.Windows.Forms;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 操作员登录：向后台 PricePrint/Login 验证操作员，成功后记下当前操作员、机构、区域和改价权限.
    /// </summary>
    public partial class FrmLogin : Form
    {
        public FrmLogin()
        {
            InitializeComponent();
            this.Text = RetailGlobal.AppName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The operator id is trimmed but the password is sent exactly as typed.
                BaseOneResponseDTO<PricePrintLoginDTO> response = RetailGlobal.ApiService.Create("Login", "PricePrint")
                    .AddPostData(new PricePrintLoginRequest { oper_id = txtOperId.Text.Trim(), oper_pwd = txtPwd.Text })
                    .Result<BaseOneResponseDTO<PricePrintLoginDTO>>();
                // A null response, an unsuccessful one, or one with no data all count as failure;
                // a null response gets a fixed message because it has no message of its own.
                if (response == null || !response.success || response.data == null)
                {
                    MessageBox.Show(response == null ? "登录失败" : response.message, "提示");
                    txtPwd.Focus();
                    return;
                }
                RetailGlobal.OperId = response.data.oper_id;
                RetailGlobal.OperName = response.data.oper_name;
                RetailGlobal.BranchNo = response.data.branch_no;
                RetailGlobal.OperArea = response.data.oper_area;
                RetailGlobal.Price_grant = response.data.price_grant;
                // Setting DialogResult on a modal form closes it, so only a successful login ends
                // the dialog.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Exceptions from the request only show a message, and the dialog stays open.
                MessageBox.Show(ex.Message, "提示");
            }
        }
    }
}
