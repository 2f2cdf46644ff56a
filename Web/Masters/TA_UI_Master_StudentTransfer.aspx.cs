/*
 * Moves the students found under one organization level (the current year) to another level (the
 * next year), or marks them inactive, by writing one transfer log row per student.
 * Session["parentLevelId"] drives both steps and is read twice. Search reads it as the current
 * year, copies it to HdnCurrentYearID, lists the matching students and then clears it. Save reads
 * it again as the next year. The search result is cached in Session["EmployeeData"] and bound to
 * the grid again on every request, so Search must run before Save. Save checks both years and the
 * chosen effective date, then loops over that cached list.
 */
using DataAccessLayer;
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Resources;


public partial class Masters_TA_UI_Master_StudentTransfer : Base.BasePage
{

    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objcommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DemoVersion objDemoVersion = new DemoVersion();
    org_levelsEventData selectLevel = new org_levelsEventData();
    org_levelsEventData ObjClass = new org_levelsEventData();
    DataSet ds_Checkuser = new DataSet();
    LeaveEventData objLeave = new LeaveEventData();
    Licensing objLicense = new Licensing();
    //=================================
    ResourceManager rm;
    CultureInfo ci;
    string strScript = string.Empty;
    ResetPwd obj_ResetPwd = new ResetPwd();
    Email_Triggering objEmail = new Email_Triggering();
    private int intLevelID;
    int EmployeeID;
    private int typeofUpdate;
    int intCurrentYearId;
    int intNextYearId;
    string source_Language;
    int isTriggered;
    int intIndividualUser;

    protected override void Page_Load(object sender, EventArgs e)
    {
        //Session used for Load the Org level Filter
        Session["country"] = null;
        Session["state"] = null;
        Session["city"] = null;
        Session["Designation"] = null;
        Session["Reporting"] = null;
        Session["LeaveSanc"] = null;
        base.Page_Load(sender, e);


        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // EmployeeID is the signed-in user's auto id, passed to the student search and to every
        // InsertStudentTransferLog call.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        grv_EmpDetails.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!Page.IsPostBack)
        {

            // The page check, the rights check and the localized strings run only on the first
            // load; UserRights keeps its result in ViewState.
            base.CheckPages(302);
            UserRights();
            LoadStrings(ci);
            // Resetting the cache stops a list from an earlier visit from being bound again. An
            // empty HdnCurrentYearID marks that no Search has run yet, which Save checks first.
            Session["Level"] = string.Empty;
            Session["EmployeeData"] = null;
            objcommon.menu("EmployeeMaster", "301");
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            HdnCurrentYearID.Value = "";
            hdnRecordCount.Value = "0";

        }
        if (IsPostBack)
        {
            if (Session["parentLevelId"] != null)
            {
                intLevelID = Convert.ToInt32(Convert.ToString(Session["parentLevelId"]).Trim());
            }

        }
    

        DataSet ds= new DataSet();
        
        // Binding the session copy on every request keeps the grid filled across postbacks such as
        // a Save that fails validation.
        if (Session["EmployeeData"] != null)
        {
            grv_EmpDetails.DataSource = (DataSet)Session["EmployeeData"];
            grv_EmpDetails.DataBind();
            Session["ModeToDisplay"] = null;
        }

        string strDisplayScript = "";
        strDisplayScript = "<script>ShowDisplay();</script>";
        // The ShowDisplay call is registered on every request, first load and postbacks alike.
        ScriptManager.RegisterStartupScript(Page, this.GetType(), "ServiceSaved", strDisplayScript, false);
    }



    protected void btn_Search_Click(object sender, EventArgs e)
    {

        DataSet ds = new DataSet();
        int l = 0;

        // The level chosen at search time becomes the current year. HdnCurrentYearID keeps it for
        // Save, because the session value is cleared at the end of this handler.
        intCurrentYearId= Convert.ToInt32(Session["parentLevelId"]);
        HdnCurrentYearID.Value = Convert.ToString(Session["parentLevelId"]);
        //To select 3rd level master to get the emp details it is mandatory otherwise not get emp details its is validation
        ds = selectLevel.SelectForCustomerMinLevel(Convert.ToInt32(Session["parentLevelId"]));
        if (ds != null)
        {
            if (ds.Tables != null)
            {
                // l stays 0 when the dataset, the row or Result is missing, so the search also
                // runs in that case. A Result of 1 instead raises the level alert and clears the
                // grid.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Result"] != DBNull.Value)
                {
                    l = Convert.ToInt32(ds.Tables[0].Rows[0]["Result"]);
                }
            }
        }
        if (l == 0)
        {
            DataSet ds1 = new DataSet();
            int rowCount = 0;
            // Only the level, the session rights values and the user ids vary here; every other
            // argument is a fixed blank, zero or mode string.
            ds1 = objEmployee.Search_EmployeeDetailsbyName("", "", Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), Convert.ToString(Session["GradeLevel"]), "Select", "", Convert.ToInt32(Session["parentLevelId"]), EmployeeID, Convert.ToBoolean(Session["ApplnMode"]), 0, 0, 0, "Both", Convert.ToInt32(Session["EmpAutoID"]), 0, 0, 0, 0, 0, rowCount);
            // The cached dataset is exactly the list Save iterates. hdnRecordCount holds its row
            // count, for example "25" for 25 rows, and "0" when there is no table or no row.
            Session["EmployeeData"] = ds1;
            grv_EmpDetails.DataSource = ds1;
            grv_EmpDetails.DataBind();
            if (ds1.Tables.Count > 0)
            {
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    hdnRecordCount.Value = Convert.ToString(ds1.Tables[0].Rows.Count);
                }
                else
                {
                    hdnRecordCount.Value = "0";
                }
            }
            else
            {
                hdnRecordCount.Value = "0";
            }

        }
        else
        {
            string strDisplayScript1 = "";
            strDisplayScript1 = "<script>alert('Select the organization levels upto  Course Year');</script>";
            ScriptManager.RegisterStartupScript(btn_Search, this.GetType(), "LevelAlert", strDisplayScript1, false);

            // Clearing the cache means a later Save falls into the DeletionRecordAlert branch
            // instead of reusing an older list.
            Session["EmployeeData"] = null;

            grv_EmpDetails.DataSource = null;

            grv_EmpDetails.DataBind();
        }
        // The value is cleared in both branches, so the next value found in the session comes from
        // a new level choice, which Save reads as the next year.
        Session["parentLevelId"] = null;
    }


    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        // Clearing both keys and redirecting to this same page yields a fresh first load, which
        // also resets the hidden fields and the record count.
        Session["EmployeeData"] = null;

        Session["parentLevelId"] = null;
        Response.Redirect("TA_UI_Master_StudentTransfer.aspx");
    }



    //Load Strings from Resource File(PO File)
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        //Label
        lbl_HeaderEmployeeMaster.Text = "Student Transfer";
        //Link Button
        Btn_Save.Text = "&nbsp;&nbsp;Save";
        // Only the Search and Clear captions come from the resource file; the header, the Save
        // caption and both filter labels are fixed English text.
        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        lblFilter.Text = "Current Year";
        lblFilter2.Text = "Next Year";
        
    }

    //User Rights Check
    private void UserRights()
    {
        // The rights dataset for page 18 is fetched once and stored in ViewState, and later calls
        // read it from there. An empty rights table redirects to MasterLandingPage.aspx.
        if (this.ViewState["vs_ds_Checkuser"] == null)
        {
            ds_Checkuser = objCheckUser.checkRights(18, Convert.ToInt32(Session["userGroup_Id"]), "");
            this.ViewState["vs_ds_Checkuser"] = ds_Checkuser;
        }
        else
        {
            ds_Checkuser = (DataSet)this.ViewState["vs_ds_Checkuser"];
        }

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            return;
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }


    }
    #region transfer save
    protected void Btn_Save_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds3 = new DataSet();
          
            int empid = 0;
            int inactiveFlag = 0;
            DateTime transferdt;
            transferdt = default(DateTime);
            DateTime inactivedt;
            inactivedt = default(DateTime);

            // An empty hidden field means no Search has run since the first load, so the grid is
            // cleared and nothing is saved.
            if (HdnCurrentYearID.Value == "")
            {
                grv_EmpDetails.DataSource = null;
                grv_EmpDetails.DataBind();
                strScript = string.Empty;
                strScript = "<script language='javascript'>";
                strScript += "alert('Please select the Current Year');";
                strScript += " </script>";
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", strScript, false);
                return;
            }

            if (Session["EmployeeData"] != null)
            {
                DataSet ds = new DataSet();


                // Save works on the cached search result rather than on grid rows, so every
                // student returned by the last search gets a log row.
                ds = (DataSet)Session["EmployeeData"];


                if (ds.Tables.Count > 0)
                {
                    if (HdnCurrentYearID.Value != null)
                    {
                        // The current year comes from the hidden field that Search wrote.
                        intCurrentYearId = Convert.ToInt32(HdnCurrentYearID.Value);
                    }
                    // The next year is the level chosen since the search, copied to HdnNextYearID
                    // so a later postback still has it after the session value is gone. For
                    // example, a session value of 15 becomes "15" and then 15. With the session
                    // value null and "15" left from an earlier attempt, the result is still 15.
                    if (Session["parentLevelId"] != null)
                    {
                        intNextYearId = Convert.ToInt32(Session["parentLevelId"]);
                    }
                    if (intNextYearId != 0)
                    {
                        HdnNextYearID.Value = Convert.ToString(intNextYearId);
                    }
                    if (HdnNextYearID.Value != "")
                    {
                        intNextYearId = Convert.ToInt32(HdnNextYearID.Value);
                    }
                    if(HdnNextYearID.Value=="" || HdnNextYearID.Value=="0")
                    {
                        strScript = string.Empty;
                        strScript = "<script language='javascript'>";
                        strScript += "alert('Please select the Next Year');";
                        strScript += " </script>";
                        ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", strScript, false);
                        return;
                    }
                    // Level ids are compared as numbers: current 12 with next 10 is rejected,
                    // while equal ids pass this check.
                    if (intCurrentYearId > intNextYearId)
                    {
                        strScript = string.Empty;
                        strScript = "<script language='javascript'>";
                        strScript += "alert('Please select the Next Year');";
                        strScript += " </script>";
                        ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", strScript, false);
                        return;
                    }
                    if (rbtn_Transfer.Checked)
                    {
                        // typeofUpdate is 1 for a transfer. The inactive check below runs
                        // afterwards, so if both options are checked it ends as 2. If neither is
                        // checked, it stays at its default 0.
                        typeofUpdate = 1;
                        if (txt_Transfer_EffectiveDate.Text != string.Empty)
                        {

                            // The text box holds the date in the session's client format.
                            transferdt = DateTime.ParseExact(txt_Transfer_EffectiveDate.Text.ToString().Trim(), Convert.ToString(Session["IDateFormat"]), CultureInfo.InvariantCulture).Date;

                            DateTime now = DateTime.Now;

                            // Get current date only
                            now = now.Date;

                            // Only the date parts are compared, so today is accepted and yesterday
                            // is rejected. ParseExact throws FormatException for text not in the
                            // session's IDateFormat.
                            if (transferdt < now)
                            {
                                strScript = string.Empty;
                                strScript = "<script language='javascript'>";
                                strScript += "alert('PLease select valid transfer Date');";
                                strScript += " </script>";
                                ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", strScript, false);
                                return;

                            }


                        }
                        else
                        {
                            strScript = string.Empty;
                            strScript = "<script language='javascript'>";
                            strScript += "alert('Please select Transfer Date');";
                            strScript += " </script>";
                            ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", strScript, false);
                            return;
                        }

                    }
                    else
                    {
                        // Without a transfer, 01/01/1900 is used as a placeholder date. The log
                        // call below receives the text box text, not this value.
                        transferdt = Convert.ToDateTime("01/01/1900");
                    }
                    if (rbtn_InActive.Checked)
                    {
                       // inactiveFlag 1 and typeofUpdate 2 mark an inactivation; the effective
                       // date follows the same not-in-the-past rule as the transfer date.
                       inactiveFlag = 1;
                        typeofUpdate = 2;
                        if (txt_InActive_EffectiveDate.Text != string.Empty)
                        {

                            // The inactive date text is parsed with the same session format as the
                            // transfer date.
                            inactivedt = DateTime.ParseExact(txt_InActive_EffectiveDate.Text.ToString().Trim(), Convert.ToString(Session["IDateFormat"]), CultureInfo.InvariantCulture).Date;

                            DateTime now = DateTime.Now;

                            // Get current date only
                            now = now.Date;

                            if(inactivedt < now)
                            {
                                strScript = string.Empty;
                                strScript = "<script language='javascript'>";
                                strScript += "alert('PLease select valid InActive Date');";
                                strScript += " </script>";
                                ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", strScript, false);
                                return;

                            }


                        }
                        else
                        {
                            strScript = string.Empty;
                            strScript = "<script language='javascript'>";
                            strScript += "alert('PLease select InActive Date');";
                            strScript += " </script>";
                            ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", strScript, false);
                            return;
                        }
                       
                    }
                    else
                    {
                        // When inactivation is not chosen, inactiveFlag stays 0 and the same
                        // placeholder date is used.
                        inactivedt = Convert.ToDateTime("01/01/1900");
                    }
                   
                    // One InsertStudentTransferLog call in mode "I" per cached row, keyed by
                    // Employee_Id. Both dates go in as the trimmed text typed in the session
                    // format, and a failure partway through leaves earlier rows already written.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        empid = Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                        selectLevel.InsertStudentTransferLog("I", empid, intCurrentYearId, intNextYearId, inactiveFlag, txt_InActive_EffectiveDate.Text.ToString().Trim(), txt_Transfer_EffectiveDate.Text.ToString().Trim(), EmployeeID, typeofUpdate);
                       
                    }
                    strScript = string.Empty;
                    strScript += "<script language='javascript'>";
                    strScript += "alert('Student Data saved Successfully');";
                    // location.replace reloads this page as a fresh first load, so the hidden
                    // fields and the cached list start empty again.
                    strScript += "location.replace('TA_UI_Master_StudentTransfer.aspx');";
                    strScript += "</script>";
                    ScriptManager.RegisterStartupScript(Page, this.GetType(), "Alert", strScript, false);

                }
            }
            else
            {
                // With no cached search result, the DeletionRecordAlert resource message is shown
                // and nothing is saved.
                base.Message(rm.GetString("DeletionRecordAlert", ci));
                return;
            }

        }
        catch (Exception errorMsg)
        {
            throw errorMsg;
        }

    }
    #endregion
}
