/*
 * Presenter that loads sheet data for the ISelSheet view given to its constructor. Both public
 * methods switch on a SelSheetEmnu value and call the static GetItemInfos of the matching query
 * class. They then hand the result straight to the view: GetSheet fills the view's sheet table for
 * a sheet number and date range, and GetItemInfos fills its item list for one sheet. The branch
 * number always comes from AppInfo.BranchNo, not from the caller.
 */
using System;
using fendeVel.NordeVel;
using fendeVel.Infrastructure;

namespace fendeVel.PricePrint
{
    public class PISheetPresent
    {
        /// <summary>
        /// View that receives every query result; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        ISelSheet iView;

        public PISheetPresent(ISelSheet iView)
        {
            this.iView = iView;
        }

        /// <summary>
        /// Queries sheets of the kind named by currentSheet for the current branch, passing sheetNo
        /// and the begDateTime to endDateTime range, and pushes the table to SetSheetTable. A value
        /// not listed in the switch matches no case, so the view is left untouched.
        /// </summary>
        public void GetSheet(string sheetNo, DateTime begDateTime, DateTime endDateTime, SelSheetEmnu currentSheet)
        {
            string branchNo = AppInfo.BranchNo;

            switch (currentSheet)
            {
                case SelSheetEmnu.PC:
                    iView.SetSheetTable(PCQuery.GetItemInfos(sheetNo,branchNo,begDateTime,endDateTime, false));
                    break;
                case SelSheetEmnu.PI:
                    // The PI query takes one more trailing flag than the other sheet queries; both
                    // flags are passed as false here.
                    iView.SetSheetTable(PIQuery.GetItemInfos(sheetNo, branchNo, begDateTime, endDateTime, false, false));
                    break;
                case SelSheetEmnu.MI:
                    iView.SetSheetTable(MIQuery.GetItemInfos(sheetNo, branchNo, begDateTime, endDateTime, false));
                    break;
                case SelSheetEmnu.MO:
                    iView.SetSheetTable(MOQuery.GetItemInfos(sheetNo, branchNo, begDateTime, endDateTime, false));
                    break;
                case SelSheetEmnu.DI:
                    iView.SetSheetTable(DIQuery.GetItemInfos(sheetNo, branchNo, begDateTime, endDateTime, false));
                    break;
                case SelSheetEmnu.DO:
                    iView.SetSheetTable(DOQuery.GetItemInfos(sheetNo, branchNo, begDateTime, endDateTime, false));
                    break;
                case SelSheetEmnu.CR:
                    iView.SetSheetTable(CRQuery.GetItemInfos(sheetNo, branchNo, begDateTime, endDateTime, false));
                    break;
                case SelSheetEmnu.SO:
                    iView.SetSheetTable(SOQuery.GetItemInfos(sheetNo, branchNo, begDateTime, endDateTime, false));
                    break;
            }
            
        }


        /// <summary>
        /// Loads the items of one sheet and pushes them to SetItemInfos. containColor is passed
        /// through unchanged to every query, and an unlisted sheet kind again leaves the view as it
        /// was.
        /// </summary>
        public void GetItemInfos(string sheetNo, SelSheetEmnu currentSheet,bool containColor)
        {
            switch (currentSheet)
            {
                case SelSheetEmnu.PC:
                    iView.SetItemInfos(PCItemInfoQuery.GetItemInfos(sheetNo,containColor,AppInfo.BranchNo, false));
                    break;
                case SelSheetEmnu.PI:
                    iView.SetItemInfos(PIItemInfoQuery.GetItemInfos(sheetNo, containColor, AppInfo.BranchNo, false));
                    break;
                case SelSheetEmnu.MI:
                    iView.SetItemInfos(MIItemInfoQuery.GetItemInfos(sheetNo, containColor, AppInfo.BranchNo, false));
                    break;
                case SelSheetEmnu.MO:
                    iView.SetItemInfos(MOItemInfoQuery.GetItemInfos(sheetNo, containColor, AppInfo.BranchNo, false));
                    break;
                case SelSheetEmnu.DI:
                    iView.SetItemInfos(DIItemInfoQuery.GetItemInfos(sheetNo, containColor, AppInfo.BranchNo, false));
                    break;
                case SelSheetEmnu.DO:
                    iView.SetItemInfos(DOItemInfoQuery.GetItemInfos(sheetNo, containColor, AppInfo.BranchNo, false));
                    break;
                case SelSheetEmnu.CR:
                    iView.SetItemInfos(CRItemInfoQuery.GetItemInfos(sheetNo, containColor, AppInfo.BranchNo, false));
                    break;
                case SelSheetEmnu.SO:
                    iView.SetItemInfos(SOItemInfoQuery.GetItemInfos(sheetNo, containColor, AppInfo.BranchNo, false));
                    break;
            }
        }
    }
}
