/*
 * Adds one timetable schedule entry for the organisation level stored in the session. Page_Load
 * runs on every request: it checks modify rights on menu 302 and reads the employee id. On the
 * first load it sets the captions and fills the faculty and location drop-downs; on postbacks it
 * reads parentLevelId. btnSave_Click first rejects the save when SelectForCustomerMinLevel returns
 * a positive Result. It then checks the fields in a fixed order, stopping at the first problem
 * with a single alert, and converts the dates using the session formats. Finally it inserts the
 * record with mode "I" and id 0, then alerts and moves to the timetable list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Data.Common;
using System.Data.OleDb;

public partial class Ta_Tbl_Master_TimeTableAdd : Base.BasePage
{
    /// <summary>
    /// Filled from txtRemarks during save and passed to the insert.
    /// </summary>
    string strRemarks = string.Empty;
    #region Variable Declaration

    /// <summary>
    /// Supplies the location list for ddllocation.
    /// </summary>
    TerminalEventData objTerminalEventData = new TerminalEventData();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Checks the stored organisation level before a save is allowed.
    /// </summary>
    org_levelsEventData selectLevel = new org_levelsEventData();
    DataSet ds_Checkuser = new DataSet();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();

    #region Page Variables

    ResourceManager rm;
    CultureInfo ci;
    String strApplicationDate;
    String strScheduleName;
    String strTotalHours;
    String strSubject;
    DateTime dtStarttime;
    DateTime dtEndtime;
    /// <summary>
    /// Set from Session["parentLevelId"] on every postback and again at the start of save.
    /// </summary>
    int intlevelId;
    int intlocationtype;
    int intFacultytype;
    /// <summary>
    /// Passed to the insert as the employee who created the entry.
    /// </summary>
    int EmployeeID;

    #endregion

    #endregion

    #region Custom Methods
    /// <summary>
    /// Get the User Rights from MENU_OPERATIONRIGHTS by checking Group_Id
    /// </summary>
    private void UserRights()
    {
        // Redirects to the landing page unless the user group has modify rights on menu 302.
        ds_Checkuser = objCheckUser.checkRights(302, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }

    }

    #endregion
    #region Events

    #region Page Event Handler

    /// <summary>
    /// Page Load
    /// </summary>
    /// <param name="sender">The source of the event</param>
    /// <param name="e">E is event argument</param>
    /// <returns>Returns nothing</returns>
    protected override void Page_Load(object sender, EventArgs e)
    {
        try
        {
            base.Page_Load(sender, e);

            //Sets the controls appearence as per the current culture

            rm = new ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            // The rights check runs before anything else on the page.
            UserRights();
            try
            {
                // A missing session entry converts to 0; only a value that cannot be converted
                // reaches the catch, which sends the user to the index page.
                EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
            }
            catch (Exception expEmp)
            {
                Response.Redirect("../Index.aspx");
                Response.Write(expEmp.ToString());
            }
            if (!Page.IsPostBack)
            {
                // Captions are set only on the first load, and view state keeps them on postbacks;
                // these texts are fixed rather than read from resources.
                lbl_HeaderTimeTableMaster.Text = "TImetable Master-Add";
                // The faculty list must already contain at least one item from the markup; its
                // first item becomes the localised placeholder.
                ddl_Faculty.Items[0].Text = rm.GetString("Select", ci);
                btnSave.Text = "&nbsp;&nbsp;Save";
                btnClear.Text = "&nbsp;&nbsp;Clear";
                btnback.Text = "&nbsp;&nbsp;Back";
                lbl_IndicatesMandatoryFields.Text = "Mandatory";
                hdfLevel.Value = "";

                #region Function Calls
                fillFaculities();
                
                FillLocationDetails();
                #endregion

                //Sets the menu for reporting

                objCommon.menu("EmployeeMaster", "302");
            }

            #region PostBack

            if (IsPostBack)
            {
                // Session["parentLevelId"] must hold a number; a missing entry becomes an empty
                // string, which Convert.ToInt32 rejects.
                intlevelId = Convert.ToInt32(Convert.ToString(Session["parentLevelId"]).Trim());
            }

            #endregion
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    #endregion
 protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            DataSet ds_select = new DataSet();
            int result = 0;
            string strAlert = string.Empty;
            string strToDate = string.Empty;
            string strFromDate = string.Empty;
            string dateFormat = string.Empty;
            string timeFormat = string.Empty;
            
                // Read again here, inside the try block, so a bad session value ends in the catch
                // alert instead of an unhandled error.
                intlevelId = Convert.ToInt32(Convert.ToString(Session["parentLevelId"]).Trim());
                ds_select = selectLevel.SelectForCustomerMinLevel(Convert.ToInt32(Session["parentLevelId"]));
                // A null dataset, no tables, no rows or a DBNull Result all leave result at 0,
                // which lets the save continue.
                if (ds_select != null && ds_select.Tables.Count > 0)
                {
                    if (ds_select.Tables[0].Rows.Count > 0)
                    {
                        if (ds_select.Tables[0].Rows[0]["Result"] != System.DBNull.Value)
                        {
                            result = Convert.ToInt32(ds_select.Tables[0].Rows[0]["Result"]);
                        }
                    }
                }
            // A positive Result blocks the save with an alert asking for the organisation levels
            // down to Course Year.
            if (result > 0)
            {
                string strLevelAlert = "";
                strLevelAlert = "<script>alert('Select the organization levels upto Course Year');</script>";
                ScriptManager.RegisterStartupScript(btnSave, GetType(), "ServiceSaved", strLevelAlert, false);
                return;
            }
            else
            {
                // Each check registers its script under the same "Alert" key and returns, so only
                // one message is shown per click.
                if (txt_StartTime.Text == string.Empty)
                {
                    strAlert = string.Empty;
                    strAlert += "<script language='javascript'>";
                    strAlert += "alert('Select Start Date');";
                    strAlert += "</script>";

                    ScriptManager.RegisterStartupScript(this.Page, GetType(), "Alert", strAlert, false);
                    return;
                }
                if (txt_EndTime.Text == string.Empty)
                {
                    strAlert = string.Empty;
                    strAlert += "<script language='javascript'>";
                    strAlert += "alert('Select End Date');";
                    strAlert += "</script>";

                    ScriptManager.RegisterStartupScript(this.Page, GetType(), "Alert", strAlert, false);
                    return;
                }
                if (txt_StartTime.Text != string.Empty && txt_EndTime.Text != string.Empty)
                {
                    // The date and time formats from the session are joined with a space, and each
                    // entered value is converted with mode "B" before parsing.
                    dateFormat = Convert.ToString(Session["MDateFormat"]);
                    timeFormat = Convert.ToString(Session["MTimeFormat"]);

                    strFromDate = objCommon.DateTimeConvertion(dateFormat + " " + timeFormat, txt_StartTime.Text, "B");
                    strToDate = objCommon.DateTimeConvertion(dateFormat + " " + timeFormat, txt_EndTime.Text, "B");

                    // .Date drops the time, so the check compares whole days: day 10 at 15:00 to
                    // day 10 at 09:00 passes, while an end on day 9 is rejected.
                    dtStarttime = Convert.ToDateTime(strFromDate.ToString()).Date;
                    dtEndtime = Convert.ToDateTime(strToDate.ToString()).Date;

                    if (dtEndtime < dtStarttime)
                    {
                        strAlert = string.Empty;
                        strAlert += "<script language='javascript'>";
                        strAlert += "alert('Invalid Date is selected');";
                        strAlert += "</script>";

                        ScriptManager.RegisterStartupScript(Page, GetType(), "Alert", strAlert, false);
                        return;
                    }
                }
                else
                {
                    ShowAlert("Select From Date and To Date");
                    return;
                }
                if (txtSchedulerName.Text != string.Empty)
                {
                    strScheduleName = txtSchedulerName.Text.ToString().Trim();
                }
                else
                {
                    ShowAlert("Enter Scheduler Name");
                    return;
                }
                // If the hidden field is empty, strTotalHours keeps its default null, and that
                // null is passed to the insert.
                if (hdf_RemainingHrs.Value != string.Empty)
                {
                    strTotalHours = hdf_RemainingHrs.Value;
                }
                // Index 0 is the "-Select-" placeholder that FillLocationDetails inserts.
                if (ddllocation.SelectedIndex != 0)
                {
                    intlocationtype = Convert.ToInt32(ddllocation.SelectedValue.ToString());
                }
                else
                {
                    ShowAlert("Select location");
                    return;
                }
                if (txtSubject.Text != string.Empty)
                {
                    strSubject = txtSubject.Text.ToString().Trim();
                }
                else
                {
                    ShowAlert("Enter Subject Name");
                    return;
                }
                // Index 0 is the placeholder item that Page_Load relabels on the first load.
                if (ddl_Faculty.SelectedIndex != 0)
                {
                    intFacultytype = Convert.ToInt32(ddl_Faculty.SelectedValue.ToString());
                }
                else
                {
                    ShowAlert("Select Faculty");
                    return;
                }
                if (txtRemarks.Text != string.Empty)
                {
                    strRemarks = txtRemarks.Text.ToString().Trim();
                }
                else
                {
                    ShowAlert("Enter Remarks");
                    return;
                }
                // Mode "I" with id 0 inserts a new row; unlike the day comparison above, the full
                // converted date-times are stored.
                objEmployee.InsertUpdateStudentTimetableSheduleDetails("I",0,intlevelId, strScheduleName,intlocationtype,Convert.ToDateTime(strFromDate.ToString()),Convert.ToDateTime(strToDate.ToString()),strTotalHours,strSubject,intFacultytype,strRemarks,EmployeeID);

                string alert = "";
                alert += "<script language='javascript'>";
                alert += "alert('Timetable Master saved Successfully');";
                alert += "location.replace('TA_Tbl_Master_TimeTable.aspx');";
                alert += "</script>";
                // After the alert, location.replace opens the timetable list in place of this
                // page.
                ScriptManager.RegisterStartupScript(this.Page, GetType(), "Alert", alert, false);
           
        }
        }
        catch (Exception ex)
        {
            // Any exception from parsing, conversion or the data calls becomes an alert;
            // JavaScriptStringEncode keeps the message inside the quoted script string.
            string jsAlert = "";
            jsAlert = "<script>alert('" + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) + "');</script>";
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Alert", jsAlert, false);
        }
    }
 /// <summary>
 /// Clears the visible inputs and resets both drop-downs to their placeholders; the hidden fields
 /// are left unchanged.
 /// </summary>
 protected void btnClear_Click(object sender, EventArgs e)
 {
     try
     {
         txt_StartTime.Text = string.Empty;
         txt_EndTime.Text = string.Empty;
         txtSchedulerName.Text = string.Empty;
         txtRemainNoOfHours.Text = string.Empty;
         txtSubject.Text = string.Empty;
         txtRemarks.Text = string.Empty;
         ddl_Faculty.SelectedIndex = 0;
         ddllocation.SelectedIndex = 0;
     }
     catch (Exception ex)
     {
         throw ex;
     }
 }
    private void FillLocationDetails()
    {
        DataSet ds = new DataSet();
        // Mode "S", with blank or zero arguments, returns the location list, which supplies the
        // locationName and LocationId columns.
        ds = objTerminalEventData.InsertLocationDetails("S", 0, "", "", "", 0, 0);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddllocation.Items.Clear();
            ddllocation.DataSource = ds;
            ddllocation.DataTextField = "locationName";
            ddllocation.DataValueField = "LocationId";
            ddllocation.DataBind();
            // The placeholder is inserted at index 0 after binding, because DataBind would replace
            // it otherwise.
            ListItem newItem = new ListItem();
            newItem.Value = "-Select-";
            newItem.Text = rm.GetString("Select", ci);
            this.ddllocation.Items.Insert(0, newItem);
            // Each item gets a title attribute so the browser shows the full name as a tooltip.
            foreach (ListItem item in ddllocation.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
        else
        {
            // With no locations, only the placeholder remains, so the save check on index 0
            // rejects every attempt.
            ddllocation.Items.Clear();
            ddllocation.Items.Insert(0, "-Select-");
        }
    }
    private void fillFaculities()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_Facultitesdetails();
        // If the dataset is null or has no rows, the list keeps only the items from the markup.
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
        // Adds tooltips to every item, including the markup placeholder.
        foreach (ListItem item in ddl_Faculty.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }
    /// <summary>
    /// Returns the hours between the two parsed times as text, e.g. 09:00 to 11:30 gives "2.5"; a
    /// negative span gives a negative number.
    /// </summary>
    private string getTimeDifference(string strfromdate, string strtodate)
    {
        string temp = string.Empty;
        try
        {
            DateTime fromdate = Convert.ToDateTime(strfromdate);
            DateTime todate = Convert.ToDateTime(strtodate);
            temp = todate.Subtract(fromdate).TotalHours.ToString();
            return temp;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Builds an alert script from msg and registers it under the shared "Alert" key used by
    /// btnSave_Click.
    /// </summary>
    private void ShowAlert(string msg)
    {
        try
        {
            string strAlert = "";
            strAlert += "<script language='javascript'>";
            strAlert = strAlert + "alert('" + msg.ToString() + "');";
            strAlert += "</script>";
            ScriptManager.RegisterStartupScript(this.Page, GetType(), "Alert", strAlert, false);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    protected void btnback_Click(object sender, EventArgs e)
    {
        try
        {
            // Passing true ends the current response after the redirect.
            Response.Redirect("TA_Tbl_Master_TimeTable.aspx", true);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion
}
