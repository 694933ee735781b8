/*
 * Runs one query through the CSLA data portal. GetItemInfos creates the command with a branch
 * number, and DataPortal_Execute asks a GetItemInfoBll for its GetNewItem table for that branch.
 * The static method then returns that table.
 */
using System;
using Csla;
using System.Data;

namespace fendeVel.NordeVel
{
    [Serializable]
    public class NewItemInfoQuery : CommandBase
    {
        DataTable _iteminfos;
        string _branch_no = "";

        public DataTable ItemInfos
        {
            get { return this._iteminfos; }
        }

        public static DataTable GetItemInfos(string branch_no)
        {
            NewItemInfoQuery cmd = Csla.DataPortal.Execute<NewItemInfoQuery>(new NewItemInfoQuery(branch_no));
            return cmd.ItemInfos;
        }

        private NewItemInfoQuery(string branch_no)
        {
            _branch_no = branch_no;
        }
        protected override void DataPortal_Execute()
        {
            GetItemInfoBll itembll = new GetItemInfoBll();
            _iteminfos = itembll.GetNewItem(_branch_no);
        }
    }
}
