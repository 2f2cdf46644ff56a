/*
 * Lists student timetable schedules in a DevExpress grid and lets a user with rights search,
 * delete, open the add and edit pages and export the grid. Every grid read, search and delete goes
 * through InsertUpdateStudentTimetableSheduleDetails, whose first argument picks the action: "S"
 * selects and "D" deletes. Page_Load binds the grid on every request with the filters that the
 * last search saved in ViewState. btn_Search_Click saves new filters when it binds its own result.
 * Rows that start before the current time are locked against edit, delete and selection as the
 * grid creates them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;

using DevExpress.Web;

public partial class TA_Tbl_Master_TimeTable : Base.BasePage
{
    EmployeeEventData objEmployee = new EmployeeEventData();
    TerminalEventData objTerminalEventData = new TerminalEventData();
    LeaveEventData objLeave = new LeaveEventData();
    DataSet ds_Checkuser = new DataSet();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Resource set named by the session's active language, loaded from App_GlobalResources in
    /// Page_Load. ci is the thread's current culture, used to pick strings from it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// intlevelId is only set in btn_Search_Click, from Session["parentLevelId"].
    /// </summary>
    private int EmployeeID, intlevelId;
    /// <summary>
    /// Runs on every request, so the rights check, the grid stylesheet and the grid bind happen on
    /// postbacks too; only the captions and dropdowns are limited to the first load.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        try
        {
            string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
            // Runs before the grid is bound on each request, so a user without rights is
            // redirected first.
            UserRights();
            grv_TimetableDetails.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            if (!Page.IsPostBack)
            {
                lbl_HeaderTimeTableMaster.Text = "Timetable";
                btn_Add.Text = "&nbsp;&nbsp;Add";
                btn_PermanentDelete.Text = "&nbsp;&nbsp;Delete";
                btn_Search.Text = "&nbsp;&nbsp;Search";
                btn_Clear.Text = "&nbsp;&nbsp;Clear";
                EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
                fillFaculities();
                FillLocationDetails();
                # region [Menu Hightlight]
                // Passes the same 302 that UserRights checks rights against.
                objCommon.menu("EmployeeMaster", "302");
                # endregion
            }
            DataSet ds_Server = new DataSet();
            // Mode "S" with the last search's level, location and faculty (all zero, the unfiltered
            // list, before a search), so a postback after a search keeps its rows. This rebinds
            // before any click handler runs, so a search rebinds the grid a second time with its filters.
            int[] filter = ViewState["Filter"] as int[] ?? new int[3];
            // Unlike btn_Search_Click, which passes EmployeeID, this call passes 0 as the last
            // argument.
            ds_Server = objEmployee.InsertUpdateStudentTimetableSheduleDetails("S", 0, filter[0], "", filter[1], DateTime.Now, DateTime.Now, "","", filter[2], "", 0);
            grv_TimetableDetails.DataSource = ds_Server;
            grv_TimetableDetails.DataBind();
        }
        catch (Exception ex) 
        {
            throw ex;
        }
    }

    #region User Rights
    private void UserRights()
    {
        // Rights are read for item 302 with the session's user group and "modifyPrv". An empty
        // first table means no right, and the user is sent to the landing page.
        ds_Checkuser = objCheckUser.checkRights(302, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

  
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // hdnSelectRow is split with commaStringToArray and each part is converted to an int,
            // so it must hold comma separated row ids.
            if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
            {
                string[] split = objLeave.commaStringToArray(hdnSelectRow.Value);

                // Each id is deleted with its own "D" call. A non-numeric part makes
                // Convert.ToInt32 throw, and any ids before it in the list stay deleted.
                for (Int32 i = 0; i < split.Length; i++)
                {
                    DataSet ds_Server = new DataSet();
                    ds_Server = objEmployee.InsertUpdateStudentTimetableSheduleDetails("D",Convert.ToInt32(split[i].ToString()),0,"", 0, DateTime.Now,DateTime.Now,"","", 0,"", 0);
                }
                string myStringVariable = "";
                myStringVariable += "<script language='javascript'>";
                myStringVariable += "alert('Timetable Master Deleted Successfully');";
                // After the alert, location.replace loads the page with a fresh GET, so the grid
                // and the saved filters start over.
                myStringVariable += "location.replace('TA_Tbl_Master_TimeTable.aspx');";
                myStringVariable += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", myStringVariable, false);
            }
            else
            {
                // With nothing ticked, only a message is shown and nothing is deleted.
                Message(rm.GetString("DeletionRecordAlert", ci));
                return;
            }

        }
        catch (Exception ex) 
        {
            throw ex;
        }
      
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {

    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {

    }
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        try
        {
            Response.Redirect("Ta_Tbl_Master_TimeTableAdd.aspx", true);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }


    protected void btnEdit_Click(object sender, EventArgs e)
    {
        try
        {
            // The edit and delete links carry the timetable id in their CommandName.
            LinkButton lnkView = sender as LinkButton;
            int intId = Convert.ToInt32(lnkView.CommandName);

            Response.Redirect("Ta_Tbl_Master_TimeTableModify.aspx?TimeTableID=" + intId);
        }
        catch (Exception ex) { throw ex; }
    }
   
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            LinkButton lnkView = sender as LinkButton;
            int intId = Convert.ToInt32(lnkView.CommandName);
            DataSet ds_Server = new DataSet();
            // Deletes only the clicked row, through the same "D" call the bulk delete uses.
            ds_Server = objEmployee.InsertUpdateStudentTimetableSheduleDetails("D", intId, 0, "", 0, DateTime.Now, DateTime.Now, "","", 0, "", 0);
            string myStringVariable = "";
            myStringVariable += "<script language='javascript'>";
            myStringVariable += "alert('Timetable Master Deleted Successfully');";
            myStringVariable += "location.replace('TA_Tbl_Master_TimeTable.aspx');";
            myStringVariable += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", myStringVariable, false);
        }
        catch (Exception ex) { throw ex; }
    }
    protected void btnreset_Click(object sender, EventArgs e)
    {

    }

    protected void grv_TimetableDetails_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType == GridViewRowType.Data)
            {
                // Template controls are looked up by the row's visible index. The delete and edit
                // links are only touched when the checkbox is found.
                HtmlInputCheckBox chkbox = (HtmlInputCheckBox)grv_TimetableDetails.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
                LinkButton Hdelete = (LinkButton)grv_TimetableDetails.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
                LinkButton Hedit = (LinkButton)grv_TimetableDetails.FindRowCellTemplateControl(e.VisibleIndex, null, "btnEdit");
                
                if (chkbox != null)
                {
                    string ExpDatee = e.GetValue("FromDateTime").ToString();
                    DateTime dt = DateTime.Now;
                    DateTime Expdt = Convert.ToDateTime(ExpDatee.ToString());
                    // Rows whose FromDateTime is already past are locked. For example, a row
                    // starting at 09:00 viewed at 10:00 the same day gets a disabled checkbox and
                    // disabled edit and delete links, while a row starting at 11:00 stays
                    // editable.
                    if (Expdt < dt)
                    {
                        chkbox.Disabled = true;
                        Hdelete.Enabled = false;
                        Hedit.Enabled = false;
                    }
                    else
                    {
                        chkbox.Disabled = false;
                        Hdelete.Enabled = true;
                        Hedit.Enabled = true;


                    }
                }
            }
        }
        catch (Exception ex)
        { throw ex; }
    }

    protected void btn_Search_Click(object sender, EventArgs e)
    {
        try
        {
            int Faculty, locationId = 0;
            // A search needs a nonzero organisation level in Session["parentLevelId"]. A missing
            // or zero value shows an alert and returns, leaving the grid as Page_Load bound it.
            if (Session["parentLevelId"] != null)
            {
                intlevelId = Convert.ToInt32(Convert.ToString(Session["parentLevelId"]).Trim());
                if (intlevelId == 0)
                {
                    string myStringVariable = "";
                    myStringVariable = "";
                    myStringVariable = "<script>alert('Select the organization levels upto Course Year');</script>";
                    ScriptManager.RegisterStartupScript(btn_Search, GetType(), "ServiceSaved", myStringVariable, false);
                    return;
                }
            }
            else
            {
                string myStringVariable = "";
                myStringVariable = "";
                myStringVariable = "<script>alert('Select the organization levels upto Course Year');</script>";
                ScriptManager.RegisterStartupScript(btn_Search, GetType(), "ServiceSaved", myStringVariable, false);
                return;
            }

            // The "-Select-" placeholder maps to 0, the same value used for an unfiltered
            // location.
            if (ddllocation.SelectedValue == "-Select-")
            {
                locationId = 0;
            }
            else
            {
                locationId = Convert.ToInt32(ddllocation.SelectedValue.ToString());
            }

            if (ddl_Faculty.SelectedValue == "-Select-")
            {
                Faculty = 0;
            }
            else
            {
                Faculty = Convert.ToInt32(ddl_Faculty.SelectedValue);
            }
            DataSet ds_Server = new DataSet();
            // The last argument here is EmployeeID, where the Page_Load rebind passes 0.
            ds_Server = objEmployee.InsertUpdateStudentTimetableSheduleDetails("S", 0, intlevelId, "", locationId, DateTime.Now, DateTime.Now, "","", Faculty, "", EmployeeID);
            // Saved in the order level, location, faculty, which Page_Load reads back as
            // filter[0], filter[1] and filter[2].
            ViewState["Filter"] = new int[] { intlevelId, locationId, Faculty };
            grv_TimetableDetails.DataSource = ds_Server;
            grv_TimetableDetails.DataBind();
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        try
        {
            // Clearing the session level means the next search asks for a level again. The
            // redirect with endResponse true then loads the page fresh, with no saved filters.
            Session["parentLevelId"] = null;
            ddllocation.SelectedIndex = 0;
            ddl_Faculty.SelectedIndex = 0;
            Response.Redirect("TA_Tbl_Master_TimeTable.aspx", true);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    private void fillFaculities()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_Facultitesdetails();
        // Faculty names come from Employee_FirstName, with Employee_Id as the value. A null data
        // set leaves the items unchanged, and the tooltip loop still runs over whatever items the
        // list already holds.
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Faculty.DataSource = ds;
                ddl_Faculty.DataTextField = "Employee_FirstName";
                ddl_Faculty.DataValueField = "Employee_Id";
                ddl_Faculty.DataBind();
            }
            ds.Dispose();
        }
        foreach (ListItem items in ddl_Faculty.Items)
        {
            // Sets each option's title to its own text, so the full name shows on hover.
            items.Attributes.Add("title", items.Text);
        }
    }
    private void FillLocationDetails()
    {
        DataSet ds = new DataSet();
        // Mode "S" with zero and empty arguments selects the locations.
        ds = objTerminalEventData.InsertLocationDetails("S", 0, "", "", "", 0, 0);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddllocation.Items.Clear();
            ddllocation.DataSource = ds;
            ddllocation.DataTextField = "locationName";
            ddllocation.DataValueField = "LocationId";
            ddllocation.DataBind();
            // "-Select-" is added at index 0 in both branches, so btn_Search_Click can always map
            // it to 0.
            ddllocation.Items.Insert(0, "-Select-");
        }
        else
        {
            ddllocation.Items.Clear();
            ddllocation.Items.Insert(0, "-Select-");
        }
    }

    protected void btnExport_Click(object sender, EventArgs e)
    {
        try
        {
            HtmlAnchor clickedControll = (HtmlAnchor)sender;
            // Hides the grid columns at positions 0, 11, 12 and 13 before the export, so they are
            // left out of the file.
            grv_TimetableDetails.Columns[0].Visible = false;
            grv_TimetableDetails.Columns[11].Visible = false;
            grv_TimetableDetails.Columns[12].Visible = false;
            grv_TimetableDetails.Columns[13].Visible = false;
            ASPxGridViewExporter1.GridViewID = "grv_TimetableDetails";
            ASPxGridViewExporter1.FileName = "Timetable Details";
            ASPxGridViewExporter1.Landscape = true;
            ASPxGridViewExporter1.LeftMargin = 30;
            ASPxGridViewExporter1.RightMargin = 30;
            ASPxGridViewExporter1.MaxColumnWidth = 200;
            // The format comes from the clicked anchor's trimmed text. Any text other than
            // "Excel", "PDF" or "CSV" writes nothing.
            switch (clickedControll.InnerText.Trim())
            {
                case "Excel":
                    ASPxGridViewExporter1.WriteXlsxToResponse();
                    break;
                case "PDF":
                    ASPxGridViewExporter1.WritePdfToResponse();
                    break;
                case "CSV":
                    ASPxGridViewExporter1.WriteCsvToResponse();
                    break;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

    }

}
