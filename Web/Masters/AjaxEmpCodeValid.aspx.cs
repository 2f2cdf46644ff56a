/*
 * Answers AJAX validation requests with the bare text "Success" or "Fail". It checks an employee
 * code in one of two ways: against every employee except the one with the given AutoID, or across
 * the organisation level tree starting from the session's top level. An email ID is checked
 * through the tag, AutoID and address the request carries. Each branch clears the response, writes
 * one word and ends the request, so the caller only needs to read that word.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;

using System.Resources;

public partial class Masters_AjaxEmpCodeValid : Base.BasePage
{
    EmployeeEventData objEmployee = new EmployeeEventData();
    org_levelsEventData objOrgLevel = new org_levelsEventData();
    string gstrEmpCode;
    DataSet dsChildLevel = new DataSet();
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (Request.QueryString["EmpCode"] != null && Request.QueryString["EmpCode"] != "")
        {
            // With an AutoID the code is checked as an update of that employee. Response.End stops
            // the request, so the level-tree check below is not reached in this case.
            if (Request.QueryString["AutoID"] != null && Request.QueryString["AutoID"] != "")
            {
                string strEmpCode = Convert.ToString(Request.QueryString["EmpCode"]);
                int EmpId = Convert.ToInt32(Request.QueryString["AutoID"]);
                int count = objEmployee.CheckDuplicateEmployeeCodeupdate(strEmpCode, EmpId, Convert.ToBoolean(Session["ApplnMode"]));
                if (count == 0)
                {                   
                    Response.Clear();
                    Response.Write("Success");
                    Response.End();
                }
                else
                {
                    Response.Clear();
                    Response.Write("Fail");
                    Response.End();
                }
            }
            // Without an AutoID, CheckDuplicateCodeId writes "Fail" and ends the request at the
            // first level holding the code. So "Success" is only written when no level in the tree
            // has it.
            if (Request.QueryString["EmpCode"] != null && Request.QueryString["EmpCode"] != "")
            {
                gstrEmpCode = Convert.ToString(Request.QueryString["EmpCode"]);
                int LowLevel = Convert.ToInt32(Session["TopLevel"]);
                CheckDuplicateCodeId(LowLevel);
                Response.Clear();
                Response.Write("Success");
                Response.End();
            }
        }
        else if (Request.QueryString["EmailID"] != null && Request.QueryString["EmailID"] != "")
        {
            string Mail_Address = "";
            string tag = "";
            int EmpId = 0;
            // A missing AutoID gives null here, which Convert.ToInt32 turns into 0.
            EmpId = Convert.ToInt32(Request.QueryString["AutoID"]);
            tag = Convert.ToString(Request.QueryString["tag"]);
            Mail_Address = Convert.ToString(Request.QueryString["EmailID"]);
            int count=0;
            count = objEmployee.CheckDuplicateEmailID(tag, EmpId, Mail_Address);
            if (count == 0)
            {                
                    Response.Clear();
                    Response.Write("Success");
                    Response.End();
            }
            else
            {
                Response.Clear();
                Response.Write("Fail");
                Response.End();
            }
        }
        
    }
    /// <summary>
    /// Walks the level tree depth first: it checks the code at this level, then recurses into each
    /// child returned by selectChildLevel. For example, with top level 1 whose children are 4 and
    /// 7, level 4 and all of its descendants are checked before level 7.
    /// </summary>
    private void CheckDuplicateCodeId(int LevelId)
    {
        int Cnt = objEmployee.CheckDuplicateEmployeeCode(gstrEmpCode, LevelId, Convert.ToBoolean(Session["ApplnMode"]));
        if (Cnt > 0)
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
        else
        {
            dsChildLevel = objOrgLevel.selectChildLevel(LevelId);
            if (dsChildLevel.Tables.Count > 0)
            {
                if (dsChildLevel.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow DR in dsChildLevel.Tables[0].Rows)
                    {
                        CheckDuplicateCodeId(Convert.ToInt32(DR["id"]));
                    }
                }
            }
        }
    }
}
