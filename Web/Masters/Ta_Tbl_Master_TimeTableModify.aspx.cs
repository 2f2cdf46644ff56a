/*
 * Edits an existing timetable schedule identified by the TimeTableID query-string value. On first
 * load the page checks modify rights, fills the faculty and location lists, then loads the
 * schedule record and selects its location and faculty, which works only because the lists are
 * filled first. On save it reads the ID again, confirms through SelectForCustomerMinLevel that the
 * organization level in the session is accepted, and validates the fields one by one with a single
 * alert per failure. It then writes the update in mode U and returns to the timetable list. Values
 * pass between these steps through private fields filled during btnSave_Click.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;

public partial class Ta_Tbl_Master_TimeTableModify : Base.BasePage
{

    #region Declrations

    string TimeFormat=string.Empty;
    string strRemarks = string.Empty;
    EmployeeEventData objEmployee = new EmployeeEventData();
    TerminalEventData objTerminalEventData = new TerminalEventData();
    org_levelsEventData selectLevel = new org_levelsEventData();
    DataSet ds_Checkuser = new DataSet();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    #region Resource declaration

    /// <summary>
    /// Set in Page_Load and used by BindDataFormat for the placeholder text, so Page_Load must
    /// assign them before the lists are bound.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    #endregion
    #endregion

    #region Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        try
        {
            base.Page_Load(sender, e);

            #region Culture
            string lang = System.Convert.ToString(Session["Session_ActiveLanguage"]);

            rm = new ResourceManager(lang, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            #endregion
            // Runs on every request before anything is loaded; a user group without modify rights
            // for menu 302 is redirected.
            UserRights();
            if (!Page.IsPostBack)
            {
                btnSave.Text = "&nbsp;&nbsp;Save";
                btnClear.Text = "&nbsp;&nbsp;Back";
                lbl_IndicatesMandatoryFields.Text = "Mandatory";
                // If TimeTableID is missing, ToString throws and the catch rethrows, so the page
                // cannot open without the ID.
                TimeTableID = Convert.ToInt32(Request.QueryString["TimeTableID"].ToString());
                // Both lists are bound before GetScheduleDetailsById so the stored location and
                // faculty IDs already exist as items when they are selected; setting SelectedValue
                // to a value that is not in the list throws.
                fillFaculities();
                BindDataFormat();
                GetScheduleDetailsById(TimeTableID);
                objCommon.menu("EmployeeMaster", "302");
              
            }
            // The header and hiddenTime are set on every request, postbacks included.
            lbl_HeaderTimeTableMaster.Text = "TImetable Master-Modify";
            hiddenTime.Value = "HH:mm";
        } 

        catch (Exception ex)
        {
            throw ex;
        }
      
    }
    #endregion

   #region UserDefined function
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(302, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds = new DataSet();
            int result = 0;
            string strMessage = string.Empty;

            // Private fields are not kept between requests, so the ID is read from the query
            // string again.
            TimeTableID = Convert.ToInt32(Request.QueryString["TimeTableID"].ToString());
            EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
            // An empty or missing parentLevelId makes this conversion throw, which sends control
            // to the catch.
            intlevelId = Convert.ToInt32(Convert.ToString(Session["parentLevelId"]).Trim());
            // This lookup's Result gates the save. A missing table, no rows or a null Result all
            // leave result at 0 and allow the save; any nonzero value shows the alert to select
            // the organization levels up to branch.
            ds = selectLevel.SelectForCustomerMinLevel(Convert.ToInt32(Session["parentLevelId"]));
            if (ds != null)
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0]["Result"] != DBNull.Value)
                    {
                        result = Convert.ToInt32(ds.Tables[0].Rows[0]["Result"]);
                    }
                }
            }
            if (result == 0)
            {

                // The checks run in this order, and each failure registers one alert under the
                // Alert key and returns, so the user sees only the first problem.
                if (txt_StartTime.Text == string.Empty)
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";
                    strMessage += "alert('Select Start Date');";
                    strMessage += "</script>";

                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    return;
                }
                if (txt_EndTime.Text == string.Empty)
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";
                    strMessage += "alert('Select End Date');";
                    strMessage += "</script>";

                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    return;
                }
                if (txt_StartTime.Text != string.Empty && txt_EndTime.Text != string.Empty)
                {
                    // Only the date parts are compared, so a start at 14:00 and an end at 09:00 on
                    // the same day compare equal and pass.
                    dtStarttime =Convert.ToDateTime(txt_StartTime.Text.ToString()).Date;
                    dtEndtime =Convert.ToDateTime(txt_EndTime.Text.ToString()).Date;

                    if (dtEndtime < dtStarttime)
                    {
                        strMessage = string.Empty;
                        strMessage += "<script language='javascript'>";
                        strMessage += "alert('Invalid Date is selected');";
                        strMessage += "</script>";

                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                        return;
                    }
                }
                if (txtSchedulerName.Text != string.Empty)
                {
                    strScheduleName = txtSchedulerName.Text.ToString().Trim();
                }
                else
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";
                    strMessage += "alert('Enter Scheduler Name');";
                    strMessage += "</script>";

                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    return;
                }
                // Index 0 is the -Select- placeholder added by BindDataFormat, so it counts as no
                // choice.
                if (ddllocation.SelectedIndex!=0)
                {
                    if (ddllocation.SelectedValue!=null)
                    {
                        intlocationtype = Convert.ToInt32(ddllocation.SelectedValue.ToString());  
                    }
                }
                else
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";
                    strMessage += "alert('Select location');";
                    strMessage += "</script>";

                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    return;
                }
                // Total hours are optional; with an empty hidden field, strTotalHours keeps its
                // default null.
                if (hdn_RemainingHrs.Value!= string.Empty)
                {
                    strTotalHours = hdn_RemainingHrs.Value.ToString();
                }
                if (txtSubject.Text != string.Empty)
                {
                    strSubject = txtSubject.Text.ToString().Trim();
                }
                else
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";
                    strMessage += "alert('Enter Subject Name');";
                    strMessage += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    return;
                }
                // Index 0 is treated as no choice, as in the location list.
                if (ddl_Faculty.SelectedIndex != 0)
                {
                    if (ddl_Faculty.SelectedValue != null)
                    {
                        intFacultytype = Convert.ToInt32(ddl_Faculty.SelectedValue.ToString());
                    }
                }
                else
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";
                    strMessage += "alert('Select Faculty');";
                    strMessage += "</script>";

                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    return;
                }
                if (txtRemarks.Text != string.Empty)
                {
                    strRemarks = txtRemarks.Text.ToString().Trim();
                }
                else
                {
                    strMessage = string.Empty;
                    strMessage += "<script language='javascript'>";
                    strMessage += "alert('Enter Remarks');";
                    strMessage += "</script>";

                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                    return;
                }
                // Mode U updates the record for TimeTableID. The full date and time values are
                // sent, not the date parts used in the check above. intlevelId comes from the
                // session level, not from the level loaded with the record.
                objEmployee.InsertUpdateStudentTimetableSheduleDetails("U", TimeTableID, intlevelId, strScheduleName,
                    intlocationtype, Convert.ToDateTime(txt_StartTime.Text.ToString()),
                    Convert.ToDateTime(txt_EndTime.Text.ToString()), strTotalHours,
                    strSubject, intFacultytype, strRemarks, EmployeeID);


                string strScript = "";
                strScript = strScript + "<script language='javascript'>";
                strScript = strScript + "alert('Timetable Master Modified Successfully');";
                strScript = strScript + "location.replace('TA_Tbl_Master_TimeTable.aspx');";
                strScript = strScript + "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
            }
            else
            {
                string strmsg = "";
                strmsg = "<script>alert('Select the organization levels upto branch for Course Year');</script>";
                ScriptManager.RegisterStartupScript(btnSave, GetType(), "ServiceSaved", strmsg, false);
                return;
            }

         }
        catch (Exception ex)
        {
            // The message is JavaScript-encoded so quotes or line breaks in it cannot end the
            // alert string early; the exception is then rethrown.
            string strMessage = "";
            strMessage += "<script language='javascript'>";
            strMessage = strMessage + "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) + "');";
            strMessage += "</script>";

            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
            throw ex;
        }
    }

    /// <summary>
    /// Reads the record in mode Vw through the same procedure used for saving; the other arguments
    /// are placeholder values. Only the first row is used, and an empty result leaves the form
    /// blank.
    /// </summary>
    private void GetScheduleDetailsById(int TimetableID)
    {
        try
        {
            DataSet ds = new DataSet();
            ds = objEmployee.InsertUpdateStudentTimetableSheduleDetails("Vw", TimetableID, 0, "",0,System.DateTime.Now,System.DateTime.Now,"","",0,"", 0);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The loaded course level is stored under parentLevelId_modify, a different key
                // from the parentLevelId that btnSave_Click reads.
                Session["parentLevelId_modify"]=ds.Tables[0].Rows[0]["CourseLevelID"].ToString();
                txt_StartTime.Text = ds.Tables[0].Rows[0]["FromDateTime"].ToString();  
                txt_EndTime.Text = ds.Tables[0].Rows[0]["ToDateTime"].ToString();
                txtSchedulerName.Text = ds.Tables[0].Rows[0]["ScheduleName"].ToString();  
                txtRemainNoOfHours.Text = ds.Tables[0].Rows[0]["TotalHours"].ToString();
                txtSubject.Text = ds.Tables[0].Rows[0]["SubjectName"].ToString();
                txtRemarks.Text = ds.Tables[0].Rows[0]["Remarks"].ToString();
                ddllocation.SelectedValue = ds.Tables[0].Rows[0]["LocationID"].ToString();
                ddl_Faculty.SelectedValue = ds.Tables[0].Rows[0]["FacultyID"].ToString();
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Binds faculty first names with employee IDs as values; no placeholder item is inserted here.
    /// Each option gets a title attribute showing its text.
    /// </summary>
    private void fillFaculities()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_Facultitesdetails();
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
        foreach (ListItem li in ddl_Faculty.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    private void BindDataFormat()
    {

        DataSet ds = new DataSet();
        // Fetches locations by calling InsertLocationDetails in mode S with empty arguments; the
        // first table of the result feeds the list.
        ds = objTerminalEventData.InsertLocationDetails("S",0, "", "","", 0,0);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddllocation.Items.Clear();
            ddllocation.DataSource = ds;
            ddllocation.DataTextField = "locationName";
            ddllocation.DataValueField = "LocationId";
            ddllocation.DataBind();
            // A placeholder with value -Select- and localized text goes at index 0, which
            // btnSave_Click treats as no location.
            ListItem itemAll = new ListItem();
            itemAll.Value = "-Select-";
            itemAll.Text = rm.GetString("Select", ci);
            ddllocation.Items.Insert(0, itemAll);

            foreach (ListItem li in ddllocation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
        else
        {
            // With no locations, only the placeholder remains, so a save stops at the location
            // check once the earlier checks pass.
            ddllocation.Items.Clear();
            ddllocation.Items.Insert(0, "-Select-");
        }
    }
    #endregion

    #region Variables
    private string strApplicationDate;
    private string strScheduleName;
    private string strTotalHours;
    private string strSubject;
    private DateTime dtStarttime;
    private DateTime dtEndtime;
    /// <summary>
    /// Set on first load from the query string and again in btnSave_Click, because the field is not
    /// kept across requests.
    /// </summary>
    private int TimeTableID;
    private int intlevelId;
    private int intlocationtype;
    private int intFacultytype;
    private int EmployeeID; 
    #endregion

    #region Method
    protected void btnClear_Click(object sender, EventArgs e)
    {
        try
        {
            // Passing true ends the response right after the redirect is issued.
            Response.Redirect("TA_Tbl_Master_TimeTable.aspx", true);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    
    #endregion
}
